/*
 * Points the ending-scene camera at whatever the ball and UI events choose. Narrative and reset
 * events aim it at the ball, and direction events aim it at the left or right marker or back at
 * the ball. A zoom-out event eases it toward a fixed wide pose. Start publishes the static
 * instance and raises OnCurruntLevel once the camera exists.
 */
using UnityEngine;
using System.Collections;

public class EndingCameraCtrl : MonoBehaviour {


	public delegate void CurruntLevel();
	public static EndingCameraCtrl instance;

	public static event CurruntLevel OnCurruntLevel;

	Transform tr;
	Transform target;

	float posX = 0f;

	public GameObject left;
	public GameObject right;

	public Coroutine following;


	// Use this for initialization
	void Start () {

		instance = this;

		tr = GetComponent<Transform> ();

		OnCurruntLevel ();
	}

	void OnEnable () {
		EndingBallCtrl.OnNarrative += this.Initialize;
		EndingBallCtrl.OnOrientedDir += this.DirCtrl;
		EndingBallCtrl.OnResetTarget += this.ResetTarget;
		EndingUI.OnZoomout += this.StartZoomout;
	}

	void OnDisable () {
		EndingBallCtrl.OnNarrative -= this.Initialize;
		EndingBallCtrl.OnOrientedDir -= this.DirCtrl;
		EndingBallCtrl.OnResetTarget -= this.ResetTarget;
		EndingUI.OnZoomout -= this.StartZoomout;	
	}

	private void ResetTarget(){
		target = EndingBallCtrl.instance.GetComponent<Transform> ();
	}

	/// <summary>
	/// A positive dir picks the right marker, a negative dir picks the left marker, and zero picks
	/// the ball itself.
	/// </summary>
	private void DirCtrl(int dir){

		if (dir > 0) {
			target = this.right.transform;
		} else if (dir < 0) {
			target = this.left.transform;
		} else {
			target = EndingBallCtrl.instance.GetComponent<Transform> ();
		}
	}

	private void Initialize(){
		target = EndingBallCtrl.instance.GetComponent<Transform> ();
	}


	private void StartZoomout(){
		StartCoroutine (ZoomoutCam ());
	}


	/// <summary>
	/// Each frame closes 1.5×deltaTime of the remaining gap, so the motion slows near the pose; at
	/// 60 fps that is about 2.5% per frame. The loop has no exit, so it holds the pose for as long
	/// as the coroutine runs.
	/// </summary>
	IEnumerator ZoomoutCam(){
		Vector3 newPos = new Vector3 (0f, 13.5f, -33f);
		Quaternion newAngle = Quaternion.Euler (new Vector3 (20f, 0f, 0f)); 

		while (true) {
			tr.position = Vector3.Lerp (tr.position, newPos, Time.deltaTime * 1.5f);
			tr.rotation = Quaternion.Lerp (tr.rotation, newAngle, Time.deltaTime * 1.5f);

			yield return null;

		}
	}

	IEnumerator FollowingCam(){

		float y = tr.position.y;
		float z = tr.position.z;
		
		while (true) {
			float targetX = target.position.x;
			float posX = tr.position.x;


			// Camera X follows the target but stays within [-4, 4]. For example, a target at x=7
			// pulls the camera toward 4.
			if (targetX > 4f) {
				posX = Mathf.Lerp (posX, 4f, Time.deltaTime * 5f);
			} else if (targetX < -4f) {
				posX = Mathf.Lerp (posX, -4f, Time.deltaTime * 5f);
			} else {
				posX = Mathf.Lerp (posX, targetX, Time.deltaTime * 5f);
			}

			tr.position = new Vector3 (posX, y, z);
			yield return null;
		}
	}
}
