/*
 * Fades the main screen's settings button group out while Setting_Me fades the settings panel in,
 * and reverses on close. settingFlag is shared state: both classes' fade loops recheck it every
 * frame, so reopening or closing mid-fade stops the stale coroutine. DataMgr sits in the nothin
 * state until a fade completes and sets main or setting.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Setting_Central : MonoBehaviour {

	public static Setting_Central instance = null;


	// Use this for initialization
	void Awake () {
		instance = this;
	}

	/// <summary>
	/// True from FadeOut until FadeIn; read by Setting_Me each frame.
	/// </summary>
	public bool settingFlag;

	public void FadeOut()
	{
		settingFlag = true;
		if (SoundEffectMgr.instance.soundEffectOnFlag)
		{
			SoundEffectMgr.instance.source.PlayOneShot (SoundEffectMgr.instance.uiTouch, 1.0f);
		}
		DataMgr.instance.gameState = DataMgr.GameState.nothin;
		StartCoroutine (DoFadeOut ());
		Setting_Me.instance.In ();

	}

	public void FadeIn()
	{
		if (SoundEffectMgr.instance.soundEffectOnFlag)
		{
			SoundEffectMgr.instance.source.PlayOneShot (SoundEffectMgr.instance.uiTouch, 1.0f);
		}
		settingFlag = false;
		DataMgr.instance.gameState = DataMgr.GameState.nothin;
		Setting_Me.instance.Out ();
		StartCoroutine (DoFadeIn ());
	}

	IEnumerator DoFadeOut()
	{
		CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
		canvasGroup.blocksRaycasts = false;
		while (canvasGroup.alpha > 0.0f && settingFlag) {
			// At 2 per second a full fade takes half a second, so it is still running when
			// Setting_Me's 0.4 s delay ends.
			canvasGroup.alpha -= Time.deltaTime * 2.0f;
			yield return null;
		}

		yield return null;
	}

	IEnumerator DoFadeIn()
	{
		CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
		while (canvasGroup.alpha < 1.0f && !settingFlag) {
			canvasGroup.alpha += Time.deltaTime * 2.0f;
			yield return null;
		}
		// Settings reopened before the button came back: it stays hidden and the state is left to them.
		if (settingFlag)
			yield break;
		canvasGroup.blocksRaycasts = true;
		DataMgr.instance.gameState = DataMgr.GameState.main;
		yield return null;
	}
}
