/*
 * Drives a yes/no popup that asks whether to exit. Start localizes the exit question and both
 * labels from StructTexts by DataMgr's language and gives each label size 50 with best-fit. Yes
 * calls Application.Quit and No calls DataMgr's GetHideAnimationFunc. Each handler first raises
 * playUI when sound effects are on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PopupMenuCtrl2: MonoBehaviour {

    /*
     * UI
     */
    private StructTexts st;

    public GameObject askText;
    public GameObject posText;      // 예
    public GameObject negaText;     // 아니오

    public delegate void SoundHandler();
    public static event SoundHandler playUI;

    void Start() {
        st = new StructTexts(true);

        if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean) {
            posText.GetComponent<Text>().text = st.positive_KR;
            negaText.GetComponent<Text>().text = st.negative_KR;

            askText.GetComponent<Text>().text = st.exit_text_ask_KR;
        }
        else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english) {
            posText.GetComponent<Text>().text = st.positive_ENG;
            negaText.GetComponent<Text>().text = st.negative_ENG;

            askText.GetComponent<Text>().text = st.exit_text_ask_ENG;
        }

        
        askText.GetComponent<Text>().fontSize = 50;
        askText.GetComponent<Text>().resizeTextForBestFit = true;

        posText.GetComponent<Text>().fontSize = 50;
        posText.GetComponent<Text>().resizeTextForBestFit = true;

        negaText.GetComponent<Text>().fontSize = 50;
        negaText.GetComponent<Text>().resizeTextForBestFit = true;
    }

    public void OnClinkYes() {

        if (SoundEffectMgr.instance.soundEffectOnFlag) {
            playUI();
        }

        // Application.Quit does nothing inside the Unity editor, so Yes only takes effect in a
        // built player.
        Application.Quit();
    }

    public void OnClickNo() {

        if (SoundEffectMgr.instance.soundEffectOnFlag) {
            playUI();
        }

        // Unlike the go-to-main popup, No here leaves Time.timeScale and the camera blur as they
        // are.
        DataMgr.instance.GetHideAnimationFunc();
    }


}
