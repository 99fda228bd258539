/*
 * Keeps the exit marker under the ball and reveals it on the goal event. Start caches and hides
 * every child. A coroutine then waits for an object tagged BALL and, each frame after that, copies
 * the ball's X and Z at a fixed height of 0.1.
 */
using UnityEngine;
using System.Collections;

public class EndingExitCtrl : MonoBehaviour {

	private Transform[] childs;
	int cnt;

	// Use this for initialization
	void Start () {

		cnt = transform.childCount;

		childs = new Transform[cnt];

		for (int i = 0; i < cnt; i++) {
			childs [i] = transform.GetChild (i);
			childs [i].gameObject.SetActive (false);
		}

		StartCoroutine (this.FollowingCharacter ());
	}

	IEnumerator FollowingCharacter(){
		Transform tr = GetComponent<Transform> ();
		while (GameObject.FindGameObjectWithTag ("BALL") == null) {
			yield return null;
		}

		Transform trBall = GameObject.FindGameObjectWithTag ("BALL").transform;
		float posZ = 0f;

		while (true) {
			float posX = trBall.position.x;
			posZ = trBall.position.z;

			tr.position = new Vector3(posX, 0.1f, posZ);
			yield return null;
		}
	}

	/// <summary>
	/// Reads the children cached in Start, so Start must have run before OnActiveGoal fires.
	/// </summary>
	private void ActiveAllChilds(){
		for (int i = 0; i < cnt; i++) {
			childs [i].gameObject.SetActive (true);
		}
	}

	void OnEnable () {
		EndingBallCtrl.OnActiveGoal += this.ActiveAllChilds;
	}

	void OnDisable () {
		EndingBallCtrl.OnActiveGoal -= this.ActiveAllChilds;
	}

}
