/*
 * Drives the player in a touch-controlled platform runner: a vertical swipe released on the left
 * half of the screen launches a jump whose speed grows with swipe length, and extra gravity is
 * added by hand each frame. Collisions go through collideFunction, which compares the platform tag
 * with ColorSwap.currentColor, while touching anything still rising, missing a block's width or
 * dropping below y -30 starts gameOverMenu. That coroutine plays a death animation, has
 * fullAdFunction store scores in PlayerPrefs, then reloads scene 0 unless a video was spawned.
 * Static fields share airborne state, position and bonus flags with other scripts.
 */
using UnityEngine;
using System.Collections;

public class CircleJump : MonoBehaviour
{
  //SOUND
  public AudioClip iceDeathSound;
  public AudioClip fireDeathSound;
  public Camera mainCam;


  //GUI
  public GUIStyle fontGUI;
  public GUISkin frameGUI;
  public GameObject adColonyVidPrefab;

  //INT
  private float jump = 70f;
  /// <summary>
  /// Divisor turning swipe pixels into launch speed; Update overwrites it every frame from
  /// jumpSens, so this value is only a default.
  /// </summary>
  private float dampJump = 2.5f;
  private float gravity = 9.81f;
  /// <summary>
  /// Manual fall acceleration is gravity × gravityBoost = 9.81 × 22 ≈ 215.8 units per second
  /// squared, applied through velocity in Update and startJump.
  /// </summary>
  private int gravityBoost = 22;

  //FLOAT
  private float jumpingTime;
  private float deathTime;
  /// <summary>
  /// Grace window in seconds: a swipe released up to 0.05 s after leaving a platform still counts
  /// as a jump.
  /// </summary>
  private float jumpDelay = .05f;
  private float timePlatformExit;

  //BOOL
  private bool fallDown = true;
  private bool isJumping;
  /// <summary>
  /// Set on the jump's first frame and cleared on a safe landing; ColorSwap reads it to allow a
  /// color swap in the air.
  /// </summary>
  public static bool airBourne;
  public static bool onPlatform = true;
  /// <summary>
  /// Lets gameOverMenu run its death sequence once per run, since Update calls it every frame while
  /// below y -30; ColorSwap also stops changing renderers once it is set.
  /// </summary>
  public static bool gameOverOnce;
  private string displayText;

  //FLOAT
  public static float ballPosition;
  public static float ballHeight;
  private bool comingDown;

  //FLOAT
  private float jumpTime = .125f;
  private Vector2 touchDeltaPosition;
  private Vector2 touchPosition;

  //INT
  public static int playerPoints;
  /// <summary>
  /// Read from the Jump Sens key: 0, 1 or any other value maps to dampJump 3.5, 2.5 or 1.5, so
  /// higher values give higher jumps for the same swipe.
  /// </summary>
  public static int jumpSens = 1;

  //BOOL
  public static bool canGetPoints;
  private bool newHighScore;

  //INT
  private int highScore;
  private bool canLoadMenu;

  //VECTOR3
  private Vector3 startpos;
  private Vector3 endpos;

  //ANIMATION
  private Animator animIce;
  private Animator animFire;

  //OBJECTS
  public GameObject iceMan;
  public GameObject fireMan;
  /// <summary>
  /// Pick which death animation gameOverMenu plays; both false gives the branch with no animation
  /// or sound.
  /// </summary>
  private bool fireOnIceDeath;
  private bool iceOnFireDeath;
  private GameObject adColonyVid;

  //BONUS POINTS
  public static bool hitOne;
  public static bool hitTwo;
  public static bool hitThree;
  public static bool hitFour;
  public static bool hitFive;
  public static bool hitSix;
  public static bool hitSeven;
  public static bool hitEight;

  private bool swiped;

  /// <summary>
  /// Sets onPlatform every physics step while touching any tagged platform, so an exit from one
  /// block is undone while another is still under the player.
  /// </summary>
  void OnCollisionStay2D(Collision2D theCollision)
  {
    if (theCollision.gameObject.tag == "Ice" || theCollision.gameObject.tag == "Fire" || theCollision.gameObject.tag == "Neutral")
    {
      onPlatform = true;
    }
  }

  /// <summary>
  /// Records when the player left a tagged platform so Update can apply the jumpDelay grace window.
  /// </summary>
  void OnCollisionExit2D(Collision2D theCollision)
  {
    if (theCollision.gameObject.tag == "Ice" || theCollision.gameObject.tag == "Fire" || theCollision.gameObject.tag == "Neutral")
    {
      onPlatform = false;
      timePlatformExit = Time.time;
    }
  }

