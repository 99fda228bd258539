/*
 * Boots the front-end scenes through Run, which takes text commands (wait, click, tap, swipe, key)
 * and reports objects as strings from Print, with Scene and Log beside them. The tests follow the
 * loading chain from LoadMain into Game, the chapter swipes and popup menu there, the user info
 * log and FPS overlay, and Google Play sign-in. Static state links the runs: Resources.Folder is
 * swapped and restored around one test. PlayGamesPlatform's SignInAnswer, Calls and Unlocked are
 * set or read across a run.
 */
using System.IO;
using System.Linq;
using Example;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FrontEndTests
{
    [Fact]
    public void LoadMainLoadsGameWhoseMenuLevelSelectAndBackKeyRun()
    {
        // The loading screen is still up at 1.75 s and Game is loaded by 1.95 s, so the scene
        // change falls in that 0.2 s window.
        Run run = new Run("LoadMain").Do("wait 1.75");
        Assert.StartsWith("LoadingScreen: active", run.Print("LoadingScreen"));
        run.Do("wait 0.2");
        Assert.Equal("Game", run.Scene);
        run.Do("wait 3.5");
        Assert.Contains("sprite=main_back", run.Print("BackgndImg"));
        run.Do("click StartBtn", "wait 0.6");
        Assert.StartsWith("LevelSelectUI: active", run.Print("LevelSelectUI"));
        // A 600 px leftward swipe moves from chapter 1 to chapter 2.
        run.Do("swipe 900 960 300 960 0.4", "wait 1");
        Assert.Contains("sprite=chapter2", run.Print("BgCenter"));
        run.Do("click MenuBtn");
        Assert.StartsWith("PopupMenuUI: active", run.Print("PopupMenuUI"));
        run.Do("key Escape");
        Assert.StartsWith("PopupMenuUI: inactive", run.Print("PopupMenuUI"));
    }

    [Fact]
    public void ShortSwipesTapsAndSwipesPastTheFirstChapterKeepTheChapter()
    {
        // Neither a rightward swipe from the first chapter nor a 200 px leftward one changes the
        // chapter.
        Run run = new Run("Game").Do("wait 3.5", "swipe 300 960 900 960 0.4", "wait 1", "swipe 600 960 400 960 0.4", "wait 1");
        Assert.Contains("sprite=chapter1", run.Print("BgCenter"));
        Assert.Contains("rot=(0.0, 0.0, 0.0)", run.Print("LevelSelectCube"));
        // The tap after reaching chapter 2 must leave it there.
        run.Do("swipe 900 960 300 960 0.4", "wait 1", "tap 540 960", "wait 1");
        Assert.Contains("sprite=chapter2", run.Print("BgCenter"));
    }

    [Fact]
    public void UserInfoIsLoggedAndTheFpsOverlayShowsFrameTime()
    {
        Run run = new Run("LoadMain").Do("wait 0.1");
        // Skip(1) leaves out the log's first line; the rest is the name, level and skill names
        // logged from the default user_info.json.
        Assert.Equal(new[] { "\"Player\"", "1", "\"turn\"", "\"push\"", "\"warp\"" }, run.Log.Skip(1));
        run.Do("wait 4");
        // 25 ms per frame gives 1000 / 25 = 40 fps, the two numbers the overlay shows.
        Assert.Contains("fps label=\"25.0 ms (40 fps)\"", run.Print("FPSDisplay"));
    }

    [Fact]
    public void UserInfoWithoutStatusOrSkillsLogsTheNameAndLevelZero()
    {
        string folder = Resources.Folder, dir = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(dir, "user_info.json"), "{\"name\":\"A\"}");
        // Resources.Folder is static, so the finally puts it back even when the assertion fails;
        // other tests read the default file.
        Resources.Folder = dir;
        try { Assert.Equal(new[] { "\"A\"", "0" }, new Run("LoadMain").Do("wait 0.1").Log.Skip(1)); }
        finally { Resources.Folder = folder; }
    }

    // Main, whose GPGSMgr signs in at start, with the sign-in service's answer set first.
    static Run SignInScene(bool accept)
    {
        return new Run("Main", null, accept).Do("wait 0.1");
    }

    [Fact]
    public void SignInEnablesTheAchievementButtonAndTheScreenOpensOnlyWhenSignedIn()
    {
        // Sign-in is refused both at start and on the GooglePlayBtn click, so the achievement
        // click before it adds nothing to Calls.
        Run run = SignInScene(false).Do("click AchievementBtn", "click GooglePlayBtn");
        Assert.Contains("interactable=False", run.Print("AchievementBtn"));
        // Later sign-ins in this run are accepted.
        PlayGamesPlatform.SignInAnswer = true;
        run.Do("click GooglePlayBtn", "click AchievementBtn");
        // Calls holds only this run's calls: the start-up refusal, the refused click, the accepted
        // click, then the achievement screen.
        Assert.Equal(new[] { "authenticate: refused", "authenticate: refused", "authenticate: signed in", "show achievements" },
            PlayGamesPlatform.Instance.Calls);
        // A click while signed in leaves the achievement button disabled again.
        run.Do("click GooglePlayBtn");
        Assert.Contains("interactable=False", run.Print("AchievementBtn"));
        Assert.Contains("interactable=True", SignInScene(true).Print("AchievementBtn"));
    }

    [Fact]
    public void ClearingLevel10AndFallingOutReportTheirAchievementsOnlyWhileSignedIn()
    {
        foreach (bool accept in new[] { false, true })
        {
            // In Level10 the LeftZ turn reaches the goal; each pass is a new run with that sign-in
            // answer.
            new Run("Level10", null, accept).Do("wait 1", "swipe 771 750 771 1050 0.3", "wait 6");
            Assert.Contains("report ACHIEVEMENT_ID_2 100: " + (accept ? "ok" : "not signed in"), PlayGamesPlatform.Instance.Calls);
            // Unless signed in, nothing is unlocked, though the report is still made and answered
            // "not signed in".
            Assert.Equal(accept ? new[] { "ACHIEVEMENT_ID_1", "ACHIEVEMENT_ID_2" } : new string[0], PlayGamesPlatform.Instance.Unlocked);
        }
    }
}
