/*
 * Fades a set of materials in and out together while gating chapter-cube input. Each step reads
 * material[0]'s alpha, moves it 2.5 per second and writes that value into every material, so
 * material[0] sets the pace and the array needs at least one entry. In ends by restoring the
 * chapterSelect state, clearing blockBack, matching MainCubeCtrl's target rotation to the cube's
 * and re-enabling MainInputCtrl; Out cuts input first and, once faded, deactivates
 * LevelSelect_Me's six children.
 */
using UnityEngine;
using System.Collections;

public class LevelsState : MonoBehaviour {

	public static LevelsState instance;

	private Transform tr;

	public Material[] material;

	/// <summary>
	/// False while a fade-in runs; set true only when FadeIn completes.
	/// </summary>
	public bool selectable;

	void Awake()
	{
		for (int k = 0; k < material.Length; k++) 
		{
			// Starts every material fully transparent, keeping its RGB, so the first In fades up
			// from zero.
			material [k].SetColor ("_Color", new Color(material[k].color.r, material[k].color.g, material[k].color.b, 0f));
		}
		instance = this;
		selectable = false;
	}
	// Use this for initialization
	void Start () {
		tr = GetComponent<Transform> ();
	}

	public void In()
	{
		StartCoroutine (FadeIn ());
	}

	IEnumerator FadeIn()
	{
		selectable = false;
		while (material[0].color.a < 1.0f) 
		{
			float al = material [0].color.a;
			al += Time.deltaTime * 2.5f;

			for (int i = 0; i < material.Length; i++) 
			{
				material [i].SetColor ("_Color", new Color(material[i].color.r, material[i].color.g, material[i].color.b, al));
			}
			yield return null;

		}
		// The loop can overshoot, e.g. 0.98 plus a 0.05 step gives 1.03, so the final alpha is
		// pinned to exactly 1.
		for (int i = 0; i < material.Length; i++) 
		{
			material [i].SetColor ("_Color", new Color(material[i].color.r, material[i].color.g, material[i].color.b, 1f));
		}
		DataMgr.instance.blockBack = false;
		DataMgr.instance.gameState = DataMgr.GameState.chapterSelect;
		MainCubeCtrl.instance.target.rotation = MainCubeCtrl.instance.cube.rotation;
		MainInputCtrl.instance.controllable = true;
		selectable = true;
	}

	public void Out()
	{
		MainInputCtrl.instance.controllable = false;
		StartCoroutine (FadeOut ());
	}

	IEnumerator FadeOut()
	{
		while (material[0].color.a > 0.0f) 
		{
			float al = material [0].color.a;
			al -= Time.deltaTime * 2.5f;

			for (int i = 0; i < material.Length; i++) 
			{
				material [i].SetColor ("_Color", new Color(material[i].color.r, material[i].color.g, material[i].color.b, al));
			}

			yield return null;

		}
		for (int a = 0; a < 6; a++) {
			LevelSelect_Me.instance.childs [a].SetActive (false);
		}
		// Pins alpha to exactly 0 after the loop, which may stop slightly below it.
		for (int i = 0; i < material.Length; i++) 
		{
			material [i].SetColor ("_Color", new Color(material[i].color.r, material[i].color.g, material[i].color.b, 0f));
		}

	}

}
