/*
 * Button handlers for the game's menus, all working through the shared R_GameMgr instance. The
 * start and main-menu buttons run that manager's fade coroutine to switch game state. The menu
 * button opens a popup and ramps up blur on the camera for the current state, and the exit button
 * undoes those steps. Several handlers are empty.
 */
using UnityEngine;
using System.Collections;


public class R_UIBtnMgr : MonoBehaviour {

	public void OnClickStart()
	{
		StartCoroutine (R_GameMgr.instance.FadeScreen (false, 0.0f, 0.0f, false, true, R_GameMgr.GameState.levelSelect));

	}
		
	public void OnClickMenu()
	{
		// Must be set before the blur coroutine starts, because its loop runs only while this flag
		// is true.
		R_GameMgr.instance.isPopup = true;
		R_GameMgr.instance.popupMenuUI.SetActive (true);
		// Turns off level-select input while the popup is open, so it does not react behind the
		// popup.
		R_GameMgr.instance.cameraLevelSelect.GetComponent<R_LevelSelectInput> ().enabled = false;
		StartCoroutine (BlurBackground ());
	}
	public void OnClickMenuExit()
	{
		// Clearing the flag ends a running blur loop on its next frame, so that loop cannot
		// overwrite the reset done below.
		R_GameMgr.instance.isPopup = false;
		R_GameMgr.instance.popupMenuUI.SetActive (false);
		R_GameMgr.instance.cameraLevelSelect.GetComponent<R_LevelSelectInput> ().enabled = true;
		ReleaseBlurCamera ();

	}

	private void ReleaseBlurCamera()
	{
		GameObject camera = null;
		if (R_GameMgr.instance.gameState == R_GameMgr.GameState.levelSelect) {
			camera = R_GameMgr.instance.cameraLevelSelect;
		} else {
			camera = R_GameMgr.instance.cameraMain;
		}

		camera.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized> ().blurSize = 2.0f;
		camera.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized> ().enabled = false;
	}

	IEnumerator BlurBackground()
	{
		GameObject camera = null;
		if (R_GameMgr.instance.gameState == R_GameMgr.GameState.levelSelect) {
			camera = R_GameMgr.instance.cameraLevelSelect;
		} else {
			camera = R_GameMgr.instance.cameraMain;
		}

		camera.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized> ().enabled = true;
		camera.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized> ().blurSize = 0.0f;
		float blurSize = camera.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized> ().blurSize;
		// At 3 units per second, blur climbs from 0 past 2.3 in about 0.77 seconds, which is
		// roughly 46 frames at 60 fps.
		while (blurSize < 2.3f && R_GameMgr.instance.isPopup) {
			blurSize += Time.deltaTime * 3.0f;
			camera.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized> ().blurSize = blurSize;
			yield return null;
		}
	}

	public void OnClickMusic()
	{
	}
	public void OnClickSound()
	{
	}
	public void OnClickVib()
	{
	}
	public void OnClickGoMain()
	{
		StartCoroutine (R_GameMgr.instance.FadeScreen (false, 0.0f, 0.0f, false, true, R_GameMgr.GameState.main));
	}

	public void OnClickHomePage()
	{
	}
	public void OnClickFacebook()
	{
	}
	public void OnClickCredit()
	{
	}
}
