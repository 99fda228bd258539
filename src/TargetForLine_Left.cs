using UnityEngine;

/// <summary>
/// Keeps the marker on the plane x = -1.2, level with the character in y and z. It freezes while
/// holdTouchFlag is set.
/// </summary>
public class TargetForLine_Left : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameMgr.instance.holdTouchFlag) {
						transform.position = new Vector3 (-1.2f, BallCtrl.instance.transform.position.y, BallCtrl.instance.transform.position.z);
				}

	}
}
