/*
 * Shows a two-page special chapter intro on a UI canvas when the saved PlayStoryFlag is 1,
 * blocking game control meanwhile. Start sets Korean or English text and launches PlayIntro, which
 * fades the canvas in and waits for a touch after each page. Control is then restored and the
 * object hidden; a flag of 0 skips straight to that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IntroSpecialChapter : MonoBehaviour
{
	public GameObject textObj;
	public GameObject continueObj;

	private CanvasGroup canvas;
	private Text txt, continueTxt;

	private StructTexts st;

	private int PlayStoryFlag;

	private void Start()
	{
		// A missing key defaults to 1; values other than 0 or 1 match neither branch.
		PlayStoryFlag = PlayerPrefs.GetInt ("PlayStoryFlag", 1);

		if (PlayStoryFlag == 1) {
			GameMgr.instance.controllable = false;

			st = new StructTexts (true);

			txt = textObj.GetComponent<Text>();
			continueTxt = continueObj.GetComponent<Text>();

			canvas = GetComponent<CanvasGroup>();
			canvas.alpha = 0;

			if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
			{
				txt.resizeTextForBestFit = false;

				txt.text = st.chS_text1_KR;
				continueTxt.text = st.continueText_KR;
			}

			else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
			{
				txt.resizeTextForBestFit = true;

				txt.text = st.chS_text1_ENG;
				continueTxt.text = st.continueText_ENG;
			}

			continueObj.SetActive (false);

			StartCoroutine (PlayIntro ());
		} 

		else if (PlayStoryFlag == 0) {
			GameMgr.instance.controllable = true;
			this.gameObject.SetActive (false);
		}
	}

	IEnumerator PlayIntro()
	{
		yield return new WaitForSeconds (0.5f);

		float alpha = canvas.alpha;

		// At 6 per second the fade lasts about a sixth of a second at any frame rate.
		while (alpha < 1) {
			alpha = canvas.alpha;
			alpha += Time.deltaTime * 6f;
			canvas.alpha = alpha;

			yield return null;
		}

		yield return new WaitForSeconds (0.5f);

		continueObj.SetActive (true);

		// Polls each frame; only a touch, not mouse or keys, advances the page.
		while (Input.touches.Length == 0)
			yield return null;

		continueObj.SetActive (false);

		if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)				
			txt.text = st.chS_text2_KR;
		else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
			txt.text = st.chS_text2_ENG;
			
		// This pause stops a short touch from the first page passing the next wait at once.
		yield return new WaitForSeconds (0.5f);

		continueObj.SetActive (true);

		while (Input.touches.Length == 0)
			yield return null;

		continueObj.SetActive (false);
		GameMgr.instance.controllable = true;
		this.gameObject.SetActive (false);
	}
}
