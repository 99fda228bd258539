/*
 * Sets this object's AudioSource volume whenever SoundMgr raises OnElec: 0.05 while music is on, 0
 * while it is off.
 */
using UnityEngine;

public class ElectricNoiseCtrl : MonoBehaviour
{
    void Start()
    {
    }

    void OnEnable()
    {
        SoundMgr.OnElec += Ctrl;
    }

    void OnDisable()
    {
        SoundMgr.OnElec -= Ctrl;
    }

    void Ctrl()
    {
        if (SoundMgr.instance.musicOnFlag == true)
        {
            GetComponent<AudioSource>().volume = .05f;
        }
        else
        {
            GetComponent<AudioSource>().volume = 0;
        }
    }
}
