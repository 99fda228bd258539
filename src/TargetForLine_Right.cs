using UnityEngine;

/// <summary>
/// Moves to a fixed x of 1.2 while tracking the ball's y and z, and stays put during a held touch.
/// </summary>
public class TargetForLine_Right : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (!GameMgr.instance.holdTouchFlag) {
            this.transform.position = new Vector3(1.2f, BallCtrl.instance.transform.position.y, BallCtrl.instance.transform.position.z);
        }
    }
}
