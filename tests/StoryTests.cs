using UnityEngine;
using UnityEngine.SceneManagement;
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

    // The Ending as Level40's goal loads it, the narration read with two taps (the second also walks her).
    static Run Ending()
    {
        Run run = new Run("Chapter4_Image").Do("wait 1");
        SceneManager.LoadScene("Ending");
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
