/*
 * Unlocks the first achievement when an object tagged BALL enters this trigger.
 */
using UnityEngine;

public class FirstFreefalling : MonoBehaviour {

	void OnTriggerEnter(Collider col){
		if (col.transform.tag.Equals ("BALL")) {
			GPGSMgr.instance.UnlockAchievement1 ();
		}
	}
}
