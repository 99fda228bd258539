/*
 * Chapter-selection panel: In waits 0.4 s, activates its six child objects, starts LevelsState's
 * cube fade-in and then fades this group in and enables input. Out disables input, starts
 * LevelsState's fade-out and fades the group, setting the game state back to main only once alpha
 * reaches zero.
 */
using UnityEngine;
using System.Collections;

public class LevelSelect_Me : MonoBehaviour {

	public static LevelSelect_Me instance = null;

	private CanvasGroup canvas;
	/// <summary>
	/// Must hold six set objects: loops here, in LevelSelect_Back and in LevelsState index 0
	/// through 5.
	/// </summary>
	public GameObject[] childs = new GameObject[6];

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		canvas = GetComponent<CanvasGroup> ();
	}

	public void In()
	{
		
		StartCoroutine (DoFadeIn ());
	}

	public void Out()
	{
		canvas.interactable = false;
		canvas.blocksRaycasts = false;
		StartCoroutine (DoFadeOut ());
	}

	IEnumerator DoFadeOut()
	{

		LevelsState.instance.Out ();
		while (canvas.alpha > 0.0f) {
			canvas.alpha -= Time.deltaTime * 3.0f;
			yield return null;
		}
		DataMgr.instance.gameState = DataMgr.GameState.main;
		yield return null;
	}

	IEnumerator DoFadeIn()
	{
		yield return new WaitForSeconds (0.4f);
		for(int a = 0; a < 6; a++)
		{
			childs [a].SetActive (true);
		}
		LevelsState.instance.In ();
		while (canvas.alpha < 1.0f) {
			canvas.alpha += Time.deltaTime * 3.0f;
			yield return null;
		}
		canvas.interactable = true;
		canvas.blocksRaycasts = true; 
		yield return null;
	}
}
