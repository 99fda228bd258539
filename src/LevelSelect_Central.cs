/*
 * Fades the main screen's central CanvasGroup out when chapter selection opens and back in when it
 * closes, with LevelSelect_Me moving the other way. Both directions set DataMgr.blockBack: on the
 * way in it is cleared by LevelsState once the cubes have faded in, on the way back by DoFadeIn
 * here. The return to the main state is set by LevelSelect_Me's fade-out.
 */
using UnityEngine;
using System.Collections;

public class LevelSelect_Central : MonoBehaviour {

	public static LevelSelect_Central instance = null;

	void Awake()
	{
		instance = this;
	}

	public void FadeOut()
	{
		DataMgr.instance.blockBack = true;
		DataMgr.instance.gameState = DataMgr.GameState.chapterSelect;
		if (SoundEffectMgr.instance.soundEffectOnFlag)
		{
			SoundEffectMgr.instance.source.PlayOneShot (SoundEffectMgr.instance.uiTouch, 1.0f);
		}
		CanvasGroup cg = GetComponent<CanvasGroup> ();
		cg.blocksRaycasts = false;
		StartCoroutine (DoFadeOut ());
		LevelSelect_Me.instance.In ();
	}

	public void FadeIn()
	{
		DataMgr.instance.blockBack = true;
		if (SoundEffectMgr.instance.soundEffectOnFlag)
		{
			SoundEffectMgr.instance.source.PlayOneShot (SoundEffectMgr.instance.uiTouch, 1.0f);
		}
		LevelSelect_Me.instance.Out ();
		StartCoroutine (DoFadeIn ());
	}

	IEnumerator DoFadeOut()
	{
		CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
		canvasGroup.blocksRaycasts = false;
		while (canvasGroup.alpha > 0.0f) {
			canvasGroup.alpha -= Time.deltaTime * 3.0f;
			yield return null;
		}

		yield return null;
	}

	public IEnumerator DoFadeIn()
	{
		// Gives LevelSelect_Me, fading at 3 per second from full, about a third of a second to
		// vanish first.
		yield return new WaitForSeconds (0.4f);
		CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
		while (canvasGroup.alpha < 1.0f) {
			canvasGroup.alpha += Time.deltaTime * 3.0f;
			yield return null;
		}

		canvasGroup.interactable = true;
		canvasGroup.blocksRaycasts = true;
		DataMgr.instance.blockBack = false;
		yield return null;
	}
}
