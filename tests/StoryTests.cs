/*
 * Scripted play-throughs of story and tutorial scenes. Each test starts a Run at a named scene and
 * drives it with waits in seconds and taps, swipes and clicks in screen pixels. It then checks an
 * object's printed state, the active scene or a controller's static state. Waits add up, so each
 * check sees the sum of every wait before it.
 */
using UnityEngine;
using Xunit;

public class StoryTests
{
    [Fact]
    public void ChapterCardShowsItsTitleAndGoesOn()
    {
        Run run = new Run("Chapter2_Image").Do("wait 0.1");
        Assert.DoesNotContain("text=\"\"", run.Print("ChapterText"));
        // The scene is checked at 2.6 s and again at 3.6 s, so the card must still be up at the
        // first check and must have handed over to Level11 by the second.
        run.Do("wait 2.5");
        Assert.Equal("Chapter2_Image", run.Scene);
        run.Do("wait 1");
        Assert.Equal("Level11", run.Scene);
    }

    [Fact]
    public void StoryPagesTurnOnTapsAndARestartSkipsThem()
    {
        // Three taps after the 4 s opening leave the panel up and restart disabled; the fourth tap
        // that follows is the one that closes the story.
        Run run = new Run("Level36").Do("wait 4", "tap 540 300", "wait 0.3", "tap 540 300", "wait 1", "tap 540 300", "wait 1");
        Assert.StartsWith("StoryPanel: active", run.Print("StoryPanel"));
        Assert.Contains("button interactable=False", run.Print("RestartBtn"));
        run.Do("tap 540 300", "wait 2");
        Assert.StartsWith("StoryPanel: inactive", run.Print("StoryPanel"));
        // After a restart the panel is printed as fully transparent and restart is usable again.
        // One tap is then enough for StoryText3's printed state to end with the checked tail.
        run.Do("click RestartBtn", "wait 1.5");
        Assert.EndsWith("color=RGBA(0.000, 0.000, 0.000, 0.000)", run.Print("StoryPanel"));
        Assert.Contains("button interactable=True", run.Print("RestartBtn"));
        run.Do("tap 540 300", "wait 1.5");
        Assert.EndsWith("1.000, 0.000)", run.Print("StoryText3"));
    }

    [Fact]
    public void SpecialChapterIntroPagesThroughOnTaps()
    {
        // Two taps page the intro while it stays active; the third tap closes it within 0.1 s.
        Run run = new Run("Level41").Do("wait 1.5", "tap 540 300", "wait 0.2", "tap 540 300", "wait 0.6");
        Assert.StartsWith("IntroCanvas: active", run.Print("IntroCanvas"));
        run.Do("tap 540 300", "wait 0.1");
        Assert.StartsWith("IntroCanvas: inactive", run.Print("IntroCanvas"));
    }

    // Level40's goal turn loads the Ending; the narration is read with two taps (the second also walks her).
    static Run Ending()
    {
        // Eight seconds pass in total before the scene is checked, so the goal turn and the load
        // must finish within that time.
        Run run = new Run("Level40").Do("wait 1", "swipe 540 1232 340 1432 0.5", "wait 7");
        Assert.Equal("Ending", run.Scene);
        return run.Do("wait 3", "tap 540 700", "wait 1", "tap 540 700", "wait 2");
    }

    [Fact]
    public void EndingWalksToTheExitAndOpensTheSpecialChapter()
    {
        // Three ground taps one second apart produce footsteps while the exit stays hidden. The
        // tap at 540 800 shows the exit within 3 s and Level41 follows 2 s later. PlayerPrefs is
        // read from this run's own prefs folder.
        Run run = Ending().Do("tap 900 700", "wait 1", "tap 200 700", "wait 1", "tap 540 500", "wait 1");
        Assert.Contains("footsteps", run.Print("SoundEffectMgr"));
        Assert.Contains("inactive", run.Print("ExitHole"));
        run.Do("tap 540 800", "wait 3");
        Assert.StartsWith("ExitHole: active", run.Print("ExitHole"));
        run.Do("wait 2");
        Assert.Equal("Level41", run.Scene);
        Assert.Equal(47, PlayerPrefs.GetInt("HighLevel"));
    }

    [Fact]
    public void EndingCountsOnlyTapsOnTheGround()
    {
        // The same three taps are sent without pauses, and the fourth is at y 1900 instead of 800.
        // After 4 s the exit is still hidden and the scene has not moved on.
        Run run = Ending().Do("tap 900 700", "tap 200 700", "tap 540 500", "tap 540 1900", "wait 4");
        Assert.StartsWith("ExitHole: inactive", run.Print("ExitHole"));
        Assert.Equal("Ending", run.Scene);
    }

