// The run (level 1): jumping, swapping, landing, the platforms, points, game over and the ad.
using System;
using UnityEngine;
using Xunit;
using static Host;

/// <summary>
/// Tests the first level by booting it through Host, driving simulated touches and frames, then
/// reading CircleJump, BlockMove, PlayerPrefs and what Engine draws, shows or says. Each test or
/// helper calls Boot (or Menu) before it acts, because the tests share static game state such as
/// the hit flags, points and colour. Helpers such as Jump, Land, Paid and DieAfterMenu each drive
/// one game situation that the assertions then inspect. Expected values come from tracing the
/// game's rules, such as jump speed from swipe length, bonus points from skipped blocks, speed
/// bands by time and ad counting.
/// </summary>
public class RunTests
{
    /// <summary>
    /// Looks the player up on every read, so after each Boot it returns the body of the newly
    /// loaded player.
    /// </summary>
    static Rigidbody2D Body => Find("Player").GetComponent<Rigidbody2D>();

    // The upward speed the swipe gave, less one frame of the physics' gravity.
    static float Jump(float x, float length, int sensitivity)
    {
        Boot(1, ("Jump Sens", sensitivity));
        Swipe(x, 100, 100 + length);
        // Adding 9.81/60 back undoes one frame of gravity at 60 frames a second, leaving only the
        // speed the swipe set.
        return Body.velocity.y + 9.81f / 60;
    }

    [Fact]
    public void SwipeOnTheLeftHalfJumpsByLengthAndSensitivity()
    {
        // A 100-unit swipe gives 40 at sensitivity 1 and 100/1.5 ≈ 66.67 at sensitivity 2. A
        // 400-unit swipe at sensitivity 2 gives 100, not 400/1.5. A swipe at x 900, on the right
        // half, gives no jump.
        Assert.Equal(40, Jump(100, 100, 1), 0.01);
        Assert.Equal(100 / 1.5, Jump(100, 100, 2), 0.01);
        Assert.Equal(100, Jump(100, 400, 2), 0.01);
        Assert.Equal(0, Jump(900, 400, 2), 0.2);
    }

    [Fact]
    public void TapOnTheRightHalfSwapsIceAndFireOnceWhileAirborne()
    {
        Boot(1);
        // On the ground a tap leaves the colour at 1. Only after the jump does the colour become
        // -1 and show FireMan. A second tap in the same jump leaves it at -1.
        Tap(900, 300);
        Assert.Equal(1, ColorSwap.currentColor);
        Swipe(100, 100, 350);
        Tap(900, 300);
        Assert.Equal(-1, ColorSwap.currentColor);
        Assert.True(Shows("FireMan"));
        Assert.False(Shows("IceMan"));
        Tap(900, 300);
        Assert.Equal(-1, ColorSwap.currentColor);
        // After 66 frames the player has landed, and swapping is allowed again.
        Frames(66);
        Assert.False(CircleJump.airBourne);
        Assert.True(ColorSwap.canColorSwap);
    }

    // Jumps from block one onto block two, tagged as given, as ice or as fire.
    static void Land(string tag, bool fire)
    {
        Boot(1);
        Find("BlockTwo").tag = tag;
        Swipe(100, 100, 350);
        // The tap comes after the swipe, so the player is airborne and the swap to fire takes
        // effect.
        if (fire)
        {
            Tap(900, 300);
        }
        Frames(70);
    }