  /// <summary>
  /// Any new contact re-enables one color swap and switches both characters to walking. A falling
  /// player goes to collideFunction; a rising one ends the run only if more than 0.1 s has passed
  /// since the jump began.
  /// </summary>
  void OnCollisionEnter2D(Collision2D theCollision)
  {
    ColorSwap.canColorSwap = true;
    animIce.SetBool("IceWalk", true);
    animIce.SetBool("IceJump", false);
    animFire.SetBool("FireWalk", true);
    animFire.SetBool("FireJump", false);
    if (fallDown == true)
    {
      collideFunction(theCollision.transform.position.y, theCollision.gameObject);
    }
    if (fallDown == false && Time.time > jumpingTime + .1f)
    {
      StartCoroutine(this.gameOverMenu());
    }
  }

  /// <summary>
  /// Statics keep their values across scene loads, so shared flags, score and position are reset
  /// here before each run; Full Ad is created only when missing so its death counter carries over
  /// between runs.
  /// </summary>
  void Start()
  {
    if (PlayerPrefs.HasKey("Player Dead"))
    {
      PlayerPrefs.DeleteKey("Player Dead");
    }
    hitOne = true;
    hitTwo = true;
    hitThree = true;
    hitFour = true;
    hitFive = true;
    hitSix = true;
    hitSeven = true;
    hitEight = true;
    canLoadMenu = false;
    canGetPoints = true;
    fireOnIceDeath = false;
    iceOnFireDeath = false;
    gameOverOnce = false;
    animIce = iceMan.GetComponent (typeof(Animator)) as Animator;
    animIce.SetBool ("IceWalk", true);
    animIce.SetBool ("IceJump", false);
    animIce.SetBool ("IceDeath", false);
    animIce.SetBool ("IceFreeze", false);
    animIce.SetBool ("WalkDeath", false);
    animFire = fireMan.GetComponent (typeof(Animator)) as Animator;
    animFire.SetBool ("FireWalk", true);
    animFire.SetBool ("FireJump", false);
    animFire.SetBool ("FireDeath", false);
    animFire.SetBool ("FireFreeze", false);
    animFire.SetBool ("WalkDeath", false);
    // Cleared each run; fullAdFunction sets it to 1 only when an existing high score is beaten.
    PlayerPrefs.SetInt ("getScore", 0);
    if (PlayerPrefs.HasKey ("Full Ad")) {
    } else {
      PlayerPrefs.SetInt ("Full Ad", 0);
    }
    if (PlayerPrefs.HasKey ("High Score")) {
      highScore = PlayerPrefs.GetInt ("High Score");
    } else {
      highScore = 0;
    }
    if (PlayerPrefs.HasKey ("Jump Sens")) {
      jumpSens = PlayerPrefs.GetInt ("Jump Sens");
    } else {
      jumpSens = 1;
    }
    Screen.orientation = ScreenOrientation.LandscapeRight;
    Time.timeScale = 1f;
    transform.position = new Vector3 (-20f, -19.735f, -9f);
    // Zeroes only vertical velocity, keeping any horizontal speed.
    GetComponent<Rigidbody2D> ().velocity = new Vector2 (GetComponent<Rigidbody2D> ().velocity.x, 0);
    isJumping = false;
    airBourne = false;
    newHighScore = false;
    onPlatform = true;
    playerPoints = 0;
  }

