/*
 * Keeps the music button's sprite in line with SoundMgr.musicOnFlag, redrawing it on UIMgr's and
 * DataMgr's sound events. The scene named "Main" uses this component's sprites and other scenes
 * use DataMgr's sprites_music. In both, index 0 means on and 1 means off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SoundBtnCtrl : MonoBehaviour
{
    private Image image;
    public Sprite[] sprites;

    void Start()
    {
        // The Image comes from the object named SoundBtn, which need not be the object holding
        // this component.
        image = GameObject.Find("SoundBtn").GetComponent<Image>();
    }

    void OnEnable()
    {
        UIMgr.OnSoundFlag += ImgCtrl;
        DataMgr.OnSoundImgs += ImgCtrl;
    }

    void OnDisable()
    {
        UIMgr.OnSoundFlag -= ImgCtrl;
        DataMgr.OnSoundImgs -= ImgCtrl;
    }

    void ImgCtrl()
    {
        if (SoundMgr.instance.musicOnFlag)
        {
            if (SceneManager.GetActiveScene().name.Equals("Main"))
            {
                image.sprite = sprites[0];
            }
            else
            {
                image.sprite = DataMgr.instance.sprites_music[0];
            }
        }
        else
        {
            if (SceneManager.GetActiveScene().name.Equals("Main"))
            {
                image.sprite = sprites[1];
            }
            else
            {
                image.sprite = DataMgr.instance.sprites_music[1];
            }
        }
    }
}
