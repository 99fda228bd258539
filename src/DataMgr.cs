/*
 * Keeps one manager alive across scenes that owns progress, game state and language, and handles
 * the back key. Awake fixes the frame rate and resolution and keeps the first instance. Start
 * waits 0.2 s before GetData loads PlayerPrefs into this object and into the SoundMgr and
 * SoundEffectMgr singletons; coroutines then wait for those objects to exist before applying
 * volumes and icons. GameMgr and EndingCameraCtrl events record the level after each scene load,
 * enable level buttons on Main, and save 0.1 s later through SaveData. Update, OpenPausePopup and
 * HideAnimation share gameState and tmpObj, which holds the open popup.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class DataMgr : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake that runs; later copies destroy their own GameObject and leave this
    /// unchanged.
    /// </summary>
    public static DataMgr instance = null;

    /// <summary>
    /// Current screen or mode. Update picks the back key's action from it, and DelayForImgs waits
    /// while it is nothin.
    /// </summary>
    public enum GameState
    {
        main,
        credit,
        setting,
        language,
        chapterSelect,
        levelSelect,
        play,
        popup,
        nothin
    }

    /// <summary>
    /// Chapter of the last played level. SaveCurLevel derives it from build index bands, and it is
    /// saved as its int value, with ch1 as 0.
    /// </summary>
    public enum LastPlayChapter
    {
        ch1,
        ch2,
        ch3,
        ch4,
        ch5
    }

    /// <summary>
    /// Stored as its int value under the Language key: korean is 0 and english is 1.
    /// </summary>
    public enum SelectedLanguage
    {
        korean,
        english
    }

    public GameObject popupMenu;
    /// <summary>
    /// Build index of the last level scene; 3 when nothing is saved.
    /// </summary>
    public int curLevel;
    /// <summary>
    /// Highest build index reached. SaveCurLevel only raises it, except in the ending case, and it
    /// decides how many level buttons Main enables.
    /// </summary>
    public int highLevel;
    /// <summary>
    /// Filled by tag in Awake. Its length fixes how many buttons SaveCurLevel later looks up by
    /// name.
    /// </summary>
    private GameObject[] levelBtns;
    public LastPlayChapter lastPlayChapter = LastPlayChapter.ch1;
    /// <summary>
    /// Localized strings, created in Start and read by SaveData for the LanguageText label.
    /// </summary>
    private StructTexts st;

    public GameState gameState;
    public SelectedLanguage language;

    public GameObject popupGoMain = null;
    public GameObject popupExitGame = null;
    /// <summary>
    /// The popup currently on screen. HideAnimation destroys it, and Unity's equality treats a
    /// destroyed object as null, so the tmpObj == null checks allow a new popup afterwards.
    /// </summary>
    public GameObject tmpObj = null;
    /// <summary>
    /// When true, the back key does nothing in the Main menu's main, chapter select and level
    /// select states.
    /// </summary>
    public bool blockBack = false;

    /// <summary>
    /// Handle of the pending PuaseDelay. It is kept so that closing the popup with the back key can
    /// cancel a pause that has not happened yet.
    /// </summary>
    public Coroutine tmpCoroutine;

    /// <summary>
    /// Index 0 is shown when music is on and index 1 when it is off.
    /// </summary>
    public Sprite[] sprites_music;
    public Sprite[] sprites_sound;

    public delegate void SoundHandler();
    /// <summary>
    /// Raised to play the UI click sound; every caller in this class checks soundEffectOnFlag
    /// first.
    /// </summary>
    public static event SoundHandler playUI;

    public delegate void SoundImgHandler();
    public static event SoundImgHandler OnSoundImgs;

    public delegate void SelectCreditHndlr();
    public static event SelectCreditHndlr OnSelectCredit;

    void Awake()
    {
        Application.targetFrameRate = 40;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        int tmpWidth = Screen.width;

        // 너무 높은해상도는 1080으로 다운 샘플링
        if(tmpWidth > 1080)
        {
            tmpWidth = 1080;
        }

        // Full screen at a 9:16 portrait size taken from the width. For example, 1440 wide becomes
        // 1080 by 1920, and 720 stays 720 by 1280.
        Screen.SetResolution(tmpWidth, tmpWidth * 16 / 9, true);

        // DataMgr 인스턴스가 이미 있을경우 삭제
        if (DataMgr.instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }

        // These defaults match the PlayerPrefs fallbacks in GetData. The language picked here from
        // the system language is replaced by the stored choice once GetData runs.
        curLevel = 3;
        highLevel = 3;
        lastPlayChapter = LastPlayChapter.ch1;
        gameState = GameState.main;
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                language = SelectedLanguage.korean;
                break;

            default:
                language = SelectedLanguage.english;
                break;
        }

        // Only active objects tagged LEVELBTN are found, and the array length found here is reused
        // later.
        levelBtns = GameObject.FindGameObjectsWithTag("LEVELBTN");
    }

    void Start()
    {
        st = new StructTexts(true);

        // GetData runs 0.2 s after Start rather than now; it writes into SoundMgr.instance and
        // SoundEffectMgr.instance.
        StartCoroutine(Delay());
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(.2f);
        GetData();
    }

    void OnEnable()
    {
        // Each subscription is paired with an unsubscribe in OnDisable, so a disabled or destroyed
        // copy stops reacting to these static events.
        GameMgr.OnCurruntLevel += SaveCurLevel;
        EndingCameraCtrl.OnCurruntLevel += SaveCurLevelForEnding;
        GameMgr.OnLoadData += GetData;
        UIMgr.OnSaveData += SaveData;

        Fading.OnOnlyOneTab += DisableAllLevelBtn;
    }

    void OnDisable()
    {
        GameMgr.OnCurruntLevel -= SaveCurLevel;
        EndingCameraCtrl.OnCurruntLevel -= SaveCurLevelForEnding;
        GameMgr.OnLoadData -= GetData;
        UIMgr.OnSaveData -= SaveData;

        Fading.OnOnlyOneTab -= DisableAllLevelBtn;
    }

    /// <summary>
    /// Turns off every stored level button. Entries whose objects are gone compare equal to null
    /// and are skipped.
    /// </summary>
    void DisableAllLevelBtn()
    {
        int levelBtnCount = levelBtns.Length;
        for (int i = 0; i < levelBtnCount; i++)
        {
            if (levelBtns[i] != null)
            {
                levelBtns[i].GetComponent<Button>().interactable = false;
            }
        }
    }
    
    void SaveCurLevelForEnding()
    {
        // The ending records its own build index and sets highLevel to 47 directly instead of
        // comparing, then saves 0.1 s later.
        curLevel = SceneManager.GetActiveScene().buildIndex;
        highLevel = 47;

        StartCoroutine(Save_Delay());
    }

    /// <summary>
    /// Runs on GameMgr.OnCurruntLevel. In a level scene it records the build index and raises
    /// highLevel; on Main it enables level buttons for the saved progress. Both paths then derive
    /// lastPlayChapter from curLevel and save after 0.1 s.
    /// </summary>
    void SaveCurLevel()
    {
        // 메인씬이 아니라면
        if (SceneManager.GetActiveScene().name != "Main")
        {
            // 중간미니게임이나 챕터사이는 게임상태를 nothin으로 처리
            if (SceneManager.GetActiveScene().name.Equals("Chapter1_Image") || SceneManager.GetActiveScene().name.Equals("Chapter2_Image") || SceneManager.GetActiveScene().name.Equals("Chapter3_Image") || SceneManager.GetActiveScene().name.Equals("Chapter4_Image"))
            {
                gameState = GameState.nothin;
            }
            // 이외에는 play 상태
            else
            {
                gameState = GameState.play;
            }

            curLevel = SceneManager.GetActiveScene().buildIndex;
            if (curLevel > highLevel)
            {
                highLevel = curLevel;
            }
        }
        // 메인씬 일 경우
        else
        {
            // Buttons are looked up by the names "1", "2" and so on, one per slot found in Awake,
            // replacing the tagged objects.
            for (int i = 0; i < levelBtns.Length; i++)
            {
                levelBtns[i] = GameObject.Find((i + 1).ToString());
            }

            // Number of buttons enabled in each highLevel band: 3 or less gives 1; 4 to 13 gives
            // highLevel minus 3; 14 to 24 minus 4; 25 to 35 minus 5; 36 to 56 minus 6. For
            // example, highLevel 20 enables buttons 1 to 16. Above 56, none are enabled here.
            if (highLevel <= 3)
            {
                for (int i = 0; i < 1; i++)
                {
                    levelBtns[i].GetComponent<Button>().interactable = true;
                }
            }
            else if (highLevel <= 13 && highLevel > 3)
            {
                for (int i = 0; i < highLevel - 3; i++)
                {
                    levelBtns[i].GetComponent<Button>().interactable = true;
                }
            }
            else if (highLevel <= 24 && highLevel > 13)
            {
                for (int i = 0; i < highLevel - 4; i++)
                {
                    levelBtns[i].GetComponent<Button>().interactable = true;
                }
            }
            else if (highLevel <= 35 && highLevel > 24)
            {
                for (int i = 0; i < highLevel - 5; i++)
                {
                    levelBtns[i].GetComponent<Button>().interactable = true;
                }
            }
            else if (highLevel <= 46 && highLevel > 35)
            {
                for (int i = 0; i < highLevel - 6; i++)
                {
                    levelBtns[i].GetComponent<Button>().interactable = true;
                }
            }
            else if (highLevel <= 56 && highLevel > 46)
            {
                for (int i = 0; i < highLevel - 6; i++)
                {
                    levelBtns[i].GetComponent<Button>().interactable = true;
                }
            }
        }

        // Bands by build index: below 14 is ch1, 14 to 24 is ch2, 25 to 35 is ch3, 36 to 46 is
        // ch4, and 47 to 56 is ch5. At 57 or more the previous chapter is kept. For example,
        // curLevel 30 gives ch3.
        if (curLevel < 14)
        {
            lastPlayChapter = LastPlayChapter.ch1;
        }
        else if (curLevel >= 14 && curLevel < 25)
        {
            lastPlayChapter = LastPlayChapter.ch2;
        }
        else if (curLevel >= 25 && curLevel < 36)
        {
            lastPlayChapter = LastPlayChapter.ch3;
        }
        else if (curLevel >= 36 && curLevel < 47)
        {
            lastPlayChapter = LastPlayChapter.ch4;
        }
        else if (curLevel >= 47 && curLevel < 57)
        {
            lastPlayChapter = LastPlayChapter.ch5;
        }

        StartCoroutine(Save_Delay());
    }

    IEnumerator Save_Delay()
    {
        yield return new WaitForSeconds(.1f);
        SaveData();
    }

    /// <summary>
    /// Writes progress, music, vibration, effects and language to PlayerPrefs, then flushes them
    /// with Save at the end; UIMgr.OnSaveData also calls it. The flags are stored as
    /// bool.ToString() text, which GetData reads back with Convert.ToBoolean. PlayStoryFlag is
    /// always written as 1.
    /// </summary>
    public void SaveData()
    {
        PlayerPrefs.SetInt("CurrentLevel", curLevel);
        PlayerPrefs.SetInt("HighLevel", highLevel);
        PlayerPrefs.SetInt("CurrentChapter", (int)lastPlayChapter);
        PlayerPrefs.SetInt("PlayStoryFlag", 1);

        PlayerPrefs.SetString("Audio", SoundMgr.instance.musicOnFlag.ToString());
        PlayerPrefs.SetString("Vibrate", SoundMgr.instance.vibrate.ToString());

        PlayerPrefs.SetString("SoundEffect", SoundEffectMgr.instance.soundEffectOnFlag.ToString());

        PlayerPrefs.SetInt("Language", (int)language);

        // 씬을 넘어간 후 Main씬에 도착하기 전 이므로 새로 설정해줄 값을 받아옴
        if (SceneManager.GetActiveScene().name.Equals("Main"))
        {
            // Turns the main menu cube to the saved chapter, then refreshes the language label
            // from the st strings.
            MainInputCtrl.instance.MainCubeRotateSet((int)lastPlayChapter);

            Text language_text = GameObject.Find("LanguageText").GetComponent<Text>();
            if (language == SelectedLanguage.korean)
            {
                language_text.text = st.language_KR;
            }
            else if (language == SelectedLanguage.english)
            {
                language_text.text = st.language_ENG;
            }
        }

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Polls once per frame until an object named SoundMgr exists, then starts the music and
    /// applies the music and vibration flags loaded by GetData. Music on sets 0.3 for the music and
    /// 0.05 for the electric noise source; music off sets both to 0.
    /// </summary>
    IEnumerator DelaySoundMgr()
    {
        while (true)
        {
            if (GameObject.Find("SoundMgr") == null)
            {
                yield return null;
            }
            else
            {
                break;
            }
        }

        SoundMgr.instance.source.Play();

        if (SoundMgr.instance.musicOnFlag == true)
        {
            SoundMgr.instance.source.volume = 0.3f;
            SoundMgr.instance.source_elec.GetComponent<AudioSource>().volume = 0.05f;
            UIMgr.instance.image_music.sprite = sprites_music[0];
        }
        else
        {
            SoundMgr.instance.source.volume = 0;
            SoundMgr.instance.source_elec.GetComponent<AudioSource>().volume = 0;
            UIMgr.instance.image_music.sprite = sprites_music[1];
        }

        if (SoundMgr.instance.vibrate == true)
        {
            UIMgr.instance.image_vib.sprite = UIMgr.instance.sprites_vib[0];
        }
        else
        {
            UIMgr.instance.image_vib.sprite = UIMgr.instance.sprites_vib[1];
        }
    }

    /// <summary>
    /// Waits the same way for an object named SoundEffectMgr, then raises OnSoundImgs and
    /// OnSelectCredit once the effect volume has been set.
    /// </summary>
    IEnumerator DelaySoundEffectMgr()
    {
        while (true)
        {
            if (GameObject.Find("SoundEffectMgr") == null)
            {
                yield return null;
            }
            else
            {
                break;
            }
        }

        // 메인씬인 경우에는 페이드인이 느려서 효과음 볼륨 floot값 낮춤
        if (SceneManager.GetActiveScene().name.Equals("Main"))
        {
            SoundEffectMgr.instance.source.volume = .5f;
        }

        OnSoundImgs();
        OnSelectCredit();
    }

    /// <summary>
    /// Loads saved values, with first-run defaults of level 3, high level 3, chapter 0, and "true"
    /// for audio, vibration and effects. The language default follows the system language: a Korean
    /// system starts in korean and any other in english. The two Delay coroutines then apply the
    /// sound flags once their manager objects exist.
    /// </summary>
    private void GetData()
    {
        curLevel = PlayerPrefs.GetInt("CurrentLevel", 3);
        highLevel = PlayerPrefs.GetInt("HighLevel", 3);
        lastPlayChapter = (LastPlayChapter)PlayerPrefs.GetInt("CurrentChapter", 0);

        string tmpLoadData = PlayerPrefs.GetString("Audio", "true");
        SoundMgr.instance.musicOnFlag = System.Convert.ToBoolean(tmpLoadData);

        tmpLoadData = PlayerPrefs.GetString("Vibrate", "true");
        SoundMgr.instance.vibrate = System.Convert.ToBoolean(tmpLoadData);

        tmpLoadData = PlayerPrefs.GetString("SoundEffect", "true");
        SoundEffectMgr.instance.soundEffectOnFlag = System.Convert.ToBoolean(tmpLoadData);

        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                language = (SelectedLanguage)PlayerPrefs.GetInt("Language", (int)SelectedLanguage.korean);
                break;

            default:
                language = (SelectedLanguage)PlayerPrefs.GetInt("Language", (int)SelectedLanguage.english);
                break;
        }

        StartCoroutine(DelaySoundMgr());
        StartCoroutine(DelaySoundEffectMgr());
    }

    /// <summary>
    /// Unity message sent after each scene load; the icon refresh is deferred to DelayForImgs.
    /// </summary>
    void OnLevelWasLoaded()
    {
        StartCoroutine(DelayForImgs());        
    }

    /// <summary>
    /// Waits while gameState is nothin, which SaveCurLevel sets in the Chapter1_Image to
    /// Chapter4_Image scenes, then waits to the end of the frame. Outside Ending it raises
    /// OnSoundImgs, and on Main it also raises OnSelectCredit.
    /// </summary>
    IEnumerator DelayForImgs()
    {
        while (gameState == GameState.nothin)
        {
            yield return null;
        }

        yield return new WaitForEndOfFrame();

        if (SceneManager.GetActiveScene().name != "Ending")
        {
            OnSoundImgs();
        }

        if (SceneManager.GetActiveScene().name.Equals("Main"))
        {
            OnSelectCredit();
        }
    }

    /// <summary>
    /// Closes the current popup; does nothing when no popup is open.
    /// </summary>
    public void GetHideAnimationFunc()
    {
        if (tmpObj != null)
        {
            StartCoroutine(HideAnimation());
        }
    }

    public GameObject GetPopupObject()
    {
        return tmpObj;
    }

    /// <summary>
    /// Fires the hide trigger on the popup's first grandchild and hides that object's Text child.
    /// It destroys the popup 0.1 s later, then sets gameState back to main on Main or to play
    /// elsewhere.
    /// </summary>
    IEnumerator HideAnimation()
    {
        tmpObj.transform.GetChild(0).GetChild(0).GetComponent<Animator>().SetTrigger("HideTrigger");
        tmpObj.transform.GetChild(0).GetChild(0).FindChild("Text").gameObject.SetActive(false);

        yield return new WaitForSeconds(.1f);

        Destroy(tmpObj);

        if (SceneManager.GetActiveScene().name.Equals("Main"))
        {
            gameState = DataMgr.GameState.main;
        }
        else
        {
            gameState = GameState.play;
        }
    }

    /// <summary>
    /// Pauses 0.27 s after the popup opens by setting timeScale to 0 and clearing ShakeObj's flag.
    /// </summary>
    public IEnumerator PuaseDelay()
    {
        yield return new WaitForSeconds(.27f);
        Time.timeScale = 0;
        ShakeObj.instance.flag = false;
    }

    /// <summary>
    /// Opens the "go to Main?" popup of a level and pauses; the back key and the HUD's home button
    /// both come here.
    /// </summary>
    public void OpenPausePopup()
    {
        // Only one popup at a time; a call while one is open does nothing.
        if (tmpObj == null)
        {
            if (SoundEffectMgr.instance.soundEffectOnFlag)
            {
                playUI();
            }

            tmpCoroutine = StartCoroutine(PuaseDelay());

            // Switches the main camera's Blur on, with spread 0.1 and 2 iterations, behind the
            // popup; Update's popup branch turns it off again.
            Camera.main.gameObject.GetComponent<Blur>().enabled = true;
            Blur blur = Camera.main.gameObject.GetComponent<Blur>();
            blur.blurSpread = .1f;
            blur.iterations = 2;

            tmpObj = Instantiate(popupGoMain);
            gameState = GameState.popup;
        }
    }

    /// <summary>
    /// Back-key handling, ignored while LoadingCtrl reports loading. On Main, each gameState
    /// forwards to the matching menu's back action. In other scenes, the play state opens the pause
    /// popup and the popup state closes it.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (LoadingCtrl.instance.loadingState == false)
            {
                if (SceneManager.GetActiveScene().name == "Main")
                {
                    // With no popup open, the back key opens the exit-game popup unless blockBack
                    // is set.
                    if (gameState == GameState.main)
                    {
                        if (blockBack == false && tmpObj == null)
                        {
                            if (SoundEffectMgr.instance.soundEffectOnFlag)
                            {
                                playUI();
                            }

                            tmpObj = Instantiate(popupExitGame);
                            gameState = GameState.popup;
                        }
                    }
                    else if (gameState == GameState.popup)
                    {
                        if (SoundEffectMgr.instance.soundEffectOnFlag)
                        {
                            playUI();
                        }

                        StartCoroutine(HideAnimation());
                    }
                    else if (gameState == GameState.setting)
                    {
                        Setting_Central.instance.FadeIn();
                    }
                    else if (gameState == GameState.language)
                    {
                        LanguageSetting.instance.OnClickBack();
                    }
                    else if (gameState == GameState.credit)
                    {
                        Credit_Central.instance.FadeIn();
                    }
                    else if (gameState == GameState.chapterSelect)
                    {
                        // Ignored while the main cube is rotating.
                        if (MainCubeCtrl.instance.isRotating == false && blockBack == false)
                        {
                            if (SoundEffectMgr.instance.soundEffectOnFlag)
                            {
                                playUI();
                            }

                            LevelSelect_Central.instance.FadeIn();
                        }
                    }
                    else if (gameState == GameState.levelSelect)
                    {
                        if (blockBack == false)
                        {
                            if (SoundEffectMgr.instance.soundEffectOnFlag)
                            {
                                playUI();
                            }

                            LevelSelect_Back.instance.FadeIn();
                        }
                    }
                }
                else if (gameState == GameState.play)
                {
                    OpenPausePopup();
                }
                else if (gameState == GameState.popup)
                {
                    if (SoundEffectMgr.instance.soundEffectOnFlag)
                    {
                        playUI();
                    }

                    // Time resumes before HideAnimation starts, because its WaitForSeconds runs on
                    // scaled time and would not finish at timeScale 0.
                    Time.timeScale = 1;
                    GameObject camera = Camera.main.gameObject;
                    camera.GetComponent<Blur>().enabled = false;

                    // Cancels a PuaseDelay that is still waiting, so time is not frozen again
                    // after the popup closes.
                    StopCoroutine(tmpCoroutine);
                    StartCoroutine(HideAnimation());
                }
            }
        }
    }
}