  void Update()
  {
    // Remapped every frame so a changed jumpSens takes effect without a restart.
    if (jumpSens == 0)
    {
      dampJump = 3.5f;
    } else if (jumpSens == 1)
    {
      dampJump = 2.5f;
    } else
    {
      dampJump = 1.5f;
    }
    // Falling out of the level gives the plain game over: the death flags are cleared so no
    // colored death plays, and gameOverOnce stops the repeated calls from rerunning it.
    if (this.transform.position.y < -30)
    {
      fireOnIceDeath = false;
      iceOnFireDeath = false;
      StartCoroutine(this.gameOverMenu());
    }
    if (Input.touchCount > 0)
    {
      // Only touch 0 on the left half drives jumping; the right half belongs to ColorSwap.
      if (Input.GetTouch (0).phase == TouchPhase.Began)
      {
        if (Input.GetTouch(0).position.x < Screen.width / 2)
        {
          swiped = false;
          touchDeltaPosition = Input.GetTouch (0).position;
          startpos = new Vector3 (touchDeltaPosition.x, touchDeltaPosition.y, 0);
        }
      }
    }
    if (Input.touchCount > 0)
    {
      if (Input.GetTouch (0).phase == TouchPhase.Moved)
      {
        if (Input.GetTouch(0).position.x < Screen.width / 2)
        {
          swiped = true;
        }
      }
    }
    if (Input.touchCount > 0)
    {
      if (Input.GetTouch (0).phase == TouchPhase.Stationary)
      {
        if (Input.GetTouch(0).position.x < Screen.width / 2)
        {
          swiped = false;
        }
      }
    }
    // A jump fires only on release after the touch has moved, since swiped is set by Moved and
    // cleared by Stationary.
    if ((Input.touchCount > 0) && (Input.GetTouch(0).phase == TouchPhase.Ended) && ((!isJumping || (!airBourne))))
    {
      if (Input.GetTouch (0).position.x < Screen.width / 2)
      {
        // Allowed while on a platform or within jumpDelay of leaving one.
        if (onPlatform == true || timePlatformExit + jumpDelay > Time.time)
        {
          if (swiped == true)
          {
            touchPosition = Input.GetTouch(0).position;
            endpos = new Vector3 (touchPosition.x, touchPosition.y, 0);
            // Only vertical swipe length counts, in either direction. Example: a 200-pixel swipe
            // with dampJump 2.5 gives 80; 300 pixels gives 120, clamped to 100.
            jump = Mathf.Clamp (Mathf.Abs (endpos.y - startpos.y) / dampJump, 0, 100);
            jumpingTime = Time.time;
            isJumping = true;
            fallDown = false;
          }
        }
      }
    }
    if (isJumping == true)
    {
      // Launches on the first frame of a jump and applies gravity after jumpTime.
      startJump ();
    }
    // Outside a jump, gravity is added here every frame, including while standing on a platform;
    // during a jump startJump does it instead.
    if (!isJumping || !airBourne)
    {
      GetComponent<Rigidbody2D> ().velocity = new Vector2 (GetComponent<Rigidbody2D> ().velocity.x, GetComponent<Rigidbody2D> ().velocity.y - gravity * gravityBoost * Time.deltaTime);
    }
  }

  void LateUpdate()
  {
    ballPosition = this.transform.position.x;
    ballHeight = this.transform.position.y;
  }

  /// <summary>
  /// Plays the clip at the camera unless MuteSound holds a nonzero value; a missing key reads as 0,
  /// so sound is on by default.
  /// </summary>
  public void playAudio(AudioClip aud)
  {
    if (PlayerPrefs.GetInt ("MuteSound") == 0)
    {
      AudioSource.PlayClipAtPoint (aud, mainCam.transform.position);
    }
  }

  /// <summary>
  /// The first call after a swipe sets upward velocity to jump and marks airBourne, so later calls
  /// skip the launch. After jumpTime it subtracts gravity each frame and, once velocity turns
  /// negative, sets fallDown so the next contact counts as a landing.
  /// </summary>
  public void startJump()
  {
    {
      if (isJumping == true && !airBourne)
      {
        animIce.SetBool ("IceWalk", false);
        animIce.SetBool ("IceJump", true);
        animFire.SetBool ("FireWalk", false);
        animFire.SetBool ("FireJump", true);
        GetComponent<Rigidbody2D> ().velocity = new Vector2 (GetComponent<Rigidbody2D> ().velocity.x, jump);
        airBourne = true;
      }
      if (airBourne == true && Time.time - jumpingTime > jumpTime)
      {
        GetComponent<Rigidbody2D> ().velocity = new Vector2 (GetComponent<Rigidbody2D> ().velocity.x, GetComponent<Rigidbody2D> ().velocity.y - gravity * gravityBoost * Time.deltaTime);
        if(GetComponent<Rigidbody2D>().velocity.y < 0)
        {
          fallDown = true;
        }
      }
    }
  }

  public void OnGUI()
  {
    // Score box in the top-right corner at x = width / 1.14, one eighth of the width wide and
    // height / 4.5 tall; on 1920 × 1080 that is x ≈ 1684 with a 240 × 240 box.
    GUI.BeginGroup(new Rect(Screen.width / 1.14f, 0, Screen.width/8, Screen.height/4.5f), string.Empty, frameGUI.GetStyle("InGameScore"));
    GUI.Label(new Rect(Screen.width / 80, 0, Screen.width / 11, Screen.height / 4.75f), playerPoints.ToString(), fontGUI);
    GUI.EndGroup();
  }

