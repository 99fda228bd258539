using UnityEngine;

/// <summary>
/// Keeps the marker on the plane z = 1.2, level with the character in x and y. It freezes while
/// holdTouchFlag is set.
/// </summary>
public class TargetForLine_Back : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameMgr.instance.holdTouchFlag) {
						transform.position = new Vector3(BallCtrl.instance.transform.position.x, BallCtrl.instance.transform.position.y, 1.2f);
				}
	}
}
