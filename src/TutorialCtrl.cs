/*
 * A tutorial state machine that advances each time `GameMgr` raises `OnTutorial_play`. `StateCtrl`
 * swaps the localized text, darkens or clears the panel, and drives arrow, finger, character and
 * typo animations for the current state. `DelayForText` reveals the first text and makes the first
 * step, `DelayContinueText` completes the story1-to-story2 handover, and `TutOverall` shows the
 * closing summary. `Start` must build the text table before any step that reads it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialCtrl : MonoBehaviour
{
    public static TutorialCtrl instance;
    /// <summary>
    /// Stages in order. The t states prompt a choice on a dark panel, and the p states show the
    /// board on a clear panel with an arrow and finger cue.
    /// </summary>
    public enum State
    {
        wait = 0, story1, story2, t1, t2, t3, p1, p2, p3, success, overall
    }

    StructTexts st;

    public GameObject panel;
    public Color dark;
    public Color bright;
    public GameObject tutText;
    /// <summary>
    /// Loaded in `Start` from the PlayStoryFlag preference, defaulting to 1 when the key was never
    /// saved.
    /// </summary>
    public int restartFlag;

    public State state;

    public GameObject arrow1;
    public GameObject arrow2;
    public GameObject arrow3;
    public GameObject finger;
    public GameObject character;
    public GameObject typo;
    public GameObject continueText;
    public GameObject overallObj;


    void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Subscribing on enable and unsubscribing on disable means a disabled tutorial ignores the
    /// event and no stale handler is left behind.
    /// </summary>
    void OnEnable()
    {
        GameMgr.OnTutorial_play += StateCtrl;
    }
    void OnDisable()
    {
        GameMgr.OnTutorial_play -= StateCtrl;
    }
    /// <summary>
    /// Only wait, story1 and story2 set a new state here. The branches from t1 onward restyle the
    /// screen for the state already current, and overall has no branch, so an event in that state
    /// does nothing.
    /// </summary>
    void StateCtrl()
    {
        if (state == State.wait)
        {
            // From wait it goes to story1 and shows the continue prompt; the story1 text was
            // already set in `Start`.
            state = State.story1;
            continueText.SetActive(true);
        }
        else if (state == State.story1)
        {
            // State returns to wait while the story2 text is shown. `DelayContinueText` sets
            // story2 0.7 s later, so an event in that gap runs the wait branch.
            state = State.wait;
            continueText.SetActive(false);
            if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
            {
                tutText.GetComponent<Text>().text = st.tut1_story2tText_KR;
            }
            else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
            {
                tutText.GetComponent<Text>().text = st.tut1_story2tText_ENG;
            }
            StartCoroutine(DelayContinueText());
        }
        else if (state == State.story2)
        {
            // Entering t1 darkens the panel to alpha 0.3 and starts the finger's "choose"
            // animation.
            state = State.t1;
            continueText.SetActive(false);
            if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
            {
                tutText.GetComponent<Text>().text = st.tut1_t1Text_KR;
            }
            else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
            {
                tutText.GetComponent<Text>().text = st.tut1_t1Text_ENG;
            }
            panel.GetComponent<Image>().color = dark;
            finger.GetComponent<Animator>().enabled = true;
            finger.GetComponent<Image>().enabled = true;
            finger.GetComponent<Animator>().SetTrigger("choose");
        }
        else if (state == State.t1)
        {
            // Repeats the t1 setup without changing state, also hiding arrow1 in case the p1 cue
            // left it on.
            if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
            {
                tutText.GetComponent<Text>().text = st.tut1_t1Text_KR;
            }
            else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
            {
                tutText.GetComponent<Text>().text = st.tut1_t1Text_ENG;
            }
            panel.GetComponent<Image>().color = dark;
            arrow1.GetComponent<Animator>().enabled = false;
            finger.GetComponent<Animator>().enabled = true;
            arrow1.GetComponent<Image>().enabled = false;
            finger.GetComponent<Image>().enabled = true;
            finger.GetComponent<Animator>().SetTrigger("choose");
        }

        else if (state == State.p1)
        {
            // The bright colour is fully transparent, so the board shows through while arrow1 and
            // the finger's "t1" animation point at it.
            panel.GetComponent<Image>().color = bright;
            arrow1.GetComponent<Animator>().enabled = true;
            finger.GetComponent<Animator>().enabled = true;
            arrow1.GetComponent<Image>().enabled = true;
            finger.GetComponent<Image>().enabled = true;
            finger.GetComponent<Animator>().SetTrigger("t1");
        }

        else if (state == State.t2)
        {
            // Hides the p1 cues before showing the t2 text and the "choose2" finger animation.
            arrow1.GetComponent<Animator>().enabled = false;
            finger.GetComponent<Animator>().enabled = true;
            arrow1.GetComponent<Image>().enabled = false;
            finger.GetComponent<Image>().enabled = true;
            if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
            {
                tutText.GetComponent<Text>().text = st.tut1_t2Text_KR;
            }
            else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
            {
                tutText.GetComponent<Text>().text = st.tut1_t2Text_ENG;
            }
            panel.GetComponent<Image>().color = dark;
            arrow2.GetComponent<Image>().enabled = false;
            finger.GetComponent<Animator>().enabled = true;
            finger.GetComponent<Animator>().SetTrigger("choose2");
        }

        else if (state == State.p2)
        {
            panel.GetComponent<Image>().color = bright;
            arrow2.GetComponent<Image>().enabled = true;
            finger.GetComponent<Animator>().enabled = true;
            finger.GetComponent<Image>().enabled = true;
            finger.GetComponent<Animator>().SetTrigger("t2");
        }

        else if (state == State.t3)
        {
            if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
            {
                tutText.GetComponent<Text>().text = st.tut1_t3Text_KR;
            }
            else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
            {
                tutText.GetComponent<Text>().text = st.tut1_t3Text_ENG;
            }
            panel.GetComponent<Image>().color = dark;
            // Both arrow2 and arrow3 are hidden so neither earlier nor later cue stays on screen
            // during the choice.
            arrow2.GetComponent<Image>().enabled = false;
            arrow3.GetComponent<Image>().enabled = false;
            finger.GetComponent<Animator>().enabled = true;
            finger.GetComponent<Animator>().SetTrigger("choose3");
        }
        else if (state == State.p3)
        {
            panel.GetComponent<Image>().color = bright;
            arrow3.GetComponent<Image>().enabled = true;
            finger.GetComponent<Animator>().enabled = true;
            finger.GetComponent<Image>().enabled = true;
            finger.GetComponent<Animator>().SetTrigger("t3");
        }

        else if (state == State.success)
        {
            // Hides the text and finger, then plays the success animations on the character and
            // typo.
            tutText.SetActive(false);
            arrow3.GetComponent<Image>().enabled = false;
            finger.GetComponent<Animator>().enabled = false;
            finger.GetComponent<Image>().enabled = false;
            character.GetComponent<Animator>().SetTrigger("success");
            typo.GetComponent<Animator>().SetTrigger("success");
        }
    }
    /// <summary>
    /// The closing summary. State is set to wait for the whole 2 s sequence and only becomes
    /// overall at the end, when the continue prompt appears.
    /// </summary>
    public IEnumerator TutOverall()
    {
        state = State.wait;
        yield return new WaitForSeconds(1.5f);
        GameMgr.instance.validSizeFlag = false; //Game process stop
        // Both cube outline meshes are made visible.
        CubeOutlineCtrl.instance.COleft.GetComponent<MeshRenderer>().enabled = true;
        CubeOutlineCtrl.instance.COright.GetComponent<MeshRenderer>().enabled = true;
        panel.GetComponent<Image>().color = dark;
        overallObj.SetActive(true);
        tutText.SetActive(true);
        if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
        {
            tutText.GetComponent<Text>().text = st.tut1_tutOverall_KR;
        }
        else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
        {
            tutText.GetComponent<Text>().text = st.tut1_tutOverall_ENG;
        }

        // The animators are switched off before the images are enabled and set to opaque white.
        character.GetComponent<Animator>().enabled = false;
        typo.GetComponent<Animator>().enabled = false;
        character.GetComponent<Image>().enabled = true;
        typo.GetComponent<Image>().enabled = true;
        character.GetComponent<Image>().color = new Color(1, 1, 1, 1f);
        typo.GetComponent<Image>().color = new Color(1, 1, 1, 1f);

        yield return new WaitForSeconds(0.5f);
        state = State.overall;
        continueText.SetActive(true);
    }

    /// <summary>
    /// `dark` is black at 30% alpha and `bright` is fully transparent; both replace whatever the
    /// inspector held.
    /// </summary>
    void Start()
    {
        dark = new Color(0, 0, 0, 0.3f);
        bright = new Color(0, 0, 0, 0);

        st = new StructTexts(true);

        panel.GetComponent<Image>().color = dark;
        state = State.wait;

        arrow1.GetComponent<Animator>().enabled = false;
        finger.GetComponent<Animator>().enabled = false;

        if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
        {
            tutText.GetComponent<Text>().text = st.tut1_story1tText_KR;
            continueText.GetComponent<Text>().text = st.continueText_KR;
        }
        else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
        {
            tutText.GetComponent<Text>().text = st.tut1_story1tText_ENG;
            continueText.GetComponent<Text>().text = st.continueText_ENG;
        }
        tutText.GetComponent<Text>().resizeTextForBestFit = true;
        // The text stays hidden until `DelayForText` turns it on.
        tutText.SetActive(false);

        restartFlag = PlayerPrefs.GetInt("PlayStoryFlag", 1);
    }

    /// <summary>
    /// After waiting `time` seconds the text appears, and 0.7 s later one `StateCtrl` call moves
    /// wait to story1.
    /// </summary>
    public IEnumerator DelayForText(float time)
    {
        yield return new WaitForSeconds(time);
        tutText.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        StateCtrl();
    }

    /// <summary>
    /// Sets story2 only after the 0.7 s pause, so the next event can advance the story to t1.
    /// </summary>
    IEnumerator DelayContinueText()
    {
        yield return new WaitForSeconds(0.7f);
        continueText.SetActive(true);
        state = State.story2;
    }

}
