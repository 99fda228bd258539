/*
 * Runs a two-step observation tutorial driven by TEST_ROTATION.OnProgressTut. Start dims the
 * screen with localized intro text and wakes the circle hint after one second. The first event
 * clears the dimming, shows follow-up text and hides the hints. DelayNextTypo restores them with
 * closing text before switching to t2. The next event dismisses the speech bubble, text and hints
 * and instantiates tutController. Start skips all of this when an object tagged TUT2CTRL already
 * exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

public class TutorialCtrl2 : MonoBehaviour {
    public static TutorialCtrl2 instance;
    public GameObject tutController;
    public GameObject malpoong;
    public GameObject Tuttext;
    public GameObject finger;
    public GameObject circle;
    public GameObject character;

    public GameObject panel;

    private Text text;
    StructTexts st;

    public enum State
    {
        t1,
        t2
    }
    public State state;

    private Color dark;
    private Color bright;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        st = new StructTexts(true);
        // The tagged-object check decides whether this tutorial runs or only its panel is hidden.
        if(GameObject.FindGameObjectWithTag("TUT2CTRL") == null)
        {
            state = State.t1;

            // dark is black at 40% opacity; bright is fully transparent.
            dark = new Color(0, 0, 0, 0.4f);
            bright = new Color(0, 0, 0, 0);

            panel.GetComponent<Image>().color = dark;
            text = Tuttext.GetComponent<Text>();
            if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
            {
                text.text = st.tutObserv_initText_KR;
            }
            else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
            {
                text.text = st.tutObserv_initText_ENG;
            }

            // Best fit stays off for the intro text and is switched on when the first event
            // arrives.
            text.resizeTextForBestFit = false;
            text.enabled = true;
            StartCoroutine(DelayForCircle());
        }
        else
        {
            // In this branch text, dark and bright stay unassigned and state keeps its Inspector
            // value.
            panel.SetActive(false);
        }
    }

    IEnumerator DelayForCircle()
    {
        yield return new WaitForSeconds(1);
        circle.GetComponent<Animator>().enabled = true;
    }

    private void OnEnable()
    {
        TEST_ROTATION.OnProgressTut += ProcessingTut;
    }

    private void OnDisable()
    {
        TEST_ROTATION.OnProgressTut -= ProcessingTut;
    }

    void ProcessingTut()
    {
        // State stays t1 for the six seconds DelayNextTypo waits, so an event in that window runs
        // this branch again and starts another coroutine.
        if (state == State.t1)
        {
            text.resizeTextForBestFit = true;
            panel.GetComponent<Image>().color = bright;
            if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
            {
                text.text = st.tutObserv_nextText_KR;
            }
            else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
            {
                text.text = st.tutObserv_nextText_ENG;
            }
            finger.GetComponent<Animator>().enabled = false;
            finger.GetComponent<Image>().enabled = false;
            circle.GetComponent<Animator>().enabled = false;
            circle.GetComponent<Image>().enabled = false;
            character.GetComponent<Animator>().SetTrigger("STOP");
            StartCoroutine(DelayNextTypo());
        }
        else if(state == State.t2)
        {
            character.GetComponent<Animator>().SetTrigger("END");
            malpoong.SetActive(false);
            // Clearing and disabling the text removes the instruction entirely.
            text.text = string.Empty;
            text.enabled = false;
            panel.GetComponent<Image>().color = bright;
            finger.GetComponent<Animator>().SetTrigger("END");
            circle.GetComponent<Animator>().SetTrigger("END");
            // The t2 branch sets no new state, so each further event repeats it and creates
            // another copy of tutController.
            Instantiate(tutController);
        }
    }

    IEnumerator DelayNextTypo()
    {
        // Waits five seconds before restoring the dimming, hints and closing text.
        yield return new WaitForSeconds(5f);
        character.GetComponent<Animator>().SetTrigger("AGAIN");
        if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
        {
            text.text = st.tutObserv_endText_KR;
        }
        else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
        {
            text.text = st.tutObserv_endText_ENG;
        }
        panel.GetComponent<Image>().color = dark;
        finger.GetComponent<Animator>().enabled = true;
        finger.GetComponent<Image>().enabled = true;
        circle.GetComponent<Animator>().enabled = true;
        circle.GetComponent<Image>().enabled = true;
        // The extra second delays t2 so the closing text is visible before an event can end the
        // tutorial.
        yield return new WaitForSeconds(1f);
        state = State.t2;
    }
}
