/*
 * Rocks this object about its local X axis while StrawCtrl.instance.animFlag is set, turning 0.3
 * degrees per physics step and reversing direction every 1.5 s via the TimeCtrl coroutine, which
 * runs for the object's lifetime.
 */
using UnityEngine;
using System.Collections;

public class MotherFeather : MonoBehaviour {

	public static MotherFeather instance = null;

	private Transform tr;

	public bool dir = true;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		tr = GetComponent<Transform> ();
		StartCoroutine (TimeCtrl ());
	}

	IEnumerator TimeCtrl()
	{
		while (true) 
		{
			yield return new WaitForSeconds (1.5f);
			dir = !dir;
		}
	}

	void FixedUpdate()
	{

		if (StrawCtrl.instance.animFlag) 
		{
			if (dir) 
			{
				tr.Rotate (Vector3.right, 0.3f, Space.Self);
			} 
			else 
			{
				tr.Rotate (Vector3.left, 0.3f, Space.Self);
			}
		}
	}
}
