// The menu (level 0): start-up, Play, settings, exit, the game-over panel, Facebook, the world board.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Parse;
using UnityEngine;
using Xunit;
using static Host;

public class MenuTests
{
    [Fact]
    public void FirstLaunchOpensHelpButNotOnceTurnedOffOrAfterADeath()
    {
        // A fresh start is sent on to help, while Menu's stored key keeps level 0.
        Boot(0);
        Assert.Equal(2, Engine.Level);
        Menu();
        Assert.Equal(0, Engine.Level);
        // Starting the menu must create these three keys.
        Assert.All(new[] { "GameOver", "NoInternet", "MuteSound" }, key => Assert.True(PlayerPrefs.HasKey(key)));
        // A stored Player Dead keeps the menu in place and is deleted as it is read.
        Boot(0, ("Player Dead", 1));
        Assert.Equal(0, Engine.Level);
        Assert.False(PlayerPrefs.HasKey("Player Dead"));
    }

    [Fact]
    public void PlayLoadsTheRunButIsGreyWhileConnecting()
    {
        Menu();
        // While Facebook is connecting, Play is drawn as PlayGrey and clicking it does nothing.
        // After 90 frames the real Play loads level 1, within Click's own frame.
        Click("Facebook");
        Frames(1);
        Click("PlayGrey");
        Frames(1);
        Assert.Equal(0, Engine.Level);
        Frames(90);
        Click("Play");
        Assert.Equal(1, Engine.Level);
    }

