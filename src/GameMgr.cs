/*
 * Runs each puzzle scene. On Start it resizes tagged placeholder objects, swaps in 3D models, and
 * sets up lighting, camera effects and the level meter. Each frame it turns a one-finger swipe
 * that starts on the cube's outline into cube-rotation commands, sent out through static events.
 * Touching down picks an outline face and saves state. Dragging past validSize picks one of six
 * directions by angle and fires preview events every frame, and releasing raises the matching
 * rotation event through a one-shot flag. Level01 and Level02 use tutorial variants that accept
 * only the move the current step expects, and Update routes input and handles level change and
 * restart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Scene-level manager reached through the static instance field. Most of its input state is held
/// in parallel groups of booleans (pre, decided, one-shot rotation and line flags). Each touch
/// phase writes a whole group at once, so within a group at most one direction is true at a time.
/// </summary>
public class GameMgr : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake with no duplicate check, so whichever GameMgr awoke most recently is the
    /// one other scripts reach.
    /// </summary>
    public static GameMgr instance = null;

    /// <summary>
    /// Incremented whenever a touch begins on the cube outline; nothing in this class reads it
    /// back.
    /// </summary>
    public int iniCount = 0;
    /// <summary>
    /// nextLevelFlag and gameOverFlag are never set true in this class; Update acts on them only
    /// after CubeCtrl reports no rotation in progress. isRollbackFlag, while true, stops the
    /// general handler from starting a new gesture.
    /// </summary>
    public bool nextLevelFlag, gameOverFlag, isRollbackFlag;
    [HideInInspector]
    public LoadedLevel loadedLevel;
    [HideInInspector]
    public ChapterState chapterState;
    /// <summary>
    /// Each member matches one list of scene names in LevelSize. In Start the goal offset for sizeN
    /// is 0.5 / N, e.g. size4 gives 0.125 and size7 gives 0.0714; size8 has no goal offset case.
    /// </summary>
    public enum LoadedLevel
    {
        size4,
        size5,
        size6,
        size7,
        size8
    };

    /// <summary>
    /// main is build index 2 and none covers indices 3, 14, 25 and 36. ch1 to ch4 cover the index
    /// ranges tested in AssignChapterState, including the extra indices 47 to 56.
    /// </summary>
    public enum ChapterState
    {
        ch1, ch2, ch3, ch4, main, none
    };

    /// <summary>
    /// Minimum swipe length in pixels before a direction counts. Start replaces this default with
    /// 20% of the screen width capped at 1080: a 1080-wide or wider screen gives 216, and a
    /// 720-wide screen gives 144.
    /// </summary>
    float validSize = 80.0f;
    [HideInInspector]
    public bool controllable;
    /// <summary>
    /// Screen position where the current outline touch began, and its position in the latest Moved
    /// or Stationary frame; the swipe vector is always their difference.
    /// </summary>
    Vector2 firstPressPos, secondPressPos;
    Vector2 currentSwipe; //currentSwipe = secondPressPos - firstPressPos
    /// <summary>
    /// Zero direction for ContAngle: swipe angles are measured from screen-right, with upward
    /// swipes positive.
    /// </summary>
    Vector3 rightDirectionVector = new Vector3(1.0f, 0.0f); //x축 단방향
    /// <summary>
    /// One-shot rotation commands, set when a long swipe is released. At the end of the same
    /// handler call, the first one found is cleared and its rotation event raised, so at most one
    /// rotation goes out per frame.
    /// </summary>
    bool frontFlag, backFlag, leftYFlag, rightYFlag,
        leftZFlag, rightZFlag;
    /// <summary>
    /// One-shot cancel, set when a touch ends with a swipe no longer than validSize; consumed at
    /// the end of the handler by raising OnCancelRot.
    /// </summary>
    public bool cancelFlag;
    /// <summary>
    /// Set whenever a direction is chosen while dragging or committed on release, and never cleared
    /// in this class, so they stay true for the rest of the scene unless another script resets
    /// them.
    /// </summary>
    public bool frontFlagWorked,
        backFlagWorked,
        leftYFlagWorked,
        rightYFlagWorked,
        leftZFlagWorked,
        rightZFlagWorked;
    /// <summary>
    /// Length in pixels of the current swipe, taken from the latest drag frame. It is compared with
    /// validSize both while dragging and on release, so the release decision uses the last measured
    /// length.
    /// </summary>
    public float touchSize;
    /// <summary>
    /// False while a touch is being dragged and true once an outline gesture has been released.
    /// </summary>
    public bool touchEndWorked;
    /// <summary>
    /// Mirror of PushRay.instance.isMoving, refreshed on every frame in which an input handler sees
    /// a touch.
    /// </summary>
    public bool movingFlatDebug;

    /// <summary>
    /// Preview direction while the finger is down. A long swipe sets exactly one of these, and each
    /// frame while holdTouchFlag is set, the matching Pre event fires.
    /// </summary>
    bool preFrontFlag, preBackFlag, preLeftYFlag, preRightYFlag,
        preLeftZFlag, preRightZFlag;
    /// <summary>
    /// Set on every drag frame where the swipe is short; the preview dispatch clears it and raises
    /// PreCancelRot, so the cancel preview fires once per such frame.
    /// </summary>
    public bool preCancelFlag;
    /// <summary>
    /// True once a swipe has chosen a direction; cleared on a short swipe and on every release.
    /// </summary>
    bool DirDecided;
    /// <summary>
    /// Direction to commit on release, set together with the matching pre flag. On a long release,
    /// the first true flag in the handler's fixed order is turned into the one-shot rotation flag
    /// and cleared.
    /// </summary>
    bool decidedFront, decidedBack, decidedLeftY, decidedRightY,
        decidedLeftZ, decidedRightZ;
    [HideInInspector]
    public bool holdTouchFlag;
    /// <summary>
    /// Located by tag in Start in every scene from build index 2 on except Main.
    /// </summary>
    public GameObject target_front, target_back, target_left, target_right, target_up, target_down;
    /// <summary>
    /// Guide-line direction. Each swipe branch sets exactly one of these: Y turns and short swipes
    /// all set line_down. DestroyLine clears them all when it removes a LINE object.
    /// </summary>
    public bool line_front = false;
    public bool line_back = false;
    public bool line_right = false;
    public bool line_left = false;
    public bool line_up = false;
    public bool line_down = false;
    public GameObject linePrefab;
    /// <summary>
    /// Axis model and its six arrows, instantiated from Resources in Start at scene root.
    /// </summary>
    GameObject prefab_axis, A_XR, A_XL, A_YR, A_YL, A_ZR, A_ZL;
    /// <summary>
    /// Rebuilt in Start with the six arrows, each reset to unit scale and activated.
    /// </summary>
    public List<GameObject> arrowObjList = new List<GameObject>();
    /// <summary>
    /// Scratch values for the touch-down raycast; hit is kept so the face test right after it can
    /// see which outline object was struck.
    /// </summary>
    Vector2 pos, rayPos;
    Ray ray;
    RaycastHit hit;
    /// <summary>
    /// Outline model created under the CUBE object in Start. TEST_ROTATION's callbacks hide and
    /// show it.
    /// </summary>
    public GameObject cubeOutline,
        bn //최초 화면 터치 버튼
        ;
    /// <summary>
    /// Set on every touch-down, whether or not it hits the outline. CharacterLookaroundAnimation
    /// reads it to reset its idle timer and clears it once the finger is up.
    /// </summary>
    bool inputFlag;
    bool eventTriggetOnce = true;
    /// <summary>
    /// Whole seconds without input before the look-around trigger fires; with 4, it fires after
    /// four one-second waits.
    /// </summary>
    int maxToIdleAnim = 4;

    //elec sound
    public GameObject elecSound;
    /// <summary>
    /// Clip played three times by DelaySound through elecSound's AudioSource.
    /// </summary>
    public AudioClip elecClip;

    //for level2
    int layerOutline;
    /// <summary>
    /// Which outline face the current gesture started on. At most one is true; it selects the angle
    /// table used while dragging, and all three are cleared on release.
    /// </summary>
    bool chooseLeft, chooseRight, chooseUp;

    //for character animation
    [HideInInspector]
    public bool validSizeFlag;
    /// <summary>
    /// playAnimOnceFlag keeps a Y-turn trigger from firing on every frame of a drag.
    /// playAnimOnceFlag2 lets the short-swipe cancel animation fire only once until the swipe grows
    /// past validSize again.
    /// </summary>
    bool playAnimOnceFlag, playAnimOnceFlag2;
    /// <summary>
    /// True only for a gesture whose touch-down hit the outline; the direction animations are
    /// switched only while it is set.
    /// </summary>
    bool validTouch = false;

    bool criticalSectionCtrlFlg;
    /// <summary>
    /// Set by TEST_ROTATION's first input callback and cleared by its second; while it is true,
    /// Update does not call the general handler.
    /// </summary>
    public bool TurnObservation;

    /// <summary>
    /// Set in Awake when Level07 contains a TUT2CTRL object. In Level07, Update calls the general
    /// handler only when this is true.
    /// </summary>
    public bool EnableLevel07 = false;

    public delegate void CurruntLevel();
    /// <summary>
    /// Raised by DelaySaveData once a SoundMgr object exists. Like every event here it is static,
    /// so subscribers stay attached across scene loads until they remove themselves. Raising it
    /// with no subscriber throws.
    /// </summary>
    public static event CurruntLevel OnCurruntLevel;

    public delegate void LoadData();
    public static event LoadData OnLoadData;

    public delegate void LoadChapter();
    /// <summary>
    /// Raised at the end of AssignChapterState after chapterState is updated, and only when
    /// SoundMgr.instance is set.
    /// </summary>
    public static event LoadChapter OnLoadChapter;

    //cube rotate events
    public delegate void FrontHandler();
    /// <summary>
    /// Committed rotation events. At most one of them is raised per frame, from the end of an input
    /// handler, after a long swipe is released.
    /// </summary>
    public static event FrontHandler OnFrontRot;
    public delegate void BackHandler();
    public static event BackHandler OnBackRot;
    public delegate void LeftYHandler();
    public static event LeftYHandler OnLeftYRot;
    public delegate void RightYHandler();
    public static event RightYHandler OnRightYRot;
    public delegate void LeftZHandler();
    public static event LeftZHandler OnLeftZRot;
    public delegate void RightZHandler();
    public static event RightZHandler OnRightZRot;
    public delegate void OnCancelRotHandler();
    /// <summary>
    /// Raised when a short swipe is released, and by InitInputFunc2 when TEST_ROTATION input hands
    /// control back.
    /// </summary>
    public static event OnCancelRotHandler OnCancelRot;

    //pre cube rotate events
    public delegate void PreFrontHandler();
    /// <summary>
    /// Preview events. While the finger is held and a direction is chosen, the matching one is
    /// raised on every frame, so listeners get a steady stream rather than a single call.
    /// </summary>
    public static event PreFrontHandler PreFrontRot;
    public delegate void PreBackHandler();
    public static event PreBackHandler PreBackRot;
    public delegate void PreLeftYHandler();
    public static event PreLeftYHandler PreLeftYRot;
    public delegate void PreRightYHandler();
    public static event PreRightYHandler PreRightYRot;
    public delegate void PreLeftZHandler();
    public static event PreLeftZHandler PreLeftZRot;
    public delegate void PreRightZHandler();
    public static event PreRightZHandler PreRightZRot;
    public delegate void PreCancelRotHandler();
    /// <summary>
    /// Raised once per drag frame in which the swipe is no longer than validSize, via
    /// preCancelFlag.
    /// </summary>
    public static event PreCancelRotHandler PreCancelRot;

    public delegate void RotateSoundHandler();
    /// <summary>
    /// Raised right after a committed rotation event when SoundEffectMgr exists with effects on;
    /// cancels raise no sound.
    /// </summary>
    public static event RotateSoundHandler RotSound;

    public delegate void SaveStateHandler();
    /// <summary>
    /// Raised when a touch begins on the outline, before any preview of that gesture.
    /// </summary>
    public static event SaveStateHandler SaveState;

    public delegate void SaveState_2Handler();
    /// <summary>
    /// Raised on release only for a long swipe in the general handler, just before the rotation
    /// flag is set; SaveTempPose_2 follows it.
    /// </summary>
    public static event SaveState_2Handler SaveState_2;

    public delegate void SaveTempPoseHandler();
    /// <summary>
    /// Raised with SaveState at touch-down in the general handler; the tutorial handlers raise only
    /// SaveState.
    /// </summary>
    public static event SaveTempPoseHandler SaveTempPose;

    public delegate void SaveTempPose_2Handler();
    public static event SaveTempPose_2Handler SaveTempPose_2;

    public delegate void FirstRotationFlag();
    /// <summary>
    /// Raised in Level05 on the first committed rotation only; RollbackTutManager's
    /// isTutPerformed_GameMgr flag prevents repeats.
    /// </summary>
    public static event FirstRotationFlag OnFirstRotation;

    public delegate void RemoveStateHandler();
    /// <summary>
    /// Raised on every release of an outline gesture, before the handler chooses between rotating
    /// and cancelling.
    /// </summary>
    public static event RemoveStateHandler RemoveState;

    public delegate void ArrowActivateHndlr(int id);
    /// <summary>
    /// Ids sent by the handlers: 0 front, 1 back, 2 right-Y, 3 left-Y, 4 right-Z, 5 left-Z, 6 short
    /// swipe, 7 release while the axis is in use.
    /// </summary>
    public static event ArrowActivateHndlr OnArrowActive;

    public delegate void EnvironmentalEffectHndlr(int chapterNum);
    /// <summary>
    /// Raised in Start with chapter number 1 to 4, for scenes below build index 47.
    /// </summary>
    public static event EnvironmentalEffectHndlr OnBgEffect;

    /// <summary>
    /// Awake runs before any Start in the scene, so other components can read instance from their
    /// own Start.
    /// </summary>
    void Awake()
    {
        instance = this;

        // Only Level07 can turn on EnableLevel07, and only if an object tagged TUT2CTRL is present
        // when this Awake runs.
        if (SceneManager.GetActiveScene().name.Equals("Level07"))
        {
            if (GameObject.FindGameObjectWithTag("TUT2CTRL") != null)
            {
                EnableLevel07 = true;
            }
        }
    }

    //level7 tutorial end 2022.02.12
    IEnumerator CharacterLookaroundAnimation()
    {
        // Idle loop started at the end of level setup. While no input arrives it counts seconds;
        // every maxToIdleAnim seconds it fires LookTrigger on both the character and outline
        // animators, then waits 1.8 s for the animation to play.
        while (true)
        {
            // Reset on each outer pass, so time that passed while the finger was down is not
            // carried into the next count.
            int animCount = 0;
            while (!inputFlag)
            {
                yield return new WaitForSeconds(1.0f);
                animCount++;
                // With maxToIdleAnim at 4, the first look plays after 4 s of no input, and each
                // later one 5.8 s after the previous one (1.8 s pause plus four 1-second waits).
                if (animCount >= maxToIdleAnim)
                {
                    BallCtrl.instance.animController.SetTrigger("LookTrigger");
                    BallCtrl.instance.animCtrlOutline.SetTrigger("LookTrigger");
                    // The counter restarts before the pause, so an input arriving during the 1.8 s
                    // wait ends the inner loop with the count at zero.
                    animCount = 0;
                    yield return new WaitForSeconds(1.8f);
                }
            }
            // While a gesture is held, inputFlag stays true, so the inner loop is skipped and this
            // outer loop just yields once per frame until release.
            if (!holdTouchFlag)
            {
                inputFlag = false;
            }
            yield return null;
        }
    }

    //BGM+이펙트 변경 2017.07.31
    IEnumerator DelaySaveData()
    {
        // Polls once per frame until an object named SoundMgr exists, then on Main waits 0.3 s
        // more. The level event is raised only if SoundMgr.instance is set by then, so it never
        // fires into a missing sound manager.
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
        if (SceneManager.GetActiveScene().name.Equals("Main"))
        {
            yield return new WaitForSeconds(0.3f);
        }
        if (SoundMgr.instance != null)
        {
            OnCurruntLevel();
        }
    }

    //전 페이지로 돌아가는 애니 시간동안 갱신 대기
    IEnumerator DelaySetLastPlay()
    {
        // Waits one frame, then, if the player came back from play or a popup, switches DataMgr to
        // levelSelect. It hides CanvasMenu and shows the level canvas of the last played chapter.
        // lastPlayChapter must be one of the five cases below, since the canvas lookup has no
        // fallback.
        yield return null;

        if (DataMgr.instance.gameState == DataMgr.GameState.play ||
            DataMgr.instance.gameState == DataMgr.GameState.popup)
        {
            DataMgr.instance.gameState = DataMgr.GameState.levelSelect;

            GameObject menu = GameObject.Find("CanvasMenu");
            // All three CanvasGroup properties are set, so the hidden menu also stops taking
            // clicks and raycasts instead of just fading out.
            menu.GetComponent<CanvasGroup>().alpha = 0.0f;
            menu.GetComponent<CanvasGroup>().interactable = false;
            menu.GetComponent<CanvasGroup>().blocksRaycasts = false;

            GameObject now = null;
            // Each chapter maps to the canvas holding its ten levels, e.g. ch3 uses
            // CanvasLevels21-30.
            switch (DataMgr.instance.lastPlayChapter)
            {
                case DataMgr.LastPlayChapter.ch1:
                    now = GameObject.Find("CanvasLevels1-10");
                    break;

                case DataMgr.LastPlayChapter.ch2:
                    now = GameObject.Find("CanvasLevels11-20");
                    break;

                case DataMgr.LastPlayChapter.ch3:
                    now = GameObject.Find("CanvasLevels21-30");
                    break;

                case DataMgr.LastPlayChapter.ch4:
                    now = GameObject.Find("CanvasLevels31-40");
                    break;

                case DataMgr.LastPlayChapter.ch5:
                    now = GameObject.Find("CanvasLevels41-50");
                    break;
            }

            // Showing the chapter canvas mirrors the hide above: fully opaque, interactable and
            // blocking raycasts.
            now.GetComponent<CanvasGroup>().alpha = 1.0f;
            now.GetComponent<CanvasGroup>().interactable = true;
            now.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }

    /// <summary>
    /// Runs after every Awake in the scene. validTouch starts false so no direction animation plays
    /// before the first outline touch.
    /// </summary>
    void Start()
    {
        validTouch = false;

        // These two run first because the goal placement and the background-effect choice later in
        // Start read loadedLevel and chapterState.
        LevelSize();
        AssignChapterState();
        int screenWidth = Screen.width;
        // The cap keeps very wide screens from demanding a longer swipe; e.g. a width of 1440
        // becomes 1080, giving validSize 216.
        if (screenWidth > 1080)
        {
            screenWidth = 1080;
        }
        validSize = screenWidth * 4.0f / 20.0f;
        // NameToLayer returns the layer index; shifting 1 by it makes the mask that limits every
        // touch-down raycast to outline faces.
        layerOutline = (1 << LayerMask.NameToLayer("Outline"));
        // Build indices 0 and 1 get none of this. From index 2 on, the current level is reported
        // to the sound system once SoundMgr appears.
        if (SceneManager.GetActiveScene().buildIndex != 0)
        {
            if (SceneManager.GetActiveScene().buildIndex != 1)
            {
                StartCoroutine(DelaySaveData());
                // Main runs its intro timing (button unlock, electric sound, level-select
                // restore); every other scene from index 2 on looks up its six direction targets
                // by tag.
                if (SceneManager.GetActiveScene().name.Equals("Main"))
                {
                    StartCoroutine(DelayButton());
                    StartCoroutine(DelaySound());

                    //전 페이지로 돌아가는 애니 시간동안 갱신 대기
                    StartCoroutine(DelaySetLastPlay());
                }
                else
                {
                    target_front = GameObject.FindGameObjectWithTag("FRONT");
                    target_back = GameObject.FindGameObjectWithTag("BACK");
                    target_right = GameObject.FindGameObjectWithTag("RIGHT");
                    target_left = GameObject.FindGameObjectWithTag("LEFT");
                    target_up = GameObject.FindGameObjectWithTag("UP");
                    target_down = GameObject.FindGameObjectWithTag("DOWN");
                }
                // Guide-line flags start cleared in every scene from index 2 on, before any touch
                // can set them.
                line_front = false;
                line_back = false;
                line_right = false;
                line_left = false;
                line_up = false;
                line_down = false;
            }
        }

        //stop BgEfct
        if (SceneManager.GetActiveScene().buildIndex > 1)
        {
            // Background-effect coroutines started in an earlier scene are stopped through
            // BgEffectCtrl, and bombFlag is cleared, whenever the new scene's index is above 1,
            // Main included. Each stored handle is stopped only if one was recorded.
            GameObject BgEffectCtrl_GameObject = GameObject.Find("BgEffectCtrl");
            if(BgEffectCtrl.instance.preCo1_1 != null)
            {
                BgEffectCtrl_GameObject.GetComponent<BgEffectCtrl>().StopCoroutine(BgEffectCtrl.instance.preCo1_1);
            }
            if(BgEffectCtrl.instance.preCo1_2 != null)
            {
                BgEffectCtrl_GameObject.GetComponent<BgEffectCtrl>().StopCoroutine(BgEffectCtrl.instance.preCo1_2);
            }
            if(BgEffectCtrl.instance.preCo3_1 != null)
            {
                BgEffectCtrl_GameObject.GetComponent<BgEffectCtrl>().StopCoroutine(BgEffectCtrl.instance.preCo3_1);
            }
            if(BgEffectCtrl.instance.preCo4_1 != null)
            {
                BgEffectCtrl_GameObject.GetComponent<BgEffectCtrl>().StopCoroutine(BgEffectCtrl.instance.preCo4_1);
            }
            if(BgEffectCtrl.instance.preCo4_2 != null)
            {
                BgEffectCtrl_GameObject.GetComponent<BgEffectCtrl>().StopCoroutine(BgEffectCtrl.instance.preCo4_2);
            }
            BgEffectCtrl.instance.bombFlag = false;
        }

        //new 2016.07.16
        if (GameObject.Find("Cube") != null && AxisMgr.instance != null)
        {
            //When to execute axis model
            AxisMgr.instance.axisMod = false;
            //===============================

            prefab_axis = Instantiate(Resources.Load("Axis/Axis", typeof(GameObject))) as GameObject;
            // Level setup runs only when a Cube object and AxisMgr exist. axisMod is turned off
            // just above, so the handlers' axis highlighting and arrow events stay idle unless
            // something turns it back on. The axis and six arrows are loaded from Resources and
            // placed at scene root.
            A_XR = Instantiate(Resources.Load("Axis/XarrowR", typeof(GameObject))) as GameObject;
            A_XL = Instantiate(Resources.Load("Axis/XarrowL", typeof(GameObject))) as GameObject;
            A_YR = Instantiate(Resources.Load("Axis/YarrowR", typeof(GameObject))) as GameObject;
            A_YL = Instantiate(Resources.Load("Axis/YarrowL", typeof(GameObject))) as GameObject;
            A_ZR = Instantiate(Resources.Load("Axis/ZarrowR", typeof(GameObject))) as GameObject;
            A_ZL = Instantiate(Resources.Load("Axis/ZarrowL", typeof(GameObject))) as GameObject;

            // Axis materials start fully transparent (alpha 0) in the gray normalColor;
            // AxisColorChange raises alpha to 1 when a direction is chosen. Because these
            // Materials are held by AxisMgr, every renderer using them changes too.
            var alpha_normal = AxisMgr.instance.normalColor;
            AxisMgr.instance.M_X.color = new Color(alpha_normal, alpha_normal, alpha_normal, 0.0f);
            AxisMgr.instance.M_Y.color = new Color(alpha_normal, alpha_normal, alpha_normal, 0.0f);
            AxisMgr.instance.M_Z.color = new Color(alpha_normal, alpha_normal, alpha_normal, 0.0f);

            // Every arrow material is likewise made invisible until an arrow is activated.
            for (int i = 0; i < AxisMgr.instance.arrowMaterialList.Count; i++)
            {
                AxisMgr.instance.arrowMaterialList[i].color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            }

            //compose arrowObjList
            arrowObjList = new List<GameObject>();
            // The add order fixes each arrow's index in the list: 0 XR, 1 XL, 2 YR, 3 YL, 4 ZR, 5
            // ZL.
            arrowObjList.Add(A_XR);
            arrowObjList.Add(A_XL);
            arrowObjList.Add(A_YR);
            arrowObjList.Add(A_YL);
            arrowObjList.Add(A_ZR);
            arrowObjList.Add(A_ZL);

            //reset scale arrows
            for (int i = 0; i < arrowObjList.Count; i++)
            {
                arrowObjList[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                arrowObjList[i].SetActive(true);
            }

            // Both arrays are captured before any copy is made, so the visible clones created
            // below carry the GAMEOVER tag but are not processed a second time.
            GameObject[] gameOvers = GameObject.FindGameObjectsWithTag("GAMEOVER");
            GameObject[] platforms = GameObject.FindGameObjectsWithTag("PLATFORM");

            //gameover zone scale resizing
            if (GameObject.FindGameObjectWithTag("PLATFORM") != null)
            {
                platforms = GameObject.FindGameObjectsWithTag("PLATFORM");
                // Only the first platform's y scale is read; every platform's x scale is derived
                // from it further down.
                var baseScale = platforms[0].transform.localScale.y;

                for (int i = 0; i < gameOvers.Length; i++)
                {
                    // Scale is reset to 1 before cloning, so the visible copy ends up at unit
                    // size; only the original is scaled to 1.1 at the end of the pass.
                    gameOvers[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                    var x = gameOvers[i].transform.localPosition.x;
                    var y = gameOvers[i].transform.localPosition.y;
                    var z = gameOvers[i].transform.localPosition.z;

                    // A zone is snapped to the face it lies beyond, testing x, then y, then z;
                    // e.g. local (0.8, 0, 0.2) snaps to (0.5, 0, 0). A zone within ±0.5 on all
                    // three axes keeps its position but is still scaled.
                    if (x > 0.5f)
                    {
                        gameOvers[i].transform.localPosition = new Vector3(0.5f, 0.0f, 0.0f);
                        // The clone stays on the face and is only drawn, with its collider off.
                        // The original then moves 0.01 further out and keeps its collider with its
                        // renderer off, so the visible part and the colliding part are separate
                        // objects.
                        var visibleCopy = Instantiate(gameOvers[i], gameOvers[i].transform.parent);
                        visibleCopy.GetComponent<MeshCollider>().enabled = false;
                        gameOvers[i].transform.localPosition = new Vector3(0.51f, 0.0f, 0.0f);
                        gameOvers[i].GetComponent<MeshRenderer>().enabled = false;
                    }
                    else if (x < -0.5f)
                    {
                        gameOvers[i].transform.localPosition = new Vector3(-0.5f, 0.0f, 0.0f);
                        var visibleCopy = Instantiate(gameOvers[i], gameOvers[i].transform.parent);
                        visibleCopy.GetComponent<MeshCollider>().enabled = false;
                        gameOvers[i].transform.localPosition = new Vector3(-0.51f, 0.0f, 0.0f);
                        gameOvers[i].GetComponent<MeshRenderer>().enabled = false;
                    }
                    else if (y > 0.5f)
                    {
                        gameOvers[i].transform.localPosition = new Vector3(0.0f, 0.5f, 0.0f);
                        var visibleCopy = Instantiate(gameOvers[i], gameOvers[i].transform.parent);
                        visibleCopy.GetComponent<MeshCollider>().enabled = false;
                        gameOvers[i].transform.localPosition = new Vector3(0.0f, 0.51f, 0.0f);
                        gameOvers[i].GetComponent<MeshRenderer>().enabled = false;
                    }
                    else if (y < -0.5f)
                    {
                        gameOvers[i].transform.localPosition = new Vector3(0.0f, -0.5f, 0.0f);
                        var visibleCopy = Instantiate(gameOvers[i], gameOvers[i].transform.parent);
                        visibleCopy.GetComponent<MeshCollider>().enabled = false;
                        gameOvers[i].transform.localPosition = new Vector3(0.0f, -0.51f, 0.0f);
                        gameOvers[i].GetComponent<MeshRenderer>().enabled = false;
                    }
                    else if (z > 0.5f)
                    {
                        gameOvers[i].transform.localPosition = new Vector3(0.0f, 0.0f, 0.5f);
                        var visibleCopy = Instantiate(gameOvers[i], gameOvers[i].transform.parent);
                        visibleCopy.GetComponent<MeshCollider>().enabled = false;
                        gameOvers[i].transform.localPosition = new Vector3(0.0f, 0.0f, 0.51f);
                        gameOvers[i].GetComponent<MeshRenderer>().enabled = false;
                    }
                    else if (z < -0.5f)
                    {
                        gameOvers[i].transform.localPosition = new Vector3(0.0f, 0.0f, -0.5f);
                        var visibleCopy = Instantiate(gameOvers[i], gameOvers[i].transform.parent);
                        visibleCopy.GetComponent<MeshCollider>().enabled = false;
                        gameOvers[i].transform.localPosition = new Vector3(0.0f, 0.0f, -0.51f);
                        gameOvers[i].GetComponent<MeshRenderer>().enabled = false;
                    }

                    // Only the original, collider-carrying zone grows to 1.1; the clone made in
                    // this pass stays at 1.
                    gameOvers[i].transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                }

                for (int i = 0; i < platforms.Length; i++)
                {
                    // Only x changes; e.g. a first platform with y scale 0.3 sets every platform's
                    // x scale to 0.03, keeping each one's own y and z.
                    platforms[i].transform.localScale = new Vector3(
                        baseScale * 0.1f,
                        platforms[i].transform.localScale.y,
                        platforms[i].transform.localScale.z);
                }
            }


            //push size resize
            if (GameObject.FindGameObjectWithTag("PUSH") != null)
            {
                // Same scheme as the platforms: every PUSH object's x scale becomes 5% of the
                // first push's y scale, e.g. 0.4 gives 0.02.
                var pushObj = GameObject.FindGameObjectsWithTag("PUSH");
                var baseScale = pushObj[0].transform.localScale.y;

                for (int i = 0; i < pushObj.Length; i++)
                {
                    pushObj[i].transform.localScale = new Vector3(
                        baseScale * 0.05f,
                        pushObj[i].transform.localScale.y,
                        pushObj[i].transform.localScale.z);
                }
            }

            //4dFix obj size resize
            if (GameObject.FindGameObjectWithTag("DONT") != null)
            {
                // DONT objects use 12% of the first one's y scale as x scale, e.g. 0.25 gives
                // 0.03.
                var fixObj = GameObject.FindGameObjectsWithTag("DONT");
                var baseScale = fixObj[0].transform.localScale.y;

                for (int i = 0; i < fixObj.Length; i++)
                {
                    fixObj[i].transform.localScale = new Vector3(
                        baseScale * 0.12f,
                        fixObj[i].transform.localScale.y,
                        fixObj[i].transform.localScale.z);
                }
            }

            //lighting setting by chapter
            var directionalLight = GameObject.Find("Directional Light");
            // Lighting by build-index block of five; each chapter's ten levels fall into two
            // blocks. Indices outside these blocks, such as 3, 14, 25, 36 and 47 up, keep the
            // scene's own light, and the last two blocks share identical settings. An object named
            // Directional Light must exist for any listed block.
            if (SceneManager.GetActiveScene().buildIndex >= 4 && SceneManager.GetActiveScene().buildIndex <= 8)
            {
                directionalLight.transform.eulerAngles = new Vector3(55.7f, 62.1f, 0.0f);
                directionalLight.GetComponent<Light>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                directionalLight.GetComponent<Light>().intensity = 1.0f;
            }
            else if (SceneManager.GetActiveScene().buildIndex >= 9 && SceneManager.GetActiveScene().buildIndex <= 13)
            {
                directionalLight.transform.eulerAngles = new Vector3(55.7f, 62.1f, 0.0f);
                directionalLight.GetComponent<Light>().color = new Color(0.62f, 1.0f, 0.478f, 1.0f);
                directionalLight.GetComponent<Light>().intensity = 1.0f;
            }
            else if (SceneManager.GetActiveScene().buildIndex >= 15 && SceneManager.GetActiveScene().buildIndex <= 19)
            {
                directionalLight.transform.eulerAngles = new Vector3(40.0f, 175.5f, 0.0f);
                directionalLight.GetComponent<Light>().color = new Color(1.0f, 0.92f, 0.72f, 1.0f);
                directionalLight.GetComponent<Light>().intensity = 1.3f;
            }
            else if (SceneManager.GetActiveScene().buildIndex >= 20 && SceneManager.GetActiveScene().buildIndex <= 24)
            {
                directionalLight.transform.eulerAngles = new Vector3(50.0f, 416.3f, 0.0f);
                directionalLight.GetComponent<Light>().color = new Color(0.82f, 0.5f, 1.0f, 1.0f);
                directionalLight.GetComponent<Light>().intensity = 1.5f;
            }
            else if (SceneManager.GetActiveScene().buildIndex >= 26 && SceneManager.GetActiveScene().buildIndex <= 30)
            {
                directionalLight.transform.eulerAngles = new Vector3(66.4f, -115.9f, 0.0f);
                directionalLight.GetComponent<Light>().color = new Color(0.46f, 0.55f, 0.98f, 1.0f);
                directionalLight.GetComponent<Light>().intensity = 0.9f;
            }
            else if (SceneManager.GetActiveScene().buildIndex >= 31 && SceneManager.GetActiveScene().buildIndex <= 35)
            {
                directionalLight.transform.eulerAngles = new Vector3(127.8f, 75.2f, 0.0f);
                directionalLight.GetComponent<Light>().color = new Color(0.5f, 0.6f, 1.0f, 1.0f);
                directionalLight.GetComponent<Light>().intensity = 0.8f;
            }
            else if (SceneManager.GetActiveScene().buildIndex >= 37 && SceneManager.GetActiveScene().buildIndex <= 41)
            {
                directionalLight.transform.eulerAngles = new Vector3(159.8f, -326.2f, 0.0f);
                directionalLight.GetComponent<Light>().color = new Color(1.0f, 0.74f, 0.6f, 1.0f);
                directionalLight.GetComponent<Light>().intensity = 1.2f;
            }
            else if (SceneManager.GetActiveScene().buildIndex >= 42 && SceneManager.GetActiveScene().buildIndex <= 46)
            {
                directionalLight.transform.eulerAngles = new Vector3(159.8f, -326.2f, 0.0f);
                directionalLight.GetComponent<Light>().color = new Color(1.0f, 0.74f, 0.6f, 1.0f);
                directionalLight.GetComponent<Light>().intensity = 1.2f;
            }

            // The effects are added to the main camera each Start. Their shaders are assigned from
            // AxisMgr right after, so the components are fully set up only once these assignments
            // run.
            Camera.main.gameObject.AddComponent<BloomOptimized>();
            Camera.main.gameObject.AddComponent<BloomAndFlares>();
            Camera.main.gameObject.AddComponent<Blur>();

            Camera.main.gameObject.GetComponent<Blur>().blurShader = AxisMgr.instance.blurEffectConeTaps;

            // The blur is added but starts disabled; only the two bloom effects run by default.
            Camera.main.gameObject.GetComponent<Blur>().enabled = false;

            Camera.main.gameObject.GetComponent<BloomOptimized>().fastBloomShader = AxisMgr.instance.mobileBlur;

            Camera.main.gameObject.GetComponent<BloomAndFlares>().screenBlendShader = AxisMgr.instance.screenBlend;
            Camera.main.gameObject.GetComponent<BloomAndFlares>().lensFlareShader = AxisMgr.instance.lensFlareMaterial;
            Camera.main.gameObject.GetComponent<BloomAndFlares>().vignetteShader = AxisMgr.instance.vignetteMaterial;
            Camera.main.gameObject.GetComponent<BloomAndFlares>().separableBlurShader = AxisMgr.instance.separableBlurMaterial;
            Camera.main.gameObject.GetComponent<BloomAndFlares>().addBrightStuffOneOneShader = AxisMgr.instance.addBrightStuffBlendOneOneMaterial;
            Camera.main.gameObject.GetComponent<BloomAndFlares>().hollywoodFlaresShader = AxisMgr.instance.hollywoodFlaresMaterial;
            Camera.main.gameObject.GetComponent<BloomAndFlares>().brightPassFilterShader = AxisMgr.instance.brightPassFilterMaterial;
            // Bloom settings: intensity 0.8 above a 0.2 brightness threshold, one blur pass with
            // spread 5, screen blending, and HDR off.
            Camera.main.gameObject.GetComponent<BloomAndFlares>().bloomIntensity = 0.8f;
            Camera.main.gameObject.GetComponent<BloomAndFlares>().bloomThreshold = 0.2f;
            Camera.main.gameObject.GetComponent<BloomAndFlares>().bloomBlurIterations = 1;
            Camera.main.gameObject.GetComponent<BloomAndFlares>().sepBlurSpread = 5.0f;
            Camera.main.gameObject.GetComponent<BloomAndFlares>().screenBlendMode = BloomScreenBlendMode.Screen;
            Camera.main.gameObject.GetComponent<BloomAndFlares>().hdr = HDRBloomMode.Off;

            for (int i = 0; i < platforms.Length; i++)
            {
                // Random.Range with ints excludes the upper bound, so this picks index 0, 1 or 2
                // from randomPlats, each equally likely.
                var rand = Random.Range(0, 3);
                // The model is parented with an identity local transform, so it inherits the
                // placeholder's resized scale; the placeholder's own mesh is then hidden.
                var platformItem = Instantiate(AxisMgr.instance.randomPlats[rand], platforms[i].transform);
                platformItem.transform.localPosition = Vector3.zero;
                platformItem.transform.localRotation = Quaternion.identity;
                platformItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                platforms[i].GetComponent<MeshRenderer>().enabled = false;

                // Material by build-index block. Extra scenes 47–56 reuse the first-half material
                // of the chapter AssignChapterState gives them (47–51 M_1_1, 52–53 M_2_1, 54–55
                // M_3_1, 56 M_4_1). Unlisted indices keep the model's default material.
                if ((SceneManager.GetActiveScene().buildIndex >= 4 && SceneManager.GetActiveScene().buildIndex <= 8) ||
                    (SceneManager.GetActiveScene().buildIndex >= 47 && SceneManager.GetActiveScene().buildIndex <= 51))
                {
                    GameObject child = platformItem.transform.GetChild(0).gameObject;

                    child.GetComponent<MeshRenderer>().material = AxisMgr.instance.M_1_1;
                }
                else if (SceneManager.GetActiveScene().buildIndex >= 9 && SceneManager.GetActiveScene().buildIndex <= 13)
                {
                    GameObject child = platformItem.transform.GetChild(0).gameObject;

                    child.GetComponent<MeshRenderer>().material = AxisMgr.instance.M_1_2;
                }
                else if ((SceneManager.GetActiveScene().buildIndex >= 15 && SceneManager.GetActiveScene().buildIndex <= 19) ||
                        (SceneManager.GetActiveScene().buildIndex >= 52 && SceneManager.GetActiveScene().buildIndex <= 53))
                {
                    GameObject child = platformItem.transform.GetChild(0).gameObject;
                    child.GetComponent<MeshRenderer>().material = AxisMgr.instance.M_2_1;
                }
                else if (SceneManager.GetActiveScene().buildIndex >= 20 && SceneManager.GetActiveScene().buildIndex <= 24)
                {
                    GameObject child = platformItem.transform.GetChild(0).gameObject;
                    child.GetComponent<MeshRenderer>().material = AxisMgr.instance.M_2_2;
                }
                else if ((SceneManager.GetActiveScene().buildIndex >= 26 && SceneManager.GetActiveScene().buildIndex <= 30) ||
                        (SceneManager.GetActiveScene().buildIndex >= 54 && SceneManager.GetActiveScene().buildIndex <= 55))
                {
                    GameObject child = platformItem.transform.GetChild(0).gameObject;
                    child.GetComponent<MeshRenderer>().material = AxisMgr.instance.M_3_1;
                }
                else if (SceneManager.GetActiveScene().buildIndex >= 31 && SceneManager.GetActiveScene().buildIndex <= 35)
                {
                    GameObject child = platformItem.transform.GetChild(0).gameObject;
                    child.GetComponent<MeshRenderer>().material = AxisMgr.instance.M_3_2;
                }
                else if ((SceneManager.GetActiveScene().buildIndex >= 37 && SceneManager.GetActiveScene().buildIndex <= 41) ||
                        SceneManager.GetActiveScene().buildIndex == 56)
                {
                    GameObject child = platformItem.transform.GetChild(0).gameObject;
                    child.GetComponent<MeshRenderer>().material = AxisMgr.instance.M_4_1;
                }
                else if (SceneManager.GetActiveScene().buildIndex >= 42 && SceneManager.GetActiveScene().buildIndex <= 46)
                {
                    GameObject child = platformItem.transform.GetChild(0).gameObject;
                    child.GetComponent<MeshRenderer>().material = AxisMgr.instance.M_4_2;
                }
            }

            //간섭 오브젝트 모델 추가 2017.05.11
            if (GameObject.FindGameObjectWithTag("DONT") != null)
            {
                // Each DONT object gets a fixed_3D model under it. Every mesh under the model's
                // first child is given M_fixed, and the placeholder mesh is hidden; DestroyLine
                // relies on this layout when restoring colors.
                GameObject[] fixGos = GameObject.FindGameObjectsWithTag("DONT");
                for (int i = 0; i < fixGos.Length; i++)
                {
                    GameObject item = Instantiate(AxisMgr.instance.fixed_3D, fixGos[i].transform);
                    item.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                    item.transform.localRotation = Quaternion.identity;
                    item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    GameObject child = item.transform.GetChild(0).gameObject;
                    for (int j = 0; j < child.transform.childCount; j++)
                    {
                        GameObject subChild = child.transform.GetChild(j).gameObject;
                        subChild.GetComponent<MeshRenderer>().material = AxisMgr.instance.M_fixed;
                    }
                    fixGos[i].GetComponent<MeshRenderer>().enabled = false;
                }
            }

            //warp chapter
            if (GameObject.FindGameObjectWithTag("WARP_POS1_1") != null ||
               GameObject.FindGameObjectWithTag("WARP_POS2_1") != null ||
               GameObject.FindGameObjectWithTag("WARP_POS3_1") != null)
            {
                // Each warp pair is built only when its first position marker exists; the pairs
                // are independent, so a level may use pair 2 without pair 1.
                if (GameObject.FindGameObjectWithTag("WARP_POS1_1") != null)
                {
                    SetupWarp3DModels(1);
                }
                if(GameObject.FindGameObjectWithTag("WARP_POS2_1") != null)
                {
                    SetupWarp3DModels(2);
                }
                if(GameObject.FindGameObjectWithTag("WARP_POS3_1") != null)
                {
                    SetupWarp3DModels(3);
                }

                //2017.06.15
                if (GameObject.FindGameObjectWithTag("WARP1_1"))
                {
                    // Warp pieces of a pair are moved to layer 14 only when that pair's first
                    // piece exists. The second-piece lookup can return an empty array, in which
                    // case its loop does nothing.
                    GameObject[] eleWarp11 = GameObject.FindGameObjectsWithTag("WARP1_1");
                    GameObject[] eleWarp12 = GameObject.FindGameObjectsWithTag("WARP1_2");
                    foreach (GameObject o in eleWarp11)
                    {
                        //레이어 14 (Warp)
                        o.layer = 14;
                    }
                    foreach (GameObject o in eleWarp12)
                    {
                        //레이어 14 (Warp)
                        o.layer = 14;
                    }
                }
                if (GameObject.FindGameObjectWithTag("WARP2_1"))
                {
                    GameObject[] eleWarp21 = GameObject.FindGameObjectsWithTag("WARP2_1");
                    GameObject[] eleWarp22 = GameObject.FindGameObjectsWithTag("WARP2_2");
                    foreach (GameObject o in eleWarp21)
                    {
                        //레이어 14 (Warp)
                        o.layer = 14;
                    }
                    foreach (GameObject o in eleWarp22)
                    {
                        //레이어 14 (Warp)
                        o.layer = 14;
                    }
                }
                if (GameObject.FindGameObjectWithTag("WARP3_1"))
                {
                    GameObject[] eleWarp31 = GameObject.FindGameObjectsWithTag("WARP3_1");
                    GameObject[] eleWarp32 = GameObject.FindGameObjectsWithTag("WARP3_2");
                    foreach (GameObject o in eleWarp31)
                    {
                        //레이어 14 (Warp)
                        o.layer = 14;
                    }
                    foreach (GameObject o in eleWarp32)
                    {
                        //레이어 14 (Warp)
                        o.layer = 14;
                    }
                }
            }

            //new 2016.07.04
            GameObject uiCanvas = GameObject.Find("UI").transform.FindChild("Canvas").gameObject;
            // Switches the level UI canvas from constant pixel size to scaling with screen size
            // against the reference resolution set next.
            uiCanvas.GetComponent<CanvasScaler>().uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            uiCanvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1080.0f, 9020.0f);

            //pause navi color
            GameObject GoHome = GameObject.Find("HomeBtn");
            // The home button takes the sprite AxisMgr supplies, in every scene that reaches this
            // setup.
            GoHome.GetComponent<Image>().sprite = AxisMgr.instance.homeBtnImg;


            //push button model setting
            if (GameObject.FindGameObjectWithTag("PUSH") != null)
            {
                // Every push object not named FakePush has the children of its first child
                // deactivated and gets a push_3D model with identity local transform. Its material
                // follows the tag of its Push10 child, PUSH1 to PUSH5; any other tag keeps the
                // model's own material. Each non-fake push needs a child named Push10.
                var pushes = GameObject.FindGameObjectsWithTag("PUSH");
                for (int j = 0; j < pushes.Length; j++)
                {
                    if (pushes[j].transform.name != "FakePush")
                    {
                        for (int n = 0; n < pushes[j].transform.GetChild(0).transform.childCount; n++)
                        {
                            pushes[j].transform.GetChild(0).transform.GetChild(n).gameObject.SetActive(false);
                        }

                        var pushWall = Instantiate(AxisMgr.instance.push_3D, pushes[j].transform);
                        pushWall.transform.localPosition = Vector3.zero;
                        pushWall.transform.localRotation = Quaternion.identity;
                        pushWall.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        if (pushes[j].transform.FindChild("Push10").tag.Equals("PUSH1"))
                        {
                            pushWall.transform.GetChild(0).GetComponent<MeshRenderer>().material = AxisMgr.instance.M_push1;
                        }
                        else if (pushes[j].transform.FindChild("Push10").tag.Equals("PUSH2"))
                        {
                            pushWall.transform.GetChild(0).GetComponent<MeshRenderer>().material = AxisMgr.instance.M_push2;
                        }
                        else if (pushes[j].transform.FindChild("Push10").tag.Equals("PUSH3"))
                        {
                            pushWall.transform.GetChild(0).GetComponent<MeshRenderer>().material = AxisMgr.instance.M_push3;
                        }
                        else if (pushes[j].transform.FindChild("Push10").tag.Equals("PUSH4"))
                        {
                            pushWall.transform.GetChild(0).GetComponent<MeshRenderer>().material = AxisMgr.instance.M_push4;
                        }
                        else if (pushes[j].transform.FindChild("Push10").tag.Equals("PUSH5"))
                        {
                            pushWall.transform.GetChild(0).GetComponent<MeshRenderer>().material = AxisMgr.instance.M_push5;
                        }
                    }
                }
            }

            if (GameObject.FindGameObjectWithTag("GOAL") != null)
            {
                // The goal marker is flattened to 0.003 on x and then moved onto the face it
                // points toward.
                var goal = GameObject.FindGameObjectWithTag("GOAL");
                goal.transform.localScale = new Vector3(0.003f, goal.transform.localScale.y, goal.transform.localScale.z);

                var x = goal.transform.localPosition.x;
                var y = goal.transform.localPosition.y;
                var z = goal.transform.localPosition.z;

                // decline is a 0.005 step along the outward normal of the chosen face; the goal
                // points are placed that far inside the goal. It stays zero if no coordinate
                // passes 0.04.
                Vector3 decline = new Vector3();

                for (int i = 0; i < 3; i++)
                {
                    // The axis is chosen by the first coordinate beyond ±0.04, tested x, then y,
                    // then z. The new position on that axis is 0.5 / grid size: a size5 goal at
                    // (0.07, 0.01, 0) moves to (0.1, 0, 0). size8 has no case, so its position is
                    // kept and only decline is set.
                    if (x > 0.04f)
                    {
                        if (loadedLevel == LoadedLevel.size4)
                        {
                            goal.transform.localPosition = new Vector3(0.125f, 0.0f, 0.0f);
                        }
                        if (loadedLevel == LoadedLevel.size5)
                        {
                            goal.transform.localPosition = new Vector3(0.1f, 0.0f, 0.0f);
                        }
                        if (loadedLevel == LoadedLevel.size6)
                        {
                            goal.transform.localPosition = new Vector3(0.0833f, 0.0f, 0.0f);
                        }
                        if (loadedLevel == LoadedLevel.size7)
                        {
                            goal.transform.localPosition = new Vector3(0.0714f, 0.0f, 0.0f);
                        }

                        decline = new Vector3(0.005f, 0.0f, 0.0f);
                    }
                    else if (x < -0.04f)
                    {
                        if (loadedLevel == LoadedLevel.size4)
                        {
                            goal.transform.localPosition = new Vector3(-0.125f, 0.0f, 0.0f);
                        }
                        if (loadedLevel == LoadedLevel.size5)
                        {
                            goal.transform.localPosition = new Vector3(-0.1f, 0.0f, 0.0f);
                        }
                        if (loadedLevel == LoadedLevel.size6)
                        {
                            goal.transform.localPosition = new Vector3(-0.0833f, 0.0f, 0.0f);
                        }
                        if (loadedLevel == LoadedLevel.size7)
                        {
                            goal.transform.localPosition = new Vector3(-0.0714f, 0.0f, 0.0f);
                        }

                        decline = new Vector3(-0.005f, 0.0f, 0.0f);
                    }
                    else if (y > 0.04f)
                    {
                        if (loadedLevel == LoadedLevel.size4)
                        {
                            goal.transform.localPosition = new Vector3(0.0f, 0.125f, 0.0f);
                        }
                        if (loadedLevel == LoadedLevel.size5)
                        {
                            goal.transform.localPosition = new Vector3(0.0f, 0.1f, 0.0f);
                        }
                        if (loadedLevel == LoadedLevel.size6)
                        {
                            goal.transform.localPosition = new Vector3(0.0f, 0.0833f, 0.0f);
                        }
                        if (loadedLevel == LoadedLevel.size7)
                        {
                            goal.transform.localPosition = new Vector3(0.0f, 0.0714f, 0.0f);
                        }

                        decline = new Vector3(0.0f, 0.005f, 0.0f);
                    }
                    else if (y < -0.04f)
                    {
                        if (loadedLevel == LoadedLevel.size4)
                        {
                            goal.transform.localPosition = new Vector3(0.0f, -0.125f, 0.0f);
                        }
                        if (loadedLevel == LoadedLevel.size5)
                        {
                            goal.transform.localPosition = new Vector3(0.0f, -0.1f, 0.0f);
                        }
                        if (loadedLevel == LoadedLevel.size6)
                        {
                            goal.transform.localPosition = new Vector3(0.0f, -0.0833f, 0.0f);
                        }
                        if (loadedLevel == LoadedLevel.size7)
                        {
                            goal.transform.localPosition = new Vector3(0.0f, -0.0714f, 0.0f);
                        }

                        decline = new Vector3(0.0f, -0.005f, 0.0f);
                    }
                    else if (z > 0.04f)
                    {
                        if (loadedLevel == LoadedLevel.size4)
                        {
                            goal.transform.localPosition = new Vector3(0.0f, 0.0f, 0.125f);
                        }
                        if (loadedLevel == LoadedLevel.size5)
                        {
                            goal.transform.localPosition = new Vector3(0.0f, 0.0f, 0.1f);
                        }
                        if (loadedLevel == LoadedLevel.size6)
                        {
                            goal.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0833f);
                        }
                        if (loadedLevel == LoadedLevel.size7)
                        {
                            goal.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0714f);
                        }

                        decline = new Vector3(0.0f, 0.0f, 0.005f);
                    }
                    else if (z < -0.04f)
                    {
                        if (loadedLevel == LoadedLevel.size4)
                        {
                            goal.transform.localPosition = new Vector3(0.0f, 0.0f, -0.125f);
                        }
                        if (loadedLevel == LoadedLevel.size5)
                        {
                            goal.transform.localPosition = new Vector3(0.0f, 0.0f, -0.1f);
                        }
                        if (loadedLevel == LoadedLevel.size6)
                        {
                            goal.transform.localPosition = new Vector3(0.0f, 0.0f, -0.0833f);
                        }
                        if (loadedLevel == LoadedLevel.size7)
                        {
                            goal.transform.localPosition = new Vector3(0.0f, 0.0f, -0.0714f);
                        }

                        decline = new Vector3(0.0f, 0.0f, -0.005f);
                    }
                }

                // Goal points are placed beside the goal in the same parent, shifted back by
                // decline; e.g. a size4 goal at x 0.125 puts them at x 0.12 with the goal's
                // rotation.
                var goalPoints = Instantiate(AxisMgr.instance.goal_P, goal.transform.parent);
                goalPoints.transform.localPosition = goal.transform.localPosition - decline;
                goalPoints.transform.localRotation = goal.transform.localRotation;

                GameObject[] goalChildList = new GameObject[goalPoints.transform.childCount];

                // Each point child is made uniform: its x scale times the goal's y scale on all
                // three axes, e.g. 2 × 0.05 = 0.1.
                var baseY = goal.transform.localScale.y;
                for (int i = 0; i < goalChildList.Length; i++)
                {
                    goalChildList[i] = goalPoints.transform.GetChild(i).gameObject;
                    var childScale = goalChildList[i].transform.localScale.x;
                    goalChildList[i].transform.localScale = new Vector3(childScale * baseY, childScale * baseY, childScale * baseY);
                }

                // Only the goal's renderer is hidden; the object keeps its GOAL tag, which the
                // exit-effect lookup below uses.
                goal.GetComponent<MeshRenderer>().enabled = false;
            }

            // The outline model is placed under the CUBE-tagged object. Its face meshes all start
            // hidden and are shown only for the face a touch lands on.
            cubeOutline = Instantiate(AxisMgr.instance.CubeOutline, GameObject.FindGameObjectWithTag("CUBE").transform);
            for (int i = 0; i < CubeOutlineCtrl.instance.childs.Length; i++)
            {
                CubeOutlineCtrl.instance.childs[i].GetComponent<MeshRenderer>().enabled = false;
            }

            //camera post-processing
            if (SceneManager.GetActiveScene().buildIndex < 47)
            {
                // Scenes from index 47 up get no chapter background effect. ch1 only raises
                // OnBgEffect, while ch2 to ch4 also instantiate their chapter effect prefab.
                // OnBgEffect is raised without a null check, so a listener must already be
                // subscribed.
                if (chapterState == ChapterState.ch1)
                {
                    OnBgEffect(1);
                }
                else if (chapterState == ChapterState.ch2)
                {
                    OnBgEffect(2);

                    Instantiate(AxisMgr.instance.ch2Efct);
                }
                else if (chapterState == ChapterState.ch3)
                {
                    OnBgEffect(3);

                    Instantiate(AxisMgr.instance.ch3Efct);
                }
                else if (chapterState == ChapterState.ch4)
                {
                    OnBgEffect(4);

                    Instantiate(AxisMgr.instance.ch4Efct);
                }
            }

            //exit effect
            Transform ext = GameObject.FindGameObjectWithTag("GOAL").transform.parent;
            // The goal's parent is reached through the GOAL tag, and its child named Particle
            // System is replaced by exitParticle at the same local position and angles. This step
            // needs both a GOAL object and that child.
            Transform old = ext.FindChild("Particle System");

            GameObject newPrt = Instantiate(AxisMgr.instance.exitParticle, ext);
            newPrt.transform.localPosition = old.localPosition;
            newPrt.transform.localEulerAngles = old.localEulerAngles;
            Destroy(old.gameObject);


            //2016.07.05
            if(CubeCtrl.instance != null)
            {
                // A 1.02-unit box collider is added to the cube root, a little larger than a unit
                // cube on every side.
                CubeCtrl.instance.transform.gameObject.AddComponent<BoxCollider>();
                CubeCtrl.instance.transform.GetComponent<BoxCollider>().size = new Vector3(
                    1.02f, 1.02f, 1.02f);
            }

            // The low-pass filter (500 Hz cutoff, resonance 2) and the reverb filter are added
            // only if missing, so a camera that keeps them does not collect duplicates. Both start
            // disabled.
            if (Camera.main.gameObject.GetComponent<AudioLowPassFilter>() == null)
            {
                Camera.main.gameObject.AddComponent<AudioLowPassFilter>();
                Camera.main.gameObject.GetComponent<AudioLowPassFilter>().cutoffFrequency = 500.0f;
                Camera.main.gameObject.GetComponent<AudioLowPassFilter>().lowpassResonanceQ = 2.0f;
                Camera.main.gameObject.GetComponent<AudioLowPassFilter>().enabled = false;
            }
            if (Camera.main.gameObject.GetComponent<AudioReverbFilter>() == null)
            {
                Camera.main.gameObject.AddComponent<AudioReverbFilter>();
                Camera.main.gameObject.GetComponent<AudioReverbFilter>().enabled = false;
            }

            // The idle look-around loop starts only in scenes that passed the level setup above.
            StartCoroutine(CharacterLookaroundAnimation());

            //10-09 Level Meter
            Text LevelMeterText = GameObject.Find("LevelMeter Panel").transform.GetChild(0).GetComponent<Text>();
            LevelMeterText.text = string.Empty;

            // The level number is parsed from the scene name after its first five characters, so
            // only names like Level07, which gives 7, work here; any other name throws in
            // Convert.ToInt32.
            string levelName = (SceneManager.GetActiveScene().name).Substring(5);
            int curLevelNumber = System.Convert.ToInt32(levelName);

            GameObject Leveldots = Instantiate(AxisMgr.instance.Leveldots);
            // Ten dot images under the Leveldots instance are stored in AxisMgr.dots, which must
            // already have at least ten slots.
            for (int i = 0; i < 10; i++)
            {
                AxisMgr.instance.dots[i] = Leveldots.transform.GetChild(0).GetChild(i).gameObject;
            }
            // Position within a ten-level chapter: Level07 gives 7, marking dot index 6; Level20
            // gives 0, which is mapped to the last dot, index 9.
            int levelInChapter = curLevelNumber % 10;
            if (levelInChapter != 0)
            {
                AxisMgr.instance.dots[levelInChapter - 1].GetComponent<Image>().sprite = AxisMgr.instance.bigDot;
            }
            else
            {
                AxisMgr.instance.dots[9].GetComponent<Image>().sprite = AxisMgr.instance.bigDot;
            }
        }

        // StartControllableDelay is skipped for Level01, 06, 11, 16, 21, 26, 31 and 36, so this
        // Start never enables input in those scenes.
        if (SceneManager.GetActiveScene().name != "Level01")
        {
            if (SceneManager.GetActiveScene().name != "Level06")
            {
                if (SceneManager.GetActiveScene().name != "Level11")
                {
                    if (SceneManager.GetActiveScene().name != "Level16")
                    {
                        if (SceneManager.GetActiveScene().name != "Level21")
                        {
                            if (SceneManager.GetActiveScene().name != "Level26")
                            {
                                if (SceneManager.GetActiveScene().name != "Level31")
                                {
                                    if (SceneManager.GetActiveScene().name != "Level36")
                                    {
                                        StartCoroutine(StartControllableDelay());
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds one warp pair, id 1 to 3. Each of the pair's two position markers gets a warp_3D
    /// model sized to the pair's first warp piece and given the pair's material. Each marker's
    /// water child is turned off and a point light with WarpLightAnim is added. Any other id only
    /// logs and leaves the tags empty.
    /// </summary>
    void SetupWarp3DModels(int id)
    {
        string warpTagFirst = string.Empty;
        string warpTagSecond = string.Empty;
        string warpPosTagFirst = string.Empty;
        string warpPosTagSecond = string.Empty;
        Material warpMaterial = AxisMgr.instance.M_warp1;

        switch (id)
        {
            case 1:
                warpTagFirst = "WARP1_1";
                warpTagSecond = "WARP1_2";
                warpPosTagFirst = "WARP_POS1_1";
                warpPosTagSecond = "WARP_POS1_2";
                warpMaterial = AxisMgr.instance.M_warp1;
                break;

            case 2:
                warpTagFirst = "WARP2_1";
                warpTagSecond = "WARP2_2";
                warpPosTagFirst = "WARP_POS2_1";
                warpPosTagSecond = "WARP_POS2_2";
                warpMaterial = AxisMgr.instance.M_warp2;
                break;

            case 3:
                warpTagFirst = "WARP3_1";
                warpTagSecond = "WARP3_2";
                warpPosTagFirst = "WARP_POS3_1";
                warpPosTagSecond = "WARP_POS3_2";
                warpMaterial = AxisMgr.instance.M_warp3;
                break;

            default:
                Debug.Log("wrong parameter: GameMgr.cs, void SetupWarp3DModels(int id)");
                break;
        }

        // Scale comes from the first piece found with the pair's first tag; e.g. a y scale of 0.2
        // gives both models a scale of (0.2, 0.2, 0.2).
        var baseScale = GameObject.FindGameObjectWithTag(warpTagFirst).transform.localScale.y;
        GameObject warp1 = GameObject.FindGameObjectWithTag(warpPosTagFirst);
        GameObject warp2 = GameObject.FindGameObjectWithTag(warpPosTagSecond);
        GameObject warpModel1 = Instantiate(AxisMgr.instance.warp_3D, warp1.transform);
        GameObject warpModel2 = Instantiate(AxisMgr.instance.warp_3D, warp2.transform);
        warpModel1.transform.localPosition = Vector3.zero;
        warpModel1.transform.localScale = new Vector3(baseScale, baseScale, baseScale);
        warpModel1.transform.localRotation = Quaternion.identity;
        warpModel2.transform.localPosition = Vector3.zero;
        warpModel2.transform.localScale = new Vector3(baseScale, baseScale, baseScale);
        warpModel2.transform.localRotation = Quaternion.identity;
        // Only the first child of teleport_thick gets the pair's material; DestroyLine restores
        // this same mesh after a guide line highlights a warp.
        warpModel1.transform.FindChild("teleport_thick").transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().material = warpMaterial;
        warpModel2.transform.FindChild("teleport_thick").transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().material = warpMaterial;
        // Make Water SetActive(false)
        warp1.transform.FindChild("L_water_essencel(Main Camera_click play)").gameObject.SetActive(false);
        warp2.transform.FindChild("L_water_essencel(Main Camera_click play)").gameObject.SetActive(false);

        // The placeholder pieces of both tags stay in the scene with their renderers off, so only
        // the new models are drawn.
        GameObject[] eleWarp11 = GameObject.FindGameObjectsWithTag(warpTagFirst);
        GameObject[] eleWarp12 = GameObject.FindGameObjectsWithTag(warpTagSecond);
        foreach (GameObject o in eleWarp11)
        {
            o.GetComponent<MeshRenderer>().enabled = false;
        }
        foreach (GameObject o in eleWarp12)
        {
            o.GetComponent<MeshRenderer>().enabled = false;
        }

        // The two lights are built identically: point type, range 0.5, intensity 1, white, no
        // shadows, and forced to render as pixel lights.
        GameObject lightGameObject1 = new GameObject("Point light");
        Light light1 = lightGameObject1.AddComponent<Light>();
        light1.type = LightType.Point;
        light1.range = 0.5f;
        light1.intensity = 1.0f;
        light1.shadows = LightShadows.None;
        light1.color = Color.white;
        light1.renderMode = LightRenderMode.ForcePixel;
        lightGameObject1.AddComponent<WarpLightAnim>();

        GameObject lightGameObject2 = new GameObject("Point light");
        Light light2 = lightGameObject2.AddComponent<Light>();
        light2.type = LightType.Point;
        light2.range = 0.5f;
        light2.intensity = 1.0f;
        light2.shadows = LightShadows.None;
        light2.color = Color.white;
        light2.renderMode = LightRenderMode.ForcePixel;
        lightGameObject2.AddComponent<WarpLightAnim>();

        // Assigning the parent keeps the world position the light was created at, so the position
        // is then set to the marker's origin.
        lightGameObject1.transform.parent = warp1.transform;
        lightGameObject1.transform.position = warp1.transform.position;

        lightGameObject2.transform.parent = warp2.transform;
        lightGameObject2.transform.position = warp2.transform.position;
    }


    /// <summary>
    /// Enables input after a scene-specific delay: 0.7 s for Level02 and Level03, 1.0 s for
    /// Level04, and 0.25 s everywhere else.
    /// </summary>
    IEnumerator StartControllableDelay()
    {
        if (SceneManager.GetActiveScene().name.Equals("Level02") ||
            SceneManager.GetActiveScene().name.Equals("Level03"))
        {
            yield return new WaitForSeconds(0.7f);
        }
        else if (SceneManager.GetActiveScene().name.Equals("Level04"))
        {
            yield return new WaitForSeconds(1.0f);
            // After its 1 s wait, Level04 also shows its tutorial's continue object.
            TutPanelCtrl1_4.instance.continueObj.SetActive(true);
        }
        else
        {
            yield return new WaitForSeconds(0.25f);
        }

        // Level41 waits like any other level but is left with input off here.
        if (SceneManager.GetActiveScene().name != "Level41")
        {
            controllable = true;
        }
    }

    /// <summary>
    /// On Main, plays the electric clip three times, at 3.28 s, 5.63 s and 7.98 s after Start.
    /// </summary>
    IEnumerator DelaySound()
    {
        yield return new WaitForSeconds(3.28f);
        elecSound.GetComponent<AudioSource>().PlayOneShot(elecClip);
        yield return new WaitForSeconds(2.35f);
        elecSound.GetComponent<AudioSource>().PlayOneShot(elecClip);
        yield return new WaitForSeconds(2.35f);
        elecSound.GetComponent<AudioSource>().PlayOneShot(elecClip);
    }

    /// <summary>
    /// On Main, makes bn's Button clickable 1.4 s after Start.
    /// </summary>
    IEnumerator DelayButton()
    {
        yield return new WaitForSeconds(1.4f);
        bn.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Maps build index to chapter: 2 main; 4–13 and 47–51 ch1; 15–24 and 52–53 ch2; 26–35 and
    /// 54–55 ch3; 37–46 and 56 ch4; 3, 14, 25 and 36 none. Indices 0, 1 and above 56 leave
    /// chapterState unchanged.
    /// </summary>
    void AssignChapterState()
    {
        if (SceneManager.GetActiveScene().buildIndex == 2)
        { //main
            chapterState = ChapterState.main;
        }
        else if ((SceneManager.GetActiveScene().buildIndex > 3 && SceneManager.GetActiveScene().buildIndex <= 13) ||
                (SceneManager.GetActiveScene().buildIndex >= 47 && SceneManager.GetActiveScene().buildIndex <= 51))
        {
            chapterState = ChapterState.ch1;
        }
        else if ((SceneManager.GetActiveScene().buildIndex > 14 && SceneManager.GetActiveScene().buildIndex <= 24) ||
                (SceneManager.GetActiveScene().buildIndex >= 52 && SceneManager.GetActiveScene().buildIndex <= 53))
        {
            chapterState = ChapterState.ch2;
        }
        else if ((SceneManager.GetActiveScene().buildIndex > 25 && SceneManager.GetActiveScene().buildIndex <= 35) ||
                (SceneManager.GetActiveScene().buildIndex >= 54 && SceneManager.GetActiveScene().buildIndex <= 55))
        {
            chapterState = ChapterState.ch3;
        }
        else if ((SceneManager.GetActiveScene().buildIndex > 36 && SceneManager.GetActiveScene().buildIndex <= 46) ||
                SceneManager.GetActiveScene().buildIndex == 56)
        {
            chapterState = ChapterState.ch4;
        }
        else if (SceneManager.GetActiveScene().buildIndex == 3 ||
                SceneManager.GetActiveScene().buildIndex == 14 ||
                SceneManager.GetActiveScene().buildIndex == 25 ||
                SceneManager.GetActiveScene().buildIndex == 36)
        {
            chapterState = ChapterState.none;
        }

        // The chapter is reported to sound listeners only when SoundMgr.instance exists, so the
        // event is not raised in scenes without one.
        if (SoundMgr.instance != null)
        {
            OnLoadChapter();
        }
    }

    /// <summary>
    /// Subscribes to TEST_ROTATION's static events; OnDisable removes the same handlers, so a
    /// disabled or destroyed manager is not called afterwards.
    /// </summary>
    private void OnEnable()
    {
        TEST_ROTATION.initInput += InitInputFunc;
        TEST_ROTATION.initInput2 += InitInputFunc2;
    }

    private void OnDisable()
    {
        TEST_ROTATION.initInput -= InitInputFunc;
        TEST_ROTATION.initInput2 -= InitInputFunc2;
    }

    /// <summary>
    /// First TEST_ROTATION callback: hides the outline and sets TurnObservation, which makes Update
    /// skip the general handler. The Vector2 argument is not used.
    /// </summary>
    private void InitInputFunc(Vector2 v)
    {
        if (cubeOutline != null)
        {
            cubeOutline.SetActive(false);
        }
        TurnObservation = true;
    }

    /// <summary>
    /// Second TEST_ROTATION callback: shows the outline again and hands input back. Unlike
    /// InitInputFunc, it expects cubeOutline to exist already.
    /// </summary>
    private void InitInputFunc2(Vector2 v)
    {
        cubeOutline.SetActive(true);
        TurnObservation = false;

        // Both press positions are set to v with a zero swipe, so a drag continuing from here is
        // measured from v.
        firstPressPos = v;
        secondPressPos = v;
        currentSwipe = Vector2.zero;
        touchSize = 0.0f;

        // Any preview shown during the observation is rolled back by a cancel before normal input
        // resumes.
        OnCancelRot();

        //rotating axis fix
        chooseLeft = false;
        // With no face chosen, a continuing drag cannot pick a direction until a new touch lands
        // on the outline.
        chooseRight = false;
        chooseUp = false;
    }

    /// <summary>
    /// Highlights the axis of the chosen rotation: that axis gets white color and white emission,
    /// the other two gray normalColor with black emission, all fully opaque. Any other key only
    /// logs.
    /// </summary>
    void AxisColorChange(char key)
    {
        var alpha = AxisMgr.instance.normalColor;

        if (key == 'x')
        {
            AxisMgr.instance.M_X.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            AxisMgr.instance.M_Y.color = new Color(alpha, alpha, alpha, 1.0f);
            AxisMgr.instance.M_Z.color = new Color(alpha, alpha, alpha, 1.0f);

            AxisMgr.instance.M_X.SetColor("_EmissionColor", new Color(1.0f, 1.0f, 1.0f));
            AxisMgr.instance.M_Y.SetColor("_EmissionColor", new Color(0.0f, 0.0f, 0.0f));
            AxisMgr.instance.M_Z.SetColor("_EmissionColor", new Color(0.0f, 0.0f, 0.0f));
        }
        else if (key == 'y')
        {
            AxisMgr.instance.M_X.color = new Color(alpha, alpha, alpha, 1.0f);
            AxisMgr.instance.M_Y.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            AxisMgr.instance.M_Z.color = new Color(alpha, alpha, alpha, 1.0f);

            AxisMgr.instance.M_X.SetColor("_EmissionColor", new Color(0.0f, 0.0f, 0.0f));
            AxisMgr.instance.M_Y.SetColor("_EmissionColor", new Color(1.0f, 1.0f, 1.0f));
            AxisMgr.instance.M_Z.SetColor("_EmissionColor", new Color(0.0f, 0.0f, 0.0f));
        }
        else if (key == 'z')
        {
            AxisMgr.instance.M_X.color = new Color(alpha, alpha, alpha, 1.0f);
            AxisMgr.instance.M_Y.color = new Color(alpha, alpha, alpha, 1.0f);
            AxisMgr.instance.M_Z.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

            AxisMgr.instance.M_X.SetColor("_EmissionColor", new Color(0.0f, 0.0f, 0.0f));
            AxisMgr.instance.M_Y.SetColor("_EmissionColor", new Color(0.0f, 0.0f, 0.0f));
            AxisMgr.instance.M_Z.SetColor("_EmissionColor", new Color(1.0f, 1.0f, 1.0f));
        }
        else if (key == 'c')
        {
            // 'c' resets all three axes to gray only when X is already visible (alpha above 0.95).
            // A short swipe before any highlight therefore leaves the axes at Start's alpha 0.
            if (AxisMgr.instance.M_X.color.a > 0.95f)
            {
                AxisMgr.instance.M_X.color = new Color(alpha, alpha, alpha, 1.0f);
                AxisMgr.instance.M_Y.color = new Color(alpha, alpha, alpha, 1.0f);
                AxisMgr.instance.M_Z.color = new Color(alpha, alpha, alpha, 1.0f);

                AxisMgr.instance.M_X.SetColor("_EmissionColor", new Color(0.0f, 0.0f, 0.0f));
                AxisMgr.instance.M_Y.SetColor("_EmissionColor", new Color(0.0f, 0.0f, 0.0f));
                AxisMgr.instance.M_Z.SetColor("_EmissionColor", new Color(0.0f, 0.0f, 0.0f));
            }
        }
        else
        {
            Debug.Log("void AxisColorChange(char key) - GameMgr.cs - wrong input!");
        }
    }

    /// <summary>
    /// General swipe handler, called from Update. It reads only the first touch and ignores touches
    /// while the ball can fall or is warping. After the phase handling, it dispatches preview and
    /// rotation events from the flags, even on frames with no touch.
    /// </summary>
    void InputCheck_Integration()
    {
        if (Input.touches.Length > 0 && BallCtrl.instance.fallAvailable == false && !BallCtrl.instance.warping)
        {
            //debugging
            movingFlatDebug = PushRay.instance.isMoving;

            Touch touch = Input.GetTouch(0);
            // A new gesture starts only when the cube is not already rotating and no rollback is
            // in progress.
            if (touch.phase == TouchPhase.Began && !CubeCtrl.instance.isRotating && !isRollbackFlag)
            {
                pos = Input.GetTouch(0).position;
                rayPos = new Vector2(pos.x, pos.y);
                ray = Camera.main.ScreenPointToRay(rayPos);
                inputFlag = true;

                //touch time rollback button interactable false
                if(GameObject.Find("RollbackBtn") != null)
                {
                    // Rollback is disabled on every touch-down, even one that misses the outline;
                    // it is turned back on only after a committed long swipe.
                    GameObject RollbackBtn = GameObject.Find("RollbackBtn");
                    RollbackBtn.GetComponent<Button>().interactable = false;
                }

                //new 2017.07.23
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerOutline))
                {
                    // Only a touch that hits an outline face starts a gesture; touches elsewhere
                    // only set inputFlag for the idle timer.
                    validTouch = true;

                    iniCount++;
                    firstPressPos = new Vector2(touch.position.x, touch.position.y);
                    CubeCtrl.instance.targeting = false;
                    CubeCtrl.instance.isRotating = true;
                    holdTouchFlag = true;
                    // State and pose are saved at touch-down, before the first preview event of
                    // this gesture.
                    SaveState();
                    SaveTempPose();
                    if (GameObject.Find("Axis(Clone)") != null)
                    {
                        StartCoroutine(AxisMgr.instance.DelayAxisACtivating(true));
                    }
                    // The touched face is shown, and the face test below sets exactly one choose
                    // flag. A hit on any other object in the Outline layer leaves all three false,
                    // so the drag can choose no direction.
                    hit.transform.GetComponent<MeshRenderer>().enabled = true;


                    if (hit.transform == CubeOutlineCtrl.instance.COleft)
                    {
                        chooseLeft = true;
                        chooseRight = false;
                        chooseUp = false;
                    }
                    else if (hit.transform == CubeOutlineCtrl.instance.COright)
                    {
                        chooseLeft = false;
                        chooseRight = true;
                        chooseUp = false;
                    }
                    else if (hit.transform == CubeOutlineCtrl.instance.COup)
                    {
                        chooseLeft = false;
                        chooseRight = false;
                        chooseUp = true;
                    }
                }
            }
            else if (touch.phase == TouchPhase.Moved || (touch.phase == TouchPhase.Stationary && holdTouchFlag))
            {
                // Drag phase: runs on movement, and on still frames only while an outline gesture
                // is held. The swipe is always measured from the touch-down point, not from the
                // previous frame.
                CubeCtrl.instance.targeting = true;
                touchEndWorked = false;
                secondPressPos = new Vector2(touch.position.x, touch.position.y);
                currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

                // degree ranges from -180 up to but not including 180: 0 is screen-right and
                // positive is upward. A swipe of (100, 100) gives 45, and (-100, -100) gives -135.
                float degree = ContAngle(currentSwipe, rightDirectionVector);

                //new 2017.08.29
                touchSize = currentSwipe.magnitude;
                // A direction needs a swipe strictly longer than validSize; exactly validSize
                // counts as short. With validSize 216, a 200-pixel drag stays in the short branch.
                if (touchSize > validSize)
                {
                    playAnimOnceFlag2 = false;
                    validSizeFlag = true;

                    // Up face: quadrants. Up-right [0, 90) is back, up-left [90, 180) is left-Z,
                    // down-left [-180, -90) is front, and the rest, down-right [-90, 0), is
                    // right-Z.
                    if (chooseUp)
                    {
                        if (degree >= 0.0f && degree < 90.0f)
                        { //back
                            // Each direction branch writes its pre, decided and line flags as
                            // complete sets, clearing the others, so changing direction mid-drag
                            // keeps only the latest choice.
                            preFrontFlag = false;
                            preBackFlag = true;
                            preLeftYFlag = false;
                            preRightYFlag = false;
                            preLeftZFlag = false;
                            preRightZFlag = false;
                            CubeCtrl.instance.isRotating = true;
                            backFlagWorked = true;

                            DirDecided = true;
                            decidedFront = false;
                            decidedBack = true;
                            decidedLeftY = false;
                            decidedRightY = false;
                            decidedLeftZ = false;
                            decidedRightZ = false;
                            line_front = false;
                            line_back = true;
                            line_right = false;
                            line_left = false;
                            line_up = false;
                            line_down = false;

                            // Axis highlighting and arrows appear only when the Axis clone exists
                            // and axisMod is on; Start turns axisMod off.
                            if (GameObject.Find("Axis(Clone)") != null && AxisMgr.instance.axisMod == true)
                            {
                                //debugging
                                AxisColorChange('x');

                                OnArrowActive(1); //back
                            }

                            // The direction animation is switched only when its bool is not
                            // already on and the gesture began on the outline. The other direction
                            // bools are cleared first, on both the character and outline
                            // animators, so a single direction pose stays active.
                            if (!BallCtrl.instance.animController.GetBool("BackFlag") && validTouch)
                            {
                                BallCtrl.instance.dirChange = true;
                                // Clearing this re-arms the one-shot Y trigger, so coming back
                                // into a Y range later fires it again.
                                playAnimOnceFlag = false;

                                BallCtrl.instance.animController.SetBool("ForwardFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("ForwardFlag", false);
                                BallCtrl.instance.animController.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animController.SetBool("LeftSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("LeftSwingFlag", false);

                                BallCtrl.instance.animController.SetBool("BackFlag", true);
                                BallCtrl.instance.animCtrlOutline.SetBool("BackFlag", true);
                            }
                        }
                        else if (degree >= 90.0f && degree < 180.0f)
                        { //left z
                            preFrontFlag = false;
                            preBackFlag = false;
                            preLeftYFlag = false;
                            preRightYFlag = false;
                            preLeftZFlag = true;
                            preRightZFlag = false;
                            CubeCtrl.instance.isRotating = true;
                            leftZFlagWorked = true;

                            DirDecided = true;
                            decidedFront = false;
                            decidedBack = false;
                            decidedLeftY = false;
                            decidedRightY = false;
                            decidedLeftZ = true;
                            decidedRightZ = false;
                            line_front = false;
                            line_back = false;
                            line_right = false;
                            line_left = true;
                            line_up = false;
                            line_down = false;

                            if (GameObject.Find("Axis(Clone)") != null && AxisMgr.instance.axisMod == true)
                            {
                                //debugging
                                AxisColorChange('z');

                                OnArrowActive(5); //left
                            }

                            if (!BallCtrl.instance.animController.GetBool("RightSwingFlag") && validTouch)
                            {
                                BallCtrl.instance.dirChange = true;
                                playAnimOnceFlag = false;

                                BallCtrl.instance.animController.SetBool("BackFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("BackFlag", false);
                                BallCtrl.instance.animController.SetBool("ForwardFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("ForwardFlag", false);
                                BallCtrl.instance.animController.SetBool("LeftSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("LeftSwingFlag", false);

                                BallCtrl.instance.animController.SetBool("RightSwingFlag", true);
                                BallCtrl.instance.animCtrlOutline.SetBool("RightSwingFlag", true);
                            }
                        }
                        else if (degree >= -180.0f && degree < -90.0f)
                        { //front
                            preFrontFlag = true;
                            preBackFlag = false;
                            preLeftYFlag = false;
                            preRightYFlag = false;
                            preLeftZFlag = false;
                            preRightZFlag = false;
                            CubeCtrl.instance.isRotating = true;
                            frontFlagWorked = true;

                            DirDecided = true;
                            decidedFront = true;
                            decidedBack = false;
                            decidedLeftY = false;
                            decidedRightY = false;
                            decidedLeftZ = false;
                            decidedRightZ = false;
                            line_front = true;
                            line_back = false;
                            line_right = false;
                            line_left = false;
                            line_up = false;
                            line_down = false;

                            if (GameObject.Find("Axis(Clone)") != null && AxisMgr.instance.axisMod == true)
                            {
                                //debugging
                                AxisColorChange('x');

                                OnArrowActive(0); //forward
                            }

                            if (!BallCtrl.instance.animController.GetBool("ForwardFlag") && validTouch)
                            {
                                BallCtrl.instance.dirChange = true;
                                playAnimOnceFlag = false;

                                BallCtrl.instance.animController.SetBool("BackFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("BackFlag", false);
                                BallCtrl.instance.animController.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animController.SetBool("LeftSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("LeftSwingFlag", false);

                                BallCtrl.instance.animController.SetBool("ForwardFlag", true);
                                BallCtrl.instance.animCtrlOutline.SetBool("ForwardFlag", true);
                            }
                        }
                        else
                        { //right z
                            preFrontFlag = false;
                            preBackFlag = false;
                            preLeftYFlag = false;
                            preRightYFlag = false;
                            preLeftZFlag = false;
                            preRightZFlag = true;
                            CubeCtrl.instance.isRotating = true;
                            rightZFlagWorked = true;

                            DirDecided = true;
                            decidedFront = false;
                            decidedBack = false;
                            decidedLeftY = false;
                            decidedRightY = false;
                            decidedLeftZ = false;
                            decidedRightZ = true;
                            line_front = false;
                            line_back = false;
                            line_right = true;
                            line_left = false;
                            line_up = false;
                            line_down = false;

                            if (GameObject.Find("Axis(Clone)") != null && AxisMgr.instance.axisMod == true)
                            {
                                //debugging
                                AxisColorChange('z');

                                OnArrowActive(4); //right
                            }

                            if (!BallCtrl.instance.animController.GetBool("LeftSwingFlag") && validTouch)
                            {
                                BallCtrl.instance.dirChange = true;
                                playAnimOnceFlag = false;

                                BallCtrl.instance.animController.SetBool("BackFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("BackFlag", false);
                                BallCtrl.instance.animController.SetBool("ForwardFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("ForwardFlag", false);
                                BallCtrl.instance.animController.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("RightSwingFlag", false);

                                BallCtrl.instance.animController.SetBool("LeftSwingFlag", true);
                                BallCtrl.instance.animCtrlOutline.SetBool("LeftSwingFlag", true);
                            }
                        }
                    }
                    else if (chooseLeft || chooseRight)
                    {
                        // Left or right face: [-30, 30) is right-Y for both. Upward [30, 150) and
                        // downward [-150, -30) depend on the face: back or front for the left
                        // face, left-Z or right-Z for the right one. Anything else, |degree| ≥
                        // 150, is left-Y; e.g. a swipe of (-200, 10) gives about 177.
                        if (degree >= -30.0f && degree < 30.0f)
                        { //right y
                            preFrontFlag = false;
                            preBackFlag = false;
                            preLeftYFlag = false;
                            preRightYFlag = true;
                            preLeftZFlag = false;
                            preRightZFlag = false;
                            CubeCtrl.instance.isRotating = true;
                            rightYFlagWorked = true;

                            DirDecided = true;
                            decidedFront = false;
                            decidedBack = false;
                            decidedLeftY = false;
                            decidedRightY = true;
                            decidedLeftZ = false;
                            decidedRightZ = false;
                            line_front = false;
                            line_back = false;
                            line_right = false;
                            line_left = false;
                            line_up = false;
                            line_down = true;

                            if (GameObject.Find("Axis(Clone)") != null && AxisMgr.instance.axisMod == true)
                            {
                                //debugging
                                AxisColorChange('y');

                                OnArrowActive(2); //down
                            }

                            // Y turns use a trigger instead of a bool. playAnimOnceFlag makes it
                            // fire once, and it can fire again only after another branch or a
                            // short swipe clears the flag.
                            if (!playAnimOnceFlag && validTouch)
                            {
                                playAnimOnceFlag = true;
                                BallCtrl.instance.dirChange = true;

                                BallCtrl.instance.animController.SetBool("BackFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("BackFlag", false);
                                BallCtrl.instance.animController.SetBool("ForwardFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("ForwardFlag", false);
                                BallCtrl.instance.animController.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animController.SetBool("LeftSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("LeftSwingFlag", false);

                                BallCtrl.instance.animController.SetTrigger("LeftTrigger");
                                BallCtrl.instance.animCtrlOutline.SetTrigger("LeftTrigger");
                            }
                        }
                        else if (degree >= 30.0f && degree < 150.0f && chooseLeft)
                        { //back
                            preFrontFlag = false;
                            preBackFlag = true;
                            preLeftYFlag = false;
                            preRightYFlag = false;
                            preLeftZFlag = false;
                            preRightZFlag = false;
                            CubeCtrl.instance.isRotating = true;
                            backFlagWorked = true;

                            DirDecided = true;
                            decidedFront = false;
                            decidedBack = true;
                            decidedLeftY = false;
                            decidedRightY = false;
                            decidedLeftZ = false;
                            decidedRightZ = false;
                            line_front = false;
                            line_back = true;
                            line_right = false;
                            line_left = false;
                            line_up = false;
                            line_down = false;

                            if (GameObject.Find("Axis(Clone)") != null && AxisMgr.instance.axisMod == true)
                            {
                                //debugging
                                AxisColorChange('x');

                                OnArrowActive(1); //back
                            }

                            if (!BallCtrl.instance.animController.GetBool("BackFlag") && validTouch)
                            {
                                BallCtrl.instance.dirChange = true;
                                playAnimOnceFlag = false;

                                BallCtrl.instance.animController.SetBool("ForwardFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("ForwardFlag", false);
                                BallCtrl.instance.animController.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animController.SetBool("LeftSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("LeftSwingFlag", false);

                                BallCtrl.instance.animController.SetBool("BackFlag", true);
                                BallCtrl.instance.animCtrlOutline.SetBool("BackFlag", true);
                            }
                        }
                        else if (degree >= 30.0f && degree < 150.0f && chooseRight)
                        { //left z
                            preFrontFlag = false;
                            preBackFlag = false;
                            preLeftYFlag = false;
                            preRightYFlag = false;
                            preLeftZFlag = true;
                            preRightZFlag = false;
                            CubeCtrl.instance.isRotating = true;
                            leftZFlagWorked = true;

                            DirDecided = true;
                            decidedFront = false;
                            decidedBack = false;
                            decidedLeftY = false;
                            decidedRightY = false;
                            decidedLeftZ = true;
                            decidedRightZ = false;
                            line_front = false;
                            line_back = false;
                            line_right = false;
                            line_left = true;
                            line_up = false;
                            line_down = false;

                            if (GameObject.Find("Axis(Clone)") != null && AxisMgr.instance.axisMod == true)
                            {
                                //debugging
                                AxisColorChange('z');

                                OnArrowActive(5); //left
                            }

                            if (!BallCtrl.instance.animController.GetBool("RightSwingFlag") && validTouch)
                            {
                                BallCtrl.instance.dirChange = true;
                                playAnimOnceFlag = false;

                                BallCtrl.instance.animController.SetBool("ForwardFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("ForwardFlag", false);
                                BallCtrl.instance.animController.SetBool("BackFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("BackFlag", false);
                                BallCtrl.instance.animController.SetBool("LeftSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("LeftSwingFlag", false);

                                BallCtrl.instance.animController.SetBool("RightSwingFlag", true);
                                BallCtrl.instance.animCtrlOutline.SetBool("RightSwingFlag", true);
                            }
                        }
                        else if (degree >= -150.0f && degree < -30.0f && chooseLeft)
                        { //front
                            preFrontFlag = true;
                            preBackFlag = false;
                            preLeftYFlag = false;
                            preRightYFlag = false;
                            preLeftZFlag = false;
                            preRightZFlag = false;
                            CubeCtrl.instance.isRotating = true;
                            frontFlagWorked = true;

                            DirDecided = true;
                            decidedFront = true;
                            decidedBack = false;
                            decidedLeftY = false;
                            decidedRightY = false;
                            decidedLeftZ = false;
                            decidedRightZ = false;
                            line_front = true;
                            line_back = false;
                            line_right = false;
                            line_left = false;
                            line_up = false;
                            line_down = false;

                            if (GameObject.Find("Axis(Clone)") != null && AxisMgr.instance.axisMod == true)
                            {
                                //debugging
                                AxisColorChange('x');

                                OnArrowActive(0); //forward
                            }

                            if (!BallCtrl.instance.animController.GetBool("ForwardFlag") && validTouch)
                            {
                                BallCtrl.instance.dirChange = true;
                                playAnimOnceFlag = false;

                                BallCtrl.instance.animController.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animController.SetBool("BackFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("BackFlag", false);
                                BallCtrl.instance.animController.SetBool("LeftSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("LeftSwingFlag", false);

                                BallCtrl.instance.animController.SetBool("ForwardFlag", true);
                                BallCtrl.instance.animCtrlOutline.SetBool("ForwardFlag", true);
                            }
                        }
                        else if (degree >= -150.0f && degree < -30.0f && chooseRight)
                        { //right z
                            preFrontFlag = false;
                            preBackFlag = false;
                            preLeftYFlag = false;
                            preRightYFlag = false;
                            preLeftZFlag = false;
                            preRightZFlag = true;
                            CubeCtrl.instance.isRotating = true;
                            rightZFlagWorked = true;

                            DirDecided = true;
                            decidedFront = false;
                            decidedBack = false;
                            decidedLeftY = false;
                            decidedRightY = false;
                            decidedLeftZ = false;
                            decidedRightZ = true;
                            line_front = false;
                            line_back = false;
                            line_right = true;
                            line_left = false;
                            line_up = false;
                            line_down = false;

                            if (GameObject.Find("Axis(Clone)") != null && AxisMgr.instance.axisMod == true)
                            {
                                //debugging
                                AxisColorChange('z');

                                OnArrowActive(4); //right
                            }

                            if (!BallCtrl.instance.animController.GetBool("LeftSwingFlag") && validTouch)
                            {
                                BallCtrl.instance.dirChange = true;
                                playAnimOnceFlag = false;

                                BallCtrl.instance.animController.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animController.SetBool("BackFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("BackFlag", false);
                                BallCtrl.instance.animController.SetBool("ForwardFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("ForwardFlag", false);

                                BallCtrl.instance.animController.SetBool("LeftSwingFlag", true);
                                BallCtrl.instance.animCtrlOutline.SetBool("LeftSwingFlag", true);
                            }
                        }
                        else
                        { //left y
                            preFrontFlag = false;
                            preBackFlag = false;
                            preLeftYFlag = true;
                            preRightYFlag = false;
                            preLeftZFlag = false;
                            preRightZFlag = false;
                            CubeCtrl.instance.isRotating = true;
                            leftYFlagWorked = true;

                            DirDecided = true;
                            decidedFront = false;
                            decidedBack = false;
                            decidedLeftY = true;
                            decidedRightY = false;
                            decidedLeftZ = false;
                            decidedRightZ = false;
                            line_front = false;
                            line_back = false;
                            line_right = false;
                            line_left = false;
                            line_up = false;
                            line_down = true;

                            if (GameObject.Find("Axis(Clone)") != null && AxisMgr.instance.axisMod == true)
                            {
                                //debugging
                                AxisColorChange('y');

                                OnArrowActive(3); //up
                            }

                            if (!playAnimOnceFlag && validTouch)
                            {
                                playAnimOnceFlag = true;
                                BallCtrl.instance.dirChange = true;

                                BallCtrl.instance.animController.SetBool("BackFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("BackFlag", false);
                                BallCtrl.instance.animController.SetBool("ForwardFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("ForwardFlag", false);
                                BallCtrl.instance.animController.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animController.SetBool("LeftSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("LeftSwingFlag", false);

                                BallCtrl.instance.animController.SetTrigger("RightTrigger");
                                BallCtrl.instance.animCtrlOutline.SetTrigger("RightTrigger");
                            }
                        }
                    }
                }
                else if (touchSize <= validSize)
                {
                    // Short swipe: every direction flag is cleared and a cancel preview is
                    // requested on each such frame, while isRotating stays true for the held
                    // gesture.
                    validSizeFlag = false;
                    preCancelFlag = true;
                    decidedFront = false;
                    decidedBack = false;
                    decidedLeftY = false;
                    decidedRightY = false;
                    decidedLeftZ = false;
                    decidedRightZ = false;

                    preFrontFlag = false;
                    preBackFlag = false;
                    preLeftYFlag = false;
                    preRightYFlag = false;
                    preLeftZFlag = false;
                    preRightZFlag = false;
                    CubeCtrl.instance.isRotating = true;
                    DirDecided = false;
                    line_front = false;
                    line_back = false;
                    line_right = false;
                    line_left = false;
                    line_up = false;
                    line_down = true;

                    if (GameObject.Find("Axis(Clone)") != null && AxisMgr.instance.axisMod == true)
                    {
                        //debugging
                        AxisColorChange('c');

                        OnArrowActive(6); //no
                    }

                    // The cancel animation fires on the first short frame only; a swipe that grows
                    // past validSize again clears playAnimOnceFlag2 and re-arms it.
                    if (!playAnimOnceFlag2)
                    {
                        playAnimOnceFlag = false;
                        playAnimOnceFlag2 = true;
                        BallCtrl.instance.animController.SetTrigger("CancelTrigger");
                        BallCtrl.instance.animCtrlOutline.SetTrigger("CancelTrigger");

                        BallCtrl.instance.animController.SetBool("BackFlag", false);
                        BallCtrl.instance.animCtrlOutline.SetBool("BackFlag", false);
                        BallCtrl.instance.animController.SetBool("ForwardFlag", false);
                        BallCtrl.instance.animCtrlOutline.SetBool("ForwardFlag", false);
                        BallCtrl.instance.animController.SetBool("RightSwingFlag", false);
                        BallCtrl.instance.animCtrlOutline.SetBool("RightSwingFlag", false);
                        BallCtrl.instance.animController.SetBool("LeftSwingFlag", false);
                        BallCtrl.instance.animCtrlOutline.SetBool("LeftSwingFlag", false);
                    }
                }
            }
            else if (touch.phase == TouchPhase.Ended && holdTouchFlag)
            {
                // Release of an outline gesture. A touch that ended without hitting the outline is
                // ignored here, because holdTouchFlag is still false.
                chooseLeft = false;
                chooseRight = false;
                chooseUp = false;

                playAnimOnceFlag = false;
                playAnimOnceFlag2 = false;

                // Every release resets the character's animation to neutral on both animators,
                // whether the swipe commits or cancels.
                BallCtrl.instance.animController.SetTrigger("CancelTrigger");
                BallCtrl.instance.animCtrlOutline.SetTrigger("CancelTrigger");

                BallCtrl.instance.animController.SetBool("BackFlag", false);
                BallCtrl.instance.animCtrlOutline.SetBool("BackFlag", false);
                BallCtrl.instance.animController.SetBool("ForwardFlag", false);
                BallCtrl.instance.animCtrlOutline.SetBool("ForwardFlag", false);
                BallCtrl.instance.animController.SetBool("RightSwingFlag", false);
                BallCtrl.instance.animCtrlOutline.SetBool("RightSwingFlag", false);
                BallCtrl.instance.animController.SetBool("LeftSwingFlag", false);
                BallCtrl.instance.animCtrlOutline.SetBool("LeftSwingFlag", false);

                // The guide line is removed before the commit decision, so a committed rotation
                // starts with no line on screen.
                DestroyLine();

                // The ball's ctrlFlag is set on every release in this handler, whether or not a
                // rotation follows.
                BallCtrl.instance.ctrlFlag = true;
                DirDecided = false;
                preFrontFlag = false;
                preBackFlag = false;
                preLeftYFlag = false;
                preRightYFlag = false;
                preLeftZFlag = false;
                preRightZFlag = false;
                CubeCtrl.instance.targeting = true;
                holdTouchFlag = false;
                touchEndWorked = true;
                // RemoveState runs on every release. The second save pair below runs only for a
                // long swipe.
                RemoveState();
                validTouch = false;

                // The commit uses the length from the last drag frame. Above validSize, the
                // decided direction, checked front, right-Z, right-Y, back, left-Z, left-Y,
                // becomes a one-shot flag handled at the end of this call; otherwise a cancel is
                // queued. isRotating is left true in both cases, so the next touch-down is ignored
                // until something clears it.
                if (touchSize > validSize)
                {
                    SaveState_2();
                    SaveTempPose_2();

                    if (decidedFront)
                    {
                        decidedFront = false;
                        frontFlag = true;
                        frontFlagWorked = true;
                        CubeCtrl.instance.isRotating = true;
                    }
                    else if (decidedRightZ)
                    {
                        decidedRightZ = false;
                        rightZFlag = true;
                        rightZFlagWorked = true;
                        CubeCtrl.instance.isRotating = true;
                    }
                    else if (decidedRightY)
                    {
                        decidedRightY = false;
                        rightYFlag = true;
                        rightYFlagWorked = true;
                        CubeCtrl.instance.isRotating = true;
                    }
                    else if (decidedBack)
                    {
                        decidedBack = false;
                        backFlag = true;
                        backFlagWorked = true;
                        CubeCtrl.instance.isRotating = true;
                    }
                    else if (decidedLeftZ)
                    {
                        decidedLeftZ = false;
                        leftZFlag = true;
                        leftZFlagWorked = true;
                        CubeCtrl.instance.isRotating = true;
                    }
                    else if (decidedLeftY)
                    {
                        decidedLeftY = false;
                        leftYFlag = true;
                        leftYFlagWorked = true;
                        CubeCtrl.instance.isRotating = true;
                    }

                    //touch time rollback button interactable true
                    if (GameObject.Find("RollbackBtn") != null)
                    {
                        // Rollback comes back only after a long swipe; after a short one it stays
                        // disabled from touch-down.
                        GameObject RollbackBtn = GameObject.Find("RollbackBtn");
                        RollbackBtn.GetComponent<Button>().interactable = true;
                    }

                    if (SceneManager.GetActiveScene().name.Equals("Level05"))
                    {
                        // In Level05, the first committed rotation raises OnFirstRotation once;
                        // the tutorial manager's flag prevents repeats.
                        if (!RollbackTutManager.instance.isTutPerformed_GameMgr)
                        {
                            RollbackTutManager.instance.isTutPerformed_GameMgr = true;
                            OnFirstRotation();
                        }
                    }
                }
                else
                {
                    cancelFlag = true;
                    CubeCtrl.instance.isRotating = true;
                }

                // The axis is hidden and release id 7 is sent only when the axis is in use; the
                // outline faces are hidden on every release.
                if (GameObject.Find("Axis(Clone)") != null && AxisMgr.instance.axisMod == true)
                {
                    StartCoroutine(AxisMgr.instance.DelayAxisACtivating(false));

                    OnArrowActive(7); //disable
                }

                for (int i = 0; i < CubeOutlineCtrl.instance.childs.Length; i++)
                {
                    CubeOutlineCtrl.instance.childs[i].GetComponent<MeshRenderer>().enabled = false;
                }
            }
        }

        // Preview dispatch runs every frame a gesture is held, including frames without a touch.
        // It raises one Pre event by priority: front, back, left-Y, right-Y, left-Z, right-Z, then
        // cancel. Direction previews repeat each frame, and cancel fires once per short frame.
        if (holdTouchFlag)
        {
            if (preFrontFlag)
            {
                PreFrontRot();
            }
            else if (preBackFlag)
            {
                PreBackRot();
            }
            else if (preLeftYFlag)
            {
                PreLeftYRot();
            }
            else if (preRightYFlag)
            {
                PreRightYRot();
            }
            else if (preLeftZFlag)
            {
                PreLeftZRot();
            }
            else if (preRightZFlag)
            {
                PreRightZRot();
            }
            else if (preCancelFlag)
            {
                preCancelFlag = false;
                PreCancelRot();
            }
        }


        //rotating cube object
        if (frontFlag)
        {
            // Each one-shot flag is cleared before its event is raised, and the else-if chain
            // sends at most one rotation per frame.
            frontFlag = false;
            OnFrontRot();

            // The rotation sound needs SoundEffectMgr to exist with effects on; cancels make no
            // sound.
            if (SoundEffectMgr.instance != null && SoundEffectMgr.instance.soundEffectOnFlag == true)
            {
                RotSound();
            }
        }
        else if (backFlag)
        {
            backFlag = false;
            OnBackRot();

            if (SoundEffectMgr.instance != null && SoundEffectMgr.instance.soundEffectOnFlag == true)
            {
                RotSound();
            }
        }
        else if (leftYFlag)
        {
            leftYFlag = false;
            OnLeftYRot();

            if (SoundEffectMgr.instance != null && SoundEffectMgr.instance.soundEffectOnFlag == true)
            {
                RotSound();
            }
        }
        else if (rightYFlag)
        {
            rightYFlag = false;
            OnRightYRot();

            if (SoundEffectMgr.instance != null && SoundEffectMgr.instance.soundEffectOnFlag == true)
            {
                RotSound();
            }
        }
        else if (leftZFlag)
        {
            leftZFlag = false;
            OnLeftZRot();

            if (SoundEffectMgr.instance != null && SoundEffectMgr.instance.soundEffectOnFlag == true)
            {
                RotSound();
            }
        }
        else if (rightZFlag)
        {
            rightZFlag = false;
            OnRightZRot();

            if (SoundEffectMgr.instance != null && SoundEffectMgr.instance.soundEffectOnFlag == true)
            {
                RotSound();
            }
        }
        else if (cancelFlag)
        {
            cancelFlag = false;
            OnCancelRot();
        }
    }

    //update 2016.08.07
    public void DestroyLine()
    {

        // Removes the guide-line objects and restores the look of the object the line highlighted.
        // LINENEW objects are removed and the three outline faces hidden on every call. The rest
        // runs only if a LINE object exists, and then it needs LineCtrl.instance.prevObj to be
        // set.
        if (GameObject.FindGameObjectWithTag("LINENEW") != null)
        {
            GameObject[] gos = GameObject.FindGameObjectsWithTag("LINENEW");
            var gosLen = gos.Length;

            for (int i = 0; i < gosLen; i++)
            {
                Destroy(gos[i]);
            }
        }

        //when destroyed, these objs disable
        CubeOutlineCtrl.instance.COleft.GetComponent<MeshRenderer>().enabled = false;
        CubeOutlineCtrl.instance.COright.GetComponent<MeshRenderer>().enabled = false;
        CubeOutlineCtrl.instance.COup.GetComponent<MeshRenderer>().enabled = false;


        if (GameObject.FindGameObjectWithTag("LINE"))
        {
            // A single LINE and a single GARBAGE object are destroyed per call, while every
            // MARKING object is.
            Destroy(GameObject.FindGameObjectWithTag("LINE"));

            Destroy(GameObject.FindGameObjectWithTag("GARBAGE"));

            // Line flags are cleared only when a LINE object existed; otherwise the swipe
            // handlers' values stay.
            line_front = false;
            line_back = false;
            line_right = false;
            line_left = false;
            line_up = false;
            line_down = false;

            GameObject[] garbages = GameObject.FindGameObjectsWithTag("MARKING");

            for (int i = 0; i < garbages.Length; i++)
            {
                Destroy(garbages[i]);
            }

            //recovery prev color
            if (LineCtrl.instance.prevObj.tag == "PLATFORM")
            {
                // The saved material goes back onto the mesh that Start placed for each kind: a
                // platform's model mesh sits at child 0 of child 0.
                LineCtrl.instance.prevObj.transform.GetChild(0).transform.GetChild(0).GetComponent<MeshRenderer>().material
                    = LineCtrl.instance.prevMaterial;

            }
            else if (LineCtrl.instance.prevObj.tag == "PUSH")
            {
                // For a push, every sibling under its parent is restored. Each grandchild not
                // named Push10 gets the original material for the push group, read from prevObj's
                // Push10 tag, on its own first child.
                var parentGo = LineCtrl.instance.prevObj.transform.parent.gameObject;
                for (int i = 0; i < parentGo.transform.childCount; i++)
                {
                    if (LineCtrl.instance.prevObj.transform.FindChild("Push10").tag.Equals("PUSH1"))
                    {
                        for (int j = 0; j < parentGo.transform.GetChild(i).childCount; j++)
                        {
                            if (parentGo.transform.GetChild(i).GetChild(j).name != "Push10")
                                parentGo.transform.GetChild(i).GetChild(j).GetChild(0).GetComponent<MeshRenderer>().material = LineCtrl.instance.push1_origin;
                        }
                    }
                    else if (LineCtrl.instance.prevObj.transform.FindChild("Push10").tag.Equals("PUSH2"))
                    {
                        for (int j = 0; j < parentGo.transform.GetChild(i).childCount; j++)
                        {
                            if (parentGo.transform.GetChild(i).GetChild(j).name != "Push10")
                                parentGo.transform.GetChild(i).GetChild(j).GetChild(0).GetComponent<MeshRenderer>().material = LineCtrl.instance.push2_origin;
                        }
                    }
                    else if (LineCtrl.instance.prevObj.transform.FindChild("Push10").tag.Equals("PUSH3"))
                    {
                        for (int j = 0; j < parentGo.transform.GetChild(i).childCount; j++)
                        {
                            if (parentGo.transform.GetChild(i).GetChild(j).name != "Push10")
                                parentGo.transform.GetChild(i).GetChild(j).GetChild(0).GetComponent<MeshRenderer>().material = LineCtrl.instance.push3_origin;
                        }
                    }
                    else if (LineCtrl.instance.prevObj.transform.FindChild("Push10").tag.Equals("PUSH4"))
                    {
                        for (int j = 0; j < parentGo.transform.GetChild(i).childCount; j++)
                        {
                            if (parentGo.transform.GetChild(i).GetChild(j).name != "Push10")
                                parentGo.transform.GetChild(i).GetChild(j).GetChild(0).GetComponent<MeshRenderer>().material = LineCtrl.instance.push4_origin;
                        }
                    }
                    else if (LineCtrl.instance.prevObj.transform.FindChild("Push10").tag.Equals("PUSH5"))
                    {
                        for (int j = 0; j < parentGo.transform.GetChild(i).childCount; j++)
                        {
                            if (parentGo.transform.GetChild(i).GetChild(j).name != "Push10")
                                parentGo.transform.GetChild(i).GetChild(j).GetChild(0).GetComponent<MeshRenderer>().material = LineCtrl.instance.push5_origin;
                        }
                    }
                }

            }
            else if (LineCtrl.instance.prevObj.tag == "GAMEOVER")
            {
            }
            else if (LineCtrl.instance.prevObj.tag == "DONT")
            {
                // A DONT object's model meshes sit under its first child's first child, matching
                // the fixed_3D layout built in Start.
                var child = LineCtrl.instance.prevObj.transform.GetChild(0).GetChild(0);

                for (int i = 0; i < child.childCount; i++)
                {
                    child.GetChild(i).GetComponent<MeshRenderer>().material = LineCtrl.instance.prevMaterial;
                }
            }
            else if (LineCtrl.instance.prevObj.tag == "WARP1_1" ||
                     LineCtrl.instance.prevObj.tag == "WARP1_2")
            {
                // For a warp piece, both warp models of its pair get prevMaterial back on their
                // teleport mesh.
                var pos11 = GameObject.FindGameObjectWithTag("WARP_POS1_1");
                var pos12 = GameObject.FindGameObjectWithTag("WARP_POS1_2");

                pos11.transform.FindChild("warp_3d(Clone)").FindChild("teleport_thick").GetChild(0).GetComponent<MeshRenderer>().material = LineCtrl.instance.prevMaterial;
                pos12.transform.FindChild("warp_3d(Clone)").FindChild("teleport_thick").GetChild(0).GetComponent<MeshRenderer>().material = LineCtrl.instance.prevMaterial;
            }
            else if (LineCtrl.instance.prevObj.tag == "WARP2_1" ||
                     LineCtrl.instance.prevObj.tag == "WARP2_2")
            {
                var pos21 = GameObject.FindGameObjectWithTag("WARP_POS2_1");
                var pos22 = GameObject.FindGameObjectWithTag("WARP_POS2_2");

                pos21.transform.FindChild("warp_3d(Clone)").FindChild("teleport_thick").GetChild(0).GetComponent<MeshRenderer>().material = LineCtrl.instance.prevMaterial;
                pos22.transform.FindChild("warp_3d(Clone)").FindChild("teleport_thick").GetChild(0).GetComponent<MeshRenderer>().material = LineCtrl.instance.prevMaterial;
            }
            else if (LineCtrl.instance.prevObj.tag == "WARP3_1" ||
                     LineCtrl.instance.prevObj.tag == "WARP3_2")
            {
                var pos31 = GameObject.FindGameObjectWithTag("WARP_POS3_1");
                var pos32 = GameObject.FindGameObjectWithTag("WARP_POS3_2");

                pos31.transform.FindChild("warp_3d(Clone)").FindChild("teleport_thick").GetChild(0).GetComponent<MeshRenderer>().material = LineCtrl.instance.prevMaterial;
                pos32.transform.FindChild("warp_3d(Clone)").FindChild("teleport_thick").GetChild(0).GetComponent<MeshRenderer>().material = LineCtrl.instance.prevMaterial;
            }
        }
    }

    public delegate void TutorialHandler();
    /// <summary>
    /// Raised after the tutorial state is changed, and on a touch during the story steps.
    /// </summary>
    public static event TutorialHandler OnTutorial_play;

    public delegate void LoadingScreenHandler(int index, int flag);
    public static event LoadingScreenHandler OnLoadingScreen;

    /// <summary>
    /// Level01 tutorial variant of the swipe handler. Touches first step through the story screens;
    /// after that only the left and right faces work. A direction counts only in the step that asks
    /// for it: p1 right-Y, p2 left-Y, p3 front. Back and right-Z swipes are caught by empty
    /// branches and do nothing.
    /// </summary>
    void InputCheck_Level01()
    {

        if (Input.touches.Length > 0)
        {
            // A touch in story1 or story2 advances the story. In the overall step it switches to
            // wait and starts the level change, and the same touch then also reaches the swipe
            // logic below.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (TutorialCtrl.instance.state == TutorialCtrl.State.story1 ||
                    TutorialCtrl.instance.state == TutorialCtrl.State.story2)
                {
                    //tutorial state +1
                    OnTutorial_play();
                }
                else if (TutorialCtrl.instance.state == TutorialCtrl.State.overall)
                {
                    TutorialCtrl.instance.state = TutorialCtrl.State.wait;
                    StartCoroutine(BallCtrl.instance.ChangeLevel());
                }
            }
        }

        if (Input.touches.Length > 0 && BallCtrl.instance.fallAvailable == false && !BallCtrl.instance.warping)
        {
            //debugging
            movingFlatDebug = PushRay.instance.isMoving;

            Touch touch = Input.GetTouch(0);
            // Unlike the general handler, this check ignores isRollbackFlag and never touches the
            // rollback button.
            if (touch.phase == TouchPhase.Began && !CubeCtrl.instance.isRotating)
            {
                pos = Input.GetTouch(0).position;
                rayPos = new Vector2(pos.x, pos.y);
                ray = Camera.main.ScreenPointToRay(rayPos);
                inputFlag = true;

                if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerOutline))
                {
                    validTouch = true;

                    iniCount++;
                    firstPressPos = new Vector2(touch.position.x, touch.position.y);
                    CubeCtrl.instance.targeting = false;
                    CubeCtrl.instance.isRotating = true;
                    holdTouchFlag = true;
                    // Only SaveState is raised at touch-down here; there is no SaveTempPose, and
                    // nothing is saved on release.
                    SaveState();

                    iniCount++;
                    firstPressPos = new Vector2(touch.position.x, touch.position.y);
                    CubeCtrl.instance.targeting = false;
                    CubeCtrl.instance.isRotating = true;

                    //Level01 Tutorial
                    if (hit.transform == CubeOutlineCtrl.instance.COleft)
                    {
                        // The left face is accepted only in steps t1 and t3, which move to p1 and
                        // p3; the right face only in t2, which moves to p2. A face touched in any
                        // other step is not shown and no choice is set, so the drag can only
                        // cancel.
                        if (TutorialCtrl.instance.state == TutorialCtrl.State.t1 ||
                            TutorialCtrl.instance.state == TutorialCtrl.State.t3)
                        {
                            hit.transform.GetComponent<MeshRenderer>().enabled = true;
                            if (GameObject.Find("Axis(Clone)") != null)
                            {
                                StartCoroutine(AxisMgr.instance.DelayAxisACtivating(true));
                            }

                            chooseLeft = true;
                            chooseRight = false;
                            chooseUp = false;

                            if (TutorialCtrl.instance.state == TutorialCtrl.State.t1)
                            {
                                TutorialCtrl.instance.state = TutorialCtrl.State.p1;
                                OnTutorial_play();
                            }
                            else if (TutorialCtrl.instance.state == TutorialCtrl.State.t3)
                            {
                                TutorialCtrl.instance.state = TutorialCtrl.State.p3;
                                OnTutorial_play();
                            }
                        }
                    }
                    else if (hit.transform == CubeOutlineCtrl.instance.COright)
                    {
                        if (TutorialCtrl.instance.state == TutorialCtrl.State.t2)
                        {
                            hit.transform.GetComponent<MeshRenderer>().enabled = true;
                            if (GameObject.Find("Axis(Clone)") != null)
                            {
                                StartCoroutine(AxisMgr.instance.DelayAxisACtivating(true));
                            }

                            chooseLeft = false;
                            chooseRight = true;
                            chooseUp = false;

                            if (TutorialCtrl.instance.state == TutorialCtrl.State.t2)
                            {
                                TutorialCtrl.instance.state = TutorialCtrl.State.p2;
                                OnTutorial_play();
                            }
                        }
                    }
                }
            }
            else if (touch.phase == TouchPhase.Moved || (touch.phase == TouchPhase.Stationary && holdTouchFlag))
            {
                CubeCtrl.instance.targeting = true;
                touchEndWorked = false;
                secondPressPos = new Vector2(touch.position.x, touch.position.y);
                currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

                float degree = ContAngle(currentSwipe, rightDirectionVector);

                //new 2017.08.29
                touchSize = currentSwipe.magnitude;
                if (touchSize > validSize)
                {
                    playAnimOnceFlag2 = false;
                    validSizeFlag = true;

                    if (chooseLeft || chooseRight)
                    {
                        // Right-Y is taken only in step p1. In other steps a swipe in this range
                        // falls through the chain, and in step p2 it reaches the final branch as
                        // left-Y.
                        if (degree >= -30.0f && degree < 30.0f
                            && TutorialCtrl.instance.state == TutorialCtrl.State.p1)
                        { //right y
                            preFrontFlag = false;
                            preBackFlag = false;
                            preLeftYFlag = false;
                            preRightYFlag = true;
                            preLeftZFlag = false;
                            preRightZFlag = false;
                            CubeCtrl.instance.isRotating = true;
                            rightYFlagWorked = true;

                            DirDecided = true;
                            decidedFront = false;
                            decidedBack = false;
                            decidedLeftY = false;
                            decidedRightY = true;
                            decidedLeftZ = false;
                            decidedRightZ = false;
                            line_front = false;
                            line_back = false;
                            line_right = false;
                            line_left = false;
                            line_up = false;
                            line_down = true;

                            if (GameObject.Find("Axis(Clone)") != null && AxisMgr.instance.axisMod == true)
                            {
                                //debugging
                                AxisColorChange('y');

                                OnArrowActive(2); //down
                            }

                            if (!playAnimOnceFlag && validTouch)
                            {
                                playAnimOnceFlag = true;
                                BallCtrl.instance.dirChange = true;

                                BallCtrl.instance.animController.SetBool("BackFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("BackFlag", false);
                                BallCtrl.instance.animController.SetBool("ForwardFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("ForwardFlag", false);
                                BallCtrl.instance.animController.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animController.SetBool("LeftSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("LeftSwingFlag", false);

                                BallCtrl.instance.animController.SetTrigger("LeftTrigger");
                                BallCtrl.instance.animCtrlOutline.SetTrigger("LeftTrigger");
                            }
                        }
                        else if ((degree >= 30.0f && degree < 150.0f && chooseLeft) ||
                            (degree >= 30.0f && degree < 150.0f && chooseRight))
                        { //back
                        }
                        else if (degree >= -150.0f && degree < -30.0f && chooseLeft
                            && TutorialCtrl.instance.state == TutorialCtrl.State.p3)
                        { //front
                            // Front is taken only from the left face in step p3.
                            preFrontFlag = true;
                            preBackFlag = false;
                            preLeftYFlag = false;
                            preRightYFlag = false;
                            preLeftZFlag = false;
                            preRightZFlag = false;
                            CubeCtrl.instance.isRotating = true;
                            frontFlagWorked = true;

                            DirDecided = true;
                            decidedFront = true;
                            decidedBack = false;
                            decidedLeftY = false;
                            decidedRightY = false;
                            decidedLeftZ = false;
                            decidedRightZ = false;
                            line_front = true;
                            line_back = false;
                            line_right = false;
                            line_left = false;
                            line_up = false;
                            line_down = false;

                            if (GameObject.Find("Axis(Clone)") != null && AxisMgr.instance.axisMod == true)
                            {
                                //debugging
                                AxisColorChange('x');

                                OnArrowActive(0); //forward
                            }

                            if (!BallCtrl.instance.animController.GetBool("ForwardFlag") && validTouch)
                            {
                                BallCtrl.instance.dirChange = true;
                                playAnimOnceFlag = false;

                                BallCtrl.instance.animController.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animController.SetBool("BackFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("BackFlag", false);
                                BallCtrl.instance.animController.SetBool("LeftSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("LeftSwingFlag", false);

                                BallCtrl.instance.animController.SetBool("ForwardFlag", true);
                                BallCtrl.instance.animCtrlOutline.SetBool("ForwardFlag", true);
                            }
                        }
                        else if ((degree >= -150.0f && degree < -30.0f))
                        { //right z 
                        }
                        else if (TutorialCtrl.instance.state == TutorialCtrl.State.p2)
                        { //left y
                            // Left-Y in step p2 takes every swipe not claimed above, mainly those
                            // with |degree| ≥ 150.
                            preFrontFlag = false;
                            preBackFlag = false;
                            preLeftYFlag = true;
                            preRightYFlag = false;
                            preLeftZFlag = false;
                            preRightZFlag = false;
                            CubeCtrl.instance.isRotating = true;
                            leftYFlagWorked = true;

                            DirDecided = true;
                            decidedFront = false;
                            decidedBack = false;
                            decidedLeftY = true;
                            decidedRightY = false;
                            decidedLeftZ = false;
                            decidedRightZ = false;
                            line_front = false;
                            line_back = false;
                            line_right = false;
                            line_left = false;
                            line_up = false;
                            line_down = true;

                            if (GameObject.Find("Axis(Clone)") != null && AxisMgr.instance.axisMod == true)
                            {
                                //debugging
                                AxisColorChange('y');

                                OnArrowActive(3); //up
                            }

                            if (!playAnimOnceFlag && validTouch)
                            {
                                playAnimOnceFlag = true;
                                BallCtrl.instance.dirChange = true;

                                BallCtrl.instance.animController.SetBool("BackFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("BackFlag", false);
                                BallCtrl.instance.animController.SetBool("ForwardFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("ForwardFlag", false);
                                BallCtrl.instance.animController.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animController.SetBool("LeftSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("LeftSwingFlag", false);

                                BallCtrl.instance.animController.SetTrigger("RightTrigger");
                                BallCtrl.instance.animCtrlOutline.SetTrigger("RightTrigger");
                            }
                        }
                    }
                }
                else if (touchSize <= validSize)
                {
                    // Short swipe: same reset and one-time cancel animation as in the general
                    // handler.
                    validSizeFlag = false;
                    preCancelFlag = true;
                    decidedFront = false;
                    decidedBack = false;
                    decidedLeftY = false;
                    decidedRightY = false;
                    decidedLeftZ = false;
                    decidedRightZ = false;

                    preFrontFlag = false;
                    preBackFlag = false;
                    preLeftYFlag = false;
                    preRightYFlag = false;
                    preLeftZFlag = false;
                    preRightZFlag = false;
                    CubeCtrl.instance.isRotating = true;
                    DirDecided = false;
                    line_front = false;
                    line_back = false;
                    line_right = false;
                    line_left = false;
                    line_up = false;
                    line_down = true;

                    if (GameObject.Find("Axis(Clone)") != null && AxisMgr.instance.axisMod == true)
                    {
                        //debugging
                        AxisColorChange('c');

                        OnArrowActive(6); //no
                    }

                    if (!playAnimOnceFlag2)
                    {
                        playAnimOnceFlag = false;
                        playAnimOnceFlag2 = true;
                        BallCtrl.instance.animController.SetTrigger("CancelTrigger");
                        BallCtrl.instance.animCtrlOutline.SetTrigger("CancelTrigger");

                        BallCtrl.instance.animController.SetBool("BackFlag", false);
                        BallCtrl.instance.animCtrlOutline.SetBool("BackFlag", false);
                        BallCtrl.instance.animController.SetBool("ForwardFlag", false);
                        BallCtrl.instance.animCtrlOutline.SetBool("ForwardFlag", false);
                        BallCtrl.instance.animController.SetBool("RightSwingFlag", false);
                        BallCtrl.instance.animCtrlOutline.SetBool("RightSwingFlag", false);
                        BallCtrl.instance.animController.SetBool("LeftSwingFlag", false);
                        BallCtrl.instance.animCtrlOutline.SetBool("LeftSwingFlag", false);
                    }
                }
            }
            else if (touch.phase == TouchPhase.Ended && holdTouchFlag)
            {
                // Release: this variant resets the same animation and gesture state as the general
                // handler but does not set the ball's ctrlFlag.
                chooseLeft = false;
                chooseRight = false;
                chooseUp = false;

                playAnimOnceFlag = false;
                playAnimOnceFlag2 = false;

                BallCtrl.instance.animController.SetTrigger("CancelTrigger");
                BallCtrl.instance.animCtrlOutline.SetTrigger("CancelTrigger");

                BallCtrl.instance.animController.SetBool("BackFlag", false);
                BallCtrl.instance.animCtrlOutline.SetBool("BackFlag", false);
                BallCtrl.instance.animController.SetBool("ForwardFlag", false);
                BallCtrl.instance.animCtrlOutline.SetBool("ForwardFlag", false);
                BallCtrl.instance.animController.SetBool("RightSwingFlag", false);
                BallCtrl.instance.animCtrlOutline.SetBool("RightSwingFlag", false);
                BallCtrl.instance.animController.SetBool("LeftSwingFlag", false);
                BallCtrl.instance.animCtrlOutline.SetBool("LeftSwingFlag", false);

                DestroyLine();
                DirDecided = false;
                preFrontFlag = false;
                preBackFlag = false;
                preLeftYFlag = false;
                preRightYFlag = false;
                preLeftZFlag = false;
                preRightZFlag = false;
                CubeCtrl.instance.targeting = true;
                holdTouchFlag = false;
                touchEndWorked = true;
                RemoveState();
                validTouch = false;

                float degree = ContAngle(currentSwipe, rightDirectionVector);
                // A long release commits only the move the current step expects and advances the
                // step: p1 right-Y to t2 after 1 s, p2 left-Y to t3 after 1 s, p3 front to success
                // at once. The second chain still sees a p step only when nothing was committed,
                // and then sends the player back to the matching t step.
                if (touchSize > validSize)
                {
                    if (decidedFront && TutorialCtrl.instance.state == TutorialCtrl.State.p3)
                    {
                        decidedFront = false;
                        frontFlag = true;
                        frontFlagWorked = true;
                        CubeCtrl.instance.isRotating = true;
                        TutorialCtrl.instance.state = TutorialCtrl.State.success;
                        StartCoroutine(DelayNext(0.0f));
                    }
                    else if (decidedRightY && TutorialCtrl.instance.state == TutorialCtrl.State.p1)
                    {
                        decidedRightY = false;
                        rightYFlag = true;
                        rightYFlagWorked = true;
                        CubeCtrl.instance.isRotating = true;
                        TutorialCtrl.instance.state = TutorialCtrl.State.t2;
                        StartCoroutine(DelayNext(1.0f));
                    }
                    else if (decidedBack)
                    {
                    }
                    else if (decidedLeftY && TutorialCtrl.instance.state == TutorialCtrl.State.p2)
                    {
                        decidedLeftY = false;
                        leftYFlag = true;
                        leftYFlagWorked = true;
                        CubeCtrl.instance.isRotating = true;
                        TutorialCtrl.instance.state = TutorialCtrl.State.t3;
                        StartCoroutine(DelayNext(1.0f));
                    }

                    if (!decidedRightY && TutorialCtrl.instance.state == TutorialCtrl.State.p1)
                    {
                        TutorialCtrl.instance.state = TutorialCtrl.State.t1;
                        OnTutorial_play();
                    }
                    else if (!decidedFront && TutorialCtrl.instance.state == TutorialCtrl.State.p3)
                    {
                        TutorialCtrl.instance.state = TutorialCtrl.State.t3;
                        OnTutorial_play();
                    }
                    else if (!decidedLeftY && TutorialCtrl.instance.state == TutorialCtrl.State.p2)
                    {
                        TutorialCtrl.instance.state = TutorialCtrl.State.t2;
                        OnTutorial_play();
                    }
                }
                else
                {
                    // A short release queues a cancel and also returns any p step to its t step,
                    // so the hint for that step is shown again.
                    cancelFlag = true;
                    CubeCtrl.instance.isRotating = true;

                    if (TutorialCtrl.instance.state == TutorialCtrl.State.p1)
                    {
                        TutorialCtrl.instance.state = TutorialCtrl.State.t1;
                        OnTutorial_play();
                    }
                    else if (TutorialCtrl.instance.state == TutorialCtrl.State.p2)
                    {
                        TutorialCtrl.instance.state = TutorialCtrl.State.t2;
                        OnTutorial_play();
                    }
                    else if (TutorialCtrl.instance.state == TutorialCtrl.State.p3)
                    {
                        TutorialCtrl.instance.state = TutorialCtrl.State.t3;
                        OnTutorial_play();
                    }
                }

                if (GameObject.Find("Axis(Clone)") != null && AxisMgr.instance.axisMod == true)
                {
                    StartCoroutine(AxisMgr.instance.DelayAxisACtivating(false));

                    OnArrowActive(7); //disable
                }

                // Outline faces are hidden on every release, as in the general handler.
                for (int i = 0; i < CubeOutlineCtrl.instance.childs.Length; i++)
                {
                    CubeOutlineCtrl.instance.childs[i].GetComponent<MeshRenderer>().enabled = false;
                }
            }
        }

        // In this level only the front, left-Y, right-Y and cancel previews fire; the back and Z
        // branches are empty.
        if (holdTouchFlag)
        {
            if (preFrontFlag)
            {
                PreFrontRot();
            }
            else if (preBackFlag)
            {
            }
            else if (preLeftYFlag)
            {
                PreLeftYRot();
            }
            else if (preRightYFlag)
            {
                PreRightYRot();
            }
            else if (preLeftZFlag)
            {
            }
            else if (preRightZFlag)
            {
            }
            else if (preCancelFlag)
            {
                preCancelFlag = false;
                PreCancelRot();
            }
        }


        //rotating cube object
        if (frontFlag)
        {
            // Rotation dispatch is identical to the general handler: clear the flag, raise the
            // event, then play the sound if enabled.
            frontFlag = false;
            OnFrontRot();

            if (SoundEffectMgr.instance != null && SoundEffectMgr.instance.soundEffectOnFlag == true)
            {
                RotSound();
            }
        }
        else if (backFlag)
        {
            backFlag = false;
            OnBackRot();

            if (SoundEffectMgr.instance != null && SoundEffectMgr.instance.soundEffectOnFlag == true)
            {
                RotSound();
            }
        }
        else if (leftYFlag)
        {
            leftYFlag = false;
            OnLeftYRot();

            if (SoundEffectMgr.instance != null && SoundEffectMgr.instance.soundEffectOnFlag == true)
            {
                RotSound();
            }
        }
        else if (rightYFlag)
        {
            rightYFlag = false;
            OnRightYRot();

            if (SoundEffectMgr.instance != null && SoundEffectMgr.instance.soundEffectOnFlag == true)
            {
                RotSound();
            }
        }
        else if (leftZFlag)
        {
            leftZFlag = false;
            OnLeftZRot();

            if (SoundEffectMgr.instance != null && SoundEffectMgr.instance.soundEffectOnFlag == true)
            {
                RotSound();
            }
        }
        else if (rightZFlag)
        {
            rightZFlag = false;
            OnRightZRot();

            if (SoundEffectMgr.instance != null && SoundEffectMgr.instance.soundEffectOnFlag == true)
            {
                RotSound();
            }
        }
        else if (cancelFlag)
        {
            cancelFlag = false;
            OnCancelRot();
        }
    }

    /// <summary>
    /// Level02 tutorial variant for the up face. A touch in story1 advances the story, and in
    /// overall it starts the level change. Each step accepts one direction: p1 back leads to t2 and
    /// p2 front to t3 (1.3 s pause each), and p3 right-Z leads to success.
    /// </summary>
    void InputCheck_Level02()
    {

        if (Input.touches.Length > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (TutorialCtrl1_2.instance.state == TutorialCtrl1_2.State.story1)
                {
                    //tutorial state +1
                    OnTutorial_play();
                }
                else if (TutorialCtrl1_2.instance.state == TutorialCtrl1_2.State.overall)
                {
                    TutorialCtrl1_2.instance.state = TutorialCtrl1_2.State.wait;
                    StartCoroutine(BallCtrl.instance.ChangeLevel());
                }
            }
        }

        if (Input.touches.Length > 0 && BallCtrl.instance.fallAvailable == false && !BallCtrl.instance.warping)
        {
            //debugging
            movingFlatDebug = PushRay.instance.isMoving;

            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began && !CubeCtrl.instance.isRotating)
            {
                pos = Input.GetTouch(0).position;
                rayPos = new Vector2(pos.x, pos.y);
                ray = Camera.main.ScreenPointToRay(rayPos);
                inputFlag = true;

                // SaveState is raised for any outline hit, before the face test, so it also runs
                // for touches on the left or right face, which this level does not accept.
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerOutline))
                {
                    validTouch = true;

                    holdTouchFlag = true;
                    SaveState();

                    iniCount++;
                    firstPressPos = new Vector2(touch.position.x, touch.position.y);
                    CubeCtrl.instance.targeting = false;
                    CubeCtrl.instance.isRotating = true;

                    //Level02 Tutorial
                    if (hit.transform == CubeOutlineCtrl.instance.COup)
                    {
                        // The up face is shown and chooseUp is set in any step, but only t1, t2
                        // and t3 move forward to their p step.
                        hit.transform.GetComponent<MeshRenderer>().enabled = true;
                        if (GameObject.Find("Axis(Clone)") != null)
                        {
                            StartCoroutine(AxisMgr.instance.DelayAxisACtivating(true));
                        }

                        chooseLeft = false;
                        chooseRight = false;
                        chooseUp = true;

                        if (TutorialCtrl1_2.instance.state == TutorialCtrl1_2.State.t1)
                        {
                            TutorialCtrl1_2.instance.state = TutorialCtrl1_2.State.p1;
                            OnTutorial_play();
                        }
                        else if (TutorialCtrl1_2.instance.state == TutorialCtrl1_2.State.t2)
                        {
                            TutorialCtrl1_2.instance.state = TutorialCtrl1_2.State.p2;
                            OnTutorial_play();
                        }
                        else if (TutorialCtrl1_2.instance.state == TutorialCtrl1_2.State.t3)
                        {
                            TutorialCtrl1_2.instance.state = TutorialCtrl1_2.State.p3;
                            OnTutorial_play();
                        }
                    }
                }
            }
            else if (touch.phase == TouchPhase.Moved || (touch.phase == TouchPhase.Stationary && holdTouchFlag))
            {
                CubeCtrl.instance.targeting = true;
                touchEndWorked = false;
                secondPressPos = new Vector2(touch.position.x, touch.position.y);
                currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

                float degree = ContAngle(currentSwipe, rightDirectionVector);

                //new 2017.08.29
                touchSize = currentSwipe.magnitude;
                if (touchSize > validSize)
                {
                    playAnimOnceFlag2 = false;
                    validSizeFlag = true;

                    if (chooseUp)
                    {
                        // Back is taken only in p1. An up-left swipe, [90, 180), is swallowed by
                        // an empty branch in every step.
                        if (degree >= 0.0f && degree < 90.0f && TutorialCtrl1_2.instance.state == TutorialCtrl1_2.State.p1)
                        { //back
                            preFrontFlag = false;
                            preBackFlag = true;
                            preLeftYFlag = false;
                            preRightYFlag = false;
                            preLeftZFlag = false;
                            preRightZFlag = false;
                            CubeCtrl.instance.isRotating = true;
                            backFlagWorked = true;

                            DirDecided = true;
                            decidedFront = false;
                            decidedBack = true;
                            decidedLeftY = false;
                            decidedRightY = false;
                            decidedLeftZ = false;
                            decidedRightZ = false;
                            line_front = false;
                            line_back = true;
                            line_right = false;
                            line_left = false;
                            line_up = false;
                            line_down = false;

                            if (GameObject.Find("Axis(Clone)") != null && AxisMgr.instance.axisMod == true)
                            {
                                //debugging
                                AxisColorChange('x');

                                OnArrowActive(1); //back
                            }

                            if (!BallCtrl.instance.animController.GetBool("BackFlag") && validTouch)
                            {
                                BallCtrl.instance.dirChange = true;
                                playAnimOnceFlag = false;

                                BallCtrl.instance.animController.SetBool("ForwardFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("ForwardFlag", false);
                                BallCtrl.instance.animController.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animController.SetBool("LeftSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("LeftSwingFlag", false);

                                BallCtrl.instance.animController.SetBool("BackFlag", true);
                                BallCtrl.instance.animCtrlOutline.SetBool("BackFlag", true);
                            }
                        }
                        else if (degree >= 90.0f && degree < 180.0f)
                        { //left z
                        }
                        else if (degree >= -180.0f && degree < -90.0f && TutorialCtrl1_2.instance.state == TutorialCtrl1_2.State.p2)
                        { //front
                            // Front, a down-left swipe, is taken only in step p2.
                            preFrontFlag = true;
                            preBackFlag = false;
                            preLeftYFlag = false;
                            preRightYFlag = false;
                            preLeftZFlag = false;
                            preRightZFlag = false;
                            CubeCtrl.instance.isRotating = true;
                            frontFlagWorked = true;

                            DirDecided = true;
                            decidedFront = true;
                            decidedBack = false;
                            decidedLeftY = false;
                            decidedRightY = false;
                            decidedLeftZ = false;
                            decidedRightZ = false;
                            line_front = true;
                            line_back = false;
                            line_right = false;
                            line_left = false;
                            line_up = false;
                            line_down = false;

                            if (GameObject.Find("Axis(Clone)") != null && AxisMgr.instance.axisMod == true)
                            {
                                //debugging
                                AxisColorChange('x');

                                OnArrowActive(0); //forward
                            }

                            if (!BallCtrl.instance.animController.GetBool("ForwardFlag") && validTouch)
                            {
                                BallCtrl.instance.dirChange = true;
                                playAnimOnceFlag = false;

                                BallCtrl.instance.animController.SetBool("BackFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("BackFlag", false);
                                BallCtrl.instance.animController.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animController.SetBool("LeftSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("LeftSwingFlag", false);

                                BallCtrl.instance.animController.SetBool("ForwardFlag", true);
                                BallCtrl.instance.animCtrlOutline.SetBool("ForwardFlag", true);
                            }
                        }
                        else if (TutorialCtrl1_2.instance.state == TutorialCtrl1_2.State.p3)
                        { //right z
                            // In step p3, every swipe not caught above becomes right-Z, including
                            // up-right and down-left swipes that other steps treat differently.
                            preFrontFlag = false;
                            preBackFlag = false;
                            preLeftYFlag = false;
                            preRightYFlag = false;
                            preLeftZFlag = false;
                            preRightZFlag = true;
                            CubeCtrl.instance.isRotating = true;
                            rightZFlagWorked = true;

                            DirDecided = true;
                            decidedFront = false;
                            decidedBack = false;
                            decidedLeftY = false;
                            decidedRightY = false;
                            decidedLeftZ = false;
                            decidedRightZ = true;
                            line_front = false;
                            line_back = false;
                            line_right = true;
                            line_left = false;
                            line_up = false;
                            line_down = false;

                            if (GameObject.Find("Axis(Clone)") != null && AxisMgr.instance.axisMod == true)
                            {
                                //debugging
                                AxisColorChange('z');

                                OnArrowActive(4); //right
                            }

                            if (!BallCtrl.instance.animController.GetBool("LeftSwingFlag") && validTouch)
                            {
                                BallCtrl.instance.dirChange = true;
                                playAnimOnceFlag = false;

                                BallCtrl.instance.animController.SetBool("BackFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("BackFlag", false);
                                BallCtrl.instance.animController.SetBool("ForwardFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("ForwardFlag", false);
                                BallCtrl.instance.animController.SetBool("RightSwingFlag", false);
                                BallCtrl.instance.animCtrlOutline.SetBool("RightSwingFlag", false);

                                BallCtrl.instance.animController.SetBool("LeftSwingFlag", true);
                                BallCtrl.instance.animCtrlOutline.SetBool("LeftSwingFlag", true);
                            }
                        }
                    }
                }
                else if (touchSize <= validSize)
                {
                    // Short swipe: same reset and one-time cancel animation as the other handlers.
                    validSizeFlag = false;
                    preCancelFlag = true;
                    decidedFront = false;
                    decidedBack = false;
                    decidedLeftY = false;
                    decidedRightY = false;
                    decidedLeftZ = false;
                    decidedRightZ = false;

                    preFrontFlag = false;
                    preBackFlag = false;
                    preLeftYFlag = false;
                    preRightYFlag = false;
                    preLeftZFlag = false;
                    preRightZFlag = false;
                    CubeCtrl.instance.isRotating = true;
                    DirDecided = false;
                    line_front = false;
                    line_back = false;
                    line_right = false;
                    line_left = false;
                    line_up = false;
                    line_down = true;

                    if (GameObject.Find("Axis(Clone)") != null && AxisMgr.instance.axisMod == true)
                    {
                        //debugging
                        AxisColorChange('c');

                        OnArrowActive(6); //no
                    }

                    if (!playAnimOnceFlag2)
                    {
                        playAnimOnceFlag = false;
                        playAnimOnceFlag2 = true;
                        BallCtrl.instance.animController.SetTrigger("CancelTrigger");
                        BallCtrl.instance.animCtrlOutline.SetTrigger("CancelTrigger");

                        BallCtrl.instance.animController.SetBool("BackFlag", false);
                        BallCtrl.instance.animCtrlOutline.SetBool("BackFlag", false);
                        BallCtrl.instance.animController.SetBool("ForwardFlag", false);
                        BallCtrl.instance.animCtrlOutline.SetBool("ForwardFlag", false);
                        BallCtrl.instance.animController.SetBool("RightSwingFlag", false);
                        BallCtrl.instance.animCtrlOutline.SetBool("RightSwingFlag", false);
                        BallCtrl.instance.animController.SetBool("LeftSwingFlag", false);
                        BallCtrl.instance.animCtrlOutline.SetBool("LeftSwingFlag", false);
                    }
                }
            }
            else if (touch.phase == TouchPhase.Ended && holdTouchFlag)
            {
                // Release resets animations, the guide line and the preview flags. validTouch is
                // not cleared in this variant.
                chooseLeft = false;
                chooseRight = false;
                chooseUp = false;

                playAnimOnceFlag = false;
                playAnimOnceFlag2 = false;

                BallCtrl.instance.animController.SetTrigger("CancelTrigger");
                BallCtrl.instance.animCtrlOutline.SetTrigger("CancelTrigger");

                BallCtrl.instance.animController.SetBool("BackFlag", false);
                BallCtrl.instance.animCtrlOutline.SetBool("BackFlag", false);
                BallCtrl.instance.animController.SetBool("ForwardFlag", false);
                BallCtrl.instance.animCtrlOutline.SetBool("ForwardFlag", false);
                BallCtrl.instance.animController.SetBool("RightSwingFlag", false);
                BallCtrl.instance.animCtrlOutline.SetBool("RightSwingFlag", false);
                BallCtrl.instance.animController.SetBool("LeftSwingFlag", false);
                BallCtrl.instance.animCtrlOutline.SetBool("LeftSwingFlag", false);

                DestroyLine();
                DirDecided = false;
                preFrontFlag = false;
                preBackFlag = false;
                preLeftYFlag = false;
                preRightYFlag = false;
                preLeftZFlag = false;
                preRightZFlag = false;
                CubeCtrl.instance.targeting = true;
                holdTouchFlag = false;
                touchEndWorked = true;
                RemoveState();

                float degree = ContAngle(currentSwipe, rightDirectionVector);
                // Same commit-then-recheck pattern as Level01: a match advances the step and
                // starts DelayNext, and a step still at p afterwards drops back to its t step.
                if (touchSize > validSize)
                {
                    if (decidedFront && TutorialCtrl1_2.instance.state == TutorialCtrl1_2.State.p2)
                    {
                        decidedFront = false;
                        frontFlag = true;
                        frontFlagWorked = true;
                        CubeCtrl.instance.isRotating = true;
                        TutorialCtrl1_2.instance.state = TutorialCtrl1_2.State.t3;
                        StartCoroutine(DelayNext(1.3f));
                    }
                    else if (decidedRightZ && TutorialCtrl1_2.instance.state == TutorialCtrl1_2.State.p3)
                    {
                        decidedRightZ = false;
                        rightZFlag = true;
                        rightZFlagWorked = true;
                        CubeCtrl.instance.isRotating = true;
                        TutorialCtrl1_2.instance.state = TutorialCtrl1_2.State.success;
                        StartCoroutine(DelayNext(0.0f));
                    }
                    else if (decidedBack && TutorialCtrl1_2.instance.state == TutorialCtrl1_2.State.p1)
                    {
                        decidedBack = false;
                        backFlag = true;
                        backFlagWorked = true;
                        CubeCtrl.instance.isRotating = true;
                        TutorialCtrl1_2.instance.state = TutorialCtrl1_2.State.t2;
                        StartCoroutine(DelayNext(1.3f));
                    }

                    if (!decidedBack && TutorialCtrl1_2.instance.state == TutorialCtrl1_2.State.p1)
                    {
                        TutorialCtrl1_2.instance.state = TutorialCtrl1_2.State.t1;
                        OnTutorial_play();
                    }
                    else if (!decidedRightZ && TutorialCtrl1_2.instance.state == TutorialCtrl1_2.State.p3)
                    {
                        TutorialCtrl1_2.instance.state = TutorialCtrl1_2.State.t3;
                        OnTutorial_play();
                    }
                    else if (!decidedFront && TutorialCtrl1_2.instance.state == TutorialCtrl1_2.State.p2)
                    {
                        TutorialCtrl1_2.instance.state = TutorialCtrl1_2.State.t2;
                        OnTutorial_play();
                    }
                }
                else
                {
                    // A short release queues a cancel and returns any p step to its t step.
                    cancelFlag = true;
                    CubeCtrl.instance.isRotating = true;

                    if (TutorialCtrl1_2.instance.state == TutorialCtrl1_2.State.p1)
                    {
                        TutorialCtrl1_2.instance.state = TutorialCtrl1_2.State.t1;
                        OnTutorial_play();
                    }
                    else if (TutorialCtrl1_2.instance.state == TutorialCtrl1_2.State.p2)
                    {
                        TutorialCtrl1_2.instance.state = TutorialCtrl1_2.State.t2;
                        OnTutorial_play();
                    }
                    else if (TutorialCtrl1_2.instance.state == TutorialCtrl1_2.State.p3)
                    {
                        TutorialCtrl1_2.instance.state = TutorialCtrl1_2.State.t3;
                        OnTutorial_play();
                    }
                }

                if (GameObject.Find("Axis(Clone)") != null && AxisMgr.instance.axisMod == true)
                {
                    StartCoroutine(AxisMgr.instance.DelayAxisACtivating(false));

                    OnArrowActive(7); //disable
                }

                for (int i = 0; i < CubeOutlineCtrl.instance.childs.Length; i++)
                {
                    CubeOutlineCtrl.instance.childs[i].GetComponent<MeshRenderer>().enabled = false;
                }
            }
        }

        // Only the front, back, right-Z and cancel previews fire in this level.
        if (holdTouchFlag)
        {
            if (preFrontFlag)
            {
                PreFrontRot();
            }
            else if (preBackFlag)
            {
                PreBackRot();
            }
            else if (preLeftYFlag)
            {
            }
            else if (preRightYFlag)
            {
            }
            else if (preLeftZFlag)
            {
            }
            else if (preRightZFlag)
            {
                PreRightZRot();
            }
            else if (preCancelFlag)
            {
                preCancelFlag = false;
                PreCancelRot();
            }
        }


        //rotating cube object
        if (frontFlag)
        {
            frontFlag = false;
            OnFrontRot();

            if (SoundEffectMgr.instance != null && SoundEffectMgr.instance.soundEffectOnFlag == true)
            {
                RotSound();
            }
        }
        else if (backFlag)
        {
            backFlag = false;
            OnBackRot();

            if (SoundEffectMgr.instance != null && SoundEffectMgr.instance.soundEffectOnFlag == true)
            {
                RotSound();
            }
        }
        else if (leftYFlag)
        {
            leftYFlag = false;
            OnLeftYRot();

            if (SoundEffectMgr.instance != null && SoundEffectMgr.instance.soundEffectOnFlag == true)
            {
                RotSound();
            }
        }
        else if (rightYFlag)
        {
            rightYFlag = false;
            OnRightYRot();

            if (SoundEffectMgr.instance != null && SoundEffectMgr.instance.soundEffectOnFlag == true)
            {
                RotSound();
            }
        }
        else if (leftZFlag)
        {
            leftZFlag = false;
            OnLeftZRot();

            if (SoundEffectMgr.instance != null && SoundEffectMgr.instance.soundEffectOnFlag == true)
            {
                RotSound();
            }
        }
        else if (rightZFlag)
        {
            rightZFlag = false;
            OnRightZRot();

            if (SoundEffectMgr.instance != null && SoundEffectMgr.instance.soundEffectOnFlag == true)
            {
                RotSound();
            }
        }
        else if (cancelFlag)
        {
            cancelFlag = false;
            OnCancelRot();
        }
    }

    /// <summary>
    /// Pauses input between tutorial steps. The caller has already advanced the step, so in either
    /// tutorial level state t2 means the first move just succeeded and hides arrow1, and t3 hides
    /// arrow2. The finger hint is hidden in both cases.
    /// </summary>
    IEnumerator DelayNext(float time)
    {
        controllable = false;
        if (SceneManager.GetActiveScene().name.Equals("Level01"))
        {
            if (TutorialCtrl.instance.state == TutorialCtrl.State.t2)
            {
                TutorialCtrl.instance.arrow1.GetComponent<Animator>().enabled = false;
                TutorialCtrl.instance.arrow1.GetComponent<Image>().enabled = false;
            }
            else if (TutorialCtrl.instance.state == TutorialCtrl.State.t3)
            {
                TutorialCtrl.instance.arrow2.GetComponent<Image>().enabled = false;
            }
            TutorialCtrl.instance.finger.GetComponent<Animator>().enabled = false;
            TutorialCtrl.instance.finger.GetComponent<Image>().enabled = false;
        }
        else if (SceneManager.GetActiveScene().name.Equals("Level02"))
        {
            if (TutorialCtrl1_2.instance.state == TutorialCtrl1_2.State.t2)
            {
                TutorialCtrl1_2.instance.arrow1.GetComponent<Animator>().enabled = false;
                TutorialCtrl1_2.instance.arrow1.GetComponent<Image>().enabled = false;
            }
            else if (TutorialCtrl1_2.instance.state == TutorialCtrl1_2.State.t3)
            {
                TutorialCtrl1_2.instance.arrow2.GetComponent<Image>().enabled = false;
            }
            TutorialCtrl1_2.instance.finger.GetComponent<Animator>().enabled = false;
            TutorialCtrl1_2.instance.finger.GetComponent<Image>().enabled = false;
        }
        // Even a time of 0 hands control back no earlier than a later frame, so input stays off
        // for at least one frame.
        yield return new WaitForSeconds(time);
        controllable = true;

        // Input comes back before the event, so the next step's hint and the player's ability to
        // act appear together.
        OnTutorial_play();
    }

    /// <summary>
    /// Clearing nextLevelFlag first means Update calls this only once, although LoadScene completes
    /// on a later frame.
    /// </summary>
    void GoNextLevel()
    {
        nextLevelFlag = false;
        // Level40 leads to Ending and Level50 back to Main; any other scene loads the next build
        // index, e.g. index 12 loads 13.
        if (SceneManager.GetActiveScene().name == "Level40")
        {
            SceneManager.LoadScene("Ending");
        }
        else if (SceneManager.GetActiveScene().name == "Level50")
        {
            SceneManager.LoadScene("Main");
        }
        else
        {
            SceneManager.LoadScene((SceneManager.GetActiveScene().buildIndex) + 1);
        }
    }

    /// <summary>
    /// Restart always goes through the Shake coroutine, so the reload happens after the shake delay
    /// rather than immediately.
    /// </summary>
    public void RestartLevel()
    {
        StartCoroutine(Shake());
    }

    /// <summary>
    /// On Main: a 0.05 s shake, then the MAINCUBE object is moved to (0, 0, -10). In a level: a 0.1
    /// s shake and a further 0.85 s wait, then the PlayStoryFlag preference is set to 0 and the
    /// scene reloaded by name.
    /// </summary>
    IEnumerator Shake()
    {
        if (SceneManager.GetActiveScene().name == "Main")
        {
            ShakeObj.instance.flag = true;
            ShakeObj.instance.Shake();
            yield return new WaitForSeconds(0.05f);
            ShakeObj.instance.flag = false;
            GameObject cube = GameObject.FindGameObjectWithTag("MAINCUBE");
            cube.transform.position = new Vector3(0.0f, 0.0f, -10.0f);
        }
        else
        {
            ShakeObj.instance.Shake();
            yield return new WaitForSeconds(0.1f);
            ShakeObj.instance.flag = false;
            yield return new WaitForSeconds(0.85f);

            PlayerPrefs.SetInt("PlayStoryFlag", 0);
            // When DataMgr.tmpObj is set, the coroutine ends without reloading, though the
            // preference above has already been written.
            if (DataMgr.instance.tmpObj != null)
            {
                yield break;
            }
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    /// <summary>
    /// Grid size by exact scene name. Every Level01–Level50 name appears in one list, along with
    /// the sample and test scenes; e.g. Level25 is size6, giving a goal offset of 0.0833. Names in
    /// no list keep the previous loadedLevel.
    /// </summary>
    void LevelSize()
    {
        if (SceneManager.GetActiveScene().name == "sample_4x4" ||
            SceneManager.GetActiveScene().name == "Level01" ||
            SceneManager.GetActiveScene().name == "Level02" ||
            SceneManager.GetActiveScene().name == "Level03" ||
            SceneManager.GetActiveScene().name == "Level04" ||
            SceneManager.GetActiveScene().name == "Level05" ||
            SceneManager.GetActiveScene().name == "Level07" ||
            SceneManager.GetActiveScene().name == "Level11" ||
            SceneManager.GetActiveScene().name == "Level12" ||
            SceneManager.GetActiveScene().name == "Level13" ||
            SceneManager.GetActiveScene().name == "Level14" ||
            SceneManager.GetActiveScene().name == "Level15" ||
            SceneManager.GetActiveScene().name == "Level21" ||
            SceneManager.GetActiveScene().name == "Level22" ||
            SceneManager.GetActiveScene().name == "Level23" ||
            SceneManager.GetActiveScene().name == "Level31" ||
            SceneManager.GetActiveScene().name == "Level32" ||
            SceneManager.GetActiveScene().name == "Level33" ||
            SceneManager.GetActiveScene().name == "CH2 Test" ||
            SceneManager.GetActiveScene().name == "CH3 Test" ||
            SceneManager.GetActiveScene().name == "CH4 Test")
        {
            loadedLevel = LoadedLevel.size4;
        }
        else if (SceneManager.GetActiveScene().name == "sample_5x5" ||
                SceneManager.GetActiveScene().name == "Level06" ||
                SceneManager.GetActiveScene().name == "Level08" ||
                SceneManager.GetActiveScene().name == "Level09" ||
                SceneManager.GetActiveScene().name == "Level10" ||
                SceneManager.GetActiveScene().name == "Level16" ||
                SceneManager.GetActiveScene().name == "Level17" ||
                SceneManager.GetActiveScene().name == "Level18" ||
                SceneManager.GetActiveScene().name == "Level19" ||
                SceneManager.GetActiveScene().name == "Level20" ||
                SceneManager.GetActiveScene().name == "Level24" ||
                SceneManager.GetActiveScene().name == "Level28" ||
                SceneManager.GetActiveScene().name == "Level29" ||
                SceneManager.GetActiveScene().name == "Level34" ||
                SceneManager.GetActiveScene().name == "Level35" ||
                SceneManager.GetActiveScene().name == "Level36" ||
                SceneManager.GetActiveScene().name == "Level37" ||
                SceneManager.GetActiveScene().name == "Level38" ||
                SceneManager.GetActiveScene().name == "Level40" ||
                SceneManager.GetActiveScene().name == "Level41" ||
                SceneManager.GetActiveScene().name == "Ch1 Test")
        {
            loadedLevel = LoadedLevel.size5;
        }
        else if (SceneManager.GetActiveScene().name == "sample_6x6" ||
                SceneManager.GetActiveScene().name == "Level25" ||
                SceneManager.GetActiveScene().name == "Level27" ||
                SceneManager.GetActiveScene().name == "Level39" ||
                SceneManager.GetActiveScene().name == "Level46" ||
                SceneManager.GetActiveScene().name == "Level50")
        {
            loadedLevel = LoadedLevel.size6;
        }
        else if (SceneManager.GetActiveScene().name == "sample_7x7" ||
                SceneManager.GetActiveScene().name == "Level26" ||
                SceneManager.GetActiveScene().name == "Level30" ||
                SceneManager.GetActiveScene().name == "Level42" ||
                SceneManager.GetActiveScene().name == "Level43" ||
                SceneManager.GetActiveScene().name == "Level44" ||
                SceneManager.GetActiveScene().name == "Level45" ||
                SceneManager.GetActiveScene().name == "Level47" ||
                SceneManager.GetActiveScene().name == "Level48" ||
                SceneManager.GetActiveScene().name == "Level49")
        {
            loadedLevel = LoadedLevel.size7;
        }
        else if (SceneManager.GetActiveScene().name == "sample_8x8")
        {
            loadedLevel = LoadedLevel.size8;
        }
    }

    /// <summary>
    /// Signed angle in degrees from zeroAngleVector to inputVector in the screen plane.
    /// Vector3.Angle gives the unsigned 0–180, and the sign comes from the cross product's z part
    /// against (0, 0, 1).
    /// </summary>
    public float ContAngle(Vector3 inputVector, Vector3 zeroAngleVector)
    {
        Vector3 perpendicular = new Vector3(0.0f, 0.0f, 1.0f);
        float angle = Vector3.Angle(inputVector, zeroAngleVector);
        // For input (x, y, 0) against (1, 0, 0) the cross product is (0, 0, -y). So y = 100 gives
        // sign -1, and after the final negation the angle comes out positive. Mathf.Sign returns 1
        // for 0, so a straight-left swipe gives -180 and a zero swipe gives 0.
        float cross = Mathf.Sign(Vector3.Dot(perpendicular, Vector3.Cross(inputVector, zeroAngleVector)));
        float correctAngle = angle * cross;
        //x, y 방향이 반대이므로 역 부호 처리
        return -correctAngle;
    }

    //new 2016.07.15
    void Update()
    {
        // Input reaches a handler only while controllable is on, outside build indices 0–2 and the
        // four chapter image scenes, with no popup open and no loading in progress.
        if (controllable)
        {
            if (SceneManager.GetActiveScene().buildIndex != 0)
            {
                if (SceneManager.GetActiveScene().buildIndex != 1)
                {
                    if (SceneManager.GetActiveScene().buildIndex != 2)
                    {
                        //new 2017.04.09
                        if (SceneManager.GetActiveScene().name != "Chapter1_Image")
                        {
                            if (SceneManager.GetActiveScene().name != "Chapter2_Image")
                            {
                                if (SceneManager.GetActiveScene().name != "Chapter3_Image")
                                {
                                    if (SceneManager.GetActiveScene().name != "Chapter4_Image")
                                    {
                                        if (DataMgr.instance.gameState != DataMgr.GameState.popup &&
                                           LoadingCtrl.instance.loadingState == false)
                                        {
                                            // If StoryMgr does not yet allow input, Level01 falls
                                            // through to the last branch, and the general handler
                                            // runs instead of the tutorial one.
                                            if (SceneManager.GetActiveScene().name == "Level01" && StoryMgr.instance.nowInputOK)
                                            {
                                                InputCheck_Level01();
                                            }
                                            else if (SceneManager.GetActiveScene().name.Equals("Level02"))
                                            {
                                                InputCheck_Level02();
                                            }
                                            else if (SceneManager.GetActiveScene().name == "Level07")
                                            {
                                                // Level07 runs the general handler only when Awake
                                                // set EnableLevel07 and no TEST_ROTATION observation
                                                // is active; otherwise no swipe handling runs there.
                                                if (EnableLevel07)
                                                {
                                                    if (!TurnObservation)
                                                    {
                                                        InputCheck_Integration();
                                                    }
                                                }
                                                else
                                                {
                                                    //tutorial 2
                                                }
                                            }
                                            else
                                            {
                                                // Every other scene uses the general handler unless
                                                // TEST_ROTATION has observation active.
                                                if (!TurnObservation)
                                                {
                                                    InputCheck_Integration();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // These checks run even when input is off, but only once the cube has stopped rotating, so
        // the last move finishes before the scene changes.
        if (nextLevelFlag && !CubeCtrl.instance.isRotating)
        {
            GoNextLevel();
        }

        if (gameOverFlag && !CubeCtrl.instance.isRotating)
        {
            // The object named Canvas is hidden and the flag cleared, so the restart coroutine
            // starts exactly once.
            var go = GameObject.Find("Canvas");
            go.GetComponent<Canvas>().enabled = false;
            gameOverFlag = false;
            RestartLevel();
        }

        // While a gesture is held and a LINE object exists, the line's start point follows the
        // ball's position each frame.
        if (holdTouchFlag && GameObject.FindGameObjectWithTag("LINE"))
        {
            LineCtrl.instance.StartPos.transform.position = BallCtrl.instance.transform.position;
        }
    }
}
