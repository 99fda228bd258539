/*
 * Moves between the range overview and the Level2130 detail panel: FadeOut plays the UI touch
 * sound when effects are on, hides this group and the chapter cubes and starts Level2130_Me.In;
 * FadeIn does the reverse through Level2130_Me.Out.
 */
using UnityEngine;
using System.Collections;

public class Level2130_Central : MonoBehaviour {

	public static Level2130_Central instance = null;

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
		// Without this, a fade-in started by FadeIn would keep raising alpha against the fade-out.
		StopAllCoroutines ();
		StartCoroutine (DoFadeOut ());
		Level2130_Me.instance.In ();
	}

	public void FadeIn()
	{
		CanvasGroup cg = GetComponent<CanvasGroup> ();
		cg.interactable = true;
		cg.blocksRaycasts = true; 
		Level2130_Me.instance.Out ();
		StopAllCoroutines ();
		StartCoroutine (DoFadeIn ());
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
		CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
		while (canvasGroup.alpha < 1.0f) {
			// Each frame adds deltaTime times 3, e.g. 0.05 at 60 fps, so alpha reaches 1 in about
			// 20 frames.
			canvasGroup.alpha += Time.deltaTime * 3.0f;
			yield return null;
		}
		canvasGroup.interactable = true;
		yield return null;
    }
}
