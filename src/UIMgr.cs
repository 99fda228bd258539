using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The buttons of Main's settings and of a level's HUD. Each click raises the events that the
/// managers and controls listen to.
/// </summary>
public class UIMgr : MonoBehaviour
{
    public static UIMgr instance = null;

    public Image image_music;
    public Image image_vib;
    public Sprite[] sprites_vib;

    public delegate void SoundHandler();
    public static event SoundHandler playUI;
    public static event SoundHandler OnSoundFlag;
    public static event SoundHandler OnSoundEffectFlag;

    public delegate void SaveDataHandler();
    public static event SaveDataHandler OnSaveData;

    public delegate void RollBackHandler();
    public static event RollBackHandler RollBackCube;
    public static event RollBackHandler RollBackBallAndFlats;
    public static event RollBackHandler RollBackTut;

    public delegate void SelectLanguageHndlr();
    public static event SelectLanguageHndlr OnSelectLanguage;

    public delegate void LoadingScreenHandler(int index, int flag);
    public static event LoadingScreenHandler OnLoadingScreen;

    void Awake()
    {
        instance = this;
    }

    void PlayClick()
    {
        if (SoundEffectMgr.instance.soundEffectOnFlag)
        {
            playUI();
        }
    }

    public void OnClickMusic()
    {
        PlayClick();
        SoundMgr.instance.musicOnFlag = !SoundMgr.instance.musicOnFlag;
        OnSoundFlag();
        OnSaveData();
    }

    public void OnClickSoundEffect()
    {
        PlayClick();
        SoundEffectMgr.instance.soundEffectOnFlag = !SoundEffectMgr.instance.soundEffectOnFlag;
        OnSoundEffectFlag();
        OnSaveData();
    }

    public void OnClickVibrate()
    {
        PlayClick();
        SoundMgr.instance.vibrate = !SoundMgr.instance.vibrate;
        // Index 0 is the vibration-on icon and index 1 the off icon, as in DataMgr.
        image_vib.sprite = SoundMgr.instance.vibrate ? sprites_vib[0] : sprites_vib[1];
        OnSaveData();
    }

    public void OnClickKorean()
    {
        SelectLanguage(DataMgr.SelectedLanguage.korean);
    }

    public void OnClickEnglish()
    {
        SelectLanguage(DataMgr.SelectedLanguage.english);
    }

    void SelectLanguage(DataMgr.SelectedLanguage language)
    {
        PlayClick();
        DataMgr.instance.language = language;
        OnSelectLanguage();
        OnSaveData();
    }

    /// <summary>
    /// Loads level 1-50 through the loading screen. Build indexes count the chapter image scenes
    /// between chapters, as DataMgr's unlock does.
    /// </summary>
    public void OnClickLevel(int level)
    {
        PlayClick();
        int index;
        if (level <= 10)
        {
            index = level + 3;
        }
        else if (level <= 20)
        {
            index = level + 4;
        }
        else if (level <= 30)
        {
            index = level + 5;
        }
        else
        {
            index = level + 6;
        }
        OnLoadingScreen(index, 0);
    }

    /// <summary>
    /// Undoes the last turn. The HUD canvas stays off until CubeCtrl's rollback animation ends.
    /// </summary>
    public void OnClickRollback()
    {
        PlayClick();
        GameMgr.instance.isRollbackFlag = true;
        CubeCtrl.instance.popOnlyOne = true;
        GameObject.Find("Canvas").GetComponent<Canvas>().enabled = false;
        RollBackCube();
        RollBackBallAndFlats();

        // On Level05 the first undo also ends the undo tutorial.
        if (SceneManager.GetActiveScene().name.Equals("Level05"))
        {
            if (!RollbackTutManager.instance.isTutPerformed_UIMgr)
            {
                RollbackTutManager.instance.isTutPerformed_UIMgr = true;
                RollBackTut();
            }
        }
    }
}
