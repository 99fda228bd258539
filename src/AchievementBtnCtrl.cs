/*
 * Sets the attached Button's interactable state whenever GPGSMgr raises ActivateAheivementBtn,
 * listening only while this component is enabled.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AchievementBtnCtrl : MonoBehaviour
{
    private Button btn;

    void OnEnable()
    {
        GPGSMgr.ActivateAheivementBtn += ActivateFunc;
    }

    void OnDisable()
    {
        GPGSMgr.ActivateAheivementBtn -= ActivateFunc;
    }

    /// <summary>
    /// The event's bool becomes the button's interactable value.
    /// </summary>
    private void ActivateFunc(bool success)
    {
        btn = GetComponent<Button>();
        if (success)
            btn.interactable = true;
        else
            btn.interactable = false;
    }
}
