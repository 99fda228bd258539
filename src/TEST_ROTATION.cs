/*
 * Switches between a play view and an observation view of a cube on double taps, and while
 * observing lets one finger rotate the cube freely. Update filters input by scene, popup, story
 * and ball state, then DoubleTabCheck toggles the mode through static events and coroutines that
 * change audio filters, camera field of view, background gray and rollback button alpha. While
 * observing, ObservationMod turns the target transform from drags and snaps it to right angles on
 * release; otherwise the target is reset to identity. Targeting then eases this object's rotation
 * toward the target every frame, so this object always trails the target. StructTexts holds paired
 * _KR and _ENG display strings with rich-text size and color tags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TEST_ROTATION : MonoBehaviour
{
    /// <summary>
    /// Subscribers get the screen position of the second tap: initInput fires when observation is
    /// entered, initInput2 when it is left.
    /// </summary>
    public delegate void InitInput(Vector2 v);

    public delegate void InitInput2(Vector2 v);

    public delegate void progressTut();

    /// <summary>
    /// Raised only on the Level07 tutorial path, on entering observation in tutorial state t1 or on
    /// leaving it in state t2.
    /// </summary>
    public static event progressTut OnProgressTut;
    public static event InitInput initInput;
    public static event InitInput2 initInput2;

    /// <summary>
    /// Rotation goal that drags, snapping and resets change; this object's own rotation only
    /// follows it through Targeting.
    /// </summary>
    public GameObject target;
    /// <summary>
    /// Assigned in Start, so a reader running before this Start sees whatever was stored earlier.
    /// </summary>
    public static TEST_ROTATION instance;

    private Transform background;
    /// <summary>
    /// Set false the moment observation mode is entered, and back to true when the touch that left
    /// observation mode ends; this class writes it but never reads it.
    /// </summary>
    public bool blockRollbackWhenObserveMod_PlayModChange = true;

    /// <summary>
    /// prePos carries a touch position from one frame to the next; touchStartPos is where the
    /// current touch began.
    /// </summary>
    private Vector2 nowPos, prePos, touchStartPos, touchPos;
    private Vector3 movePos, dragDir;
    private float distance, time, velocity;

    /// <summary>
    /// one_tap marks a first tap waiting for its partner, one_tap_for_end marks that the current
    /// touch toggled the mode, and option_Observation is the mode this script last switched to,
    /// read by the camera and background coroutines.
    /// </summary>
    private bool one_tap, one_tap_for_end, option_Observation, timer_running;
    public bool tutCompleted;
    /// <summary>
    /// Longest gap in seconds between two touch starts that still counts as a double tap.
    /// </summary>
    private float delay = 0.2f;
    private GameObject rollbackBtn;
    /// <summary>
    /// Scales touch movement in pixels to rotation degrees.
    /// </summary>
    private float Speed = 0.38f;
    private bool startDelay;
    private float targetingSpeed = 3.5f;
    /// <summary>
    /// Time.time of the latest touch start, shared by the double-tap window and the drag-speed
    /// measure.
    /// </summary>
    private float timer_for_doubleTab;

    private Transform tr;

    private void Start()
    {
        tr = GetComponent<Transform>();
        // If no active object named Playing exists, GameObject.Find returns null and this line
        // throws.
        background = GameObject.Find("Playing").transform.GetChild(0);

        // Update ignores taps until this coroutine sets startDelay.
        StartCoroutine(StartDelay());
        rollbackBtn = GameObject.Find("RollbackBtn");
        instance = this;
    }

    private IEnumerator StartDelay()
    {
        // Level07 waits 1 s, every other scene 0.5 s, before taps are accepted.
        if (SceneManager.GetActiveScene().name.Equals("Level07"))
            yield return new WaitForSeconds(1f);
        else
            yield return new WaitForSeconds(0.5f);

        startDelay = true;
    }

    private void ObservationMod()
    {
        // Only the first touch is read; other fingers are ignored.
        if (Input.touches.Length <= 0)
            return;

        Touch touch = Input.GetTouch(0);

        if (touch.phase == TouchPhase.Began)
        {
            prePos = touch.position;
            touchStartPos = touch.position;
            // Copying the shown rotation into the target makes a drag start from what the player
            // sees rather than from a target the eased rotation has not reached yet.
            target.transform.rotation = transform.rotation;
            timer_for_doubleTab = Time.time;
        }
        else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
        {
            // touch.position minus deltaPosition is last frame's position, so movePos is last
            // frame's movement reversed and scaled. On the first Moved frame prePos and nowPos are
            // both the start point and nothing turns; if the finger then moved +10 px in x, next
            // frame movePos.x is -3.8 and the y rotation is +3.8 degrees.
            nowPos = touch.position - touch.deltaPosition;
            movePos = (prePos - nowPos) * Speed;
            targetingSpeed = 3.5f;

            dragDir = touch.deltaPosition;
            dragDir.Normalize();
            touchPos = touch.position;

            // Straight-line pixels from the touch start divided by 100, so 300 px reached 0.5 s
            // after the touch began gives distance 3 and velocity 6.
            distance = (touchPos - touchStartPos).magnitude / 100f;
            time = Time.time - timer_for_doubleTab;
            velocity = distance / time;

            float dirX = dragDir.x;
            float dirY = dragDir.y;

            // The drag direction picks the axes: near-vertical drags, with x inside ±0.2 of the
            // unit vector, turn all three axes. A Stationary touch has zero delta, normalizes to
            // zero and also lands here.
            if (dirX > -0.2 && dirX < 0.2)
            {
                // x and z both take the vertical movement; y takes the reversed horizontal
                // movement.
                target.transform.Rotate(new Vector3(movePos.y, -movePos.x, movePos.y), Space.Self);
            }
            else if (dirX > 0.2)
            {
                // Rightward drags: nearly flat turns about y, up-right about x, down-right about
                // z.
                if (dirY >= -0.2 && dirY <= 0.2)
                    target.transform.Rotate(new Vector3(0f, -movePos.x, 0f), Space.Self);
                else if (dirY > 0.2)
                    target.transform.Rotate(new Vector3(movePos.y, 0f, 0f), Space.Self);
                else if (dirY < -0.2)
                    target.transform.Rotate(new Vector3(0f, 0f, movePos.y), Space.Self);
            }
            else if (dirX <= -0.2)
            {
                // Leftward drags mirror the rightward case: up-left turns about z and down-left
                // about x.
                if (dirY >= -0.2 && dirY <= 0.2)
                    target.transform.Rotate(new Vector3(0f, -movePos.x, 0f), Space.Self);
                else if (dirY > 0.2)
                    target.transform.Rotate(new Vector3(0f, 0f, movePos.y), Space.Self);
                else if (dirY < -0.2)
                    target.transform.Rotate(new Vector3(movePos.y, 0f, 0f), Space.Self);
            }

            // Equal to nowPos, so next frame's movePos is this frame's deltaPosition reversed.
            prePos = touch.position - touch.deltaPosition;
        }
        else if (touch.phase == TouchPhase.Ended)
        {
            // On release the rotation snaps to the nearest multiple of 90 degrees per axis;
            // Targeting then eases this object there.
            Vector3 snapped = Find_Optimal_Value(target.transform.localEulerAngles);
            target.transform.rotation = Quaternion.Euler(snapped);
        }
    }

    private void Targeting()
    {
        Quaternion targetRotation = target.transform.rotation;
        // The Slerp fraction is deltaTime times 3.5, about 0.058 at 60 fps, so each frame closes
        // roughly 6 percent of the remaining angle and the approach slows as it nears the target.
        tr.rotation = Quaternion.Slerp(tr.rotation, targetRotation, Time.deltaTime * targetingSpeed);
    }

    private Vector3 Find_Optimal_Value(Vector3 v)
    {
        v.x = FindValue(v.x);
        v.y = FindValue(v.y);
        v.z = FindValue(v.z);
        return v;
    }

    /// <summary>
    /// Maps an angle in degrees to 0, 90, 180 or 270: 45 gives 0, 45.1 gives 90, 300 gives 270, and
    /// anything above 315 or below 0 gives 0, which wraps 360 back to 0.
    /// </summary>
    private float FindValue(float v)
    {
        if (v >= 0f && v <= 45f)
            v = 0f;
        else if (v > 45f && v <= 135f)
            v = 90f;
        else if (v > 135f && v <= 225f)
            v = 180f;
        else if (v > 225f && v <= 315f)
            v = 270f;
        else
            v = 0f;

        return v;
    }

    private void DoubleTabCheck()
    {
        if (Input.touches.Length > 0)
        {
            Touch touch = Input.GetTouch(0);

            // A first touch start opens the 0.2 s window; a second touch start while one_tap is
            // still set counts as the double tap.
            if (touch.phase == TouchPhase.Began)
            {
                if (!one_tap)
                {
                    one_tap = true;
                    timer_for_doubleTab = Time.time;
                }
                else
                {
                    // Axis markers are hidden on every toggle attempt, even when the tutorial
                    // blocks the switch.
                    DestroyAxis();
                    one_tap = false;
                    one_tap_for_end = true;

                    // True in Level07 until the tutorial completes here, and only while no object
                    // tagged TUT2CTRL exists; in that case the switch happens only in the tutorial
                    // state that expects it.
                    bool tutorialPending = SceneManager.GetActiveScene().name == "Level07" && !tutCompleted &&
                                           GameObject.FindGameObjectWithTag("TUT2CTRL") == null;

                    // TurnObservation true means observation is active, so this branch leaves it;
                    // this class only reads that flag.
                    if (GameMgr.instance.TurnObservation)
                    {
                        Camera.main.gameObject.GetComponent<AudioLowPassFilter>().enabled = false;
                        Camera.main.gameObject.GetComponent<AudioReverbFilter>().enabled = false;

                        // If the tutorial state is not t2, option_Observation stays true, so the
                        // camera and background coroutines below keep the observation look.
                        if (tutorialPending)
                        {
                            if (TutorialCtrl2.instance.state == TutorialCtrl2.State.t2)
                            {
                                option_Observation = false;
                                initInput2(touch.position);
                                tutCompleted = true;
                                GameMgr.instance.EnableLevel07 = true;
                                // Marks Level07 done here, so later double taps take the ungated
                                // path.
                                OnProgressTut();
                            }
                        }
                        else
                        {
                            option_Observation = false;
                            initInput2(touch.position);
                            if (GameObject.Find("RollbackBtn") != null)
                                StartCoroutine(ButtonFadeIn());
                        }

                        // Both coroutines pick their direction from option_Observation as it
                        // stands now.
                        StartCoroutine(GoCameraSet());
                        StartCoroutine(GoBgColor());
                    }
                    else
                    {
                        // Entering observation: the filters are switched on even when the tutorial
                        // gate below keeps the mode unchanged.
                        Camera.main.gameObject.GetComponent<AudioLowPassFilter>().enabled = true;
                        Camera.main.gameObject.GetComponent<AudioReverbFilter>().enabled = true;

                        if (tutorialPending)
                        {
                            if (TutorialCtrl2.instance.state == TutorialCtrl2.State.t1)
                            {
                                blockRollbackWhenObserveMod_PlayModChange = false;
                                OnProgressTut();
                                option_Observation = true;
                                initInput(touch.position);
                            }
                        }
                        else
                        {
                            blockRollbackWhenObserveMod_PlayModChange = false;
                            option_Observation = true;
                            initInput(touch.position);
                            if (GameObject.Find("RollbackBtn") != null)
                                StartCoroutine(ButtonFadeOut());
                        }

                        StartCoroutine(GoCameraSet());
                        StartCoroutine(GoBgColor());
                        // Also fades the background alpha in from 0 over about 0.67 s (1 / 1.5).
                        StartCoroutine(FlashEffect(1.5f));
                    }
                }
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                // DestroyLine runs at the end of every touch, double tap or not.
                GameMgr.instance.DestroyLine();
                // Only the touch that toggled the mode restores the rollback flag, and only when
                // the result was leaving observation.
                if (one_tap_for_end)
                {
                    one_tap_for_end = false;
                    if (!option_Observation)
                        blockRollbackWhenObserveMod_PlayModChange = true;
                }
            }
        }

        // An unmatched first tap expires 0.2 s after it began, so two slow taps never toggle.
        if (one_tap && Time.time - timer_for_doubleTab > delay)
            one_tap = false;
    }

    private IEnumerator ButtonFadeOut()
    {
        Image btnImage = rollbackBtn.GetComponent<Image>();
        // Drops alpha 0.07 per frame, about 15 frames from fully opaque; the color is forced to
        // white.
        while (btnImage.color.a > 0f)
        {
            float alpha = btnImage.color.a - 0.07f;
            btnImage.color = new Color(1f, 1f, 1f, alpha);
            yield return null;
        }
    }

    private IEnumerator ButtonFadeIn()
    {
        // Mirrors ButtonFadeOut, raising alpha 0.07 per frame until it reaches at least 1.
        Image btnImage = rollbackBtn.GetComponent<Image>();
        while (btnImage.color.a < 1f)
        {
            float alpha = btnImage.color.a + 0.07f;
            btnImage.color = new Color(1f, 1f, 1f, alpha);
            yield return null;
        }
    }

    private void DestroyAxis()
    {
        // Makes the three axis materials fully transparent.
        AxisMgr.instance.M_X.color = new Color(0f, 0f, 0f, 0f);
        AxisMgr.instance.M_Y.color = new Color(0f, 0f, 0f, 0f);
        AxisMgr.instance.M_Z.color = new Color(0f, 0f, 0f, 0f);

        // The count comes from GameMgr's arrow object list while the index goes into AxisMgr's
        // material list, so the material list must hold at least as many entries.
        for (int i = 0; i < GameMgr.instance.arrowObjList.Count; i++)
            AxisMgr.instance.arrowMaterialList[i].color = new Color(1f, 1f, 1f, 0f);
    }

    private void Update()
    {
        // During a rollback no input, rotation or easing runs.
        if (GameMgr.instance.isRollbackFlag)
            return;

        // Scenes with build index 9 or lower and open popups skip all rotation handling, including
        // Targeting.
        if (SceneManager.GetActiveScene().buildIndex <= 9 || DataMgr.instance.gameState == DataMgr.GameState.popup)
            return;

        // Taps are read only after the start delay, while the ball is not falling and the game
        // reports it controllable.
        if (startDelay && !BallCtrl.instance.fallAvailable && GameMgr.instance.controllable)
        {
            string sceneName = SceneManager.GetActiveScene().name;
            // In these story scenes taps are further held back until StoryMgr reports input is
            // allowed.
            bool storyLevel = sceneName.Equals("Level06") || sceneName.Equals("Level11") ||
                              sceneName.Equals("Level16") || sceneName.Equals("Level21") ||
                              sceneName.Equals("Level26") || sceneName.Equals("Level31") ||
                              sceneName.Equals("Level36");

            if (storyLevel)
            {
                if (StoryMgr.instance.nowInputOK)
                    DoubleTabCheck();
            }
            else
            {
                DoubleTabCheck();
            }
        }

        // Axis markers are cleared every frame while observing, not just when the mode is entered.
        if (GameMgr.instance.TurnObservation)
        {
            DestroyAxis();
            ObservationMod();
        }
        else
        {
            // Outside observation the target is pinned to identity, so Targeting eases this object
            // back to the unrotated pose.
            target.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
        }

        // Runs every frame the early returns allow, in either mode.
        Targeting();
    }

    /// <summary>
    /// lerpDegree is alpha gained per second; the loop reads back the current alpha each frame so
    /// RGB changes made meanwhile by GoBgColor are kept.
    /// </summary>
    public IEnumerator FlashEffect(float lerpDegree)
    {
        Image bgImage = background.GetComponent<Image>();
        float alpha = 0f;
        bgImage.color = new Color(bgImage.color.r, bgImage.color.g, bgImage.color.b, alpha);

        while (alpha < 1f)
        {
            alpha = bgImage.color.a;
            alpha += Time.deltaTime * lerpDegree;
            bgImage.color = new Color(bgImage.color.r, bgImage.color.g, bgImage.color.b, alpha);
            yield return null;
        }

        // Clamps the final alpha to exactly 1 after the loop overshoots.
        bgImage.color = new Color(bgImage.color.r, bgImage.color.g, bgImage.color.b, 1f);
    }

    private IEnumerator GoCameraSet()
    {
        // The camera count is taken once; cameras added or removed during the coroutine change
        // which indices are valid.
        float fov = Camera.allCameras[0].fieldOfView;
        int cnt = Camera.allCameras.Length;
        float lerpDegree = 5f;

        // Every camera eases toward 23 degrees, reading camera 0 as the common start, and stops
        // within 0.1 of it. If option_Observation turns false meanwhile, this loop ends and the
        // next one eases back toward 25.
        while (fov > 23.1 && option_Observation)
        {
            fov = Camera.allCameras[0].fieldOfView;
            for (int i = 0; i < cnt; i++)
                Camera.allCameras[i].fieldOfView = Mathf.Lerp(fov, 23f, Time.deltaTime * lerpDegree);
            yield return null;
        }

        while (fov < 24.9 && !option_Observation)
        {
            fov = Camera.allCameras[0].fieldOfView;
            for (int i = 0; i < cnt; i++)
                Camera.allCameras[i].fieldOfView = Mathf.Lerp(fov, 25f, Time.deltaTime * lerpDegree);
            yield return null;
        }
    }

    /// <summary>
    /// Eases the background gray at 2 units per second, darker while observing and lighter
    /// otherwise, keeping whatever alpha FlashEffect has set.
    /// </summary>
    private IEnumerator GoBgColor()
    {
        Image bgImage = background.GetComponent<Image>();
        float r = bgImage.color.r;

        while (r > 0f && option_Observation)
        {
            float alpha = bgImage.color.a;
            r = bgImage.color.r;
            r -= Time.deltaTime * 2f;
            bgImage.color = new Color(r, r, r, alpha);
            yield return null;
        }

        while (r < 1f && !option_Observation)
        {
            float alpha = bgImage.color.a;
            r = bgImage.color.r;
            r += Time.deltaTime * 2f;
            bgImage.color = new Color(r, r, r, alpha);
            yield return null;
        }
    }
}

/// <summary>
/// Plain holder of UI strings: each message has a _KR and an _ENG field, most wrapped in rich-text
/// size or color tags.
/// </summary>
public struct StructTexts
{
    public string language_KR;
    public string language_ENG;
    public string Ed_text1_KR;
    public string Ed_text2_KR;
    public string Ed_text1_ENG;
    public string Ed_text2_ENG;
    public string chS_text1_KR;
    public string chS_text2_KR;
    public string chS_text1_ENG;
    public string chS_text2_ENG;
    public string CH1_KR;
    public string CH2_KR;
    public string CH3_KR;
    public string CH4_KR;
    public string CH1_ENG;
    public string CH2_ENG;
    public string CH3_ENG;
    public string CH4_ENG;
    public string ch1_1_a_KR;
    public string ch1_1_b_KR;
    public string ch1_2_a_KR;
    public string ch1_2_b_KR;
    public string ch2_1_a_KR;
    public string ch2_1_b_KR;
    public string ch2_2_a_KR;
    public string ch2_2_b_KR;
    public string ch3_1_a_KR;
    public string ch3_1_b_KR;
    public string ch3_2_a_KR;
    public string ch3_2_b_KR;
    public string ch4_1_a_KR;
    public string ch4_2_a_KR;
    public string ch4_2_b_KR;
    public string ch4_2_c_KR;
    public string ch1_1_a_ENG;
    public string ch1_1_b_ENG;
    public string ch1_2_a_ENG;
    public string ch1_2_b_ENG;
    public string ch2_1_a_ENG;
    public string ch2_1_b_ENG;
    public string ch2_2_a_ENG;
    public string ch2_2_b_ENG;
    public string ch3_1_a_ENG;
    public string ch3_1_b_ENG;
    public string ch3_2_a_ENG;
    public string ch3_2_b_ENG;
    public string ch4_1_a_ENG;
    public string ch4_2_a_ENG;
    public string ch4_2_b_ENG;
    public string ch4_2_c_ENG;
    public string goMain_text_ask_KR;
    public string exit_text_ask_KR;
    public string positive_KR;
    public string negative_KR;
    public string goMain_text_ask_ENG;
    public string exit_text_ask_ENG;
    public string positive_ENG;
    public string negative_ENG;
    public string continueText_KR;
    public string continueText_ENG;

    public string tut1_story1tText_KR;
    public string tut1_story2tText_KR;
    public string tut1_t1Text_KR;
    public string tut1_t2Text_KR;
    public string tut1_t3Text_KR;
    public string tut1_tutOverall_KR;
    public string tut1_story1tText_ENG;
    public string tut1_story2tText_ENG;
    public string tut1_t1Text_ENG;
    public string tut1_t2Text_ENG;
    public string tut1_t3Text_ENG;
    public string tut1_tutOverall_ENG;
    public string tut2_story1tText_KR;
    public string tut2_t1Text_KR;
    public string tut2_t2Text_KR;
    public string tut2_t3Text_KR;
    public string tut2_tutOverall_KR;
    public string tut2_story1tText_ENG;
    public string tut2_t1Text_ENG;
    public string tut2_t2Text_ENG;
    public string tut2_t3Text_ENG;
    public string tut2_tutOverall_ENG;
    public string tutGuid_text_KR;
    public string tutGuid_text_ENG;
    public string tutBack_text_KR;
    public string tutBack_text_ENG;
    public string tutObserv_initText_KR;
    public string tutObserv_nextText_KR;
    public string tutObserv_endText_KR;
    public string tutObserv_initText_ENG;
    public string tutObserv_nextText_ENG;
    public string tutObserv_endText_ENG;

    /// <summary>
    /// Only this constructor fills the fields; default(StructTexts) leaves every string null. The
    /// bool argument is never read, and as a struct constructor it must assign every field.
    /// </summary>
    public StructTexts(bool param)
    {
        language_KR = "<size=55>언어선택</size>";
        language_ENG = "<size=55>Language</size>";
        Ed_text1_KR = "<size=55>여기는 또 어디지</size>";
        Ed_text2_KR = "<size=55>제발 여기서 탈출하고 싶어..</size>";
        Ed_text1_ENG = "<size=55>Where am I ?</size>";
        Ed_text2_ENG = "<size=55>I want to get out of here..</size>";

        chS_text1_KR = "<size=45>끝난줄 알았지?! 지금부터 시작이야!</size>";
        chS_text2_KR = "<size=37>여기부터는 스페셜 스테이지야! 더 어렵고 더 많은 끈기를 요구하지. 행운을 빌어!</size>";
        // These two strings carry no size tag, so they keep the text component's own font size.
        chS_text1_ENG = "You thought it was over, didn't you? From now on, it is the start!";
        chS_text2_ENG = "From here it's a special stage! Demanding more and more persistence. Good luck!";
        
        CH1_KR = "<size=75>동굴속으로</size>";
        CH2_KR = "<size=75>숲을 지나서</size>";
        CH3_KR = "<size=75>다과회</size>";
        CH4_KR = "<size=75>여왕의 궁전에서</size>";

        CH1_ENG = "<size=75>Fall in Cave</size>";
        CH2_ENG = "<size=75>Go through Forest</size>";
        CH3_ENG = "<size=75>In the Tea Party</size>";
        CH4_ENG = "<size=75>In Palace of Queen</size>";

        ch1_1_a_KR = "<size=60>여기는 어디지?</size>";
        ch1_1_b_KR = "<size=60>동굴같아 보이는데...</size>";
        ch1_2_a_KR = "<size=60>여기는 어디지?</size>";
        ch1_2_b_KR = "<size=60>나는 왜 여기에 있는 거지?</size>";

        ch2_1_a_KR = "<size=55>마침내 동굴에서 탈출했어!</size>";
        ch2_1_b_KR = "<size=55>이제.. 이 숲을 지나가야 하네</size>";
        ch2_2_a_KR = "<size=57>너무 더워</size>";
        ch2_2_b_KR = "<size=57>얼마나 더 이 숲을 지나야 하는 걸까..</size>";

        ch3_1_a_KR = "<size=57>여긴 도대체 어디지? 다과회?</size>";
        ch3_1_b_KR = "<size=57>차 한잔 해도 될까요?</size>";
        ch3_2_a_KR = "<size=55>이 다과회는 뭔가 이상해..</size>";
        ch3_2_b_KR = "<size=55>여기서 빠져나가야 해</size>";

        ch4_1_a_KR = "<size=56>여왕의 카드병정으로부터 도망쳐야해!</size>";
        ch4_2_a_KR = "<size=58>여기는 궁전이었구나</size>";
        ch4_2_b_KR = "<size=58>정말 소름끼치는 곳이야</size>";
        ch4_2_c_KR = "<size=58>도망쳐야해!</size>";

        ch1_1_a_ENG = "<size=60>Where am I?</size>";
        ch1_1_b_ENG = "<size=60>It looks like cave...</size>";
        ch1_2_a_ENG = "<size=60>Where am I?</size>";
        ch1_2_b_ENG = "<size=60>Why am i here?</size>";

        ch2_1_a_ENG = "<size=50>Finally, I escaped from the cave!</size>";
        ch2_1_b_ENG = "<size=50>But, from now on, I must pass this forest.</size>";
        ch2_2_a_ENG = "<size=57>It's too hot</size>";
        ch2_2_b_ENG = "<size=57>How far should i cross this forest..</size>";

        ch3_1_a_ENG = "<size=57>What is this place? A tea party?</size>";
        ch3_1_b_ENG = "<size=57>Can I drink some tea?</size>";
        ch3_2_a_ENG = "<size=54>The tea-party is somewhat strange..</size>";
        ch3_2_b_ENG = "<size=54>I should get out of here ASAP</size>";

        ch4_1_a_ENG = "<size=60>I have to run away from the Queen's card soldier!</size>";
        ch4_2_a_ENG = "<size=60>It seems like the palace</size>";
        ch4_2_b_ENG = "<size=60>It's weird and scary</size>";
        ch4_2_c_ENG = "<size=60>Let's run away!</size>";

        goMain_text_ask_KR = "스테이지를 나가시겠습니까?";
        exit_text_ask_KR = "게임을 종료하시겠습니까?";
        positive_KR = "예";
        negative_KR = "취소";

        goMain_text_ask_ENG = "Are you sure you want to quit stage?";
        exit_text_ask_ENG = "Are you sure you want to quit Alice in cube?";
        positive_ENG = "Yes";
        negative_ENG = "Cancel";

        // The color tag sets the text color as an RGBA hex value.
        continueText_KR = "<color=#BA3737FF>탭해서 계속</color>";
        continueText_ENG = "<color=#BA3737FF>Tap to continue</color>";

        tut1_story1tText_KR = "<size=23><color=#323232FF>이봐! 앨리스가 이상한 곳에 떨어진것 같은데 </color></size>";
        tut1_story2tText_KR = "<size=23><color=#323232FF>큐브를 돌려서 앨리스가 빠져나올 수 있게 도와줄 수 있겠군 </color></size>";

        tut1_t1Text_KR =
            "<size=23><color=#323232FF>큐브의 <color=#FF3E92FF>왼쪽 면</color>을 터치한 상태로 <color=#FF3E92FF>오른쪽</color>으로 돌릴 수 있어 </color></size>";
        tut1_t2Text_KR =
            "<size=23><color=#323232FF>큐브의 <color=#FF3E92FF>오른쪽 면</color>을 터치한 상태로 <color=#FF3E92FF>왼쪽</color>으로 돌릴 수 있어 </color></size>";
        tut1_t3Text_KR =
            "<size=23><color=#323232FF>큐브의 <color=#FF3E92FF>왼쪽 면</color>을 터치한 상태로 <color=#FF3E92FF>아래쪽</color>으로 돌릴 수 있어 </color></size>";

        tut1_tutOverall_KR =
            "<size=23><color=#323232FF><color=#FF3E92FF>왼쪽</color>이나 <color=#FF3E92FF>오른쪽</color> 면을 잡으면 <color=#FF3E92FF>상, 하, 좌, 우</color> 의 네 방향으로 넘겨서 돌릴 수 있지 </color></size>";

        tut1_story1tText_ENG =
            "<size=23><color=#323232FF>Hey! Looks like Alice fell in a strange place </color></size>";
        tut1_story2tText_ENG =
            "<size=23><color=#323232FF>Turn the cube to help Alice get out! </color></size>";

        tut1_t1Text_ENG =
            "<size=23><color=#323232FF>Drag <color=#FF3E92FF>the Left side </color>of the cube <color=#FF3E92FF>to turn to the Right</color></color></size>";
        tut1_t2Text_ENG =
            "<size=23><color=#323232FF>Drag <color=#FF3E92FF>the Right side </color>of the cube <color=#FF3E92FF>to turn to the Left</color></color></size>";
        tut1_t3Text_ENG =
            "<size=23><color=#323232FF>Drag <color=#FF3E92FF>the Left side </color>of the cube <color=#FF3E92FF>to turn to the bottom</color></color></size>";

        tut1_tutOverall_ENG =
            "<size=23><color=#323232FF>Drag the <color=#FF3E92FF>left/right side </color>of the cube <color=#FF3E92FF>to rotate top, bottom, left and right</color></color></size>";

        tut2_story1tText_KR = "<size=23><color=#323232FF>이번엔 조금 다른 방법으로 돌려볼까 </color></size>";

        tut2_t1Text_KR =
            "<size=23><color=#323232FF>큐브의 <color=#FF3E92FF>위쪽 면</color>을 터치한 상태로 <color=#FF3E92FF>오른쪽 대각선 위</color>로 돌릴 수 있어 </color></size>";
        tut2_t2Text_KR =
            "<size=23><color=#323232FF>큐브의 <color=#FF3E92FF>위쪽 면</color>을 터치한 상태로 <color=#FF3E92FF>왼쪽 대각선 아래</color>로 돌릴 수 있어 </color></size>";
        tut2_t3Text_KR =
            "<size=23><color=#323232FF>큐브의 <color=#FF3E92FF>위쪽 면</color>을 터치한 상태로 <color=#FF3E92FF>오른쪽 대각선 아래</color>로 돌릴 수 있어 </color></size>";

        tut2_tutOverall_KR =
            "<size=23><color=#323232FF><color=#FF3E92FF>위쪽</color> 면을 잡으면 <color=#FF3E92FF>대각선</color> 의 네 방향으로 넘겨서 돌릴 수 있지 </color></size>";

        tut2_story1tText_ENG =
            "<size=23><color=#323232FF>Shall we turn it around a little differently this time? </color></size>";

        tut2_t1Text_ENG =
            "<size=23><color=#323232FF>Touch <color=#FF3E92FF>the top </color>of a cube <color=#FF3E92FF>to turn to the top right</color></color></size>";
        tut2_t2Text_ENG =
            "<size=23><color=#323232FF>Touch <color=#FF3E92FF>the top </color>of a cube <color=#FF3E92FF>to turn to the bottom left</color></color></size>";
        tut2_t3Text_ENG =
            "<size=23><color=#323232FF>Touch <color=#FF3E92FF>the top </color>of a cube <color=#FF3E92FF>to turn to the bottom right</color></color></size>";

        tut2_tutOverall_ENG =
            "<size=23><color=#323232FF>By holding the top of a cube, you can rotate the cube <color=#FF3E92FF>diagonally</color></color></size>";

        tutGuid_text_KR =
            "<size=23><color=#ffffff>터치를 유지하고 있으면 떨어질 곳이 흰색으로 표시됩니다. 떨어질 곳이 안전한 발판이라면 <color=#00E327FF>초록색</color> 경로가, 그렇지 않으면 <color=#FF0000FF>빨간색</color> 경로가 표시됩니다.</color></size>";
        tutGuid_text_ENG =
            "<size=23><color=#ffffff>If you keep holding the touch, the destination point is marked in white. If it is a safe foothold, the path will turn <color=#00E327FF>green</color>, Otherwise, the path will turn <color=#FF0000FF>red</color>.</color></size>";

        tutBack_text_KR =
            "<size=20><color=#ffffff>이것은 <color=#FF4040FF>롤백 버튼</color> 입니다. 큐브를 돌리기 바로 전으로 돌아갑니다.</color></size>";
        tutBack_text_ENG =
            "<size=20><color=#ffffff>This is the <color=#FF4040FF>Rollback</color> button. It’ll return to the right before turning the cube.</color></size>";

        // The leading spaces are part of the displayed text.
        tutObserv_initText_KR =
            "<size=45><color=#323232FF>     <color=#FF4040FF>더블탭</color>을 해봐!</color></size>";
        tutObserv_nextText_KR =
            "<size=30><color=#323232FF>이것은 <color=#FF4040FF>관찰모드</color>야. 앨리스를 떨어뜨리지 않고 큐브를 관찰할 수 있어</color></size>";
        tutObserv_endText_KR =
            "<size=30><color=#323232FF>관찰모드를 그만두고 싶다면 <color=#FF4040FF>더블탭</color>으로 돌아갈 수 있어</color></size>";

        tutObserv_initText_ENG =
            "<size=35><color=#323232FF>     Try the <color=#FF4040FF>double tap</color>!</color></size>";
        tutObserv_nextText_ENG =
            "<size=30><color=#323232FF>This is an <color=#FF4040FF>observational mode</color>. You can look over the cube without dropping Alice</color></size>";
        tutObserv_endText_ENG =
            "<size=30><color=#323232FF>You can exit the observational mode by <color=#FF4040FF>double-tapping again</color></color></size>";
    }
}
