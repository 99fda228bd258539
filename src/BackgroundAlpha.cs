/*
 * Keeps a static reference to the latest instance. GoTrans slowly fades its CanvasGroup to
 * transparent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BackgroundAlpha : MonoBehaviour
{

    public static BackgroundAlpha instance = null;

    void Awake()
    {
        instance = this;
    }

    public void GoTrans()
    {
        StartCoroutine(AlphaZero());
    }

    IEnumerator AlphaZero()
    {
        CanvasGroup canvasGroup = this.GetComponent<CanvasGroup>();
        while (canvasGroup.alpha > 0)
        {
            // At 0.03 per second, an alpha of 1 takes about 33 seconds to reach zero.
            canvasGroup.alpha -= Time.deltaTime * 0.03f;
            yield return null;
        }

        yield return null;
    }
}