    [Fact]
    public void SettingsStoreJumpSensitivityAndSound()
    {
        Menu();
        Click("Settings");
        // Toolbar text is its images' names joined by "|", so the active image shows the current
        // choice, M at the start.
        Assert.Equal("inactiveL|activeM|inactiveH", Shown("label").text);
        // Clicks the first of three cells, so L gets stored as 0. Clicking the third stores 2.
        Click("label", 0, 3);
        Frames(1);
        Assert.Equal(0, PlayerPrefs.GetInt("Jump Sens"));
        Assert.Equal("activeL|inactiveM|inactiveH", Shown("label").text);
        Click("label", 2, 3);
        Assert.Equal(2, PlayerPrefs.GetInt("Jump Sens"));
        Assert.Equal("activeSound|inactiveMute", Engine.Drawn.Last(c => c.kind == "Toolbar").text);
        // The sound toolbar is the last one drawn. Its second cell (mute) stores 1 in both keys
        // and mutes the camera's AudioSource.
        Click(Engine.Drawn.Last(c => c.kind == "Toolbar"), 1, 2);
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("Sound Level"), PlayerPrefs.GetInt("MuteSound")));
        Assert.True(Find("Main Camera").GetComponent<AudioSource>().mute);
        Click("Close");
        Frames(1);
        Assert.Null(Shown("settingsMenu"));
    }

    [Fact]
    public void ExitButtonOrEscapeOpensTheDialogWhereNoClosesAndYesQuits()
    {
        Menu();
        Click("Exit");
        Assert.NotNull(Shown("exitMenu"));
        Click("No");
        Frames(1);
        Assert.Null(Shown("exitMenu"));
        // Escape opens the same exit dialog as the Exit button.
        Engine.Press(KeyCode.Escape);
        Frames(1);
        Click("Yes");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void GameOverPanelShowsBothScoresAndClosesOrLeadsToExit()
    {
        // The panel shows the current score and the high score that were stored.
        Menu(("GameOver", 1), ("Current Score", 3), ("High Score", 9));
        Assert.NotNull(Shown("scoreFontGUI", "3"));
        Assert.NotNull(Shown("scoreFontGUI", "9"));
        // Clicking the greyed Brag button without signing in posts nothing to the feed.
        Click("BragGrey");
        Frames(90);
        Assert.False(Said("feed:"));
        Click("Close");
        Frames(1);
        Assert.Null(Shown("gameOverFacebookMenu"));
        // Setting GameOver again brings the panel back. Its Exit is the later of the two Exit
        // controls drawn, and it opens the exit dialog.
        PlayerPrefs.SetInt("GameOver", 1);
        Frames(1);
        Click(Engine.Drawn.Last(c => c.style == "Exit"));
        Frames(1);
        Assert.NotNull(Shown("exitMenu"));
    }

    static void SignIn(int highScore)
    {
        // getScore 1 and 90 frames after Connect leave the player signed in with this local high
        // score.
        Menu(("High Score", highScore), ("getScore", 1));
        Click("Facebook");
        Frames(90);
    }

    [Fact]
    public void ConnectSignsInAndShowsTheFriendsBoardOrTellsOfNoConnection()
    {
        SignIn(12);
        Assert.NotNull(Shown("Friends"));
        // The friends board has one row: rank 1, score 12, the player's name and a picture
        // texture.
        Assert.NotNull(Shown("fbFontGUI", "1"));
        Assert.NotNull(Shown("scoreFontGUI", "12"));
        Assert.NotNull(Shown("textOnly", "Test\n"));
        Assert.Contains(Engine.Drawn, c => c.kind == "Texture" && c.text.Contains("/1/picture"));
        // Every Graph request of the sign-in is answered and none is asked again.
        var session = typeof(FB).GetField("session", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Assert.Empty((IList)session.GetType().GetField("due").GetValue(session));

        Menu();
        // With the network off, Connect is still shown after 200 frames. Close shows
        // noInternetMenu for that frame only.
        Engine.Network = Connection.Off;
        Click("Facebook");
        Frames(200);
        Assert.NotNull(Shown("Facebook"));
        Click("Close");
        Assert.NotNull(Shown("noInternetMenu"));
        Frames(1);
        Assert.Null(Shown("noInternetMenu"));

        Menu();
        // On a slow connection, SlowInternet is absent 300 frames after the click (Click's own
        // frame plus 299) and appears on the next frame.
        Engine.Network = Connection.Slow;
        Click("Facebook");
        Frames(299);
        Assert.Null(Shown("SlowInternet"));
        Frames(1);
        Assert.NotNull(Shown("SlowInternet"));
        // Clearing the printed text first makes sure "level: 0" comes from this Close.
        Printed.GetStringBuilder().Clear();
        Click("Close");
        Assert.True(Said("level: 0"));
    }

    // The friends' board's score, as another device of the player's would post it.
    static void Board(int score)
    {
        // The callback does nothing; the test reads the effect on a later load.
        FB.API("/me/scores", Facebook.HttpMethod.POST, result => { }, new Dictionary<string, string> { ["score"] = score.ToString() });
    }

    [Fact]
    public void BoardAndLocalHighScoresMergeHigherWins()
    {
        // getScore 0 posts the local 9 to the board, and the board then shows 9.
        Menu(("High Score", 9), ("getScore", 0));
        Click("Facebook");
        Frames(90);
        Assert.True(Said("Score Posted"));
        Assert.NotNull(Shown("scoreFontGUI", "9"));
        Assert.NotNull(Shown("textOnly", "Test\n"));

        SignIn(12);
        // A board score of 30 beats the local 12, so reloading with getScore 0 stores 30. Later a
        // local 50 beats the board's 30 and stays in place.
        Board(30);
        PlayerPrefs.SetInt("getScore", 0);
        Engine.LoadLevel(0);
        Frames(5);
        Assert.Equal(30, PlayerPrefs.GetInt("High Score"));
        PlayerPrefs.SetInt("High Score", 50);
        Engine.LoadLevel(0);
        Frames(10);
        Assert.NotNull(Shown("scoreFontGUI", "50"));
        Assert.Equal(50, PlayerPrefs.GetInt("High Score"));
    }

    [Fact]
    public void BragPostsTheScoreAndFriendsSendsTheInvite()
    {
        // Brag posts the current score of 8 in the feed text, and Friends sends an app request.
        SignIn(12);
        PlayerPrefs.SetInt("GameOver", 1);
        PlayerPrefs.SetInt("Current Score", 8);
        Frames(1);
        Click("Brag");
        Frames(70);
        Assert.True(Said("I just scored 8 point(s)"));
        Click("Friends");
        Frames(70);
        Assert.True(Said("app request:"));
    }

    // Reloads the menu with this high score, on the friends' board too, opens the world tab, then
    // refreshes it.
    static void World(int highScore)
    {
        PlayerPrefs.SetInt("High Score", highScore);
        PlayerPrefs.SetInt("getScore", 0);
        Board(highScore);
        Engine.LoadLevel(0);
        Frames(2);
        // The world tab is drawn with the skin's plain "button" style. Wait gives the query and
        // then the Refresh time to finish.
        Click("button");
        Wait(70);
        Click("Refresh");
        Wait(150);
    }

    // Other players' rows on the world board: "Player N" with N points.
    static void Others(int first, int count)
    {
        // Ids first to first+count-1, each scored as its own id. SaveAsync is not awaited; the
        // Wait calls in World give it time to finish.
        foreach (var id in Enumerable.Range(first, count))
        {
            var row = new ParseObject("GameScore");
            row["userId"] = id.ToString();
            row["fbName"] = "Player " + id;
            row["score"] = id;
            row.SaveAsync();
        }
    }

    [Fact]
    public void WorldBoardKeepsThePlayersBestAndShowsTheRanks()
    {
        SignIn(12);
        foreach (var (id, name, score) in new[] { ("2", "Ann Lee", 40), ("3", "Bob Stone", 7) })
        {
            var row = new ParseObject("GameScore");
            row["userId"] = id;
            row["fbName"] = name;
            row["score"] = score;
            row.SaveAsync();
        }
        World(12);
        var board = Engine.Drawn.Where(c => c.style == "scoreFontGUI" || c.style == "textOnly").Select(c => c.text);
        // The rank comes first as place/rows, then rows by falling score: 40, the player's 12,
        // then 7.
        Assert.Equal(new[] { "2/3", "40", "Ann\n", "12", "Test\n", "7", "Bob\n" }, board);
        // World(20) raises the player's row. World(5) keeps the best score of 20, and the rank
        // stays 2/3.
        World(20);
        Assert.NotNull(Shown("scoreFontGUI", "20"));
        World(5);
        Assert.NotNull(Shown("scoreFontGUI", "20"));
        Assert.NotNull(Shown("scoreFontGUI", "2/3"));

        Engine.LoadLevel(0);
        Frames(2);
        // With the network off, the world tab shows SlowInternet within 4 frames. Two Closes go
        // back to FacebookMenu.
        Engine.Network = Connection.Off;
        Click("button");
        Frames(4);
        Assert.NotNull(Shown("SlowInternet"));
        Click("Close");
        Click("Close");
        Frames(1);
        Assert.NotNull(Shown("FacebookMenu"));

        // Ten other rows whose ids sort above the player's put the player's row past the first ten
        // by id: it is still found, and not made again.
        Others(4, 8);
        // That makes 11 rows. Only Ann's 40 beats the kept 20, because the new rows score 4 to 11
        // and Bob scores 7, so the rank is 2/11.
        Engine.Network = Connection.On;
        World(5);
        Assert.NotNull(Shown("scoreFontGUI", "2/11"));
    }

    [Fact]
    public void BoardScrollingStaysWithinItsLength()
    {
        SignIn(12);
        var top = Shown("fbFontGUI", "1").rect.y;
        // With a single row, neither the wheel nor a drag moves the board.
        Engine.Wheel(-1);
        Frames(1);
        Engine.Finger(TouchPhase.Began, 100, 300);
        Frames(1);
        Engine.Finger(TouchPhase.Moved, 100, 500);
        Frames(1);
        Assert.Equal(top, Shown("fbFontGUI", "1").rect.y);

        // Nine more rows make ten in all. One wheel notch then lifts every row by 40 pixels.
        Others(2, 9);
        World(12);
        top = Shown("fbFontGUI", "1").rect.y;
        Engine.Wheel(-1);
        Frames(1);
        Assert.Equal(top - 40, Shown("fbFontGUI", "1").rect.y);
        // After many notches the tenth row must stay within the range the assertion gives. One
        // more notch leaves it in place, so scrolling stops at the board's end.
        for (int turn = 0; turn < 30; turn++)
        {
            Engine.Wheel(-1);
            Frames(1);
        }
        var tenth = Shown("fbFontGUI", "10").rect;
        Assert.InRange(tenth.y, Screen.height * 2 / 9, 2 * Screen.height / 9 + 72 * Screen.height / 101 - tenth.height);
        Engine.Wheel(-1);
        Frames(1);
        Assert.Equal(tenth.y, Shown("fbFontGUI", "10").rect.y);
    }

    [Fact]
    public void ButtonsSoundUnlessMuted()
    {
        Menu();
        Click("Settings");
        // Each button click plays buttonSound unless Sound Level is 1.
        Assert.True(Said("sound: buttonSound"));
        Menu(("Sound Level", 1));
        Click("Settings");
        Assert.False(Said("sound: buttonSound"));
    }
}
