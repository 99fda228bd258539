using UnityEngine;

/// <summary>
/// Keeps the marker on the plane y = -1.2, under the character. It freezes while holdTouchFlag is
/// set.
/// </summary>
public class TargetForLine_Down : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameMgr.instance.holdTouchFlag) {
						transform.position = new Vector3 (BallCtrl.instance.transform.position.x, -1.2f, BallCtrl.instance.transform.position.z);
				}
	}
}
