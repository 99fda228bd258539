using UnityEngine;
using Xunit;

public class StoryTests
{
    [Fact]
    public void ChapterCardShowsItsTitleAndGoesOn()
    {
        Run run = new Run("Chapter2_Image").Do("wait 0.1");
        Assert.DoesNotContain("text=\"\"", run.Print("ChapterText"));
        run.Do("wait 2.5");
        Assert.Equal("Chapter2_Image", run.Scene);
        run.Do("wait 1");
        Assert.Equal("Level11", run.Scene);
    }

    [Fact]
    public void StoryPagesTurnOnTapsAndARestartSkipsThem()
    {
        Run run = new Run("Level06").Do("wait 4", "tap 540 300", "wait 0.3", "tap 540 300", "wait 1");
        Assert.StartsWith("StoryPanel: active", run.Print("StoryPanel"));
        Assert.Contains("button interactable=False", run.Print("RestartBtn"));
        run.Do("tap 540 300", "wait 2");
        Assert.StartsWith("StoryPanel: inactive", run.Print("StoryPanel"));
        run.Do("click RestartBtn", "wait 1.5");
        Assert.EndsWith("color=RGBA(0.000, 0.000, 0.000, 0.000)", run.Print("StoryPanel"));
        Assert.Contains("button interactable=True", run.Print("RestartBtn"));
    }

    [Fact]
    public void SpecialChapterIntroPagesThroughOnTaps()
    {
        Run run = new Run("Level41").Do("wait 1.5", "tap 540 300", "wait 0.2", "tap 540 300", "wait 0.6");
        Assert.StartsWith("IntroCanvas: active", run.Print("IntroCanvas"));
        run.Do("tap 540 300", "wait 0.1");
        Assert.StartsWith("IntroCanvas: inactive", run.Print("IntroCanvas"));
    }

    // Level40's goal turn loads the Ending; the narration is read with two taps (the second also walks her).
    static Run Ending()
    {
        Run run = new Run("Level40").Do("wait 1", "swipe 540 1232 340 1432 0.5", "wait 7");
        Assert.Equal("Ending", run.Scene);
        return run.Do("wait 3", "tap 540 700", "wait 1", "tap 540 700", "wait 2");
    }

    [Fact]
    public void EndingWalksToTheExitAndOpensTheSpecialChapter()
    {
        Run run = Ending().Do("tap 900 700", "wait 1", "tap 200 700", "wait 1", "tap 540 500", "wait 1");
        Assert.Contains("footsteps", run.Print("SoundEffectMgr"));
        Assert.Contains("inactive", run.Print("ExitHole"));
        run.Do("tap 540 800", "wait 3");
        Assert.Contains("active", run.Print("ExitHole"));
        run.Do("wait 2");
        Assert.Equal("Level41", run.Scene);
        Assert.Equal(47, PlayerPrefs.GetInt("HighLevel"));
    }

    [Fact]
    public void EndingCountsOnlyTapsOnTheGround()
    {
        Run run = Ending().Do("tap 900 700", "tap 200 700", "tap 540 500", "tap 540 1900", "wait 4");
        Assert.StartsWith("ExitHole: inactive", run.Print("ExitHole"));
        Assert.Equal("Ending", run.Scene);
    }
}
