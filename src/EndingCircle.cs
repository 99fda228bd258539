/*
 * Pulses the object's size. Scale starts at 0.1 and grows uniformly by 0.5 per second, then snaps
 * back to 0.1 at 0.5, so each cycle lasts about 0.8 seconds.
 */
using UnityEngine;

public class EndingCircle : MonoBehaviour {
	
	Transform tr;

	Vector3 originScale;
	Vector3 targetScale;

	// Use this for initialization
	void Start () {
		tr = GetComponent<Transform> ();

		originScale = new Vector3 (0.1f, 0.1f, 0.1f);
		targetScale = new Vector3 (0.5f, 0.5f, 0.5f);

		tr.localScale = originScale;
	}
	
	// Update is called once per frame
	void Update () {
		if (tr.localScale.x < targetScale.x) {
			float scale = tr.localScale.x;
			scale += Time.deltaTime * 0.5f;

			tr.localScale = new Vector3 (scale, scale, scale);
		} else {
			tr.localScale = originScale;
		}
	}
}
