/*
 * Level3140 range panel: FadeOut blocks input on this CanvasGroup, fades it out, fades out the
 * chapter cubes via LevelsState.Out and starts Level3140_Me's delayed fade-in; FadeIn re-enables
 * input at once and swaps the two panels back.
 */
using UnityEngine;
using System.Collections;

public class Level3140_Central : MonoBehaviour {

	public static Level3140_Central instance = null;

	void Awake()
	{
		instance = this;
	}

	public void FadeOut()
	{
		LevelsState.instance.Out ();

		if (SoundEffectMgr.instance.soundEffectOnFlag)
		{
			SoundEffectMgr.instance.source.PlayOneShot (SoundEffectMgr.instance.uiTouch, 1.0f);
		}

		CanvasGroup cg = GetComponent<CanvasGroup> ();
		cg.interactable = false;
		cg.blocksRaycasts = false;
		// StopAllCoroutines covers only this component, so Level3140_Me's own fades keep running.
		StopAllCoroutines ();
		StartCoroutine (DoFadeOut ());
		Level3140_Me.instance.In ();
	}

	public void FadeIn()
	{
		CanvasGroup cg = GetComponent<CanvasGroup> ();
		cg.interactable = true;
		cg.blocksRaycasts = true; 
		Level3140_Me.instance.Out ();
		StopAllCoroutines ();
		StartCoroutine (DoFadeIn ());
	}

	IEnumerator DoFadeOut()
	{
		CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
		while (canvasGroup.alpha > 0.0f) {
			// A full fade at 3 per second lasts about 0.33 s, shorter than the 0.4 s Level3140_Me
			// waits before appearing.
			canvasGroup.alpha -= Time.deltaTime * 3.0f;
			yield return null;
		}

		yield return null;
	}

	IEnumerator DoFadeIn()
	{
		CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
		while (canvasGroup.alpha < 1.0f) {
			canvasGroup.alpha += Time.deltaTime * 3.0f;
			yield return null;
		}
		canvasGroup.interactable = true;
		yield return null;
	}
}
