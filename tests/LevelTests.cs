/*
 * Plays levels through Run commands, swiping on the cube outline's faces to turn the cube and
 * checking what follows: landing, dying, reaching the goal, pushing, warping, undo, observation
 * mode and pause. Results are read from Print strings, the scene log, the sounds SoundEffectMgr
 * lists, PlayerPrefs and Time.timeScale. Some tests reach CubeCtrl.instance directly, including
 * its private PopLastRotation by reflection, and Axis reduces a rotation to its main axis and sign
 * for comparison.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// The gameplay jobs in the placeholder level: the outline's faces are at screen (540,1226) top, (309,827) left, (771,827) right.
public class LevelTests
{
    /// <summary>
    /// Each is a 300 px vertical swipe on one face; by the cases below, Front turns the cube about
    /// x−, Back about x+, LeftZ about z+ and RightZ about z−.
    /// </summary>
    const string Front = "swipe 309 900 309 600 0.3", Back = "swipe 309 750 309 1050 0.3", LeftZ = "swipe 771 750 771 1050 0.3", RightZ = "swipe 771 900 771 600 0.3";

    /// <summary>
    /// The one-second wait lets the level come up before the first command.
    /// </summary>
    static Run Level(string name = "Level03") { return new Run(name).Do("wait 1"); }

    [Fact]
    public void ASwipeOnAFacePreviewsWhileHeldAndTurnsOnRelease()
    {
        // A drag holds the finger down: only CubeTarget leans, 29.6° from identity, and the
        // release then finishes the quarter turn to 270 (−90 about x).
        Run run = Level().Do("drag 309 900 309 600 0.3");
        Assert.Contains("rot=(330.4, 0.0, 0.0)", run.Print("CubeTarget"));
        run.Do("release 309 600", "wait 1");
        Assert.Contains("rot=(270.0, 0.0, 0.0)", run.Print("Cube"));
        // A 100 px swipe on the face and a swipe low on the screen, off the outline, must both
        // leave the cube as it was.
        run.Do("wait 0.5", "swipe 309 900 309 800 0.3", "swipe 540 300 540 20 0.3", "wait 1");
        Assert.Contains("rot=(270.0, 0.0, 0.0)", run.Print("Cube"));
        // The sound list must hold exactly one "rotate", from the first turn.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(run.Print("SoundEffectMgr"), "rotate"));
    }

    [Fact]
    public void TheCharacterLandsOnAPlatformAndDiesOnAHazard()
    {
        // After Front the character stands at y −0.4 and is no longer falling.
        Run run = Level().Do(Front, "wait 1.5");
        Assert.Contains("pos=(-0.1, -0.4, -0.1)", run.Print("Alice"));
        Assert.Contains("FallFlag=False", run.Print("Alice"));
        run = Level().Do(RightZ, "wait 1");
        Assert.Contains("DieTrigger", run.Print("Alice"));
        Assert.True(run.Saw("[device] vibrate"));
        Assert.Contains("rotate,die]", run.Print("SoundEffectMgr"));
        // Dying must not move the camera to the chapter-end pose that Level10's goal gives below.
        Assert.DoesNotContain("pos=(4.0, 4.0, -4.0) rot=(35.3, 315.0, 0.0)", run.Print("Main Camera"));
        run.Do("wait 1");
        // Two "[scene] Level03 (6)" lines mean the death reloaded the level, which starts again
        // with the cube at identity.
        Assert.Equal(2, run.Log.FindAll(l => l == "[scene] Level03 (6)").Count);
        Assert.Contains("rot=(0.0, 0.0, 0.0)", run.Print("Cube"));
    }

    [Fact]
    public void TheGoalLoadsTheNextLevelWhichSavesProgress()
    {
        Run run = Level().Do(LeftZ, "wait 1");
        Assert.Contains("rotate,goal]", run.Print("SoundEffectMgr"));
        run.Do("wait 1");
        Assert.Contains("Cube: active tag=CUBE pos=(0.0, 1.2, 0.0)", run.Print("Cube"));
        run.Do("wait 2");
        Assert.Equal("Level04", run.Scene);
        // Both prefs hold the build index: Level04 is 7, one past the 6 in Level03's scene line.
        Assert.Equal(7, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal(7, PlayerPrefs.GetInt("HighLevel"));
    }

    [Fact]
    public void APushBlockMovesOneCellDown()
    {
        Run run = Level().Do(Back, "wait 2");
        // The Back turn moves the block and the character standing on it from z −0.1 to 0.1
        // together.
        Assert.Contains("pos=(-0.1, -0.4, 0.1)", run.Print("MotherPush"));
        Assert.Contains("pos=(-0.1, -0.4, 0.1)", run.Print("Alice"));
        Assert.Contains("rotate,push]", run.Print("SoundEffectMgr"));
    }

    [Fact]
    public void AWarpPadSendsTheCharacterToItsPartnerAndFlashesBothLights()
    {
        Run run = Level().Do(Front, "wait 1.5", Front);
        // Waits in 0.025 s steps, for at most 80 × 0.025 = 2 s, until the "portal" sound appears,
        // so the light checks land during the warp flash.
        for (int i = 0; i < 80 && !run.Print("SoundEffectMgr").Contains("portal"); i++) run.Do("wait 0.025");
        Assert.Contains("pos=(0.4, -0.1, 0.4)", run.Print("Alice"));
        Assert.DoesNotContain("intensity=1.00", run.Print("Cube/WarpPos1_1/Point light"));
        Assert.DoesNotContain("intensity=1.00", run.Print("Cube/WarpPos1_2/Point light"));
        // A second later the character is still at the partner pad and the lights are back at full
        // intensity.
        run.Do("wait 1");
        Assert.Contains("pos=(0.4, -0.1, 0.4)", run.Print("Alice"));
        Assert.Contains("intensity=1.00", run.Print("Cube/WarpPos1_1/Point light"));
    }

    [Fact]
    public void HoldingAFaceAimsTheLineRedAtAHazardUntilRelease()
    {
        // The held drag on the right face aims toward the hazard: the line is red, the Z arrow is
        // shown and the X arrow is fully transparent.
        Run run = Level().Do("drag 771 900 771 670 0.2", "wait 0.4");
        Assert.Contains("line=RGBA(1.000, 0.000, 0.000", run.Print("Line(Clone)"));
        Assert.DoesNotContain("_Color=RGBA(1.000, 1.000, 1.000, 0.000)", run.Print("ZarrowR(Clone)"));
        Assert.Contains("_Color=RGBA(1.000, 1.000, 1.000, 0.000)", run.Print("XarrowR(Clone)"));
        // Releasing removes the line.
        run.Do("release 771 670", "wait 0.1");
        Assert.Contains("not found", run.Print("Line(Clone)"));
    }

    [Fact]
    public void UndoBringsBackEachTurnThenDisablesItself()
    {
        // Front then Back leaves the character at (−0.1, −0.1, −0.4).
        Run run = Level().Do(Front, "wait 1.5", Back, "wait 1.5");
        Assert.Contains("pos=(-0.1, -0.1, -0.4)", run.Print("Alice"));
        // One undo goes back to the state after Front, and the button stays enabled while a turn
        // is left.
        run.Do("click RollbackBtn", "wait 3");
        Assert.Contains("pos=(-0.1, -0.4, -0.1)", run.Print("Alice"));
        Assert.Contains("rot=(270.0, 0.0, 0.0)", run.Print("Cube"));
        Assert.Contains("interactable=True", run.Print("RollbackBtn"));
        // The second undo restores the start; the third click finds the button disabled.
        run.Do("click RollbackBtn", "wait 3", "click RollbackBtn");
        Assert.Contains("pos=(-0.1, 0.1, -0.1)", run.Print("Alice"));
        Assert.Contains("rot=(0.0, 0.0, 0.0)", run.Print("Cube"));
        Assert.True(run.Saw("click: RollbackBtn is not interactable"));
    }

    [Fact]
    public void ADoubleTapTogglesObservationWhereDragsTurnTheViewBy90()
    {
        // The double tap at (100, 1700) hides the outline.
        Run run = Level("Level08").Do("doubletap 100 1700", "wait 0.5");
        Assert.Contains("inactive", run.Print("CubeOutline(Clone)"));
        // In this mode a horizontal swipe turns CameraTarget, and CameraPivot reaches the same
        // 180° about y a second later.
        run.Do("swipe 300 1500 700 1500 0.5", "wait 2");
        Assert.Contains("rot=(0.0, 180.0, 0.0)", run.Print("CameraTarget"));
        run.Do("wait 1");
        Assert.Contains("rot=(0.0, 180.0, 0.0)", run.Print("CameraPivot"));
        // Face swipes do not turn the cube while observing.
        run.Do(Front, "wait 1");
        Assert.Contains("rot=(0.0, 0.0, 0.0)", run.Print("Cube"));
        // A second double tap brings the outline back, and Front turns the cube again.
        run.Do("doubletap 100 1700", "wait 2", Front, "wait 1");
        Assert.Contains("CubeOutline(Clone): active", run.Print("CubeOutline(Clone)"));
        Assert.Contains("rot=(270.0, 0.0, 0.0)", run.Print("Cube"));
    }

    [Fact]
    public void BackKeyAndHomePauseTheLevelNoResumesYesGoesToMain()
    {
        // While the pause popup is open, timeScale is 0 and the Front swipe does not turn the
        // cube.
        Run run = Level().Do("key Escape", "wait 0.5", Front, "wait 1");
        Assert.Contains("active", run.Print("PopupGoMain(Clone)"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("rot=(0.0, 0.0, 0.0)", run.Print("Cube"));
        run.Do("click NoBtn", "wait 0.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("not found", run.Print("PopupGoMain(Clone)"));
        run.Do("click HomeBtn", "wait 0.5", "click YesBtn", "wait 3");
        // Main loads as build index 2.
        Assert.True(run.Saw("[scene] Main (2)"));
    }

    /// <summary>
    /// Returns the quaternion's largest x, y or z component as its axis, signed by that component
    /// times w, which is the sign of the turn and the same for q and −q; a −90° turn about x is
    /// (−0.707, 0, 0, 0.707), giving "x-". On equal sizes y wins over x, and z only when strictly
    /// larger.
    /// </summary>
    static string Axis(Quaternion q)
    {
        float[] v = { q.x, q.y, q.z };
        int i = Mathf.Abs(v[0]) > Mathf.Abs(v[1]) ? 0 : 1;
        if (Mathf.Abs(v[2]) > Mathf.Abs(v[i])) i = 2;
        return "xyz"[i] + (v[i] * q.w > 0 ? "+" : "-");
    }

    [Fact]
    public void EachFaceAndSwipeDirectionPicksItsTurn()
    {
        Run run = Level();
        // Each case is start x, start y, dx, dy and the expected axis: top-face diagonals,
        // left-face horizontals and verticals, right-face verticals.
        string[] cases = { "540 1226 300 300 x+", "540 1226 -300 300 z+", "540 1226 -300 -300 x-", "540 1226 300 -300 z-",
            "309 827 300 0 y-", "309 827 -300 0 y+", "309 827 0 300 x+", "309 827 0 -300 x-", "771 827 0 300 z+", "771 827 0 -300 z-" };
        foreach (string c in cases)
        {
            // The two-letter axis token is read as 0; invariant culture keeps "-300" parsing the
            // same in any locale.
            float[] a = System.Array.ConvertAll(c.Split(' '), s => s.Length == 2 ? 0f : float.Parse(s, System.Globalization.CultureInfo.InvariantCulture));
            run.Do("drag " + a[0] + " " + a[1] + " " + (a[0] + a[2]) + " " + (a[1] + a[3]) + " 0.2");
            // The rotation is read while the drag is held, before any turn is made.
            Assert.Equal(c.Substring(c.Length - 2), Axis(CubeCtrl.instance.target.rotation));
            // Dragging back to the start before releasing cancels the turn, so the cube never
            // turns, as the final assertion checks.
            run.Do("drag " + a[0] + " " + a[1] + " " + a[0] + " " + a[1] + " 0.1", "release " + a[0] + " " + a[1], "wait 1");
        }
        Assert.Contains("rot=(0.0, 0.0, 0.0)", run.Print("Cube"));
    }

    [Fact]
    public void UndoHistoryPopsOneEntryPerClickAndIdentityWhenEmpty()
    {
        Level().Do(Front, "wait 1.5", Back, "wait 1.5");
        // PopLastRotation is private, so it is called by reflection on the live CubeCtrl.
        MethodInfo pop = typeof(CubeCtrl).GetMethod("PopLastRotation", BindingFlags.Instance | BindingFlags.NonPublic);
        CubeCtrl cube = CubeCtrl.instance;
        cube.popOnlyOne = true;
        // After the two turns, two pops each give a turn about x−.
        Assert.Equal("x-", Axis((Quaternion)pop.Invoke(cube, null)));
        Assert.Equal("x-", Axis((Quaternion)pop.Invoke(cube, null)));
        cube.popOnlyOne = true;
        // With the history empty, a pop gives identity, and again on a further pop.
        Assert.True((Quaternion)pop.Invoke(cube, null) == Quaternion.identity);
        cube.popOnlyOne = true;
        Assert.True((Quaternion)pop.Invoke(cube, null) == Quaternion.identity);
    }

    [Fact]
    public void APushBlockWithSomethingUnderItStays()
    {
        Run run = Level();
        // A PLATFORM box under the block's landing cell, inside Cube's local space since SetParent
        // keeps local values.
        GameObject under = new GameObject("Under") { tag = "PLATFORM" };
        under.transform.SetParent(GameObject.Find("Cube").transform, false);
        under.transform.localPosition = new Vector3(-0.125f, 0.125f, 0.35f);
        under.transform.localScale = new Vector3(0.2f, 0.2f, 0.02f);
        under.AddComponent<BoxCollider>();
        run.Do(Back, "wait 2");
        // The block and character stay at y −0.1, where APushBlockMovesOneCellDown sees them fall
        // to −0.4.
        Assert.Contains("pos=(-0.1, -0.1, 0.1)", run.Print("MotherPush"));
        Assert.Contains("pos=(-0.1, -0.1, 0.1)", run.Print("Alice"));
    }

    [Fact]
    public void ChapterEndGoalsDropTheCameraOnceThenLevel40LoadsTheEndingAndLevel50Main()
    {
        // Level10's goal ends a chapter and moves the camera to (4, 4, −4) within 1.3 s; Level40's
        // goal loads Ending and Level50's loads Main.
        Assert.Contains("pos=(4.0, 4.0, -4.0)", Level("Level10").Do(LeftZ, "wait 1.3").Print("Main Camera"));
        Assert.Equal("Ending", Level("Level40").Do(LeftZ, "wait 7").Scene);
        Assert.Equal("Main", Level("Level50").Do(LeftZ, "wait 7").Scene);
    }
}
