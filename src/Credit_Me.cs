/*
 * Shows the credits in the selected language and fades them in or out at Credit_Central's request.
 * In and Out switch input on or off and start fades whose loops stop once
 * Credit_Central.instance.creditFlag no longer matches. Language and credit-selection events from
 * UIMgr and DataMgr re-run the language choice, which activates one credit object and gives its
 * button the pressed sprite.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Credit_Me : MonoBehaviour {

    // Singleton
    [HideInInspector]
    static public Credit_Me instance = null;

    // Delegate
    public delegate void InitCreditHandler();
    public static event InitCreditHandler OnInitCredit;

    // Variable
    public GameObject creditObj_KR;
    public GameObject creditObj_ENG;

    CanvasGroup canvas;

    public GameObject koreanBtn;
    public GameObject englishBtn;

    public Sprite pressedImg;
    public Sprite normalImg;

    void Awake()
    {
        instance = this;

        canvas = GetComponent<CanvasGroup>();

        canvas.interactable = false;
        // Starts closed to input, so the panel catches no touches until In is called.
        canvas.blocksRaycasts = false;
    }

    /// <summary>
    /// Only korean and english are handled; any other language value leaves objects and sprites as
    /// they were.
    /// </summary>
    IEnumerator DelayForDataMgr()
    {
        if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
        {
            creditObj_KR.SetActive(true);
            creditObj_ENG.SetActive(false);

            Image korImg = koreanBtn.GetComponent<Image>();
            Image ENGImg = englishBtn.GetComponent<Image>();

            korImg.sprite = pressedImg;
            ENGImg.sprite = normalImg;
            yield break;
        }

        if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
        {
            creditObj_KR.SetActive(false);
            creditObj_ENG.SetActive(true);

            Image korImg = koreanBtn.GetComponent<Image>();
            Image ENGImg = englishBtn.GetComponent<Image>();

            korImg.sprite = normalImg;
            ENGImg.sprite = pressedImg;
        }
    }

    void SelectCreditObj()
    {
        StartCoroutine(DelayForDataMgr());
    }

    void OnEnable()
    {
        // Each subscription is removed again in OnDisable, so a disabled panel gets no language
        // callbacks.
        UIMgr.OnSelectLanguage += new UIMgr.SelectLanguageHndlr(SelectCreditObj);
        DataMgr.OnSelectCredit += new DataMgr.SelectCreditHndlr(SelectCreditObj);
    }

    void OnDisable()
    {
        UIMgr.OnSelectLanguage -= new UIMgr.SelectLanguageHndlr(SelectCreditObj);
        DataMgr.OnSelectCredit -= new DataMgr.SelectCreditHndlr(SelectCreditObj);
    }

    public void In()
    {
        canvas.interactable = true;
        canvas.blocksRaycasts = true;

        StartCoroutine(DoFadeIn());
    }

    public void Out()
    {
        canvas.interactable = false;
        canvas.blocksRaycasts = false;

        StartCoroutine(DoFadeOut());    
    }

    IEnumerator DoFadeOut()
    {
        CanvasGroup canvasGroup = GetComponent<CanvasGroup>();

        while (canvasGroup.alpha > 0 && !Credit_Central.instance.creditFlag)
        {
            canvasGroup.alpha -= Time.deltaTime * 2f;
            yield return null;
        }
        // Raised whether the fade reached 0 or was cut short by creditFlag turning true.
        OnInitCredit();
        yield return null;
    }

    IEnumerator DoFadeIn()
    {
        // After 0.4 s Credit_Central's fade, at 2 alpha per second, is about 80% done; this loop
        // then stops early if creditFlag is cleared.
        yield return new WaitForSeconds(0.4f);
        CanvasGroup canvasGroup = GetComponent<CanvasGroup>();

        while (canvasGroup.alpha < 1 && Credit_Central.instance.creditFlag)
        {
            canvasGroup.alpha += Time.deltaTime * 2f;
            yield return null;
        }

        yield return null;
    }
}
