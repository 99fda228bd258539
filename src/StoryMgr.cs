/*
 * Runs the story intro for a level scene and then hands the game over to the player. When the
 * stored PlayStoryFlag is 1, Start hides and locks the buttons and fills the story texts for the
 * scene and language. It also starts three coroutines: one lowers the cube and any fixed blocks
 * for half a second, one fades in the story panel and first text, and one holds GameMgr control
 * off. Update then advances one touch at a time from waitForFallingFlag, through
 * waitForFallingFlag3 in Level36, to waitForFallingFlag2, and forces control off every frame until
 * waitForFallingFlag2 is set. A last touch hides the panel, enables the buttons and sets
 * nowInputOK, after which the cube and blocks ease back; with the flag at 0 that end state is set
 * directly.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StoryMgr : MonoBehaviour
{
    /// <summary>
    /// Signature of the static playUI event that OnClickExit raises.
    /// </summary>
    public delegate void TouchHandler();

    [Header("Object")]
    public static StoryMgr instance;
    public GameObject storyPanel;
    public GameObject arrow;
    public GameObject finger;
    public GameObject typo;
    public GameObject character;
    public GameObject btn1;
    public GameObject btn2;
    public GameObject btn3;
    public GameObject number;

    public GameObject tutImage;

    /// <summary>
    /// Found by the name "RollbackBtn" in Start; the code looks that name up again before each use,
    /// so scenes without that object skip every btn4 step.
    /// </summary>
    GameObject btn4;
    public GameObject[] StoryImages;

    /// <summary>
    /// False while the story is showing; once true, Update eases the cube and fixed blocks back to
    /// rest each frame and the dismiss touch no longer applies.
    /// </summary>
    public bool nowInputOK = false;
    StructTexts st;
    /// <summary>
    /// One-shot request set by the dismiss touch in Levels 11, 21 and 31; Update clears it and
    /// starts DelayImage.
    /// </summary>
    private bool tutImageFlag = false;
    /// <summary>
    /// Rest position the cube is eased back to after the story.
    /// </summary>
    Vector3 zeroVector = new Vector3(0, 0, 0);
    /// <summary>
    /// Fully transparent, used to hide the buttons until ButtonFadeIn raises their alpha.
    /// </summary>
    Color zero = new Color(0f, 0f, 0f, 0f);

    bool tutNowOK = false;

    /// <summary>
    /// Set when the first text has faded in; the next touch clears it and fades in the second text.
    /// </summary>
    bool waitForFallingFlag = false;
    /// <summary>
    /// Marks the story as finished and waiting for the dismiss touch; while it is false, Update
    /// keeps GameMgr control off every frame.
    /// </summary>
    bool waitForFallingFlag2 = false;
    /// <summary>
    /// Used only in Level36, where it waits for the touch that shows the third text.
    /// </summary>
    bool waitForFallingFlag3 = false;

    /// <summary>
    /// Read from PlayerPrefs in Start with a default of 1; 1 plays the story and 0 skips it. Only
    /// these two values are handled.
    /// </summary>
    public int PlayStoryFlag;

    /// <summary>
    /// Found by name in Start and faded by WaitForFalling; this is a separate field from the
    /// inspector-set storyPanel that Update deactivates.
    /// </summary>
    GameObject StoryPanel;
    GameObject a, b, c, d;
    GameObject ball, start;
    /// <summary>
    /// Starting positions of the fixed blocks, taken in Start so Update can ease them back after
    /// the story.
    /// </summary>
    Vector3 v_a1, v_a2, v_b, v_c, v_d;
    /// <summary>
    /// Positions 0.6 below each block, matching the 0.6 drop of the cube during CubeDown.
    /// </summary>
    Vector3 a1_down, a2_down, b_down, c_down, d_down;
    /// <summary>
    /// True for the 0.5 s window in which Update lowers the cube and blocks.
    /// </summary>
    bool cubeDownFlag = false;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Text source for InitTexts; it must exist before InitTexts runs further down.
        st = new StructTexts(true);

        PlayStoryFlag = PlayerPrefs.GetInt("PlayStoryFlag", 1);

        if (GameObject.Find("RollbackBtn") != null)
        {
            btn4 = GameObject.Find("RollbackBtn");
        }

        if(PlayStoryFlag == 1)
        {
            nowInputOK = false;

            tutImageFlag = false;
            tutNowOK = false;

            waitForFallingFlag = false;

            waitForFallingFlag2 = false;
            waitForFallingFlag3 = false;

            StoryPanel = GameObject.Find("StoryPanel");
            // Turns control off now; this coroutine sets it back on after 1.5 s, but Update keeps
            // forcing it off until the story is dismissed.
            StartCoroutine(Delay_controllable(1.5f));
            StartCoroutine(CubeDown());
            StartCoroutine(WaitForFalling());

            btn1.GetComponent<Image>().color = zero;
            btn2.GetComponent<Image>().color = zero;
            btn3.GetComponent<Image>().color = zero;
            if (GameObject.Find("RollbackBtn") != null)
            {
                btn4.GetComponent<Image>().color = zero;
            }
            // Keeps the number text's colour and only zeroes its alpha, so ButtonFadeIn can raise
            // it along with the buttons.
            number.GetComponent<Text>().color = new Color(number.GetComponent<Text>().color.r, number.GetComponent<Text>().color.g, number.GetComponent<Text>().color.b, 0f);

            btn1.GetComponent<Button>().interactable = false;
            btn2.GetComponent<Button>().interactable = false;
            btn3.GetComponent<Button>().interactable = false;
            if (GameObject.Find("RollbackBtn") != null)
            {
                btn4.GetComponent<Button>().interactable = false;
            }

            // Level31 has one fixed block and Level36 has four; both the rest and lowered
            // positions are stored so Update can move the blocks down with the cube and back.
            if(SceneManager.GetActiveScene().name.Equals("Level31"))
            {
                a = GameObject.Find("fixed");
                v_a1 = new Vector3(a.transform.position.x, a.transform.position.y, a.transform.position.z);

                // For example, a block at y 1.0 gets a lowered target of y 0.4.
                a1_down = new Vector3(a.transform.position.x, (a.transform.position.y - 0.6f), a.transform.position.z);
            }
            else if(SceneManager.GetActiveScene().name.Equals("Level36"))
            {
                a = GameObject.Find("fixed1");
                b = GameObject.Find("fixed2");
                c = GameObject.Find("fixed3");
                d = GameObject.Find("fixed4");

                a2_down = new Vector3(a.transform.position.x, (a.transform.position.y - 0.6f), a.transform.position.z);
                b_down = new Vector3(b.transform.position.x, (b.transform.position.y - 0.6f), b.transform.position.z);
                c_down = new Vector3(c.transform.position.x, (c.transform.position.y - 0.6f), c.transform.position.z);
                d_down = new Vector3(d.transform.position.x, (d.transform.position.y - 0.6f), d.transform.position.z);

                v_a2 = new Vector3(a.transform.position.x, a.transform.position.y, a.transform.position.z);
                v_b = new Vector3(b.transform.position.x, b.transform.position.y, b.transform.position.z);
                v_c = new Vector3(c.transform.position.x, c.transform.position.y, c.transform.position.z);
                v_d = new Vector3(d.transform.position.x, d.transform.position.y, d.transform.position.z);
            }

            // Runs only in story mode; skipping the story leaves the texts as they are.
            InitTexts();
        }
        else if(PlayStoryFlag == 0)
        {
            // Rest positions are still stored when skipping, because Update eases the blocks
            // toward them once nowInputOK is true.
            if (SceneManager.GetActiveScene().name.Equals("Level31"))
            {
                a = GameObject.Find("fixed");
                v_a1 = new Vector3(a.transform.position.x, a.transform.position.y, a.transform.position.z);
            }
            else if (SceneManager.GetActiveScene().name.Equals("Level36"))
            {
                a = GameObject.Find("fixed1");
                b = GameObject.Find("fixed2");
                c = GameObject.Find("fixed3");
                d = GameObject.Find("fixed4");

                v_a2 = new Vector3(a.transform.position.x, a.transform.position.y, a.transform.position.z);
                v_b = new Vector3(b.transform.position.x, b.transform.position.y, b.transform.position.z);
                v_c = new Vector3(c.transform.position.x, c.transform.position.y, c.transform.position.z);
                v_d = new Vector3(d.transform.position.x, d.transform.position.y, d.transform.position.z);
            }

            ball = GameObject.FindGameObjectWithTag("BALL");
            start = GameObject.FindGameObjectWithTag("START");

            // Puts the ball on the start marker, since no intro runs when the story is skipped.
            ball.transform.position = start.transform.position;

            GameMgr.instance.controllable = true;
            nowInputOK = true;
            // Marks the story as already finished, so Update stops forcing control off and the
            // dismiss touch never fires while nowInputOK is true.
            waitForFallingFlag2 = true;
            if (SceneManager.GetActiveScene().name.Equals("Level36"))
                waitForFallingFlag3 = false;
        }
    }

    /// <summary>
    /// Fills StoryImages with the texts for the current scene and language. Level31 sets one entry,
    /// Level36 three and the other story levels two, so the array must have at least that many Text
    /// objects. Other scenes or languages leave the texts unchanged.
    /// </summary>
    void InitTexts()
    {
        if (SceneManager.GetActiveScene().name.Equals("Level01"))
        {
            if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
            {
                StoryImages[0].GetComponent<Text>().text = st.ch1_1_a_KR;
                StoryImages[1].GetComponent<Text>().text = st.ch1_1_b_KR;
            }
            else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
            {
                StoryImages[0].GetComponent<Text>().text = st.ch1_1_a_ENG;
                StoryImages[1].GetComponent<Text>().text = st.ch1_1_b_ENG;
            }
        }
        else if (SceneManager.GetActiveScene().name.Equals("Level06"))
        {
            if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
            {
                StoryImages[0].GetComponent<Text>().text = st.ch1_2_a_KR;
                StoryImages[1].GetComponent<Text>().text = st.ch1_2_b_KR;
            }
            else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
            {
                StoryImages[0].GetComponent<Text>().text = st.ch1_2_a_ENG;
                StoryImages[1].GetComponent<Text>().text = st.ch1_2_b_ENG;
            }
        }
        else if (SceneManager.GetActiveScene().name.Equals("Level11"))
        {
            if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
            {
                StoryImages[0].GetComponent<Text>().text = st.ch2_1_a_KR;
                StoryImages[1].GetComponent<Text>().text = st.ch2_1_b_KR;
            }
            else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
            {
                StoryImages[0].GetComponent<Text>().text = st.ch2_1_a_ENG;
                StoryImages[1].GetComponent<Text>().text = st.ch2_1_b_ENG;
            }
        }
        else if (SceneManager.GetActiveScene().name.Equals("Level16"))
        {
            if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
            {
                StoryImages[0].GetComponent<Text>().text = st.ch2_2_a_KR;
                StoryImages[1].GetComponent<Text>().text = st.ch2_2_b_KR;
            }
            else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
            {
                StoryImages[0].GetComponent<Text>().text = st.ch2_2_a_ENG;
                StoryImages[1].GetComponent<Text>().text = st.ch2_2_b_ENG;
            }
        }
        else if (SceneManager.GetActiveScene().name.Equals("Level21"))
        {
            if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
            {
                StoryImages[0].GetComponent<Text>().text = st.ch3_1_a_KR;
                StoryImages[1].GetComponent<Text>().text = st.ch3_1_b_KR;
            }
            else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
            {
                StoryImages[0].GetComponent<Text>().text = st.ch3_1_a_ENG;
                StoryImages[1].GetComponent<Text>().text = st.ch3_1_b_ENG;
            }
        }
        else if (SceneManager.GetActiveScene().name.Equals("Level26"))
        {
            if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
            {
                StoryImages[0].GetComponent<Text>().text = st.ch3_2_a_KR;
                StoryImages[1].GetComponent<Text>().text = st.ch3_2_b_KR;
            }
            else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
            {
                StoryImages[0].GetComponent<Text>().text = st.ch3_2_a_ENG;
                StoryImages[1].GetComponent<Text>().text = st.ch3_2_b_ENG;
            }
        }
        else if (SceneManager.GetActiveScene().name.Equals("Level31"))
        {
            if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
            {
                StoryImages[0].GetComponent<Text>().text = st.ch4_1_a_KR;
            }
            else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
            {
                StoryImages[0].GetComponent<Text>().text = st.ch4_1_a_ENG;
            }
        }
        else if (SceneManager.GetActiveScene().name.Equals("Level36"))
        {
            if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
            {
                StoryImages[0].GetComponent<Text>().text = st.ch4_2_a_KR;
                StoryImages[1].GetComponent<Text>().text = st.ch4_2_b_KR;
                StoryImages[2].GetComponent<Text>().text = st.ch4_2_c_KR;
            }
            else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
            {
                StoryImages[0].GetComponent<Text>().text = st.ch4_2_a_ENG;
                StoryImages[1].GetComponent<Text>().text = st.ch4_2_b_ENG;
                StoryImages[2].GetComponent<Text>().text = st.ch4_2_c_ENG;
            }
        }
    }

    /// <summary>
    /// Holds GameMgr control off for the given number of seconds. During the story, Update
    /// overrides the re-enable until waitForFallingFlag2 is set.
    /// </summary>
    public IEnumerator Delay_controllable(float time)
    {
        GameMgr.instance.controllable = false;
        yield return new WaitForSeconds(time);
        GameMgr.instance.controllable = true;
    }

    /// <summary>
    /// Waits a delay set per scene, with no wait in other scenes, then opens the 0.5 s window in
    /// which Update lowers the cube and blocks. At 60 frames per second the lerp factor is about
    /// 0.067 per frame, so after 30 frames the cube covers about 87% of the way to y -0.6.
    /// </summary>
    IEnumerator CubeDown()
    {
        if (SceneManager.GetActiveScene().name.Equals("Level01"))
        {
            yield return new WaitForSeconds(1.25f);
        }
        else if(SceneManager.GetActiveScene().name.Equals("Level06"))
        {
            yield return new WaitForSeconds(1.1f);
        }
        else if(SceneManager.GetActiveScene().name.Equals("Level11"))
        {
            yield return new WaitForSeconds(1.15f);
        }
        else if (SceneManager.GetActiveScene().name.Equals("Level16"))
        {
            yield return new WaitForSeconds(1.32f);
        }
        else if (SceneManager.GetActiveScene().name.Equals("Level21"))
        {
            yield return new WaitForSeconds(1.2f);
        }
        else if (SceneManager.GetActiveScene().name.Equals("Level26"))
        {
            yield return new WaitForSeconds(1.3f);
        }
        else if(SceneManager.GetActiveScene().name.Equals("Level31"))
        {
            yield return new WaitForSeconds(1.2f);
        }
        else if(SceneManager.GetActiveScene().name.Equals("Level36"))
        {
            yield return new WaitForSeconds(1.15f);
        }

        cubeDownFlag = true;

        yield return new WaitForSeconds(0.5f);

        cubeDownFlag = false;
    }

    /// <summary>
    /// Waits per scene, 2.5 s in Level16 and 2.0 s in the other story levels, then fades in the
    /// panel and the first text and arms the first touch stage. Only one scene name can match, so
    /// at most one wait runs.
    /// </summary>
    IEnumerator WaitForFalling()
    {
        if (SceneManager.GetActiveScene().name.Equals("Level01"))
        {
            yield return new WaitForSeconds(2.0f);
        }
        if (SceneManager.GetActiveScene().name.Equals("Level06"))
        {
            yield return new WaitForSeconds(2.0f);
        }
        if (SceneManager.GetActiveScene().name.Equals("Level11"))
        {
            yield return new WaitForSeconds(2.0f);
        }
        if (SceneManager.GetActiveScene().name.Equals("Level16"))
        {
            yield return new WaitForSeconds(2.5f);
        }
        if (SceneManager.GetActiveScene().name.Equals("Level21"))
        {
            yield return new WaitForSeconds(2.0f);
        }
        if (SceneManager.GetActiveScene().name.Equals("Level26"))
        {
            yield return new WaitForSeconds(2.0f);
        }
        if (SceneManager.GetActiveScene().name.Equals("Level31"))
        {
            yield return new WaitForSeconds(2.0f);
        }
        if (SceneManager.GetActiveScene().name.Equals("Level36"))
        {
            yield return new WaitForSeconds(2.0f);
        }

        // Alpha rises by 2 per second, so a panel starting at alpha 0 reaches 1 in about 0.5 s;
        // red, green and blue are kept.
        while (StoryPanel.GetComponent<Image>().color.a < 1)
        {
            float alpha = StoryPanel.GetComponent<Image>().color.a;
            alpha += Time.deltaTime * 2;
            StoryPanel.GetComponent<Image>().color = new Color(StoryPanel.GetComponent<Image>().color.r, StoryPanel.GetComponent<Image>().color.g, StoryPanel.GetComponent<Image>().color.b, alpha);
            yield return null;
        }

        // At 1.2 per second, the first text takes about 0.83 s to go from alpha 0 to 1.
        while (StoryImages[0].GetComponent<Text>().color.a < 1)
        {
            float alpha = StoryImages[0].GetComponent<Text>().color.a;
            alpha += Time.deltaTime * 1.2f;
            StoryImages[0].GetComponent<Text>().color = new Color(StoryImages[0].GetComponent<Text>().color.r, StoryImages[0].GetComponent<Text>().color.g, StoryImages[0].GetComponent<Text>().color.b, alpha);
            yield return null;
        }

        // Level31 has only one text, so it goes straight to waiting for the dismiss touch.
        if (SceneManager.GetActiveScene().name.Equals("Level31"))
        {
            waitForFallingFlag2 = true;
        }
        else
            waitForFallingFlag = true;
    }

    /// <summary>
    /// Fades in the second text after a touch. Update arms the next stage only when this finishes,
    /// so touches during the fade are ignored.
    /// </summary>
    IEnumerator Splash_Image2()
    {
        while (StoryImages[1].GetComponent<Text>().color.a < 1)
        {
            float alpha = StoryImages[1].GetComponent<Text>().color.a;
            alpha += Time.deltaTime * 1.2f;
            StoryImages[1].GetComponent<Text>().color = new Color(StoryImages[1].GetComponent<Text>().color.r, StoryImages[1].GetComponent<Text>().color.g, StoryImages[1].GetComponent<Text>().color.b, alpha);
            yield return null;
        }

        // Only Level36 has a third text to show; the other levels go to the dismiss stage.
        if (SceneManager.GetActiveScene().name.Equals("Level36"))
            waitForFallingFlag3 = true;
        else
            waitForFallingFlag2 = true;
    }

    /// <summary>
    /// Fades in the third text in Level36, then arms the dismiss touch.
    /// </summary>
    IEnumerator Splash_Image3()
    {
        while (StoryImages[2].GetComponent<Text>().color.a < 1)
        {
            float alpha = StoryImages[2].GetComponent<Text>().color.a;
            alpha += Time.deltaTime * 1.2f;
            StoryImages[2].GetComponent<Text>().color = new Color(StoryImages[2].GetComponent<Text>().color.r, StoryImages[2].GetComponent<Text>().color.g, StoryImages[2].GetComponent<Text>().color.b, alpha);
            yield return null;
        }

        waitForFallingFlag2 = true;
    }

    /// <summary>
    /// Turns control off and shows the tutorial image 0.7 s later; control stays off until
    /// OnClickExit turns it back on.
    /// </summary>
    IEnumerator DelayImage()
    {
        GameMgr.instance.controllable = false;
        yield return new WaitForSeconds(0.7f);
        tutImage.SetActive(true);
    }

    /// <summary>
    /// Raises the alpha of the buttons and number text by 0.02 per frame, taking 50 frames from 0.
    /// The loop condition checks only btn1, and the buttons are set to white.
    /// </summary>
    IEnumerator ButtonFadeIn()
    {
        while (btn1.GetComponent<Image>().color.a < 1)
        {
            float alpha = btn1.GetComponent<Image>().color.a + 0.02f;
            if (GameObject.Find("RollbackBtn") != null)
            {
                btn4.GetComponent<Image>().color = new Color(1, 1, 1, alpha);
            }
            btn1.GetComponent<Image>().color = new Color(1, 1, 1, alpha);
            btn2.GetComponent<Image>().color = new Color(1, 1, 1, alpha);
            btn3.GetComponent<Image>().color = new Color(1, 1, 1, alpha);
            number.GetComponent<Text>().color = new Color(number.GetComponent<Text>().color.r, number.GetComponent<Text>().color.g, number.GetComponent<Text>().color.b, alpha);
            yield return null;
        }
    }

    void Update()
    {
        // This per-frame write overrides Delay_controllable during the story, so the player can't
        // move before the last text is dismissed.
        if (waitForFallingFlag2 == false)
        {
            GameMgr.instance.controllable = false;
        }

        if(cubeDownFlag)
        {
            // Lerp by deltaTime times 4 eases toward y -0.6, moving a share of the remaining
            // distance each frame.
            CubeCtrl.instance.cube.position = Vector3.Lerp(CubeCtrl.instance.cube.position, new Vector3(0, -0.6f, 0), Time.deltaTime * 4f);

            if (SceneManager.GetActiveScene().name.Equals("Level31"))
            {
                a.transform.position = Vector3.Lerp(a.transform.position, a1_down, Time.deltaTime * 4f);
            }
            else if(SceneManager.GetActiveScene().name.Equals("Level36"))
            {
                a.transform.position = Vector3.Lerp(a.transform.position, a2_down, Time.deltaTime * 4f);
                b.transform.position = Vector3.Lerp(b.transform.position, b_down, Time.deltaTime * 4f);
                c.transform.position = Vector3.Lerp(c.transform.position, c_down, Time.deltaTime * 4f);
                d.transform.position = Vector3.Lerp(d.transform.position, d_down, Time.deltaTime * 4f);
            }
        }

        // Each stage reacts only to a touch that began this frame, so a finger held down from an
        // earlier stage does not skip ahead.
        if (Input.touches.Length > 0 && waitForFallingFlag == true)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                waitForFallingFlag = false;
                StartCoroutine(Splash_Image2());
            }
        }
        if (Input.touches.Length > 0 && waitForFallingFlag3 == true)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                waitForFallingFlag3 = false;
                StartCoroutine(Splash_Image3());
            }
        }

        // Dismiss touch: allowed only once the last text is shown and before input was enabled, so
        // it fires at most once per scene.
        if (Input.touches.Length > 0 && nowInputOK == false && waitForFallingFlag2 == true)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                nowInputOK = true;
                storyPanel.SetActive(false);
                btn1.GetComponent<Button>().interactable = true;
                btn2.GetComponent<Button>().interactable = true;
                btn3.GetComponent<Button>().interactable = true;
                // Outside Level01 the rollback button stays non-interactable even as the other
                // three buttons become usable.
                if (SceneManager.GetActiveScene().name != "Level01" && GameObject.Find("RollbackBtn") != null)
                {
                    btn4.GetComponent<Button>().interactable = false;
                }
                // These three levels show the tutorial image and give control back through
                // OnClickExit; the other levels get control back after 1.25 s.
                if (SceneManager.GetActiveScene().name.Equals("Level11") || SceneManager.GetActiveScene().name.Equals("Level21") || SceneManager.GetActiveScene().name.Equals("Level31"))
                {
                    tutImageFlag = true;
                }
                else
                StartCoroutine(Delay_controllable(1.25f));
                StartCoroutine(ButtonFadeIn());
            }
        }

        // Runs every frame after the story until the ball reaches the goal, easing the cube and
        // blocks back to their stored rest positions at 2.5 times deltaTime.
        if (nowInputOK == true && BallCtrl.instance.playGoal == false)
        {
            CubeCtrl.instance.cube.position = Vector3.Lerp(CubeCtrl.instance.cube.position, zeroVector, Time.deltaTime * 2.5f);
            if (SceneManager.GetActiveScene().name.Equals("Level31"))
            {
                a.transform.position = Vector3.Lerp(a.transform.position, v_a1, Time.deltaTime * 2.5f);
            }
            else if (SceneManager.GetActiveScene().name.Equals("Level36"))
            {
                a.transform.position = Vector3.Lerp(a.transform.position, v_a2, Time.deltaTime * 2.5f);
                b.transform.position = Vector3.Lerp(b.transform.position, v_b, Time.deltaTime * 2.5f);
                c.transform.position = Vector3.Lerp(c.transform.position, v_c, Time.deltaTime * 2.5f);
                d.transform.position = Vector3.Lerp(d.transform.position, v_d, Time.deltaTime * 2.5f);
            }
            else if (SceneManager.GetActiveScene().name.Equals("Level01"))
            {
                // Level01 activates the tutorial panel on every frame of this phase.
                TutorialCtrl.instance.panel.SetActive(true);
            }
        }

        // Cleared before the coroutine starts, so DelayImage runs once per request.
        if(tutImageFlag == true)
        {
            tutImageFlag = false;
            StartCoroutine(DelayImage());
        }
    }

    /// <summary>
    /// Raised by OnClickExit when sound effects are on; listeners subscribe from other scripts.
    /// </summary>
    public static event TouchHandler playUI;

    /// <summary>
    /// Closes the tutorial image and gives back the control that DelayImage took away, raising
    /// playUI first when sound effects are on.
    /// </summary>
    public void OnClickExit()
    {
        if (SoundEffectMgr.instance.soundEffectOnFlag)
        {
            playUI();
        }

        tutImage.SetActive(false);
        GameMgr.instance.controllable = true;
    }
}