    [Fact]
    public void LandingOnTheWrongElementOrTheSideOrFallingKills()
    {
        // The neutral blocks accept either element, and ice and fire blocks each accept their own
        // element. Each of these landings must leave the game running and the player grounded.
        foreach (var (tag, fire) in new[] { ("Neutral", true), ("Neutral", false), ("Ice", false), ("Fire", true) })
        {
            Land(tag, fire);
            Assert.False(CircleJump.gameOverOnce, tag);
            Assert.False(CircleJump.airBourne, tag);
        }
        // Fire onto ice, and ice onto fire, each plays its own death animation and sound.
        Land("Ice", true);
        Assert.Contains("FireDeath", Engine.Describe(Find("FireMan")));
        Assert.True(Said("sound: fireDeathSound"));
        var x = Find("BlockOne").transform.position.x;
        Frames(10);
        // After the death the blocks stop, so BlockOne keeps its x over ten more frames.
        Assert.Equal(x, Find("BlockOne").transform.position.x);
        Land("Fire", false);
        Assert.Contains("IceDeath", Engine.Describe(Find("IceMan")));
        Assert.True(Said("sound: iceDeathSound"));

        Boot(1);
        var side = Find("BlockTwo");
        side.tag = "Ice";
        // BlockTwo is moved so the player meets its side rather than its top. The level then ends
        // within five frames.
        side.transform.position = new Vector3(-11, -19.735f, 0);
        Frames(5);
        Assert.Equal(0, Engine.Level);

        // A block struck from below while still rising kills.
        Boot(1);
        // BlockTwo is placed where a short, 100-unit swipe hits it from below while the player is
        // still rising.
        Find("BlockTwo").transform.position = new Vector3(-15, -12, 0);
        Swipe(100, 100, 200);
        Frames(20);
        Assert.Equal(0, Engine.Level);

        Boot(1);
        // With no jump the player rides for 30 frames and then falls off, and the menu (level 0)
        // follows within 20 more frames.
        Frames(30);
        Assert.Equal(1, Engine.Level);
        Frames(20);
        Assert.Equal(0, Engine.Level);
    }

    [Fact]
    public void PlatformsMoveLeftAndComeBackAheadAsIceOrFire()
    {
        Boot(1);
        // The player is removed so that only the platform cycle runs.
        UnityEngine.Object.Destroy(Find("Player"));
        var one = Find("BlockOne").transform;
        var eight = Find("BlockEight").transform;
        Frames(29);
        Assert.Equal(-32, one.position.x, 0.01);
        Frames(72);
        // Once BlockOne has left the screen it is placed ahead of BlockEight, 8 to 20 units past
        // BlockEight's x plus 15. It also gets a new width, height and element, and its landed
        // flag is cleared.
        Assert.InRange(one.position.x - (eight.position.x + 15), 8, 20);
        Assert.InRange(one.localScale.x, 13, 14);
        Assert.InRange(one.position.y, -20, 0);
        var tag = one.gameObject.tag;
        Assert.True(tag == "Ice" || tag == "Fire");
        Assert.Equal(tag == "Ice", Shows("IceBlock1"));
        Assert.Equal(tag == "Fire", Shows("FireBlock1"));
        Assert.False(Shows("StoneBlock1"));
        Assert.False(CircleJump.hitOne);
        Frames(500);
        Assert.False(CircleJump.hitEight);
    }

    // Runs until a block passing the ball pays, the ball high above the blocks.
    static int Paid()
    {
        var before = CircleJump.playerPoints;
        // The ball height is forced to 100 every frame so that nothing is landed on. The loop
        // stops at the first change in points, or after 600 frames, when it returns 0.
        for (int frame = 0; frame < 600 && CircleJump.playerPoints == before; frame++)
        {
            CircleJump.ballHeight = 100;
            Frames(1);
        }
        return CircleJump.playerPoints - before;
    }

    [Fact]
    public void PassingALandedBlockPaysOnceAndSkippedBlocksPayBonuses()
    {
        Boot(1);
        UnityEngine.Object.Destroy(Find("Player"));
        Frames(100);
        // Only the block marked as landed pays, and it pays a single point, once.
        CircleJump.hitOne = true;
        CircleJump.hitEight = CircleJump.hitSeven = false;
        Assert.Equal(1, Paid());
        Frames(30);
        Assert.Equal(1, CircleJump.playerPoints);
        CircleJump.hitOne = false;
        CircleJump.hitTwo = true;
        Assert.Equal(1, Paid());
        Assert.False(Said("sound: bonusSound"));
        CircleJump.hitOne = true;
        CircleJump.hitTwo = false;
        // When blocks One and Three are landed and Two is skipped, the pass pays 1 plus 2. It also
        // spawns twoBonusPoints, plays the bonus sound and shows the "+1 Bonus" label.
        CircleJump.hitThree = true;
        Assert.Equal(3, Paid());
        Assert.NotNull(Find("twoBonusPoints(Clone)"));
        Assert.True(Said("sound: bonusSound"));
        Frames(1);
        Assert.NotNull(Shown("label", "+1 Bonus"));
        // Clearing the printed text keeps the earlier bonus sound from counting below. With Game
        // Sound set to 1, the sound is not said again.
        PlayerPrefs.SetInt("Game Sound", 1);
        Printed.GetStringBuilder().Clear();
        CircleJump.hitThree = CircleJump.hitTwo = false;
        CircleJump.hitFour = true;
        // With two blocks skipped, the pass pays 6 and spawns threeBonusPoints, which is gone
        // after 125 frames.
        Assert.Equal(6, Paid());
        Assert.NotNull(Find("threeBonusPoints(Clone)"));
        Assert.False(Said("sound: bonusSound"));
        Frames(125);
        Assert.Null(Find("threeBonusPoints(Clone)"));
    }

