/*
 * Enters and leaves the Level4150 range: on FadeOut this group loses input and fades,
 * LevelsState.Out hides the cubes and Level4150_Me.In starts; on FadeIn input returns here
 * immediately while Level4150_Me.Out hides the detail panel.
 */
using UnityEngine;
using System.Collections;

public class Level4150_Central : MonoBehaviour {

	public static Level4150_Central instance = null;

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
		// Cancels the opposite fade so only one coroutine drives alpha.
		StopAllCoroutines ();
		StartCoroutine (DoFadeOut ());
		Level4150_Me.instance.In ();
	}

	public void FadeIn()
	{
		CanvasGroup cg = GetComponent<CanvasGroup> ();
		cg.interactable = true;
		cg.blocksRaycasts = true; 
		Level4150_Me.instance.Out ();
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

	/// <summary>
	/// Starts from wherever alpha was left, so an interrupted fade-out resumes upward from its
	/// current value.
	/// </summary>
	public IEnumerator DoFadeIn()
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
