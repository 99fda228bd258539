/*
 * A single-clip lightning strike. `LerpIntensity` plays the clip only when a `SoundMgr` instance
 * exists and sets the light to 5. It greys the background image to `initColor`, then lowers the
 * intensity by 4 per second, about 1.25 s, yielding once per frame. `Start` must have found the
 * light, image and AudioSource first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class Thunder2 : MonoBehaviour
{
    private Light lt;
    public AudioClip clip;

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

        source = GameObject.Find("SoundMgr").GetComponent<AudioSource>();
    }
    public IEnumerator LerpIntensity()
    {
        if (SoundMgr.instance != null)
        {
            source.PlayOneShot(clip, 0.6f);
        }
        lt.intensity = 5;
        img.color = initColor;
        while (lt.intensity > 0)
        {

            float lerpedlightIntensity = lt.intensity;
            lerpedlightIntensity -= Time.deltaTime * 4f;
            lt.intensity = lerpedlightIntensity;
            yield return null;
        }
        // The loop can leave a small negative value, so it is reset to 0.
        lt.intensity = 0;
    }

    IEnumerator LerpBG()
    {
        while (img.color.r < 1f)
        {
            img.color = Color.Lerp(img.color, originColor, Time.deltaTime * 5f);
        }
        yield return null;
    }
    
}
