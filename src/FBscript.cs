/*
 * Runs the main menu: it draws every panel with Unity's immediate-mode GUI, links to Facebook for
 * login, friend scores, feed posts and app requests, and keeps a world leaderboard in Parse.
 * Integer PlayerPrefs keys such as settingsMenu, exitMenu, NoInternet and GameOver act as the
 * shared flags that pick which popup OnGUI draws, so setting a key opens or closes a popup.
 * Network actions start from a button that sets a *Clicked flag and starts checkConnection, which
 * probes connectivity and then runs whichever flagged action is pending. Facebook and Parse
 * replies arrive in callbacks that fill static or locked lists, and scoresGui reads those lists.
 * Update handles scrolling, the connect timeout and the Escape key.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using Parse;

public class FBscript : MonoBehaviour {
	public GUISkin FBskin;
  public static Texture UserTexture;
  /// <summary>
  /// Holds roughly the height of the scores content, which scoresGui recomputes every frame;
  /// scrollScores uses it to clamp scrollPosition.
  /// </summary>
  private float scoresLength;
  private bool mouseDragging;
  private Vector2 mouseLastPos;
  private Vector2 scrollPosition = Vector2.zero;
  /// <summary>
  /// Computed once, when the component is created, as a fifth of the screen width; isInScoresArea
  /// tests touch and mouse x against it because the scores panel fills the left fifth.
  /// </summary>
  private int scoresWidth = Screen.width / 5;
  /// <summary>
  /// Pixels scrolled per wheel step; wheel down scrolls forward and wheel up scrolls back.
  /// </summary>
  public float MouseScrollStep = 40;
  private int playerHighScore;
  public GUISkin frameGUI;
  public GUIStyle fbFontGUI;
  public GUIStyle scoreFontGUI;
  public AudioClip buttonSound;
  private bool loggedIn;
  private bool connectFb;
  private bool internet;
  private bool connecting;
  private bool feedConnect;
  private bool appConnect;
  private bool noInternetMessage;
  /// <summary>
  /// Counts frames, not seconds, while the Facebook connect overlay is up; at 300 Update sets
  /// noInternetMessage. At 60 fps that is about 5 seconds.
  /// </summary>
  private int internetTimer;
  private bool clickFbOnce; 
  private bool clickAppRequestOnce;
  private bool clickFeedOnce;
  private bool canClickPlay;
  private bool fbClicked;
  private bool feedClicked;
  private bool appReqClicked;
  private bool scoresUpdated;
  public static bool instructionsOnStart;
  public Texture activeL;
  public Texture inactiveL;
  public Texture activeR;
  public Texture inactiveR;
  public Texture activeM;
  public Texture inactiveM;
  public Texture activeH;
  public Texture inactiveH;
  /// <summary>
  /// Rebuilt every time the settings popup draws, so that index jumpInt holds the active texture
  /// and the other two hold inactive ones.
  /// </summary>
  private Texture[] jumpLevel = new Texture[3];
  public Texture activeSound;
  public Texture inactiveSound;
  public Texture activeMute;
  public Texture inactiveMute;
  /// <summary>
  /// Index 0 is the sound-on image and index 1 the mute image, matching soundInt.
  /// </summary>
  private Texture[] soundLevel = new Texture[2];
  /// <summary>
  /// Jump sensitivity index 0 to 2, saved as "Jump Sens", defaulting to 1. It is static, so every
  /// instance and scene shares one value.
  /// </summary>
  public static int jumpInt;
  /// <summary>
  /// 0 means sound on and 1 means muted. Update copies it into "Game Sound" every frame.
  /// </summary>
  public static int soundInt;

  private bool facebookScore;
  private bool worldScore = false;
  /// <summary>
  /// Set by checkUserId when a GameScore row with this Facebook user id already exists, so
  /// parseOkay does not create a second row.
  /// </summary>
  private bool parseDupe = false;
  private bool showWorldData = false;
  /// <summary>
  /// Each entry is [score text, first name followed by a newline]. getParseData fills it from a
  /// task continuation, and scoresGui reads it; both hold a lock on the list.
  /// </summary>
  private List<List<string>> parseList;
  public string fbName;
  public GUISkin clearStyle;
  private bool refreshWorldPressed = false;
  /// <summary>
  /// totalWorld is the number of rows in the score-sorted query, and userWorld is the 1-based
  /// position of this player's row. The world view shows them as "userWorld/totalWorld".
  /// </summary>
  private int totalWorld;
  private int userWorld;
  private bool worldScoreClicked = false;
  private bool refreshWorldClicked = false;
  private bool checkWorldInternet;
  int hScore;
  
  /// <summary>
  /// Stays null until the first getScoresCallback, and scoresGui shows "Loading..." while it is
  /// null. Entries are the score dictionaries, each with "user" and "score" keys.
  /// </summary>
  private static List<object> scores = null; 
  /// <summary>
  /// Picture textures keyed by Facebook user id. As a static field it survives scene reloads, so
  /// pictures are fetched only once per id.
  /// </summary>
  private static Dictionary<string, Texture> friendImages = new Dictionary<string, Texture>();
  
  public static Texture FriendTexture = null;
  
  /// <summary>
  /// Keeps the music muted and paused until Start reads the saved sound setting. When no session
  /// exists, it starts FB.Init, and SetInit runs once initialisation finishes. When a session
  /// already exists, for example when the menu scene is loaded again, scores are requested straight
  /// away.
  /// </summary>
  void Awake() {
    internet = false;
    connectFb = false;
    GetComponent<AudioSource>().mute = true;
    GetComponent<AudioSource>().Pause();
    if (!FB.IsLoggedIn) 
    {
      enabled = true; 
      FB.Init(SetInit, OnHideUnity,null);
      loggedIn = false;
    }

    if (FB.IsLoggedIn) 
    {
      getScores ();
      loggedIn = true;
    }
    AdColony.Configure ("version:1.3,store:google", "YOUR_ADCOLONY_APP_ID", "YOUR_ADCOLONY_ZONE_ID");
  }
  
  /// <summary>
  /// Callback for FB.Init. If a session survived from earlier, it loads the profile, picture and
  /// scores.
  /// </summary>
  private void SetInit() {
    if (FB.IsLoggedIn) {
      OnLoggedIn();
      loggedIn = true;
    }
    if (!FB.IsLoggedIn) {
      loggedIn = false;
    }
  }
  /// <summary>
  /// Facebook calls this when its overlay hides or shows the game; setting timeScale to 0 freezes
  /// game time while the overlay is up.
  /// </summary>
  private void OnHideUnity(bool isGameShown) {
    if (!isGameShown) 
    {
      Time.timeScale = 0;
    } 
    else 
    {
      Time.timeScale = 1;
    }
  }

	/// <summary>
	/// On a first launch, when "Instructions First Time" is missing, this sends the player to scene
	/// 2 unless they came from the instructions menu or a finished run. After that it resets all
	/// menu flags and applies the saved jump and sound settings.
	/// </summary>
	void Start () {
    if(PlayerPrefs.HasKey("Instructions First Time"))
    {
      instructionsOnStart = false;
      PlayerPrefs.SetInt("instructionMenu",0);
    }
    else
    {
      // Arriving from the instruction screen's menu button or after a death keeps the player here;
      // any other first-launch entry redirects.
      if(InstructionGUI.pressedMenu || PlayerPrefs.HasKey("Player Dead"))
      {
      }
      else
      {
        instructionsOnStart=true;
        PlayerPrefs.SetInt("GameOver",0);
        Application.LoadLevel(2);
      }
      // Clearing both markers means the next entry without them set again redirects once more.
      InstructionGUI.pressedMenu = false;
      
      PlayerPrefs.DeleteKey("Player Dead");
    }

    facebookScore = true;
    showWorldData = false;
    worldScore = false;
    parseDupe = false;
    refreshWorldPressed = false;
    parseList = new List<List<string>> ();
    worldScoreClicked = false;
    refreshWorldClicked = false;
    checkWorldInternet = true;

    if (!PlayerPrefs.HasKey ("GameOver")) {
      PlayerPrefs.SetInt ("GameOver", 0);
    }
    
    if(!PlayerPrefs.HasKey("NoInternet"))
    {
      PlayerPrefs.SetInt("NoInternet",0);
    }
    if(!PlayerPrefs.HasKey("MuteSound"))
    {
      PlayerPrefs.SetInt("MuteSound",0);
    }

    // "getScore" set to 1 means a local high score is waiting to go to Facebook; saveLoadScores
    // posts it and then refreshes. Otherwise only a refresh is requested.
    if(PlayerPrefs.GetInt("getScore") == 1){
      saveLoadScores ();
    }else if (FB.IsLoggedIn) {        
      getScores ();
      loggedIn = true;
    }
    if (PlayerPrefs.HasKey ("High Score")) {
      hScore = PlayerPrefs.GetInt ("High Score");
    } else {
      hScore = 0;  
    }

    clickFbOnce = true;
    clickAppRequestOnce = true;
    clickFeedOnce = true;
    canClickPlay = true;
    fbClicked = false;
    feedClicked = false;
    appReqClicked = false;
    // Clearing these keys on every load keeps a popup left open in an earlier visit from
    // reappearing. GameOver is not cleared here, so a value of 1 saved before loading opens the
    // game-over panel.
    Screen.orientation = ScreenOrientation.Landscape;
    Time.timeScale = 1;
    PlayerPrefs.SetInt("settingsMenu", 0);
    PlayerPrefs.SetInt("exitMenu", 0);
    PlayerPrefs.SetInt("NoInternet", 0);

    if(PlayerPrefs.HasKey("Jump Sens"))
    {
      jumpInt = PlayerPrefs.GetInt("Jump Sens");
    }
    else
    {
      jumpInt=1;
    }
    if(PlayerPrefs.HasKey("Sound Level"))
    {
      soundInt = PlayerPrefs.GetInt("Sound Level");
    }
    else
    {
      soundInt=0;
    }
    // In both cases the clip is playing, so toggling mute later in settings silences or resumes
    // the same track without restarting it.
    if(soundInt==0)
    {
      PlayerPrefs.SetInt("Game Sound",0);
      GetComponent<AudioSource>().mute=false;
      GetComponent<AudioSource>().Play();
    }
    else
    {
      PlayerPrefs.SetInt("Game Sound",1);
      GetComponent<AudioSource>().mute=true;
      GetComponent<AudioSource>().Play();
    }
	}

  /// <summary>
  /// Posts only when logged in and the pending flag is set. It also copies the saved high score
  /// into hScore, which the Parse upload in checkUserId and parseOkay uses.
  /// </summary>
  void saveLoadScores(){   
    if (FB.IsLoggedIn && PlayerPrefs.GetInt("getScore") == 1) {
      int saveScore = PlayerPrefs.GetInt ("High Score"); 
      hScore = saveScore;
      Dictionary<string,string> scoreData = new Dictionary<string, string>();
      scoreData.Add ("score",saveScore.ToString());
      FB.API ("/me/scores", Facebook.HttpMethod.POST, scoreCallback, scoreData);
      getScores ();
    }
  }
  
  //query Parse High Scores and send the highest user's score to Parse
  public IEnumerator sendParseData () {    
    yield return StartCoroutine ("checkUserId"); //checks to see if everyone has an account when they click on the High Score button
  }
  
  /// <summary>
  /// The query returns at most ten rows for this user id. Its continuation runs whenever Parse
  /// answers, and the zero-second wait only ends the coroutine on the next frame, so callers do not
  /// wait for the result. If the query task fails, t.Result throws inside the continuation and
  /// neither branch runs.
  /// </summary>
  private IEnumerator checkUserId () {
    //Query High Scores
    var queryID = ParseObject.GetQuery ("GameScore")
      .WhereEqualTo ("userId", FB.UserId).OrderByDescending ("userId").Limit (10);
    // The return inside the loop leaves the lambda, so parseOkay is reached only when no row
    // matched.
    queryID.FindAsync ().ContinueWith (t => {
      IEnumerable<ParseObject> id = t.Result;
      foreach (ParseObject key in id) {
        string userID = key.Get <string> ("userId");
        if (FB.UserId == userID) { //if the user already has an account, check to see if the new score is higher and update it
          parseDupe = true;
          int parseScore = key.Get <int>  ("score");
          if (hScore > parseScore) { //if the game high score is larger than the parse high score, update parse score to write the new high score
            key ["score"] = hScore;
            key.SaveAsync();
          }
          return;
        }
      }
      parseOkay(); //else, create an account with the High Score
    });
    yield return new WaitForSeconds(0.0f);
  }

  /// <summary>
  /// hScore comes from PlayerPrefs in Start or saveLoadScores. fbName is set by getScoresCallback
  /// only when the player's entry is in the Facebook list; otherwise it keeps its Inspector value.
  /// </summary>
  public void parseOkay () {    
    //if its okay, create a new account on parse with the high score under the specific userId
    if(!parseDupe){
      ParseObject gameScore = new ParseObject ("GameScore");
      gameScore ["userId"] = FB.UserId; 
      gameScore ["fbName"] = fbName; 
      gameScore ["score"] = hScore;             
      gameScore.SaveAsync (); 
    }
  }
  
  //get data from parse and place it into a parseList
  private IEnumerator getParseData () {
    yield return new WaitForSeconds(1f);
    //Query High Scores
    var queryScore = ParseObject.GetQuery ("GameScore")
      .OrderByDescending ("score").Limit (10);
    queryScore.FindAsync ().ContinueWith (t => {
      IEnumerable<ParseObject> gameScore = t.Result;
      foreach (ParseObject score in gameScore) {
        int parseScore = score.Get <int>  ("score");
        // Only the first word of the name is kept; "Ann Lee" becomes "Ann\n".
        string parseName = score.Get <string>  ("fbName").Split(new char[]{' '})[0] + "\n";
        List<string> currentEntry = new List<string> ();
        currentEntry.Add (parseScore.ToString());
        currentEntry.Add (parseName);
        lock (parseList) parseList.Add (currentEntry);
      }
      return;
    });

    //Query the rank of the player
    var myScore = ParseObject.GetQuery ("GameScore")
      .OrderByDescending ("score");
    myScore.FindAsync ().ContinueWith (t => {
      IEnumerable<ParseObject> gameScore = t.Result;    
      // Each row adds one to totalWorld, and userWorld records the count at the player's row. For
      // rows [a, player, c] the result is userWorld 2 and totalWorld 3. If the player has no row,
      // userWorld keeps its earlier value, which is 0 at first.
      totalWorld = 0;
      foreach (ParseObject score in gameScore) {
        string userId = score.Get <string>  ("userId");        
        if (FB.UserId == userId) {
          totalWorld += 1;
          userWorld = totalWorld;
        }else
          totalWorld += 1;
      }
    });
    
    refreshWorldPressed = false;
    showWorldData = true;
  }
  
  /// <summary>
  /// Requests the profile with up to 100 friends (APICallback repeats this on error), the player's
  /// own 128x128 picture and the app score list.
  /// </summary>
  private void OnLoggedIn() {
    FB.API("/me?fields=id, first_name, friends.limit(100).fields(first_name,id)", Facebook.HttpMethod.GET, APICallback);
    LoadPicture(Util.GetPictureURL("me", 128, 128), MyPictureCallback);
    getScores();
  }

  /// <summary>
  /// scoresUpdated turns on at once so OnGUI draws the panel; it shows "Loading..." until
  /// getScoresCallback fills scores.
  /// </summary>
  private void getScores(){
    FB.API("/app/scores?fields=score,user.limit(30)", Facebook.HttpMethod.GET, getScoresCallback);
    scoresUpdated = true;
  }
  
  /// <summary>
  /// A null texture means the download failed, and the same request is sent again each time, with
  /// no retry limit.
  /// </summary>
  void MyPictureCallback(Texture texture) {
    Debug.Log("MyPictureCallback");
    if (texture == null) {
      LoadPicture(Util.GetPictureURL("me", 128, 128), MyPictureCallback);
      return;
    }
    UserTexture = texture;
  }
  
  private delegate void LoadPictureCallback(Texture texture);
  
  /// <summary>
  /// Works in two steps: a Graph API call gives back the real image URL, and then a coroutine
  /// downloads it. On an API error it only logs, and the callback is never called.
  /// </summary>
  void LoadPicture(string url, LoadPictureCallback callback) {
    FB.API(url, Facebook.HttpMethod.GET, result => {
      if (result.Error != null) {
        Debug.Log(result.Error);
        return;
      }
      
      var imageUrl = Util.DeserializePictureURLString( result.Text );
      StartCoroutine(LoadPictureEnumerator( imageUrl, callback));
    } );
  }
  
  /// <summary>
  /// Waits for the WWW download to finish, then passes its texture to the callback.
  /// </summary>
  IEnumerator LoadPictureEnumerator(string url, LoadPictureCallback callback) {
    WWW www = new WWW(url);
    yield return www;
    callback(www.texture);
  }

  /// <summary>
  /// Convert.ToInt32 accepts either a boxed number or a numeric string. This matters because
  /// getScoresCallback writes the player's score back as a string, and the sort must read both
  /// forms.
  /// </summary>
  int getScoreFromEntry(object obj) {
    Dictionary<string,object> entry = (Dictionary<string,object>) obj;
    return Convert.ToInt32(entry["score"]);
  }
  
  /// <summary>
  /// Callback for FB.Login. If login was cancelled or failed, FB.IsLoggedIn stays false and nothing
  /// happens.
  /// </summary>
  void LoginCallback(FBResult result) {
    if (FB.IsLoggedIn) {
      OnLoggedIn();
      getScores();
    }
  }
  void scoreCallback(FBResult result){
    Debug.Log("Score Posted");
  }
  
  /// <summary>
  /// Rebuilds the Facebook scoreboard and reconciles the player's server score with the local "High
  /// Score". When the server has more, the local value is raised. When the local value is higher,
  /// it is flagged and posted. Example: server 120 and local 80 give local 120; server 80 and local
  /// 120 set getScore=1 and post 120. When both are equal, nothing is written.
  /// </summary>
  void getScoresCallback (FBResult result) {
    // Clear the scoreboard
    scores = new List<object>();
    // Get score data from JSON
    var scoresList = Util.DeserializeScores(result.Text);
    
    foreach(object score in scoresList) {
      var entry = (Dictionary<string,object>) score;
      var user = (Dictionary<string,object>) entry["user"];
      var userId = (string)user["id"];

      if (FB.UserId == userId){
        fbName = (string)user["name"];
      }

      if (string.Equals(userId, FB.UserId)) {
        // A negative server score is stored as 0. The value is a string when non-negative and an
        // int when it is 0, and getScoreFromEntry reads both.
        playerHighScore = getScoreFromEntry(entry);
        if(playerHighScore>=0)
          entry["score"]=playerHighScore.ToString();
        else{
          entry["score"] = 0;
        }
        // With no local key, the local score starts at 0 and that 0 is what saveLoadScores posts.
        if (!PlayerPrefs.HasKey("High Score")) {
          PlayerPrefs.SetInt("High Score", 0);
          PlayerPrefs.SetInt("getScore", 1);
          saveLoadScores();
        } else if (getScoreFromEntry(entry) > PlayerPrefs.GetInt("High Score")) {
          PlayerPrefs.SetInt("High Score", getScoreFromEntry(entry));
        } else if (PlayerPrefs.GetInt("High Score") > getScoreFromEntry(entry)) {
          PlayerPrefs.SetInt("getScore", 1);
          saveLoadScores();
        }else{ }
      } 
      scores.Add(entry);
      // The key is checked when the request is made, but two downloads for one id can both finish
      // before either is added. The catch drops the duplicate Add instead of throwing.
      if(!friendImages.ContainsKey(userId)) {
        LoadPicture(Util.GetPictureURL(userId, 128, 128), delegate(Texture pictureTexture) {
          if (pictureTexture != null){
            try{
              friendImages.Add(userId, pictureTexture);
            }catch(ArgumentException){}
          }
        });
      }
      // The list is re-sorted after every addition, so it ends up in descending score order, for
      // example [50, 200, 90] becomes [200, 90, 50].
      scores.Sort(delegate (object firstObj, object secondObj) {
        return -getScoreFromEntry(firstObj).CompareTo(getScoreFromEntry(secondObj));
      });

    }
  }
  
  /// <summary>
  /// The profile reply is not used apart from its error. Any error sends the same request again
  /// immediately, with no delay or limit.
  /// </summary>
  void APICallback(FBResult result) {
    if (result.Error != null)
      FB.API("/me?fields=id, first_name, friends.limit(100).fields(first_name,id)", Facebook.HttpMethod.GET, APICallback);
  }
  
  /// <summary>
  /// Drawn every frame, from bottom to top: title, Facebook connect overlay, no-internet popup,
  /// right sidebar, then either the game-over panel or the settings and exit popups, and finally
  /// the scores panel when logged in.
  /// </summary>
  void OnGUI () {

    GUI.Box(new Rect (Screen.width/4, Screen.height/7, Screen.width/2, 2*Screen.height/9), "", frameGUI.GetStyle ("Title"));

    if (connectFb && internet)
    {
      // Integer math gives about 4/7 of the height; at 1080 pixels, 5714*1080/10000 is 617.
      GUI.BeginGroup(new Rect(Screen.width/3, 4*Screen.height/13, Screen.width/3, 5714*Screen.height/10000));
      GUI.Box(new Rect(0,0,Screen.width/3, 5714*Screen.height/10000), "", frameGUI.GetStyle ("connectingMenu"));
      PlayerPrefs.SetInt("settingsmenu", 0);
      PlayerPrefs.SetInt("instructionmenu", 0);
      PlayerPrefs.SetInt("exitMenu", 0);
      PlayerPrefs.SetInt("NoInternet", 0);
      PlayerPrefs.SetInt("GameOver", 0);
      // Shown after the Update frame timer reaches 300. Close gives up on the attempt and reloads
      // scene 0.
      if(noInternetMessage)
      {
        GUI.Label(new Rect(Screen.width/40, Screen.height/9, Screen.width/5, Screen.height/5), "", frameGUI.GetStyle("SlowInternet"));
        if(GUI.Button(new Rect(16*Screen.width/61, 16*Screen.height/37, Screen.width/18, Screen.height/10), "", frameGUI.GetStyle("Close")))
        {
          connecting = false;
          internetTimer = 0;
          noInternetMessage = false;
          playButtonSound();
          canClickPlay = true;
          connectFb = false;
          Application.LoadLevel(0);
        }
      }
      GUI.EndGroup();
    }
    // Set to 1 by checkConnection after its last failed attempt.
    if(PlayerPrefs.GetInt("NoInternet") == 1)
    {
      PlayerPrefs.SetInt("settingsmenu", 0);
      PlayerPrefs.SetInt("instructionmenu", 0);
      PlayerPrefs.SetInt("exitMenu", 0);
      GUI.BeginGroup(new Rect(Screen.width/3, 4*Screen.height/13, Screen.width/3, 5714*Screen.height/10000));
      GUI.Box(new Rect(0,0,Screen.width/3, 5714*Screen.height/10000), "", frameGUI.GetStyle ("noInternetMenu"));
      if(GUI.Button(new Rect(16*Screen.width/61, 16*Screen.height/37, Screen.width/18, Screen.height/10), "", frameGUI.GetStyle("Close")))
      {
        playButtonSound();
        PlayerPrefs.SetInt("NoInternet", 0);
      }
      GUI.EndGroup();
    }

		GUI.BeginGroup (new Rect(8*Screen.width/10, 0, Screen.width/5, 12*Screen.height/13));
		GUI.Box (new Rect(0,0,Screen.width/5, 12*Screen.height/13), "", frameGUI.GetStyle ("BlankMenu")); 
		// Play is grey and does nothing while a Facebook connect is in progress (canClickPlay is
		// false); OnGUI turns it back on once a session exists.
		if(canClickPlay){
			if (GUI.Button (new Rect(Screen.width/60, Screen.height/20, Screen.width/6, Screen.height/3), "", frameGUI.GetStyle("Play"))) {
        playButtonSound();
		 		Application.LoadLevel(1);
			}
		} else {
			if (GUI.Button (new Rect(Screen.width/60, Screen.height/20, Screen.width/6, Screen.height/3), "", frameGUI.GetStyle("PlayGrey"))) {
        playButtonSound();
			}
		}
		if (!loggedIn) {
			// clickFbOnce is tested after the button, so extra clicks during an attempt are drawn
			// but ignored. internet is set to true ahead of the check so the connecting overlay
			// (connectFb && internet) shows until checkConnection clears it on failure.
			if (GUI.Button (new Rect (Screen.width/60, 5*Screen.height/12, Screen.width/6, Screen.height/3), "" , frameGUI.GetStyle("Facebook")) && clickFbOnce) {
        connecting=true;
        internetTimer = 0;
        noInternetMessage=false;
        canClickPlay=false;
        clickFbOnce=false;
				fbClicked = true;
        playButtonSound();
        connectFb = true;
        internet = true;
        PlayerPrefs.SetInt("settingsMenu", 0);
        PlayerPrefs.SetInt("instructionMenu", 0);
        PlayerPrefs.SetInt("exitMenu", 0);
        PlayerPrefs.SetInt("GameOver",0);
				StartCoroutine (checkConnection ());
			}
		}
		if (loggedIn) {
			// Sends an app request only after checkConnection confirms the network;
			// "Connecting..." shows until then.
			if (GUI.Button (new Rect(Screen.width/60, 5*Screen.height/12, Screen.width/6, Screen.height/3), "", frameGUI.GetStyle("Friends")) && clickAppRequestOnce) {
				appConnect = true;
				clickAppRequestOnce = false;
				appReqClicked = true;
        playButtonSound();
				StartCoroutine(checkConnection());
			}
      if(appConnect){
        GUI.Label(new Rect(Screen.width/60, 5*Screen.height/13, Screen.width/8, Screen.height/10), "Connecting...", fbFontGUI);
      }
		}
    // Settings, Exit and Instructions are all ignored while connecting is true.
    if(GUI.Button(new Rect(Screen.width/100, 7*Screen.height/9, Screen.width/18, Screen.height/10), "", frameGUI.GetStyle("Settings")) && !connecting)
    {
      playButtonSound();
      PlayerPrefs.SetInt("NoInternet", 0);
      PlayerPrefs.SetInt("settingsMenu", 1);
      PlayerPrefs.SetInt("instructionMenu", 0);
      PlayerPrefs.SetInt("exitMenu", 0);
      PlayerPrefs.SetInt("GameOver",0);
    }
    if(GUI.Button(new Rect(2*Screen.width/15, 7*Screen.height/9, Screen.width/18, Screen.height/10), "", frameGUI.GetStyle("Exit")) && !connecting)
    {
      playButtonSound();
      PlayerPrefs.SetInt("NoInternet", 0);
      PlayerPrefs.SetInt("instructionMenu", 0);
      PlayerPrefs.SetInt("settingsMenu", 0);
      PlayerPrefs.SetInt("exitMenu", 1);
      PlayerPrefs.SetInt("GameOver",0);
    }
    if(GUI.Button(new Rect(Screen.width/14, 7*Screen.height/9, Screen.width/18, Screen.height/10), "", frameGUI.GetStyle("Instructions")) && !connecting)
    {
      PlayerPrefs.SetInt("NoInternet", 0);
      PlayerPrefs.SetInt("exitMenu", 0);
      PlayerPrefs.SetInt("GameOver",0);
      Application.LoadLevel(2);
    }
		GUI.EndGroup ();
    // GameOver set to 1 replaces the settings and exit popups with the results panel.
    if(PlayerPrefs.GetInt("GameOver") == 0)
    {
      if(PlayerPrefs.GetInt("settingsMenu") == 1)
      {
        GUI.BeginGroup(new Rect(Screen.width/3, 4*Screen.height/13, Screen.width/3, 5714*Screen.height/10000));
        GUI.Box(new Rect(0,0,Screen.width/3, 5714*Screen.height/10000), "", frameGUI.GetStyle ("settingsMenu"));
        // Only the block matching the current jumpInt normally runs. It marks that option's
        // texture active, draws the three-option toolbar and saves whichever index the toolbar
        // returns.
        if(jumpInt==0)
        {
          jumpLevel[0] = activeL;
          jumpLevel[1] = inactiveM;
          jumpLevel[2] = inactiveH;
          jumpInt = GUI.Toolbar (new Rect (Screen.width/6.5f, (15*Screen.height/93 + Screen.height/55), 2*Screen.width/13, Screen.height/8), jumpInt, jumpLevel, "label");
          PlayerPrefs.SetInt("Jump Sens", jumpInt);
        }
        if(jumpInt==1)
        {
          jumpLevel[1] = activeM;
          jumpLevel[0] = inactiveL;
          jumpLevel[2] = inactiveH;
          jumpInt = GUI.Toolbar (new Rect (Screen.width/6.5f, (15*Screen.height/93 + Screen.height/55), 2*Screen.width/13, Screen.height/8), jumpInt, jumpLevel, "label");
          PlayerPrefs.SetInt("Jump Sens", jumpInt);
        }
        if(jumpInt==2)
        {
          jumpLevel[2] = activeH;
          jumpLevel[1] = inactiveM;
          jumpLevel[0] = inactiveL;
          jumpInt = GUI.Toolbar (new Rect (Screen.width/6.5f, (15*Screen.height/93 + Screen.height/55), 2*Screen.width/13, Screen.height/8), jumpInt, jumpLevel, "label");
          PlayerPrefs.SetInt("Jump Sens", jumpInt);
        }
        // Besides saving the index, each sound block applies it to the menu music at once and
        // mirrors it in "MuteSound".
        if(soundInt==0)
        {
          soundLevel[0] = activeSound;
          soundLevel[1] = inactiveMute;
          soundInt = GUI.Toolbar (new Rect (Screen.width/6.5f, (23*Screen.height/73 + Screen.height/55), Screen.width/10, Screen.height/8), soundInt, soundLevel, "label");
          PlayerPrefs.SetInt("Sound Level", soundInt);
          GetComponent<AudioSource>().mute = false;
          PlayerPrefs.SetInt("MuteSound", 0);
        }
        if(soundInt==1)
        {
          soundLevel[1] = activeMute;
          soundLevel[0] = inactiveSound;
          soundInt = GUI.Toolbar (new Rect (Screen.width/6.5f, (23*Screen.height/73 + Screen.height/55), Screen.width/10, Screen.height/8), soundInt, soundLevel, "label");
          PlayerPrefs.SetInt("Sound Level", soundInt);
          GetComponent<AudioSource>().mute = true;
          PlayerPrefs.SetInt("MuteSound", 1);
        }
        if(GUI.Button(new Rect(4*Screen.width/15, 16*Screen.height/35, Screen.width/18, Screen.height/10), "", frameGUI.GetStyle("Close")))
        {
          playButtonSound();
          PlayerPrefs.SetInt("settingsMenu", 0);
        }
        GUI.EndGroup();
      }
    
      if(PlayerPrefs.GetInt("exitMenu")==1)
      {
        GUI.BeginGroup(new Rect(Screen.width/3, 4*Screen.height/13, Screen.width/3, 5714*Screen.height/10000));
        GUI.Box(new Rect(0,0,Screen.width/3, 5714*Screen.height/10000), "", frameGUI.GetStyle ("exitMenu"));
        // Quit ends the application in a player build.
        if(GUI.Button(new Rect(Screen.width/6-Screen.width/8, Screen.height*16/45, Screen.width/12, Screen.height/10), "", frameGUI.GetStyle("Yes")))
        {
          playButtonSound();
          PlayerPrefs.SetInt("GameOver",0);
          Application.Quit();
        }
        if(GUI.Button(new Rect(Screen.width/6+Screen.width/24, Screen.height*16/45, Screen.width/12, Screen.height/10), "", frameGUI.GetStyle("No")))
        {
          playButtonSound();
          PlayerPrefs.SetInt("exitMenu",0);
        }
        GUI.EndGroup();
      }
    }
    else
    {
      // The panel style depends on the login state, and the scores shown are the saved "Current
      // Score" and "High Score".
      GUI.BeginGroup(new Rect(Screen.width/3, 4*Screen.height/13, Screen.width/3, 4*Screen.height/7));
      if(loggedIn)
      {
        GUI.Box(new Rect(0,0,Screen.width/3, 4*Screen.height/7), "", frameGUI.GetStyle ("gameOverNoFacebookMenu"));
      }
      if(!loggedIn)
      {
        GUI.Box(new Rect(0,0,Screen.width/3, 4*Screen.height/7), "", frameGUI.GetStyle ("gameOverFacebookMenu"));
      }
      GUI.Label(new Rect(Screen.width/6-Screen.width/16, Screen.height/11, Screen.width/8, Screen.height/8), PlayerPrefs.GetInt("Current Score").ToString(), scoreFontGUI);
      GUI.Label(new Rect(Screen.width/6-Screen.width/16, Screen.height/2.40f, Screen.width/8, Screen.height/5), PlayerPrefs.GetInt("High Score").ToString(), scoreFontGUI);
      if(loggedIn)
      {
        // The feed post waits on checkConnection; clickFeedOnce blocks repeats until it finishes.
        if(GUI.Button(new Rect(2*Screen.width/19, Screen.height/4.65f, Screen.width/8, Screen.height/5), "", frameGUI.GetStyle("Brag")) && clickFeedOnce)
        {
          feedConnect=true;
          clickFeedOnce = false;
          feedClicked = true;
          playButtonSound();
          StartCoroutine(checkConnection());
        }
        if(feedConnect)
        {
          GUI.Label(new Rect(Screen.width/100, 4*Screen.height/14, Screen.width/8, Screen.height/10), "Connecting...", fbFontGUI);
        }
      }
      if(!loggedIn)
      {

        if(GUI.Button(new Rect(2*Screen.width/19, Screen.height/4.65f, Screen.width/8, Screen.height/5), "", frameGUI.GetStyle("BragGrey")))
        {
          playButtonSound();
        }
      }
      // Closes the results panel and opens the exit popup, which draws from the next frame on.
      if(GUI.Button(new Rect(Screen.width/6-Screen.width/7, Screen.height/2.20f, Screen.width/18, Screen.height/10), "", frameGUI.GetStyle("Exit")))
      {
        playButtonSound();
        PlayerPrefs.SetInt("GameOver", 0);
        PlayerPrefs.SetInt("exitMenu",1);
      }
      if(GUI.Button(new Rect(Screen.width/6+Screen.width/12, Screen.height/2.20f, Screen.width/18, Screen.height/10), "", frameGUI.GetStyle("Close")))
      {
        playButtonSound();
        PlayerPrefs.SetInt("GameOver",0);
      }
      GUI.EndGroup();
    }

    // Any live session re-enables Play and shows the scores panel once a request has been made.
    if(FB.IsLoggedIn)
    {
      canClickPlay=true;

      if (scoresUpdated){  
        scoresGui();
      }
    }
  }
  
  /// <summary>
  /// Draws the left-fifth panel in one of two views, switched by facebookScore and worldScore. An
  /// invisible button on each half of the header switches between them. Rows are Screen.height/7
  /// tall and shifted up by scrollPosition.y. scoresLength becomes the row height times (row count
  /// + 2); with 10 rows and a height of 700 that is 1200, so scrollScores caps scrolling at 500.
  /// </summary>
  void scoresGui(){
    if (facebookScore) {
      loggedIn = true;
      GUILayout.BeginArea(new Rect(0, 0, Screen.width/5, Screen.height), string.Empty, frameGUI.GetStyle ("FacebookMenu"));
      // Switching to the world view starts a connectivity check, and checkConnection then runs
      // sendParseData to upload this player's score.
      if (GUI.Button (new Rect (Screen.width/10, 0, Screen.width/10, Screen.height/5), "", clearStyle.button)) {
        facebookScore = false;
        scrollPosition.y=0;
        worldScore = true;
        worldScoreClicked = true;
        StartCoroutine(checkConnection());
      }
      Rect scrollingFrame = new Rect();
      if (scores != null) {
        int i = 0;
        foreach (object score in scores) { 
          Dictionary<string,object> entry = (Dictionary<string,object>)score;
          Dictionary<string,object> user = (Dictionary<string,object>)entry ["user"];
          string userName = ((string)user ["name"]).Split (new char[]{ ' ' }) [0] + '\n';
          string userScore = string.Empty + entry ["score"];
          GUI.BeginGroup (new Rect (0, 2 * Screen.height / 9, Screen.width / 5, 72 * Screen.height / 101));
          scrollingFrame = new Rect (0, Screen.height / 7 * i - scrollPosition.y, Screen.width / 5, Screen.height / 7);
          GUI.BeginGroup (scrollingFrame);
          GUI.Box (new Rect (Screen.width / 100, Screen.height / 25, Screen.width / 35, Screen.height / 15), "", frameGUI.GetStyle ("Rank"));
          GUI.Label (new Rect (Screen.width / 50, Screen.height / 18, Screen.width / 20, Screen.height / 20), (i + 1) + "", fbFontGUI);
          GUI.Label (new Rect (Screen.width / 9, Screen.height / 27, Screen.width / 15, Screen.height / 30), userScore, scoreFontGUI);
          Texture pictureTexture;
          if (friendImages.TryGetValue ((string)user ["id"], out pictureTexture)) {
            GUI.Box (new Rect (Screen.width / 25, 0, Screen.width / 14, Screen.height / 7), "", frameGUI.GetStyle ("FBWindow")); 
            GUI.DrawTexture (new Rect (4 * Screen.width / 85, Screen.height / 80, 2 * Screen.width / 35, 2 * Screen.height / 27), pictureTexture);
          }
           
          GUI.Label (new Rect (2 * Screen.width / 47, 4 * Screen.height / 44, Screen.width / 15, Screen.height / 30), userName, FBskin.GetStyle ("textOnly"));


          i++;
          GUI.EndGroup ();
          GUI.EndGroup ();
        }
      } else {
        GUI.Label (new Rect (Screen.width / 10, 4 * Screen.height / 9, Screen.width / 8, Screen.height / 3), "Loading...", fbFontGUI);
      }
      // When scores is empty or null, scrollingFrame keeps its zero default and scoresLength
      // becomes just the scroll offset.
      scoresLength = scrollingFrame.y + 3 * scrollingFrame.height + scrollPosition.y;
      GUILayout.EndArea (); 
    }

    if (worldScore) {
      GUI.Box(new Rect (2*Screen.width/11, -Screen.height/50, Screen.width/5, Screen.height/5), "", frameGUI.GetStyle ("WorldScore"));

      GUI.Label(new Rect (Screen.width/5, -Screen.height/50, Screen.width/5, Screen.height/5), userWorld+"/"+totalWorld, scoreFontGUI);
      GUILayout.BeginArea(new Rect(0, 0, Screen.width/5, Screen.height), string.Empty, frameGUI.GetStyle ("WorldMenu"));
       
      if (GUI.Button (new Rect (0, 0, Screen.width/10, Screen.height/5), "", clearStyle.button)) {
        worldScore = false;
        scrollPosition.y=0;
        facebookScore = true;
      }

      // checkConnection clears checkWorldInternet when the world-score check fails; Close resets
      // it and returns to the Facebook view.
      if (!checkWorldInternet){
        GUI.BeginGroup(new Rect(Screen.width/3, 4*Screen.height/13, Screen.width/3, 5714*Screen.height/10000));
        GUI.Box(new Rect(0,0,Screen.width/3, 5714*Screen.height/10000), "", frameGUI.GetStyle ("connectingMenu"));

        GUI.Label(new Rect(Screen.width/40, Screen.height/9, Screen.width/5, Screen.height/5), "", frameGUI.GetStyle("SlowInternet"));
        if(GUI.Button(new Rect(16*Screen.width/61, 16*Screen.height/37, Screen.width/18, Screen.height/10), "", frameGUI.GetStyle("Close")))
        {
          checkWorldInternet = true;
          worldScore = false;
          facebookScore = true;
        }
        GUI.EndGroup();
      }
       
      if (!showWorldData){
        
        if (worldScoreClicked) {
          GUI.Label (new Rect (Screen.width/15, 10*Screen.height/15, Screen.width/9, Screen.height/5), "Connecting...", fbFontGUI);
        }
         
        // Refresh is ignored while the world-score upload check is pending or a refresh is already
        // running; checkConnection then starts getParseData.
        if(GUI.Button (new Rect (Screen.width/22, 5*Screen.height/11, Screen.width/9, Screen.height/5), "", frameGUI.GetStyle("Refresh")) && !refreshWorldPressed && !worldScoreClicked){
          refreshWorldPressed = true;
          refreshWorldClicked = true;
          StartCoroutine(checkConnection());
        }

        if (refreshWorldPressed) {
          GUI.Label (new Rect (Screen.width/15, 10*Screen.height/15, Screen.width/9, Screen.height/5), "Updating...", fbFontGUI);
        }
      }

      if(showWorldData){
        Rect scrollingFrame = new Rect ();
        int j = 0;
        // The lock keeps the task continuation in getParseData from adding entries while this loop
        // reads them.
        lock (parseList)
        foreach (List<string> currentEntry in parseList) {
          string currentScore = currentEntry [0];
          string currentName = currentEntry [1];
          GUI.BeginGroup (new Rect (0, 2 * Screen.height / 9, Screen.width / 5, 72 * Screen.height / 101));
          scrollingFrame = new Rect (0, Screen.height / 7 * j - scrollPosition.y, Screen.width / 5, Screen.height / 7);
          GUI.BeginGroup (scrollingFrame);
          GUI.Box (new Rect (Screen.width / 100, Screen.height / 25, Screen.width / 35, Screen.height / 15), "", frameGUI.GetStyle ("Rank"));
          GUI.Label (new Rect (Screen.width / 50, Screen.height / 18, Screen.width / 20, Screen.height / 20), (j + 1) + "", fbFontGUI);
          GUI.Label (new Rect (Screen.width / 9, Screen.height / 18, Screen.width / 15, Screen.height / 30), currentScore, scoreFontGUI);
           GUI.Label (new Rect (2 * Screen.width / 47, 2 * Screen.height / 31, Screen.width / 15, Screen.height / 30), currentName,  FBskin.GetStyle ("textOnly"));
          
          j++;
          GUI.EndGroup ();
          GUI.EndGroup ();
        }
        scoresLength = scrollingFrame.y + 3 * scrollingFrame.height + scrollPosition.y;
      }
      GUILayout.EndArea (); 
    }
  }

  /// <summary>
  /// Logs the focus state through Util.Log.
  /// </summary>
  void onScoresFocus(bool hasFocus) {
    Util.Log("hasFocus " + (hasFocus?"Y":"N"));
  }
  
  /// <summary>
  /// Only x is tested, because the panel spans the full height of the left fifth of the screen.
  /// </summary>
  bool isInScoresArea(Vector2 p) {
    return p.x < scoresWidth;
  }
  
  /// <summary>
  /// The upper bound is applied before the lower one, so content shorter than the screen scrolls to
  /// 0. For example, scoresLength 500 with height 700 gives a bound of -200, which then becomes 0.
  /// </summary>
  void scrollScores(float delta) {
    scrollPosition.y += delta;
    if (scrollPosition.y >  scoresLength - Screen.height) {
       scrollPosition.y = scoresLength - Screen.height;
    }
    if (scrollPosition.y < 0) {
       scrollPosition.y = 0;
    }
  }
  
  /// <summary>
  /// Posts a feed story carrying the saved "Current Score".
  /// </summary>
  void Feed() {
    FB.Feed(linkCaption: "Elemental Run", 
            linkName: "Sample Studio", 
            toId: null,
            link: "studio.example",
            linkDescription: "I just scored " + PlayerPrefs.GetInt("Current Score").ToString() + " point(s) on Elemental Run! Think you can top that? Check the Android and IOS app store for Elemental Run!",
            picture: "studio.example/uploads/feed.png");
  }
  /// <summary>
  /// Opens Facebook's request dialog with a fixed message and title.
  /// </summary>
  void appRequest() {
    FB.AppRequest(
      message: "Hey! Come check out this awesome new game i've been playing!",
      title: "Elemental Run"
      );
  }

 
  /// <summary>
  /// Handles the per-frame work: mirroring the sound setting, the connect timeout, Escape to open
  /// the exit popup, and touch, wheel and mouse-drag scrolling of the scores panel.
  /// </summary>
  void Update() {
    if(soundInt==0)
    {
      PlayerPrefs.SetInt("Game Sound",0);
    }
    else
    {
      PlayerPrefs.SetInt("Game Sound",1);
    }
    if(connectFb && internet)
    {
      internetTimer = internetTimer + 1;
      if(internetTimer >= 300)
      {
        noInternetMessage = true;
      }
    }
    if(Input.GetKeyDown(KeyCode.Escape) && !connecting)
    {
            PlayerPrefs.SetInt("NoInternet", 0);
            PlayerPrefs.SetInt("instructionMenu", 0);
            PlayerPrefs.SetInt("settingsMenu", 0);
            PlayerPrefs.SetInt("exitMenu", 1);
            PlayerPrefs.SetInt("GameOver",0);
    }

    if (Input.touches.Length > 0) {
      Touch touch = Input.touches[0];
      if (isInScoresArea(touch.position) && touch.phase == TouchPhase.Moved) {
        // Touch deltas are multiplied by 3. Screen y grows upward, so dragging up raises the
        // scroll offset and moves the rows up.
        scrollScores(touch.deltaPosition.y * 3);
      }
    }
    if (Input.GetAxis("Mouse ScrollWheel") < 0) {
      scrollScores(MouseScrollStep);
    }
    else if (Input.GetAxis("Mouse ScrollWheel") > 0) {
      scrollScores(-MouseScrollStep);
    }
    // The first frame of a press only records the position; mouseDragging stops that frame from
    // scrolling by the jump from an old mouseLastPos.
    if (Input.GetMouseButton(0) && isInScoresArea(Input.mousePosition)) {
      if (mouseDragging) { 
        scrollScores(Input.mousePosition.y - mouseLastPos.y); 
      }
      mouseLastPos = Input.mousePosition;
      mouseDragging = true;
    }
    else {
      mouseDragging = false;
    }
     
  }

  /// <summary>
  /// Fetches a fixed web address up to three times. After three failures it opens the NoInternet
  /// popup; after the first success it leaves the loop at once. It then runs every action whose
  /// *Clicked flag is set, each with its own no-network handling. While fbClicked is set, each pass
  /// also waits one second.
  /// </summary>
  public IEnumerator checkConnection()
  {
    WWW www = new WWW("https://www.google.com");
    int retryURL = 0;
    int maxRetryURL = 3;
    yield return www;
    while(retryURL < maxRetryURL)
    {
      if(fbClicked)
      {
        yield return new WaitForSeconds(1);
      }
      if(www.error != null)
      {
        connecting=false;
        internet = false;
        // Trace of all failures: retryURL 0 and 1 each fetch again, and at 2 the popup flag is set
        // and the loop ends.
        if(retryURL == (maxRetryURL-1))
        {
          PlayerPrefs.SetInt("settingsMenu", 0);
          PlayerPrefs.SetInt("instructionMenu", 0);
          PlayerPrefs.SetInt("exitMenu", 0);
          PlayerPrefs.SetInt("NoInternet", 1);
        }
        else
        {
          www = new WWW("https://www.google.com");
          yield return www;
        }
      }
      else
      {
        connecting=false;
        internet = true;
        // Setting retryURL to the maximum, followed by the increment below, ends the loop.
        retryURL = maxRetryURL;
      }
      retryURL = retryURL + 1;
    }
    if(fbClicked)
    {
      if(!internet)
      {
        connecting=false;
        Debug.Log("No Internet");
        noInternetMessage = false;
        clickFbOnce = true;
        canClickPlay = true;
        fbClicked = false;
      }
      else
      {
        connecting=false;
        noInternetMessage = false;
        // An existing session needs no login, so in that case only the flags are cleared.
        // Otherwise init runs again and Login asks for friend and publish permissions, with
        // LoginCallback handling the result.
        if(!FB.IsLoggedIn)
        {
          enabled = true; 
          FB.Init(SetInit, OnHideUnity,null);
          yield return new WaitForSeconds(0);
          loggedIn = false;
          canClickPlay = true;
          connectFb = false;
          clickFbOnce=true;
          FB.Login("user_friends,publish_actions", LoginCallback);
          yield return new WaitForSeconds(0);
          saveLoadScores();
      }
          fbClicked = false;
      }
    }
    if(appReqClicked)
    {
      if(!internet)
      {
        appConnect=false;
        Debug.Log("No Internet");
        appReqClicked = false;
      }
      else
      {
        yield return new WaitForSeconds(1);
        appConnect=false;
        clickAppRequestOnce = true;
        appRequest();
      }
      appReqClicked = false;
    }
    if(feedClicked)
    {
      if(!internet)
      {
        feedConnect=false;
        Debug.Log("No Internet");
        feedClicked = false;
      }
      else
      {
        yield return new WaitForSeconds(1);
        feedConnect=false;
        clickFeedOnce = true;
        Feed();
      }
      feedClicked = false;
    }

    // With no network the slow-internet popup in scoresGui is shown; with a connection, the score
    // upload starts after one second.
    if(worldScoreClicked)
    {
      if(!internet)
      {
        worldScoreClicked=false;
        checkWorldInternet = false;
      }
      else
      {
        yield return new WaitForSeconds(1);
        StartCoroutine(sendParseData());
      }
      worldScoreClicked = false;
    }

    if(refreshWorldClicked)
    {
      if(!internet)
      {
        refreshWorldClicked = false;
      }
      else
      {
        yield return new WaitForSeconds(1);
        StartCoroutine(getParseData());
      }
      refreshWorldClicked = false;
    }
  }

  /// <summary>
  /// Plays only when sound is on. It reads the position from a Camera on this same GameObject, so
  /// the script must sit on a camera.
  /// </summary>
  private void playButtonSound()
  {
    if(soundInt==0)
    {
      AudioSource.PlayClipAtPoint(buttonSound, GetComponent<Camera>().transform.position);
    }
  }
}
