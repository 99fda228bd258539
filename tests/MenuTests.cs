/*
 * Exercises the Main scene's menus through Run commands: opening the chapter cube, level buttons,
 * settings, language, credits, the exit popup and sound and vibration toggles. Saved writes a
 * playerprefs.txt into a new temp folder and starts Main over it, while Fresh starts over default
 * prefs. The "prefs" command logs each pref as "key = value", checked with Saw. A second Run given
 * an earlier run's PrefsDir reads what that run saved, which is how settings are shown to carry
 * over.
 */
using System.IO;
using System.Linq;
using Xunit;

// The menu jobs of the Main scene, from a fresh save or from one a run before left.
public class MenuTests
{
    // A run of Main over a save of reached level 20 (build index), chapter 2.
    static Run Saved(params string[] commands)
    {
        // A new Guid per call keeps each run's save separate.
        string dir = Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid());
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "playerprefs.txt"), "CurrentLevel=20\nHighLevel=20\nCurrentChapter=1\n");
        return new Run("Main", dir).Do(commands);
    }

    static Run Fresh(params string[] commands) { return new Run("Main").Do(commands); }

    static string Open = "click StartBtn";

    [Fact]
    public void LogoSplashAndLoadingScreenLeadToMain()
    {
        // With no scene named the run starts at the beginning; the splash is still up with the
        // loading screen active at 3.3 s, and Main is loaded by 3.4 s.
        Run run = new Run().Do("wait 3.3");
        Assert.Equal("Splash", run.Scene);
        Assert.Contains("LoadingScreen: active", run.Print("LoadingScreen"));
        run.Do("wait 0.1");
        Assert.Equal("Main", run.Scene);
    }

    [Fact]
    public void ProgressAndSettingsComeBackOnTheNextRun()
    {
        Run first = Saved("wait 2", "click SettingBtn", "wait 1.5", "click SoundBtn", "click VibrateBtn", "click LanguageBtn", "click KoreanBtn");
        // The second run shares the first run's prefs folder, so it starts from what the first
        // saved.
        Run next = new Run("Main", first.PrefsDir).Do("wait 1", "prefs");
        Assert.True(next.Saw("HighLevel = 20") && next.Saw("CurrentLevel = 20") && next.Saw("CurrentChapter = 1"));
        // Choosing Korean stores Language as 0.
        Assert.True(next.Saw("Audio = False") && next.Saw("Vibrate = False") && next.Saw("Language = 0"));
        Assert.Contains("sprite=music_off", next.Print("SoundBtn"));
        Assert.Contains("sprite=vibrate_off", next.Print("VibrateBtn"));
        Assert.Contains("언어선택", next.Print("LanguageText"));
    }

    [Fact]
    public void HighLevelUnlocksButtonsAndALevelTapLocksThemAll()
    {
        Run run = Saved("wait 2");
        // Over the saved HighLevel of 20, button 16 is open and 17 is not.
        Assert.Contains("interactable=True", run.Print("16"));
        Assert.Contains("interactable=False", run.Print("17"));
        // After level button 12 is clicked, even the lower button 11 is disabled, so a second
        // level cannot start loading.
        run.Do(Open, "wait 1.5", "tap 540 960", "wait 1.5", "click 12");
        Assert.Contains("interactable=False", run.Print("11"));
    }

    [Fact]
    public void ChapterCubeTurnsOpensALevelPanelAndBacksOut()
    {
        Run run = Fresh("wait 2", Open, "wait 1.5");
        Assert.Contains("CH1: active", run.Print("CH1"));
        run.Do("swipe 800 960 300 960 0.3", "wait 1");
        // Replace turns a printed −0.0 into 0.0 so the match does not depend on the sign of zero.
        Assert.Contains("rot=(0.0, 90.0", run.Print("MainCube").Replace("-0.0", "0.0"));
        // After the 500 px leftward swipe, a tap on the centre face opens chapter 2's level panel
        // and hides its label.
        run.Do("tap 540 960", "wait 1.5");
        Assert.Contains("alpha=1.00", run.Print("CanvasLevels11-20"));
        Assert.Contains("CH2: inactive", run.Print("CH2"));
        // The first Escape closes the level panel, the second returns to the menu.
        run.Do("key Escape", "wait 1.5");
        Assert.Contains("alpha=0.00", run.Print("CanvasLevels11-20"));
        Assert.Contains("CH2: active", run.Print("CH2"));
        run.Do("key Escape", "wait 1.5");
        Assert.Contains("alpha=1.00", run.Print("CanvasMenu"));
        Assert.Contains("CH2: inactive", run.Print("CH2"));
    }

    [Fact]
    public void LevelButtonLoadsItsLevelThroughTheLoadingScreen()
    {
        // The Escape pressed while the level loads opens no exit popup.
        Run run = Saved("wait 2", Open, "wait 1.5", "tap 540 960", "wait 1.5", "click 12", "key Escape");
        Assert.Contains("LoadingPanel: active", run.Print("LoadingPanel"));
        Assert.Contains("not found", run.Print("PopupExitGame(Clone)"));
        run.Do("wait 1");
        Assert.Equal("Level12", run.Scene);
        Assert.Contains("LoadingPanel: inactive", run.Print("LoadingPanel"));
    }

    [Fact]
    public void BackKeyOpensTheExitPopupNoClosesItYesQuits()
    {
        Run run = Fresh("wait 1", "key Escape");
        Assert.Contains("active", run.Print("PopupExitGame(Clone)"));
        run.Do("click NoBtn", "wait 0.5");
        Assert.Contains("not found", run.Print("PopupExitGame(Clone)"));
        // Yes quits at once, without waiting for the popup.
        run.Do("key Escape", "click YesBtn");
        Assert.True(run.Saw("[application] quit"));
    }

    [Fact]
    public void MusicEffectAndVibrationButtonsToggleAndSave()
    {
        Run run = Fresh("wait 1", "click SettingBtn", "wait 1.5", "click SoundBtn");
        // Music off silences both SoundMgr and ElecSound; turning it on restores 0.30 and 0.05.
        Assert.Contains("volume=0.00", run.Print("SoundMgr"));
        Assert.Contains("volume=0.00", run.Print("ElecSound"));
        Assert.Contains("sprite=music_off", run.Print("SoundBtn"));
        run.Do("click SoundEffectBtn");
        Assert.Contains("sprite=sound_off", run.Print("SoundEffectBtn"));
        // Split gives one more piece than there are "uiTouch" entries, so equal counts before and
        // after mean the vibrate click played no click sound.
        int clicks = run.Print("SoundEffectMgr").Split("uiTouch").Length;
        run.Do("click VibrateBtn", "prefs");
        Assert.Equal(clicks, run.Print("SoundEffectMgr").Split("uiTouch").Length);
        Assert.Contains("sprite=vibrate_off", run.Print("VibrateBtn"));
        Assert.True(run.Saw("Audio = False") && run.Saw("SoundEffect = False") && run.Saw("Vibrate = False"));
        run.Do("click SoundBtn");
        Assert.Contains("volume=0.30", run.Print("SoundMgr"));
        Assert.Contains("volume=0.05", run.Print("ElecSound"));
    }

    [Fact]
    public void SettingsAndLanguagePanelsChangeTheLanguage()
    {
        Run run = Fresh("wait 1", "click SettingBtn", "wait 1.5");
        Assert.Contains("alpha=1.00", run.Print("CanvasSetting"));
        // English credits show until Korean is chosen, which swaps them and relabels the language
        // button.
        Assert.Contains("CreditENG: active", run.Print("CreditENG"));
        run.Do("click LanguageBtn", "click KoreanBtn", "prefs");
        Assert.Contains("alpha=1.00", run.Print("CanvasLanguage"));
        Assert.Contains("CreditKR: active", run.Print("CreditKR"));
        Assert.Contains("CreditENG: inactive", run.Print("CreditENG"));
        Assert.Contains("언어선택", run.Print("LanguageText"));
        Assert.True(run.Saw("Language = 0"));
        // The first Escape closes the language panel, the second the settings panel.
        run.Do("key Escape", "key Escape", "wait 1.5");
        Assert.Contains("alpha=0.00", run.Print("CanvasLanguage"));
        Assert.Contains("alpha=0.00", run.Print("CanvasSetting"));
        Assert.Contains("alpha=1.00", run.Print("CanvasMenu"));
    }

    [Fact]
    public void CreditsOpenScrollAndClose()
    {
        Run run = Fresh("wait 1", "click CreditBtn", "wait 1");
        Assert.Contains("alpha=1.00", run.Print("CanvasCredit"));
        // The credits scroll up from 205 to 305 in half a second, and Escape resets them to −3000.
        Assert.Contains("anchored=(0.0, 205.0)", run.Print("CreditScroll"));
        run.Do("wait 0.5");
        Assert.Contains("anchored=(0.0, 305.0)", run.Print("CreditScroll"));
        run.Do("key Escape", "wait 1.5");
        Assert.Contains("alpha=0.00", run.Print("CanvasCredit"));
        Assert.Contains("anchored=(0.0, -3000.0)", run.Print("CreditScroll"));
        Assert.Contains("alpha=1.00", run.Print("CanvasMenu"));
    }

    [Fact]
    public void ShortDragsDragsOntoAFaceAndHiddenButtonsDoNothing()
    {
        // Button 2 cannot be clicked before the cube is opened, and a 30 px swipe does not turn
        // the cube.
        Run run = Fresh("wait 1", "click 2", Open, "wait 1.5", "swipe 540 960 570 960 0.3", "wait 1");
        Assert.True(run.Saw("click: 2 is not interactable"));
        Assert.Contains("rot=(0.0, 0.0, 0.0)", run.Print("MainCube").Replace("-0.0", "0.0"));
        // A swipe ending on the centre face opens no panel, so level 1's button stays hidden and
        // cannot be clicked.
        run.Do("swipe 540 100 540 960 0.3", "wait 1", "click 1");
        Assert.Contains("alpha=0.00", run.Print("CanvasLevels1-10"));
        Assert.True(run.Saw("click: 1 is not interactable"));
    }
}
