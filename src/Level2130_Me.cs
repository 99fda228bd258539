/*
 * Level2130 detail panel driven by Level2130_Central: In fades it up after 0.4 s and then enables
 * input and clears DataMgr.blockBack, while Out drops input at once and fades it down.
 */
using UnityEngine;
using System.Collections;

public class Level2130_Me : MonoBehaviour {

	public static Level2130_Me instance = null;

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
		while (canvas.alpha < 1.0f) {
			canvas.alpha += Time.deltaTime * 3.0f;
			yield return null;
		}
		canvas.interactable = true;
		canvas.blocksRaycasts = true; 
		// Clearing blockBack here lets back navigation work again once the panel is fully shown.
		DataMgr.instance.blockBack = false;
		yield return null;
	}

}
