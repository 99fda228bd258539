/*
 * Settings panel paired with Setting_Central. Awake turns its input off; In waits 0.4 s, raises
 * alpha while settingFlag stays true, then enables input and enters the setting state. Out cuts
 * input at once and fades the panel down while the flag stays false.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Setting_Me : MonoBehaviour {

	public static Setting_Me instance = null;

	void Awake()
	{
		instance = this;
		canvas = GetComponent<CanvasGroup> ();
		canvas.interactable = false;
		canvas.blocksRaycasts = false;
	}

	private CanvasGroup canvas;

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
		// Stops early if settings are reopened, leaving alpha where it is for the new fade-in to
		// continue from.
		while (canvasGroup.alpha > 0.0f && !Setting_Central.instance.settingFlag) {
			canvasGroup.alpha -= Time.deltaTime * 2.0f;
			yield return null;
		}

		yield return null;
	}

	IEnumerator DoFadeIn()
	{
		yield return new WaitForSeconds (0.4f);

		CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
		while (canvasGroup.alpha < 1.0f && Setting_Central.instance.settingFlag) {
			canvasGroup.alpha += Time.deltaTime * 2.0f;
			yield return null;
		}
		// Settings closed again before the panel came in: it stays hidden and takes no input.
		if (!Setting_Central.instance.settingFlag)
			yield break;
		DataMgr.instance.gameState = DataMgr.GameState.setting;
		canvas.interactable = true;
		canvas.blocksRaycasts = true;
		yield return null;
	}
}
