/*
 * Drives a yes/no popup that asks whether to go to the main screen. Start fills the question and
 * both button labels from StructTexts in Korean or English, following DataMgr's language, and then
 * sets each label to size 50 with best-fit. Yes restores normal time, marks loading as active,
 * locks both buttons and raises OnLoadingScreen(2, 1) for its listeners. No restores time, turns
 * off the main camera's Blur, stops DataMgr's stored tmpCoroutine and calls DataMgr's
 * GetHideAnimationFunc. Each handler raises playUI first, but only when sound effects are on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PopupMenuCtrl : MonoBehaviour {

    /*
     * UI
     */
    private StructTexts st;

    public GameObject askText;
    public GameObject posText;      // 예
    public GameObject negaText;     // 아니오
    public GameObject yesBtn;
    public GameObject noBtn;

    public delegate void SoundHandler();
    public static event SoundHandler playUI;

    void Start() {
        st = new StructTexts(true);

        // Any other language leaves the three labels with whatever text they already had.
        if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean) {
            posText.GetComponent<Text>().text = st.positive_KR;
            negaText.GetComponent<Text>().text = st.negative_KR;

            askText.GetComponent<Text>().text = st.goMain_text_ask_KR;
        }
        else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english) {
            posText.GetComponent<Text>().text = st.positive_ENG;
            negaText.GetComponent<Text>().text = st.negative_ENG;

            askText.GetComponent<Text>().text = st.goMain_text_ask_ENG;
        }

        
        // Best-fit lets Unity shrink the text below 50 when a long string would overflow its box.
        askText.GetComponent<Text>().fontSize = 50;
        askText.GetComponent<Text>().resizeTextForBestFit = true;

        posText.GetComponent<Text>().fontSize = 50;
        posText.GetComponent<Text>().resizeTextForBestFit = true;

        negaText.GetComponent<Text>().fontSize = 50;
        negaText.GetComponent<Text>().resizeTextForBestFit = true;
    }

    public delegate void LoadingScreenHandler(int index, int flag);
    public static event LoadingScreenHandler OnLoadingScreen;

    public void OnClinkYes() {

        if (SoundEffectMgr.instance.soundEffectOnFlag) {
            playUI();
        }

        Time.timeScale = 1f;
        LoadingCtrl.instance.loadingState = true;
        // Both buttons are locked so that a second tap cannot raise OnLoadingScreen again while
        // loading begins.
        yesBtn.GetComponent<Button>().interactable = false;
        noBtn.GetComponent<Button>().interactable = false;
        OnLoadingScreen(2, 1);
    }

    private IEnumerator GoHome() {
        float fadeTime = GameObject.Find("GameManager").GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        AsyncOperation async = SceneManager.LoadSceneAsync("Main");

        while (!async.isDone) {
            yield return null;
        }
    }

    public void OnClickNo() {

        if (SoundEffectMgr.instance.soundEffectOnFlag) {
            playUI();
        }

        Time.timeScale = 1f;
        GameObject mainCamera = Camera.main.gameObject;
        mainCamera.GetComponent<UnityStandardAssets.ImageEffects.Blur>().enabled = false;
        GameObject dataMgr = GameObject.Find("DataMgr");
        dataMgr.GetComponent<DataMgr>().StopCoroutine(DataMgr.instance.tmpCoroutine);
        DataMgr.instance.GetHideAnimationFunc();
    }


}
