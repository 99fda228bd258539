/*
 * Switches between this object's settings panel and the panel named CanvasLanguage instantly, with
 * no fade, by setting each CanvasGroup's alpha, raycast blocking and interactivity, and records
 * the matching DataMgr game state. Start hides both; OnClickLanguage shows only the language panel
 * and OnClickBack shows only the settings panel.
 */
using UnityEngine;

public class LanguageSetting : MonoBehaviour {

	public delegate void TouchHandler();
	/// <summary>
	/// Raised on each click only while SoundEffectMgr reports sound effects on.
	/// </summary>
	public static event TouchHandler playUI;

	public static LanguageSetting instance = null;

	private CanvasGroup canvas;
	private CanvasGroup languageCanvas;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		canvas = this.GetComponent<CanvasGroup>();
		// Looked up by object name, so an active object called CanvasLanguage with a CanvasGroup
		// must exist when Start runs.
		languageCanvas = GameObject.Find("CanvasLanguage").GetComponent<CanvasGroup>();
		canvas.alpha = 0.0f;
		canvas.blocksRaycasts = false;
		canvas.interactable = false;
		languageCanvas.alpha = 0.0f;
		languageCanvas.blocksRaycasts = false;
		languageCanvas.interactable = false;
	}

	public void OnClickLanguage()
	{
		if (SoundEffectMgr.instance.soundEffectOnFlag) 
		{
			playUI ();
		}
		DataMgr.instance.gameState = DataMgr.GameState.language;

		this.canvas.alpha = 0.0f;
		this.canvas.blocksRaycasts = false;
		this.canvas.interactable = false;
		this.languageCanvas.alpha = 1.0f;
		this.languageCanvas.blocksRaycasts = true;
		this.languageCanvas.interactable = true;
	}

	public void OnClickBack()
	{
		if (SoundEffectMgr.instance.soundEffectOnFlag) 
		{
			playUI ();
		}
		this.canvas.alpha = 1.0f;
		this.canvas.blocksRaycasts = true;
		this.canvas.interactable = true;
		this.languageCanvas.alpha = 0.0f;
		this.languageCanvas.blocksRaycasts = false;
		this.languageCanvas.interactable = false;
		DataMgr.instance.gameState = DataMgr.GameState.setting;
	}
}
