/*
 * Level4150 detail panel: In waits 0.4 s for the range panel to leave, fades alpha to 1 at 3 per
 * second, then enables input and clears DataMgr.blockBack; Out removes input first and fades alpha
 * to 0.
 */
using UnityEngine;
using System.Collections;

public class Level4150_Me : MonoBehaviour {

	public static Level4150_Me instance = null;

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
		// Unlocks back navigation only once the panel can take input.
		DataMgr.instance.blockBack = false;
		yield return null;
	}

}