  /// <summary>
  /// Each call stops block movement and marks Player Dead, but only the first call of a run plays
  /// the death, because gameOverOnce is not cleared here.
  /// </summary>
  public IEnumerator gameOverMenu()
  {
    BlockMove.noBlockSpeed = true;
    PlayerPrefs.SetInt("Player Dead", 1);
    if (!gameOverOnce)
    {
      gameOverOnce = true;
      float fireDeathTime;
      float iceDeathTime;
      if (fireOnIceDeath == true)
      {
        animFire.SetBool("FireWalk", false);
        animFire.SetBool("FireJump", false);
        animFire.SetBool("FireDeath", true);
        animFire.SetBool("WalkDeath", true);
        playAudio(fireDeathSound);
        fireDeathTime = animFire.GetCurrentAnimatorStateInfo(0).length;
        deathTime = fireDeathTime;
        PlayerPrefs.SetFloat("DeathTime", deathTime);
        // Scores are saved before the waits, and this call decides through canLoadMenu whether the
        // menu loads at the end.
        fullAdFunction();
        yield return new WaitForSeconds(fireDeathTime);
        animFire.SetBool("FireDeath", false);
        animFire.SetBool("WalkDeath", false);
        animFire.SetBool("FireFreeze", true);
        yield return new WaitForSeconds(.75f);
      } else if (iceOnFireDeath == true)
      {
        animIce.SetBool("IceWalk", false);
        animIce.SetBool("IceJump", false);
        animIce.SetBool("IceDeath", true);
        animIce.SetBool("WalkDeath", true);
        playAudio(iceDeathSound);
        iceDeathTime = animIce.GetCurrentAnimatorStateInfo(0).length;
        deathTime = iceDeathTime;
        PlayerPrefs.SetFloat("DeathTime", deathTime);
        fullAdFunction();
        yield return new WaitForSeconds(iceDeathTime);
        animIce.SetBool("IceDeath", false);
        animIce.SetBool("WalkDeath", false);
        animIce.SetBool("IceFreeze", true);
        yield return new WaitForSeconds(.75f);
      } else
      {
        PlayerPrefs.SetFloat("DeathTime", 0);
        fullAdFunction();
      }
      // False when fullAdFunction spawned the video, so the scene stays; otherwise scene 0 loads
      // with GameOver set.
      if (canLoadMenu == true)
      {
        PlayerPrefs.SetInt("GameOver", 1);
        Application.LoadLevel(0);
      }
    }
  }

  /// <summary>
  /// Neutral blocks are safe for either color. For Ice and Fire the player must overlap the block
  /// horizontally, else the contact is a side hit and ends the run; then currentColor 1 is safe on
  /// Ice and dies on Fire, and -1 the reverse. Safe landings clear isJumping and airBourne so a new
  /// jump can start.
  /// </summary>
  public void collideFunction(float yPosition, GameObject block)
  {
    if (block.tag == "Neutral")
    {
      if (ColorSwap.currentColor == -1)
      {
        isJumping = false;
        airBourne = false;
      }
      if (ColorSwap.currentColor == 1)
      {
        isJumping = false;
        airBourne = false;
      }
      // The block's top is its y plus half its scale.y; a player more than 0.1 below it is snapped
      // up. Example: a block at y -22 with scale.y 4 has its top at -20, so a player at -20.2
      // moves to -20 while one at -20.05 stays.
      if (this.transform.position.y < block.transform.position.y + (block.transform.localScale.y / 2) - .1f)
      {
        this.transform.position = new Vector3(transform.position.x, block.transform.position.y + (block.transform.localScale.y / 2), transform.position.z);
      }
    } else
    {
      // Overlap test from half widths: a block of scale.x 10 and a player of scale.x 2 overlap
      // when their centers are less than 6 apart.
      if (Mathf.Abs(block.transform.position.x - this.transform.position.x) < block.transform.localScale.x / 2 + transform.localScale.x / 2)
      {
        // Bonus flags update before the color check, so a block that kills the player still counts
        // as hit.
        this.bonusPointFunction(block);
        {
          if (this.transform.position.y < block.transform.position.y + (block.transform.localScale.y / 2) - .1f)
          {
            this.transform.position = new Vector3(transform.position.x, block.transform.position.y + (block.transform.localScale.y / 2), transform.position.z);
          }
          if (block.tag == "Ice")
          {
            if (ColorSwap.currentColor == -1)
            {
              canGetPoints = false;
              fireOnIceDeath = true;
              StartCoroutine(this.gameOverMenu());
            }
            if (ColorSwap.currentColor == 1)
            {
              isJumping = false;
              airBourne = false;
            }
          }

          if (block.tag == "Fire")
          {
            if (ColorSwap.currentColor == 1)
            {
              canGetPoints = false;
              iceOnFireDeath = true;
              StartCoroutine(this.gameOverMenu());
            }
            if (ColorSwap.currentColor == -1)
            {
              isJumping = false;
              airBourne = false;
            }
          }
        }

      } else
      {
        StartCoroutine(this.gameOverMenu());
      }
    }
  }

