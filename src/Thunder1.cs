/*
 * Lightning flash with sound. `LerpIntensity` picks a light strength and clip by id and plays the
 * clip when sound effects are on. It asks `TEST_ROTATION` for a flash if the background image is
 * fully opaque, then fades the light to zero frame by frame. `Start` must run first to find the
 * light, background image and shared AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class Thunder1 : MonoBehaviour
{
    private Light lt;
    public AudioClip clip1;
    public AudioClip clip2;
    public AudioClip clip3;

    AudioClip clip;
    AudioSource source;

    //Coloring Thunders 
    Transform background;
    Image img;
    Color initColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);
    Color originColor = Color.white;

    void Start()
    {
        background = GameObject.Find("Playing").transform.GetChild(0);
        img = background.GetComponent<Image>();

        lt = GetComponent<Light>();
        lt.intensity = 0;


        source = GameObject.Find("SoundEffectMgr").GetComponent<AudioSource>();
    }

    /// <summary>
    /// Any id other than 0 or 1 takes the weakest strike. At 4 units per second, 6.5 fades in about
    /// 1.6 s, 5 in 1.25 s and 3 in 0.75 s.
    /// </summary>
    public IEnumerator LerpIntensity(int id)
    {
        if (id == 0)
        {
            lt.intensity = 6.5f;
            clip = clip1;
        }
        else if (id == 1)
        {
            lt.intensity = 5f;
            clip = clip2;
        }
        else
        {
            lt.intensity = 3f;
            clip = clip3;
        }
        if (SoundEffectMgr.instance.soundEffectOnFlag)
        {
            source.PlayOneShot(clip, 0.6f);
        }
        if (img.color.a == 1f)
        {
            StartCoroutine(TEST_ROTATION.instance.FlashEffect(1.2f));
        }

        while (lt.intensity > 0)
        {
            float lerpedlightIntensity = lt.intensity;
            lerpedlightIntensity -= Time.deltaTime * 4f;
            lt.intensity = lerpedlightIntensity;
            yield return null;
        }
        // The last subtraction usually overshoots below zero, so the intensity is pinned back to
        // exactly 0.
        lt.intensity = 0;
    }
}
