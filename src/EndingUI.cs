/*
 * Runs the ending text sequence. Start hides both texts and fills them with Korean or English
 * strings, chosen by DataMgr's language. On OnNarrative, a coroutine fades in text one and waits
 * for a touch, then fades in text two and waits for another touch. It then starts the ball's input
 * coroutine, raises OnZoomout, and fades both texts out after one second.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndingUI : MonoBehaviour {

	public delegate void zoomOutHndlr ();
	public GameObject txtObj1;
	public GameObject txtObj2;

	Text txt1;
	Text txt2;

	StructTexts st;

	public static event zoomOutHndlr OnZoomout;

	// Use this for initialization
	void Start () {
		st = new StructTexts(true);
		txt1 = txtObj1.GetComponent<Text> ();
		txt2 = txtObj2.GetComponent<Text> ();

		// Alpha 0 hides both texts. The second text takes the first text's RGB.
		txt1.color = new Color (txt1.color.r, txt1.color.g, txt1.color.b, 0f);
		txt2.color = new Color (txt1.color.r, txt1.color.g, txt1.color.b, 0f);

		if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean) {
			txt1.text = st.Ed_text1_KR;
			txt2.text = st.Ed_text2_KR;
		} else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english) {
			txt1.text = st.Ed_text1_ENG;
			txt2.text = st.Ed_text2_ENG;
		}
	}

	System.Collections.IEnumerator Co_ShowTexts(){
		
		float r = txt1.color.r;
		float g = txt1.color.g;
		float b = txt1.color.b;
		float a = txt1.color.a;



		// Alpha rises by 2 per second, so each fade-in takes about half a second. The assignment
		// after the loop drops any overshoot above 1.
		while (a < 1f) {
			a = txt1.color.a;
			a += Time.deltaTime * 2f;
			txt1.color = new Color (r, g, b, a);
			yield return null;
		}

		txt1.color = new Color (r, g, b, 1f);

		while (Input.touches.Length == 0) {
			yield return null;
		}

		r = txt2.color.r;
		g = txt2.color.g;
		b = txt2.color.b;
		a = txt2.color.a;

		while (a < 1f) {
			a = txt2.color.a;
			a += Time.deltaTime * 2f;
			txt2.color = new Color (r, g, b, a);
			yield return null;
		}

		txt2.color = new Color (r, g, b, 1f);

		while (Input.touches.Length == 0) {
			yield return null;
		}

		EndingBallCtrl.instance.inputCoroutine = StartCoroutine (EndingBallCtrl.instance.InputSystem ());
		OnZoomout ();
		yield return new WaitForSeconds (1f);

		a = txt1.color.a;
		// This fade runs at 1 per second. It applies the RGB last read from text two to both
		// texts.
		while (a > 0f) {
			a = txt1.color.a;
			a -= Time.deltaTime * 1f;
			txt1.color = new Color (r, g, b, a);
			txt2.color = new Color (r, g, b, a);
			yield return null;
		}

		txt1.color = new Color (r, g, b, 0f);
		txt2.color = new Color (r, g, b, 0f);


	}

	private void ShowTexts(){
		StartCoroutine (Co_ShowTexts());
	}

	void OnEnable () {
		EndingBallCtrl.OnNarrative += this.ShowTexts;
	}

	void OnDisable () {
		EndingBallCtrl.OnNarrative -= this.ShowTexts;
	}



}
