/*
 * Fades this menu panel out to reveal the credits and back again, working with Credit_Me through
 * the shared creditFlag. FadeOut marks the credit state, raises OnScroll and starts both fades;
 * FadeIn reverses them and restores the main state only when its own fade completes uninterrupted.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Credit_Central : MonoBehaviour {

    // Singleton
    [HideInInspector]
    static public Credit_Central instance = null;

    // Delegate
    public delegate void ScrollingHndlr();
    public static event ScrollingHndlr OnScroll;

    // Flag
    public bool creditFlag;

    void Awake()
    {
        instance = this;
    }

    public void FadeOut()
    {
        if (SoundEffectMgr.instance.soundEffectOnFlag)
        {
            SoundEffectMgr.instance.source.PlayOneShot(SoundEffectMgr.instance.uiTouch, 1.0f);
        }

        DataMgr.instance.gameState = DataMgr.GameState.credit;

        OnScroll();

        // Set before the coroutine starts, since its loop runs only while creditFlag is true, and
        // Credit_Me's fades read the same flag.
        creditFlag = true;
        StartCoroutine(DoFadeOut());

        Credit_Me.instance.In();
    }

    public void FadeIn()
    {
        if (SoundEffectMgr.instance.soundEffectOnFlag)
        {
            SoundEffectMgr.instance.source.PlayOneShot(SoundEffectMgr.instance.uiTouch, 1.0f);
        }

        creditFlag = false;

        Credit_Me.instance.Out();
        StartCoroutine(DoFadeIn());   
    }

    IEnumerator DoFadeOut()
    {
        CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
        canvasGroup.blocksRaycasts = false;

        while (canvasGroup.alpha > 0 && creditFlag)
        {
            // Alpha falls 2 per second, so a fade from 1 to 0 takes about 0.5 s.
            canvasGroup.alpha -= Time.deltaTime * 2f;
            yield return null;
        }
        yield return null;
    }

    IEnumerator DoFadeIn()
    {
        CanvasGroup canvasGroup = GetComponent<CanvasGroup>();

        while (canvasGroup.alpha < 1 && !creditFlag)
        {
            canvasGroup.alpha += Time.deltaTime * 2f;
            yield return null;
        }
        // A FadeOut during this fade sets creditFlag again; exit without re-enabling input or
        // resetting the state.
        if (creditFlag)
            yield break;

        canvasGroup.blocksRaycasts = true;

        DataMgr.instance.gameState = DataMgr.GameState.main;

        yield return null;
    }
}
