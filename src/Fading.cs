/*
 * Draws a full-screen texture whose alpha moves by fadeDir × fadeSpeed per second, clamped to
 * [0,1]. It starts opaque with fadeDir -1, so each loaded scene fades in.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public class Fading : MonoBehaviour {
	public delegate void OnlyOneTab();
	public Texture2D fadeOutTexture;	
	public float fadeSpeed = 1f;		

	private int drawDepth = -1000;		
	private float alpha = 1f;
	private int fadeDir = -1; 			

	public static event OnlyOneTab OnOnlyOneTab;

	void OnGUI () {
		
		alpha += fadeDir * fadeSpeed * Time.deltaTime;	
		alpha = Mathf.Clamp01(alpha);	

		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);

		GUI.depth = drawDepth;

		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);	
	}



	/// <summary>
	/// A direction of 1 fades to opaque and -1 fades to clear. Past build index 1, it raises
	/// OnOnlyOneTab during levelSelect, and a fade to opaque sets the state to nothin. It returns
	/// fadeSpeed; at speed 1 a full fade takes one second.
	/// </summary>
	public float BeginFade(int direction) {
		if (SceneManager.GetActiveScene ().buildIndex > 1 && DataMgr.instance.gameState == DataMgr.GameState.levelSelect) {
			OnOnlyOneTab();
		}

		fadeDir = direction;

		if (SceneManager.GetActiveScene ().buildIndex > 1 && fadeDir == 1) {
			DataMgr.instance.gameState = DataMgr.GameState.nothin;
		}

		return(fadeSpeed);
	}

	void OnEnable(){
		SceneManager.sceneLoaded += OnLevelFinishedLoading;
	} 
	void OnDisable(){
		SceneManager.sceneLoaded -= OnLevelFinishedLoading;
	}

	void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode) {

		BeginFade (-1);
	}
}