    [Fact]
    public void ChapterAmbienceDropsRocksOnTheCubeAndPlaysItsMusic()
    {
        // Seeding Unity's random generator with 1 makes the rock drop within 12 s repeat from run
        // to run.
        Random.InitState(1);
        Run run = new Run("Level03").Do("wait 12");
        Assert.NotEmpty(GameObject.Find("Cube").GetComponentsInChildren<RockCtrl>());
        Assert.Contains("clip=bgm_ch1", run.Print("SoundMgr"));
        // A second Run in the same test starts a new session with a fresh prefs folder.
        run = new Run("Level23").Do("wait 26");
        Assert.Contains("thunder", run.Print("SoundEffectMgr"));
        Assert.Contains("clip=bgm_ch3", run.Print("SoundMgr"));
    }

    [Fact]
    public void SceneryFacesTheCameraAndSetsTheOutlineWhenItHidesTheCharacter()
    {
        Run run = new Run("Level13").Do("wait 2");
        Assert.Contains("rot=(0.0, 135.0, 0.0)", run.Print("Sign"));
        // The outline alpha is checked in a 0.45 to 0.55 band rather than as an exact value.
        Assert.InRange(AxisMgr.instance.aliceOutline.GetColor("_OutlineColor").a, 0.45f, 0.55f);
    }

    [Fact]
    public void FirstTutorialStepsOnlyOnTheAskedSwipe()
    {
        Run run = new Run("Level01").Do("wait 4", "tap 540 1700", "wait 1.5", "tap 540 1700", "wait 4", "tap 540 1700", "wait 1", "tap 540 1700", "wait 0.5");
        // After four taps t1 holds the step asking for the first swipe. A downward swipe must
        // leave it unchanged, while the rightward swipe must advance it.
        string t1 = run.Print("TutText");
        run.Do("swipe 305 824 305 1124 0.5", "wait 1.5");
        Assert.Equal(t1, run.Print("TutText"));
        run.Do("swipe 305 824 605 824 0.5", "wait 2");
        string t2 = run.Print("TutText");
        Assert.NotEqual(t1, t2);
        run.Do("swipe 775 824 475 824 0.5", "wait 2");
        Assert.NotEqual(t2, run.Print("TutText"));
        // The upward swipe finishes the lesson; the success trigger comes first and the overall
        // state follows 1.5 s later.
        run.Do("swipe 305 824 305 524 0.5", "wait 2");
        Assert.Contains("triggers=[success]", run.Print("TutCharacter"));
        run.Do("wait 1.5");
        Assert.Equal(TutorialCtrl.State.overall, TutorialCtrl.instance.state);
        run.Do("tap 540 1700", "wait 3");
        Assert.Equal("Level02", run.Scene);
    }

    [Fact]
    public void SecondTutorialStepsOnlyOnTheAskedSwipe()
    {
        Run run = new Run("Level02").Do("wait 2", "tap 540 1700", "wait 0.5");
        string t1 = run.Print("TutText");
        // The up-left swipe is refused first, the down-right swipe is accepted, and the two later
        // diagonals finish the lesson.
        run.Do("swipe 540 1232 340 1032 0.5", "wait 1.5");
        Assert.Equal(t1, run.Print("TutText"));
        run.Do("swipe 540 1232 740 1432 0.5", "wait 2");
        Assert.NotEqual(t1, run.Print("TutText"));
        run.Do("swipe 540 1232 340 1032 0.5", "wait 2", "swipe 540 1232 740 1032 0.5", "wait 3.5");
        Assert.Equal(TutorialCtrl1_2.State.overall, TutorialCtrl1_2.instance.state);
        run.Do("tap 540 1700", "wait 3");
        Assert.Equal("Level03", run.Scene);
    }

    [Fact]
    public void GuideClosesOnATapAndUndoLessonEndsOnUndo()
    {
        Run run = new Run("Level04").Do("wait 0.6", "tap 540 1700", "wait 0.5");
        Assert.StartsWith("GuideCanvas: active", run.Print("GuideCanvas"));
        run.Do("tap 540 1700", "wait 0.1");
        Assert.StartsWith("GuideCanvas: inactive", run.Print("GuideCanvas"));
        // In Level05, one move after the start disables the home button until RollbackBtn undoes
        // it, and neither hint's printed state may end with the checked tail before that.
        run = new Run("Level05").Do("wait 1", "swipe 305 824 605 824 0.5", "wait 2");
        Assert.Contains("interactable=False", run.Print("HomeBtn"));
        Assert.DoesNotContain("1.000, 0.000)", run.Print("malpoongseon"));
        Assert.DoesNotContain("1.000, 0.000)", run.Print("rollbackText"));
        run.Do("click RollbackBtn", "wait 2");
        Assert.StartsWith("TutPanel: inactive", run.Print("TutPanel"));
        Assert.Contains("interactable=True", run.Print("HomeBtn"));
    }

    [Fact]
    public void ObservationLessonIsSkippedAfterARestart()
    {
        // A restart must hide the tutorial panel even though the two double taps had left it
        // active.
        Run run = new Run("Level07").Do("wait 2", "doubletap 540 1700", "wait 7", "doubletap 540 1700", "wait 1");
        Assert.StartsWith("TutPanel: active", run.Print("TutPanel"));
        run.Do("click RestartBtn", "wait 1.5");
        Assert.StartsWith("TutPanel: inactive", run.Print("TutPanel"));
    }
}
