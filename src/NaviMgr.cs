/*
 * Each frame casts one physics ray from BallCtrl's ball toward a GameMgr target, choosing the
 * target from the first set line flag in the order front, back, right, left, up, down; when no
 * flag is set nothing is cast. GameMgr and BallCtrl instances must exist whenever Update runs.
 */
using UnityEngine;

public class NaviMgr : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (GameMgr.instance.line_front) {
			RaycastHit hit;
			// Raycast uses only the direction of this vector, with no length limit by default, so
			// the hit can lie beyond the target itself.
			if (Physics.Raycast (BallCtrl.instance.transform.position, (GameMgr.instance.target_front.transform.position - BallCtrl.instance.transform.position) * 2f, out hit)) {
			}
		}

		else if (GameMgr.instance.line_back) {
			RaycastHit hit;
			if (Physics.Raycast (BallCtrl.instance.transform.position, (GameMgr.instance.target_back.transform.position - BallCtrl.instance.transform.position) * 2f, out hit)) {
			}
		}

		else if (GameMgr.instance.line_right) {
			RaycastHit hit;
			if (Physics.Raycast (BallCtrl.instance.transform.position, (GameMgr.instance.target_right.transform.position - BallCtrl.instance.transform.position) * 2f, out hit)) {
			}
		}

		else if (GameMgr.instance.line_left) {
			RaycastHit hit;
			if (Physics.Raycast (BallCtrl.instance.transform.position, (GameMgr.instance.target_left.transform.position - BallCtrl.instance.transform.position) * 2f, out hit)) {
			}
		}

		else if (GameMgr.instance.line_up) {
			RaycastHit hit;
			if (Physics.Raycast (BallCtrl.instance.transform.position, (GameMgr.instance.target_up.transform.position - BallCtrl.instance.transform.position) * 2f, out hit)) {
			}
		}

		else if (GameMgr.instance.line_down) {
			RaycastHit hit;
			if (Physics.Raycast (BallCtrl.instance.transform.position, (GameMgr.instance.target_down.transform.position - BallCtrl.instance.transform.position) * 2f, out hit)) {
			}
		}
	}
}
