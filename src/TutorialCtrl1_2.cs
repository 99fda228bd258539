/*
 * Runs a staged tutorial overlay, advanced by GameMgr.OnTutorial_play events. Start shows
 * localized intro text, and after two staggered delays it shows a continue prompt. From then on,
 * each event runs StateCtrl, which sets the visuals for the current State value: instruction text,
 * a dimmed or clear panel, and which arrow and finger hints animate. The shared state field is the
 * only link between calls. Start's coroutines set it to story1, story1 moves itself to t1, and
 * TutOverall parks it in wait and later sets overall. The event subscription follows the
 * component's enabled lifetime, so a disabled controller ignores events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialCtrl1_2 : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other components can reach it from their Start onward; a second
    /// instance would replace it.
    /// </summary>
    public static TutorialCtrl1_2 instance;
    public GameObject panel;
    public GameObject tutText;

    /// <summary>
    /// Public, but Start overwrites both colors, so values set in the Inspector never take effect.
    /// </summary>
    public Color dark;
    public Color bright;
    /// <summary>
    /// Localized string set, built once in Start and read by every text update in this class.
    /// </summary>
    StructTexts st;
    public enum State
    {
        wait,
        story1,
        t1,
        t2,
        t3,
        p1,
        p2,
        p3,
        success,
        overall
    }
    /// <summary>
    /// Within this class only story1 advances by itself; p1, t2 and the later steps are reached
    /// only by assigning this public field before the next event.
    /// </summary>
    public State state;

    public GameObject arrow1;
    public GameObject arrow2;
    public GameObject arrow3;
    public GameObject finger;
    public GameObject character;
    public GameObject typo;
    public GameObject continueText;
    public GameObject overallObj;

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        GameMgr.OnTutorial_play += StateCtrl;
    }

    private void OnDisable()
    {
        GameMgr.OnTutorial_play -= StateCtrl;
    }

    void StateCtrl()
    {
        // The wait branch is empty, so events arriving during Start's delays or while TutOverall
        // runs do nothing.
        if(state == State.wait)
        {
            
        }
        else if(state == State.story1)
        {
            // Advancing and calling StateCtrl again makes a single event both dismiss the story
            // prompt and show the t1 instruction.
            state = State.t1;
            continueText.SetActive(false);
            StateCtrl();
        }
        else if(state == State.t1)
        {
            // If the language is neither Korean nor English, the text keeps its previous content;
            // every language switch below behaves the same way.
            if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
            {
                tutText.GetComponent<Text>().text = st.tut2_t1Text_KR;
            }
            else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
            {
                tutText.GetComponent<Text>().text = st.tut2_t1Text_ENG;
            }

            // Dims the screen and swaps the arrow1 hint for the finger, whose "choose" trigger
            // plays.
            panel.GetComponent<Image>().color = dark;
            arrow1.GetComponent<Animator>().enabled = false;
            finger.GetComponent<Animator>().enabled = true;

            arrow1.GetComponent<Image>().enabled = false;
            finger.GetComponent<Image>().enabled = true;

            finger.GetComponent<Animator>().SetTrigger("choose");
        }
        else if(state == State.p1)
        {
            // Clears the dimming and shows arrow1 together with the finger playing its "t1"
            // animation.
            panel.GetComponent<Image>().color = bright;
            arrow1.GetComponent<Animator>().enabled = true;
            finger.GetComponent<Animator>().enabled = true;

            arrow1.GetComponent<Image>().enabled = true;
            finger.GetComponent<Image>().enabled = true;

            finger.GetComponent<Animator>().SetTrigger("t1");
        }
        else if(state == State.t2)
        {
            if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
            {
                tutText.GetComponent<Text>().text = st.tut2_t2Text_KR;
            }
            else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
            {
                tutText.GetComponent<Text>().text = st.tut2_t2Text_ENG;
            }
            // Hides arrow1 as well as arrow2, so the hint left from either previous step is
            // cleared.
            arrow1.GetComponent<Animator>().enabled = false;
            finger.GetComponent<Animator>().enabled = true;

            arrow1.GetComponent<Image>().enabled = false;
            finger.GetComponent<Image>().enabled = true;
            
            panel.GetComponent<Image>().color = dark;
            // Only arrow2's Image is toggled; the animators of arrow2 and arrow3 are never touched
            // in this class.
            arrow2.GetComponent<Image>().enabled = false;
            finger.GetComponent<Animator>().enabled = true;

            finger.GetComponent<Animator>().SetTrigger("choose");
        }
        
        else if(state == State.p2)
        {
            panel.GetComponent<Image>().color = bright;
            arrow2.GetComponent<Image>().enabled = true;
            finger.GetComponent<Animator>().enabled = true;
            
            finger.GetComponent<Image>().enabled = true;

            finger.GetComponent<Animator>().SetTrigger("t2");

        }
        else if(state == State.t3)
        {
            if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
            {
                tutText.GetComponent<Text>().text = st.tut2_t3Text_KR;
            }
            else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
            {
                tutText.GetComponent<Text>().text = st.tut2_t3Text_ENG;
            }
            
            arrow2.GetComponent<Image>().enabled = false;
            panel.GetComponent<Image>().color = dark;

            arrow3.GetComponent<Image>().enabled = false;
            finger.GetComponent<Animator>().enabled = true;

            finger.GetComponent<Animator>().SetTrigger("choose");
        }
        else if(state == State.p3)
        {
            panel.GetComponent<Image>().color = bright;
            arrow3.GetComponent<Image>().enabled = true;
            finger.GetComponent<Animator>().enabled = true;
            
            finger.GetComponent<Image>().enabled = true;
           
            finger.GetComponent<Animator>().SetTrigger("t3");
           
        }
        else if(state == State.success)
        {
            // Hides the text and all hints, disabling the finger's animator too, and hands off to
            // the character and typo "success" animations.
            tutText.SetActive(false);
            arrow3.GetComponent<Image>().enabled = false;
            
            finger.GetComponent<Animator>().enabled = false;
            finger.GetComponent<Image>().enabled = false;

            character.GetComponent<Animator>().SetTrigger("success");
            typo.GetComponent<Animator>().SetTrigger("success");
            
        }
    }

    
    /// <summary>
    /// Coroutine meant for StartCoroutine. It sets state to wait first so StateCtrl ignores events
    /// during its two seconds. It ends in overall, which has no StateCtrl branch either, so events
    /// stay ignored afterwards too.
    /// </summary>
    public IEnumerator TutOverall()
    {
        state = State.wait;
        yield return new WaitForSeconds(1.5f);

        // Clears GameMgr's flag and shows the MeshRenderer on CubeOutlineCtrl's COup before the
        // overview text appears.
        GameMgr.instance.validSizeFlag = false;
        CubeOutlineCtrl.instance.COup.GetComponent<MeshRenderer>().enabled = true;
        panel.GetComponent<Image>().color = dark;
        //overall text and Finger anim
        overallObj.SetActive(true);

        tutText.SetActive(true);
        if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
        {
            tutText.GetComponent<Text>().text = st.tut2_tutOverall_KR;
        }
        else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
        {
            tutText.GetComponent<Text>().text = st.tut2_tutOverall_ENG;
        }

        
        // Disabling the animators first stops them from driving these images, so the forced
        // visibility and opaque white color below hold.
        character.GetComponent<Animator>().enabled = false;
        typo.GetComponent<Animator>().enabled = false;
            
        character.GetComponent<Image>().enabled = true;
        typo.GetComponent<Image>().enabled = true;

        character.GetComponent<Image>().color = new Color(1, 1, 1, 1f);
        typo.GetComponent<Image>().color = new Color(1, 1, 1, 1f);

        yield return new WaitForSeconds(0.5f);
        // The extra 0.5 seconds keeps the continue prompt hidden until the overview has been on
        // screen briefly.
        state = State.overall;
        continueText.SetActive(true);
    }

    private void Start()
    {
        // dark is black at 30% opacity; bright is fully transparent, so applying it removes the
        // dimming.
        dark = new Color(0, 0, 0, 0.3f);
        bright = new Color(0, 0, 0, 0);
        st = new StructTexts(true);
        state = State.wait;
        // Stops GameMgr from accepting normal play input while the tutorial runs.
        GameMgr.instance.controllable = false;
        arrow1.GetComponent<Animator>().enabled = false;
        finger.GetComponent<Animator>().enabled = false;
        if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
        {
            tutText.GetComponent<Text>().text = st.tut2_story1tText_KR;
            continueText.GetComponent<Text>().text = st.continueText_KR;
        }
        else if(DataMgr.instance.language == DataMgr.SelectedLanguage.english)
        {
            tutText.GetComponent<Text>().text = st.tut2_story1tText_ENG;
            continueText.GetComponent<Text>().text = st.continueText_ENG;
        }

        // Best fit lets the longer instruction strings shrink to fit the text box.
        tutText.GetComponent<Text>().resizeTextForBestFit = true;
        tutText.SetActive(false);
        // Starts a chain of two 0.7-second waits: the text appears after the first, and after the
        // second the continue prompt shows and state becomes story1, so events advance the
        // tutorial only about 1.4 seconds after Start.
        StartCoroutine(DelayForText());
    }


    IEnumerator DelayForText()
    {
        yield return new WaitForSeconds(0.7f);
        tutText.SetActive(true);
        StartCoroutine(DelayContinueText());
    }
    IEnumerator DelayContinueText()
    {
        yield return new WaitForSeconds(0.7f);
        continueText.SetActive(true);
        state = State.story1;
    }
}