    [Fact]
    public void GameOverSavesTheScoresAndShowsThemOnTheMenu()
    {
        Boot(1, ("High Score", 5));
        CircleJump.playerPoints = 7;
        Frames(1);
        Assert.NotNull(Shown("fontGUI", "7"));
        // The run ends by falling. The score of 7 beats the stored 5, so it becomes the high score
        // and getScore is set to 1. The menu then draws 7 twice in scoreFontGUI.
        Frames(60);
        Assert.Equal(0, Engine.Level);
        Assert.Equal(7, PlayerPrefs.GetInt("Current Score"));
        Assert.Equal(7, PlayerPrefs.GetInt("High Score"));
        Assert.Equal(1, PlayerPrefs.GetInt("getScore"));
        Frames(1);
        Assert.NotNull(Shown("gameOverFacebookMenu"));
        Assert.Equal(2, Engine.Drawn.FindAll(c => c.style == "scoreFontGUI" && c.text == "7").Count);

        // A score only equal to the high score leaves getScore at 0, though GameOver is still set.
        Boot(1, ("High Score", 7));
        CircleJump.playerPoints = 7;
        Frames(60);
        Assert.Equal(7, PlayerPrefs.GetInt("High Score"));
        Assert.Equal(0, PlayerPrefs.GetInt("getScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("GameOver"));
    }

    // From the menu, as the game sets up the ads there, into a run that ends by falling.
    static void DieAfterMenu(int fullAd, Connection network)
    {
        Menu(("Full Ad", fullAd));
        Engine.Network = network;
        Click("Play");
        // The loop runs frames until the game writes the Player Dead key.
        while (!PlayerPrefs.HasKey("Player Dead"))
        {
            Frames(1);
        }
    }

    [Fact]
    public void EverySixthDeathPlaysAnAdWhenConnected()
    {
        // The stored count is 4, so this death raises it to 5 and plays the ad before the return
        // to the menu. The next run resets the count to 0.
        DieAfterMenu(4, Connection.On);
        Assert.Equal(5, PlayerPrefs.GetInt("Full Ad"));
        Assert.Equal(1, Engine.Level);
        Assert.NotNull(Find("adColonyVidPrefab(Clone)"));
        Frames(5);
        Assert.True(Said("ad: played"));
        Assert.Equal(0, Engine.Level);
        Assert.Equal(1, PlayerPrefs.GetInt("GameOver"));
        Frames(1);
        Click("Play");
        Frames(40);
        Assert.Equal(0, PlayerPrefs.GetInt("Full Ad"));
        Assert.Equal(0, Engine.Level);

        // Offline, the ad object is still made, but the menu returns within 5 frames and nothing
        // plays.
        DieAfterMenu(4, Connection.Off);
        Assert.NotNull(Find("adColonyVidPrefab(Clone)"));
        Frames(5);
        Assert.Equal(0, Engine.Level);
        Assert.False(Said("ad: played"));

        // On a slow connection the level holds for 160 frames, then returns to the menu without
        // the ad.
        DieAfterMenu(4, Connection.Slow);
        Frames(160);
        Assert.Equal(1, Engine.Level);
        Frames(1);
        Assert.Equal(0, Engine.Level);
        Assert.False(Said("ad: played"));
    }

    [Fact]
    public void CameraFollowsBackgroundFitsAndMusicObeysMute()
    {
        Boot(1);
        Frames(1);
        // The camera keeps 20 units ahead of the player on x.
        Assert.Equal(Find("Player").transform.position.x + 20, Find("Main Camera").transform.position.x);
        Assert.Equal(50, Find("Background").transform.localScale.y, 0.01);
        // For a 1280 by 720 screen the x scale is 50 × 1280/720 × 1.5 ≈ 133.33.
        Assert.Equal(50 * 1280 / 720f * 1.5f, Find("Background").transform.localScale.x, 0.01);
        Assert.False(Find("Main Camera").GetComponent<AudioSource>().mute);
        Boot(1, ("MuteSound", 1));
        Assert.True(Find("Main Camera").GetComponent<AudioSource>().mute);
    }

    static void SetHits(bool value)
    {
        CircleJump.hitOne = CircleJump.hitTwo = CircleJump.hitThree = CircleJump.hitFour = value;
        CircleJump.hitFive = CircleJump.hitSix = CircleJump.hitSeven = CircleJump.hitEight = value;
    }

    [Fact]
    public void LandingOnABlockMarksItAndClearsTheThreeAfterTheNextTwo()
    {
        var names = new[] { "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight" };
        for (int block = 0; block < 8; block++)
        {
            foreach (var before in new[] { true, false })
            {
                SetHits(before);
                // Landing on a block always marks that block. When all were set beforehand, the
                // three blocks 3 to 5 places ahead, wrapping after Eight, are cleared. For
                // example, landing on Seven clears Two, Three and Four.
                new CircleJump().bonusPointFunction(new GameObject("Block" + names[block]));
                var hits = new[] { CircleJump.hitOne, CircleJump.hitTwo, CircleJump.hitThree, CircleJump.hitFour,
                    CircleJump.hitFive, CircleJump.hitSix, CircleJump.hitSeven, CircleJump.hitEight };
                for (int other = 0; other < 8; other++)
                {
                    var ahead = (other - block + 8) % 8;
                    Assert.Equal(ahead == 0 || (before && (ahead < 3 || ahead > 5)), hits[other]);
                }
            }
        }
    }

    [Fact]
    public void ZoneBandsSetSpeedAndSwitchRateByTimeAndGameOverStopsThem()
    {
        Boot(1);
        UnityEngine.Object.Destroy(Find("Player"));
        BlockMove.noBlockSpeed = true;
        Frames(30);
        // The starting pair is speed -24 and switch rate 20. After that, each time mark brings the
        // next band's speed and rate.
        Assert.Equal((-24, 20), (BlockMove.blockSpeed, BlockMove.switchRate));
        BlockMove.noBlockSpeed = false;
        foreach (var (second, speed, rate) in new[] { (2, -26, 30), (8, -27, 30), (14, -28, 50), (20, -29, 50), (26, -30, 70), (38, -31, 50), (61, -32, 50) })
        {
            while (Time.timeSinceLevelLoad < second)
            {
                Frames(1);
            }
            Assert.Equal((speed, rate), (BlockMove.blockSpeed, BlockMove.switchRate));
        }
        // Setting noBlockSpeed again brings the block speed to 0 on the next frame.
        BlockMove.noBlockSpeed = true;
        Frames(1);
        Assert.Equal(0, BlockMove.blockSpeed);
    }

    [Fact]
    public void JumpIsTakenOnThePlatformOrJustAfterLeavingIt()
    {
        foreach (var (late, jumps) in new[] { (0, true), (4, false) })
        {
            Boot(1);
            Engine.Finger(TouchPhase.Began, 100, 100);
            Frames(1);
            Engine.Finger(TouchPhase.Moved, 100, 350);
            // The touch is held until the player leaves the platform, then released 0 or 4 frames
            // later. Only the immediate release still launches the jump.
            while (CircleJump.onPlatform)
            {
                Frames(1);
            }
            Frames(late);
            Engine.Finger(TouchPhase.Ended, 100, 350);
            Frames(1);
            Assert.Equal(jumps, Body.velocity.y > 50);
        }
    }
}
