/*
 * Detail panel for Level110: In waits 0.4 s, fades the CanvasGroup to full at 3 per second, then
 * enables input and clears DataMgr.blockBack; Out disables input at once and fades the panel down.
 */
using UnityEngine;
using System.Collections;

public class Level110_Me : MonoBehaviour {

	public static Level110_Me instance = null;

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
		while (canvas.alpha > 0.0f) {
			canvas.alpha -= Time.deltaTime * 3.0f;
			yield return null;
		}

		yield return null;
	}

	IEnumerator DoFadeIn()
	{
		// Lets Level110_Central, which needs about a third of a second to fade out, clear first.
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
