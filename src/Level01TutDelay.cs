/*
 * Starts TutorialCtrl's text delay coroutine, waiting 1.1 seconds when restartFlag is 1, otherwise
 * 0.7.
 */
using UnityEngine;

public class Level01TutDelay : MonoBehaviour
{
	void Start ()
	{
        if (TutorialCtrl.instance.restartFlag ==1)
            StartCoroutine(TutorialCtrl.instance.DelayForText(1.1f));
        else
            StartCoroutine(TutorialCtrl.instance.DelayForText(0.7f));
	}
}
