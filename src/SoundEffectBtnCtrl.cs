/*
 * Keeps the sound-effect button's sprite in line with SoundEffectMgr.soundEffectOnFlag, redrawing
 * it on UIMgr's and DataMgr's events. The scene named "Main" uses the local sprites and other
 * scenes use DataMgr's sprites_sound, with index 0 for on and 1 for off. Unlike the music button,
 * it draws on the Image of its own object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SoundEffectBtnCtrl : MonoBehaviour
{
    private Image image;

    public Sprite[] sprites;

    void Start()
    {
        image = GetComponent<Image>();
    }
    
    /// <summary>
    /// Polls each frame until sprites[1] is assigned, then picks sprite 0 or 1 from the flag,
    /// always from the local array whatever the scene.
    /// </summary>
    IEnumerator DelayMain()
    {
        
        while (sprites[1] == null)
        {
            yield return null;
        }
        
        if (SoundEffectMgr.instance.soundEffectOnFlag)
        {
            image.sprite = sprites[0];
        }
        else
        {
            image.sprite = sprites[1];
        }
    }

    void ImgCtrl()
    {
        if (SceneManager.GetActiveScene().name.Equals("Main"))
        {
            if (SoundEffectMgr.instance.soundEffectOnFlag)
            {
                image.sprite = sprites[0];
            }
            else
            {
                image.sprite = sprites[1];
            }
        }
        else
        {
            if (SoundEffectMgr.instance.soundEffectOnFlag)
            {
                image.sprite = DataMgr.instance.sprites_sound[0];
            }
            else
            {
                image.sprite = DataMgr.instance.sprites_sound[1];
            }
        }
        
    }

    void OnEnable()
    {
        UIMgr.OnSoundEffectFlag += ImgCtrl;
        DataMgr.OnSoundImgs += ImgCtrl;
    }

    void OnDisable()
    {
        UIMgr.OnSoundEffectFlag -= ImgCtrl;
        DataMgr.OnSoundImgs -= ImgCtrl;
    }

}
