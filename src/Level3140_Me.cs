/*
 * Level3140 detail panel: Start caches the CanvasGroup, In fades it in after 0.4 s and only then
 * enables input and clears DataMgr.blockBack, and Out disables input immediately before fading it
 * out.
 */
using UnityEngine;
using System.Collections;

public class Level3140_Me : MonoBehaviour {

	public static Level3140_Me instance = null;

	private CanvasGroup canvas;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		canvas = GetComponent<CanvasGroup> ();
	}

	public void In()
	{
		StartCoroutine (DoFadeIn ());
	}

	public void Out()
	{
		canvas.interactable = false;
		canvas.blocksRaycasts = false;
		StartCoroutine (DoFadeOut ());
	}

	IEnumerator DoFadeOut()
	{
		CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
		while (canvasGroup.alpha > 0.0f) {
			canvasGroup.alpha -= Time.deltaTime * 3.0f;
			yield return null;
		}

		yield return null;
	}

	IEnumerator DoFadeIn()
	{
		yield return new WaitForSeconds (0.4f);
		// At 3 per second alpha goes from 0 to 1 in about a third of a second after the wait.
		while (canvas.alpha < 1.0f) {
			canvas.alpha += Time.deltaTime * 3.0f;
			yield return null;
		}
		canvas.interactable = true;
		canvas.blocksRaycasts = true; 
		DataMgr.instance.blockBack = false;
		yield return null;
	}

}
