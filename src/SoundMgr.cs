/*
 * Plays chapter background music and holds the music and vibration settings. GameMgr's
 * chapter-load event calls SelectMusic, which starts LerpSound only when the current clip differs
 * from the chapter's. LerpSound fades out, restores the volume from musicOnFlag and plays the
 * chapter's clip. UIMgr's sound toggle applies musicOnFlag to this source and, in "Main", to
 * source_elec, which AssignElec finds when GameMgr reports the current level. The singleton check
 * runs in Start, after Awake has taken the AudioSource.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundMgr : MonoBehaviour
{
    public static SoundMgr instance = null;
    
    public AudioSource source;
    public bool musicOnFlag;

    public GameObject source_elec;

    public AudioClip[] BGMs;

    private bool lerpFlag;

    public bool vibrate;
    
    public delegate void elecSoundHandler();

    /// <summary>
    /// Start invokes this without a null check, so a handler must be subscribed before Start runs.
    /// </summary>
    public static event elecSoundHandler OnElec;

    void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    void Start()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }

        musicOnFlag = true;
        vibrate = true;
        
        // BGMs holds the main track at 0 and chapters 1 to 4 at 1 to 4, so it needs at least five
        // entries.
        source.clip = BGMs[0];

        OnElec();
        lerpFlag = false;
    }

    public IEnumerator LerpSound()
    {
        // Each frame keeps about 97% of the volume at 60 fps, so 0.3 falls below 0.01 in roughly
        // 100 frames. A volume already at 0.01 or below skips the fade.
        while (source.volume > .01)
        {
            source.volume = Mathf.Lerp(source.volume, 0f, Time.deltaTime * 2f);
            yield return null;
        }
        
        source.Stop();
        
        // The volume is reset from the flag, so a muted player stays at 0 while the new clip still
        // starts.
        if (musicOnFlag)
        {
            source.volume = .3f;
        }
        else
        {
            source.volume = 0;
        }

        if (GameMgr.instance.chapterState == GameMgr.ChapterState.main)
        {
            source.clip = BGMs[0];
            source.Play();
        }
        else if (GameMgr.instance.chapterState == GameMgr.ChapterState.ch1)
        {
            source.clip = BGMs[1];
            source.Play();
        }
        else if (GameMgr.instance.chapterState == GameMgr.ChapterState.ch2)
        {
            source.clip = BGMs[2];
            source.Play();
        }
        else if (GameMgr.instance.chapterState == GameMgr.ChapterState.ch3)
        {
            source.clip = BGMs[3];
            source.Play();
        }
        else if (GameMgr.instance.chapterState == GameMgr.ChapterState.ch4)
        {
            source.clip = BGMs[4];
            source.Play();
        }
        else if (GameMgr.instance.chapterState == GameMgr.ChapterState.none)
        {
            // For none the clip is cleared and nothing plays; the source was already stopped
            // above.
            source.clip = null;
        }
        
    }
    
    public void SelectMusic()
    {
        if (GameMgr.instance.chapterState == GameMgr.ChapterState.main)
        {
            // A matching clip does nothing, so reloading the same chapter keeps its track playing
            // without a fade.
            if (source.clip == BGMs[0])
            {
            }
            else
            {
                StartCoroutine(LerpSound());
            }
        }
        
        else if (GameMgr.instance.chapterState == GameMgr.ChapterState.ch1)
        {
            if (source.clip == BGMs[1])
            {
            }
            else
            {
                StartCoroutine(LerpSound());
            }
        }
        
        else if (GameMgr.instance.chapterState == GameMgr.ChapterState.ch2)
        {
            if (source.clip == BGMs[2])
            {
            }
            else
            {
                StartCoroutine(LerpSound());
            }
        }
        
        else if (GameMgr.instance.chapterState == GameMgr.ChapterState.ch3)
        {
            if (source.clip == BGMs[3])
            {
            }
            else
            {
                StartCoroutine(LerpSound());
            }
        }
        
        else if (GameMgr.instance.chapterState == GameMgr.ChapterState.ch4)
        {
            if (source.clip == BGMs[4])
            {
            }
            else
            {
                StartCoroutine(LerpSound());
            }
        }
        
        else if (GameMgr.instance.chapterState == GameMgr.ChapterState.none)
        {
            // None always runs the fade, whatever clip is loaded.
            StartCoroutine(LerpSound());
        }
        
    }

    void SoundFlagCtrl()
    {
        if (musicOnFlag)
        {
            source.volume = .3f;
            
            // Only in "Main" is the elec source changed; in other scenes source_elec is left
            // alone.
            if (SceneManager.GetActiveScene().name.Equals("Main"))
            {
                source_elec.GetComponent<AudioSource>().volume = .05f;
            }
        }
        else
        {
            source.volume = 0;

            if (SceneManager.GetActiveScene().name.Equals("Main"))
            {
                source_elec.GetComponent<AudioSource>().volume = 0f;
            }
        }
    }

    void AssignElec()
    {
        // Holds null if no active object named ElecSound exists at that moment.
        source_elec = GameObject.Find("ElecSound");
    }
    
    void OnEnable()
    {
        GameMgr.OnLoadChapter += SelectMusic;
        UIMgr.OnSoundFlag += SoundFlagCtrl;
        
        GameMgr.OnCurruntLevel += AssignElec;
    }

    void OnDisable()
    {
        GameMgr.OnLoadChapter -= SelectMusic;
        UIMgr.OnSoundFlag -= SoundFlagCtrl;
        GameMgr.OnCurruntLevel -= AssignElec;
    }
}
