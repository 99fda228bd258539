/*
 * Fades this range panel's CanvasGroup out and Level110_Me's in when the range is opened, and the
 * reverse when it is left; FadeOut also calls LevelsState.Out, which stops cube input and fades
 * the cube materials.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Level110_Central : MonoBehaviour {

	public static Level110_Central instance = null;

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
		// Ends any fade-in still running so two coroutines never move alpha in opposite
		// directions.
		StopAllCoroutines ();
		StartCoroutine (DoFadeOut ());
		Level110_Me.instance.In ();

	}

	public void FadeIn()
	{
		CanvasGroup cg = GetComponent<CanvasGroup> ();
		cg.interactable = true;
		cg.blocksRaycasts = true; 
		Level110_Me.instance.Out ();
		StopAllCoroutines ();
		StartCoroutine (DoFadeIn ());
	}

	IEnumerator DoFadeOut()
	{
		CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
		while (canvasGroup.alpha > 0.0f) {
			// At 3 per second alpha empties in about 0.33 s, e.g. 20 frames at 60 fps, so this
			// panel is gone before Level110_Me's 0.4 s delay ends.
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