  /// <summary>
  /// Landing on block k marks it hit and clears the flags of the blocks 3, 4 and 5 places after it
  /// in a cycle of eight; BlockFour, for example, clears Seven, Eight and One. Any other name
  /// changes nothing.
  /// </summary>
  public void bonusPointFunction(GameObject block)
  {
    if (block.name == "BlockOne")
    {
      hitOne = true;
      hitSix = false;
      hitFive = false;
      hitFour = false;
    }
    if (block.name == "BlockTwo")
    {
      hitTwo = true;
      hitSeven = false;
      hitSix = false;
      hitFive = false;
    }
    if (block.name == "BlockThree")
    {
      hitThree = true;
      hitEight = false;
      hitSeven = false;
      hitSix = false;
    }
    if (block.name == "BlockFour")
    {
      hitFour = true;
      hitOne = false;
      hitEight = false;
      hitSeven = false;
    }
    if (block.name == "BlockFive")
    {
      hitFive = true;
      hitTwo = false;
      hitOne = false;
      hitEight = false;
    }
    if (block.name == "BlockSix")
    {
      hitSix = true;
      hitThree = false;
      hitTwo = false;
      hitOne = false;
    }
    if (block.name == "BlockSeven")
    {
      hitSeven = true;
      hitFour = false;
      hitThree = false;
      hitTwo = false;
    }
    if (block.name == "BlockEight")
    {
      hitEight = true;
      hitFive = false;
      hitFour = false;
      hitThree = false;
    }
  }

  /// <summary>
  /// Advances the Full Ad counter from 0 up to 5 and wraps 5 back to 0, so it reaches 5 on every
  /// sixth death; that death spawns the video prefab and leaves canLoadMenu false, any other sets
  /// canLoadMenu true. Both paths store Current Score and save High Score when none exists or it is
  /// beaten, setting getScore only in the beaten case.
  /// </summary>
  public void fullAdFunction()
  {
    if (PlayerPrefs.HasKey("Full Ad"))
    {
      if (PlayerPrefs.GetInt("Full Ad") == 5)
      {
        PlayerPrefs.SetInt ("Full Ad", 0);
      } else
      {
        PlayerPrefs.SetInt("Full Ad", PlayerPrefs.GetInt("Full Ad") + 1);
      }
    }
    if (PlayerPrefs.GetInt("Full Ad") == 5)
    {
      canLoadMenu = false;
      adColonyVid = Object.Instantiate (adColonyVidPrefab, new Vector3 (-20, 0, -9), Quaternion.identity) as GameObject;
      PlayerPrefs.SetInt("GameOver", 1);
      PlayerPrefs.SetInt("Current Score", playerPoints);
      if (PlayerPrefs.HasKey("High Score"))
      {
        if (playerPoints > PlayerPrefs.GetInt("High Score"))
        {
          PlayerPrefs.SetInt("getScore", 1);
          highScore = playerPoints;
          PlayerPrefs.SetInt("High Score", playerPoints);
          newHighScore = true;
        } else
        {
          highScore = PlayerPrefs.GetInt("High Score");
        }
      } else
      {
        highScore = playerPoints;
        PlayerPrefs.SetInt("High Score", playerPoints);
        newHighScore = true;
      }
    } else
    {
      PlayerPrefs.SetInt("Current Score", playerPoints);
      if (PlayerPrefs.HasKey("High Score"))
      {
        if (playerPoints > PlayerPrefs.GetInt("High Score"))
        {
          PlayerPrefs.SetInt("getScore", 1);
          highScore = playerPoints;
          PlayerPrefs.SetInt("High Score", playerPoints);
          newHighScore = true;
        } else
        {
          highScore = PlayerPrefs.GetInt("High Score");
        }
      } else
      {
        highScore = playerPoints;
        PlayerPrefs.SetInt("High Score", playerPoints);
        newHighScore = true;
      }
      canLoadMenu = true;
    }
  }
}
