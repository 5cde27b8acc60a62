// Help (level 2): the help menu and pages, the help-at-start toggle, practice and the moving ground.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Host;

public class HelpTests
{
    [Fact]
    public void HelpMenuOpensEachPageAndGoesBack()
    {
        // Boot runs one frame itself, so the help level's menu is already drawn when
        // InstructionsButton is looked up.
        Boot(2);
        Click("InstructionsButton");
        Frames(1);
        // Each menu button must open its page, and Backward must bring back the menu with that
        // same button on it.
        foreach (var (button, page) in new[] { ("Jumping", "InstructionsOne"), ("ColorSwap", "InstructionsTwo"), ("Hints", "InstructionsThree") })
        {
            Click(button);
            Frames(1);
            Assert.NotNull(Shown(page));
            Click("Backward");
            Frames(1);
            Assert.NotNull(Shown(button));
        }
        Click("Close");
        Frames(1);
        // MainMenu has to load level 0 and draw its Play button.
        Click("MainMenu");
        Frames(1);
        Assert.Equal(0, Engine.Level);
        Assert.NotNull(Shown("Play"));
    }

    [Fact]
    public void HelpAtStartToggleStoresTheChoice()
    {
        // With a clean PlayerPrefs, level 0 sends a first launch on to help (level 2), where the
        // toggle is drawn.
        Boot(0);
        Frames(1);
        // Inactive stores the key and Active deletes it again, so the key alone holds the choice.
        // The Frames(1) after each click lets the next frame draw the toggle in its new state
        // before it is looked up.
        Click("Inactive");
        Assert.True(PlayerPrefs.HasKey("Instructions First Time"));
        Frames(1);
        Click("Active");
        Assert.False(PlayerPrefs.HasKey("Instructions First Time"));
        Frames(1);
        Click("Inactive");
        // Once the key is stored, reloading the menu stays at level 0 and does not open help.
        Engine.LoadLevel(0);
        Frames(1);
        Assert.Equal(0, Engine.Level);
    }

    // The distinct styles of a name drawn in turn while the frames run.
    static List<string> Steps(string name, int frames)
    {
        var steps = new List<string>();
        for (; frames > 0; frames--)
        {
            Frames(1);
            var style = Engine.Drawn.First(c => c.style.StartsWith(name)).style;
            if (steps.LastOrDefault() != style)
            {
                steps.Add(style);
            }
        }
        return steps;
    }

    [Fact]
    public void PracticeStepsTheArrowAndTargetUntilDone()
    {
        Boot(2);
        Click("Practice");
        Assert.Equal(1, PlayerPrefs.GetInt("Practice"));
        // Substring(5) cuts off "Arrow" and leaves its number. The arrow must run through 2 to 7
        // and then wrap back to 2.
        var arrows = Steps("Arrow", 80).Select(s => int.Parse(s.Substring(5))).ToList();
        Assert.Equal(Enumerable.Range(2, 6), arrows.OrderBy(a => a).Distinct());
        Assert.All(arrows.Zip(arrows.Skip(1)), p => Assert.Equal(p.First == 7 ? 2 : p.First + 1, p.Second));
        // Substring(6) cuts off "Target". The target runs 1 to 4 and then wraps back to 1.
        var targets = Steps("Target", 70).Select(s => int.Parse(s.Substring(6))).ToList();
        Assert.All(targets.Zip(targets.Skip(1)), p => Assert.Equal(p.First == 4 ? 1 : p.First + 1, p.Second));
        Assert.Equal(Enumerable.Range(1, 4), targets.OrderBy(t => t).Distinct());
        Click("Done");
        Assert.Equal(0, PlayerPrefs.GetInt("Practice"));
    }

    /// <summary>
    /// Holds a swipe of the given length on the right half (x 900) and reads the player's vertical
    /// speed. It adds 9.81/60 back, which is one 1/60 s step of a 9.81 downward pull.
    /// </summary>
    static float PracticeJump(float length, bool practice = true)
    {
        CircleJump.jumpSens = 1;
        Boot(2);
        if (practice)
        {
            Click("Practice");
        }
        Swipe(900, 100, 100 + length, TouchPhase.Stationary);
        return Find("Player").GetComponent<Rigidbody2D>().velocity.y + 9.81f / 60;
    }

    [Fact]
    public void PracticeJumpsOnAHeldSwipeOnTheRightHalfWithALiftForShortOnes()
    {
        // With jumpSens 1 the jump is 0.4 per pixel: 10 gives 4, 75 gives 30 and 150 gives 60.
        // Short swipes get a lift of 15 and long ones a lift of 5. Outside practice the same swipe
        // gives about 0.
        Assert.Equal(4 + 15, PracticeJump(10), 0.01);
        Assert.Equal(30, PracticeJump(75), 0.01);
        Assert.Equal(60 + 5, PracticeJump(150), 0.01);
        Assert.Equal(0, PracticeJump(150, false), 0.2);
    }

    static void Lift()
    {
        // Moves the player away from its spot on the ground, so the taps that follow are taken
        // while airborne.
        Find("Player").transform.position = new Vector3(-20, -10, -9);
        Frames(1);
    }

    [Fact]
    public void PracticeSwapsOnATapWhileAirborneOnce()
    {
        Boot(2);
        Click("Practice");
        // A tap on the ground leaves the colour at 1. Only the airborne tap swaps it to -1 and
        // shows FireMan in place of IceMan, and a second airborne tap does not swap it back.
        Tap(900, 300);
        Assert.Equal(1, TestColor.currentColor);
        Lift();
        Tap(900, 300);
        Assert.Equal(-1, TestColor.currentColor);
        Assert.True(Shows("FireMan"));
        Assert.False(Shows("IceMan"));
        Tap(900, 300);
        Assert.Equal(-1, TestColor.currentColor);
        Frames(40);
        Click("Done");
        // Once Done has left practice, an airborne tap no longer swaps.
        Lift();
        Tap(900, 300);
        Assert.Equal(-1, TestColor.currentColor);
    }

    [Fact]
    public void GroundMovesLeftAndWrapsBlocksFarBehind()
    {
        CircleJump.ballPosition = -20;
        Boot(2);
        var one = Find("BlockOne").transform;
        var ten = Find("BlockTen").transform;
        // Counting Boot's own frame this is 60 frames, and both blocks have moved 24 to the left.
        // Fifty frames later BlockOne has wrapped to 15 past BlockTen.
        Frames(59);
        Assert.Equal(-40 - 24, one.position.x, 0.01);
        Assert.Equal(95 - 24, ten.position.x, 0.01);
        Frames(50);
        Assert.Equal(ten.position.x + 15, one.position.x, 0.01);
    }
}
