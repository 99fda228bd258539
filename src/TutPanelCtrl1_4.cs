/*
 * Shows the localized tutorial guide panel after a 0.5 s delay. The panel closes on the first new
 * touch once `GameMgr` reports the game as controllable. `Start` fills in the texts and hides
 * everything, and a coroutine reveals the two images and the text. `instance` gives static access
 * to the live panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutPanelCtrl1_4 : MonoBehaviour
{

    StructTexts st;
    GameObject tutText;
    public GameObject continueObj;
    string continue_ENG;
    string continue_KR;

    /// <summary>
    /// Index 0 is the panel background and index 1 is the tutorial picture; both are shown and
    /// hidden together.
    /// </summary>
    GameObject[] tutImages = new GameObject[2]; //tutPanel image, tutImage

    public static TutPanelCtrl1_4 instance = null;

    void Awake()
    {
        instance = this;

    }

    // Use this for initialization
    void Start()
    {
        st = new StructTexts(true);
        tutImages[0] = GameObject.Find("TutPanel");
        tutImages[1] = GameObject.Find("TutImage");
        tutText = GameObject.Find("TutText");

        // Only Korean and English are handled; any other language leaves the texts as authored in
        // the scene.
        if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
        {
            tutText.GetComponent<Text>().text = st.tutGuid_text_KR;
            continueObj.GetComponent<Text>().text = st.continueText_KR;
        }
        else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
        {
            tutText.GetComponent<Text>().text = st.tutGuid_text_ENG;
            continueObj.GetComponent<Text>().text = st.continueText_ENG;
        }

        tutText.GetComponent<Text>().resizeTextForBestFit = true;
        tutText.GetComponent<Text>().lineSpacing = 1.2f;

        // `continueObj` starts inactive and nothing in this class turns it back on.
        continueObj.SetActive(false);

        for (int i = 0; i < tutImages.Length; i++)
        {
            tutImages[i].GetComponent<Image>().enabled = false;
        }
        tutText.GetComponent<Text>().enabled = false;
        // Images and text are disabled first, so `DelayTutDisplay` is what makes them appear 0.5 s
        // later.
        StartCoroutine(DelayTutDisplay());
    }

    IEnumerator DelayTutDisplay()
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < tutImages.Length; i++)
        {
            tutImages[i].GetComponent<Image>().enabled = true;
        }
        tutText.GetComponent<Text>().enabled = true;

    }

    // Update is called once per frame
    void Update()
    {
        // Touches are ignored while the game is not controllable, so the panel cannot be dismissed
        // early.
        if (GameMgr.instance.controllable == true)
        {
            if (Input.touches.Length > 0)
            {
                // Only the Began phase counts, so a finger already held down when control returns
                // does not close the panel.
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    continueObj.SetActive(false);
                    // Deactivating its own GameObject also stops this `Update`, so the dismissal
                    // happens once.
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
