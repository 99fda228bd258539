/*
 * Opens and closes the Level1120 range: FadeOut hides this group, calls LevelsState.Out and hands
 * over to Level1120_Me; FadeIn restores input here and asks Level1120_Me to fade out.
 */
using UnityEngine;
using System.Collections;

public class Level1120_Central : MonoBehaviour {

	public static Level1120_Central instance = null;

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
		// Cancels a running DoFadeIn so it cannot raise alpha while DoFadeOut lowers it.
		StopAllCoroutines ();
		StartCoroutine (DoFadeOut ());
		Level1120_Me.instance.In ();
	}

	public void FadeIn()
	{
		CanvasGroup cg = GetComponent<CanvasGroup> ();
		cg.interactable = true;
		cg.blocksRaycasts = true; 
		Level1120_Me.instance.Out ();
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
	/// FadeIn has already re-enabled raycasts and interactivity, so the group takes clicks while it
	/// is still fading in.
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
