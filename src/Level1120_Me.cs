/*
 * Shows the Level1120 detail panel after a 0.4 s delay and hides it on request, fading alpha by 3
 * per second each way; input is enabled only after a full fade-in, which also clears
 * DataMgr.blockBack.
 */
using UnityEngine;
using System.Collections;

public class Level1120_Me : MonoBehaviour {

	public static Level1120_Me instance = null;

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
		// Input goes off before the fade starts, so the panel stops taking clicks immediately.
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
