/*
 * Fades this object's CanvasGroup while moving all five range detail panels, Level110_Me through
 * Level4150_Me, the opposite way. FadeIn sets DataMgr to the nothin state with blockBack on, fades
 * the five panels out, and after 0.4 s reactivates LevelSelect_Me's six children and starts
 * LevelsState.In before fading this group in; blockBack clears only when that fade ends. FadeOut
 * hides this group and starts the five panels' delayed fade-in.
 */
using UnityEngine;
using System.Collections;

public class LevelSelect_Back : MonoBehaviour {

	public static LevelSelect_Back instance = null;

	// Use this for initialization
	void Awake () {
		instance = this;
	}

	public void FadeOut()
	{
		CanvasGroup cg = GetComponent<CanvasGroup> ();
		cg.interactable = false;
		cg.blocksRaycasts = false;
		StartCoroutine (DoFadeOut ());

		Level110_Me.instance.In ();
		Level1120_Me.instance.In ();
		Level2130_Me.instance.In ();
		Level3140_Me.instance.In ();
		Level4150_Me.instance.In ();
	}

	public void FadeIn()
	{
		DataMgr.instance.gameState = DataMgr.GameState.nothin;
		DataMgr.instance.blockBack = true;
		if (SoundEffectMgr.instance.soundEffectOnFlag)
		{
			SoundEffectMgr.instance.source.PlayOneShot (SoundEffectMgr.instance.uiTouch, 1.0f);
		}
		Level110_Me.instance.Out ();
		Level1120_Me.instance.Out ();
		Level2130_Me.instance.Out ();
		Level3140_Me.instance.Out ();
		Level4150_Me.instance.Out ();
		StartCoroutine (DoFadeIn ());
	}

	IEnumerator DoFadeOut()
	{
		CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
		while (canvasGroup.alpha > 0.0f) {
			canvasGroup.alpha -= Time.deltaTime * 3.0f;
			yield return null;
		}
		canvasGroup.interactable = false;

		yield return null;
	}

	public IEnumerator DoFadeIn()
	{
		yield return new WaitForSeconds (0.4f);
		// LevelSelect_Me.childs must hold six objects; they are reactivated before LevelsState.In
		// so the cubes are present while their materials fade in.
		for(int a = 0; a < 6; a++)
		{
			LevelSelect_Me.instance.childs [a].SetActive (true);
		}
		LevelsState.instance.In ();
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
