/*
 * Plays one-shot sound effects through a single AudioSource. It responds to static events from the
 * ball, the ending ball, the game and UI managers, the popups, and the language, story and GPGS
 * screens. Awake keeps the first instance across scene loads and destroys later copies. Each
 * handler plays one clip at a fixed volume, while the ending footsteps loop in a coroutine until
 * told to stop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundEffectMgr : MonoBehaviour
{
    public static SoundEffectMgr instance = null;
    
    public AudioSource source;
    public AudioClip die;
    public AudioClip landing_hard;
    public AudioClip landing_soft;
    public AudioClip portal;
    public AudioClip goal;
    public AudioClip uiTouch;
    public AudioClip push;
    public AudioClip push_blocked;
    public AudioClip fixed_sound;
    public AudioClip rotateSound;
    public AudioClip endingFootsteps;

    public bool soundEffectOnFlag = true;

    /// <summary>
    /// Handle of the running footstep coroutine, or null when none runs. EndingFootstep checks it
    /// so only one loop runs at a time.
    /// </summary>
    private Coroutine cor;

    void Awake()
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
    }
    
    void Start()
    {
        source = GetComponent<AudioSource>();
        // Start reads the AudioSource from this object, replacing any source assigned in the
        // Inspector.
        soundEffectOnFlag = true;
    }

    void OnEnable()
    {
        BallCtrl.playLanding += PlayLanding;
        BallCtrl.playDie += PlayDie;
        BallCtrl.playGoalSound += PlayGoal;
        BallCtrl.playPortal += PlayPortal;
        BallCtrl.playPushBlocked += PlayPushBlocked;
        BallCtrl.playFixed += PlayFixedSound;
        BallCtrl.playPush += PlayPush;
        UIMgr.playUI += PlayUI;
        GameMgr.RotSound += RotateSound;
        PopupMenuCtrl2.playUI += PlayUI;
        PopupMenuCtrl.playUI += PlayUI;
        
        DataMgr.playUI += PlayUI;
        LanguageSetting.playUI += PlayUI;
        
        StoryMgr.playUI += PlayUI;
        GPGSMgr.playUI += PlayUI;
        
        EndingBallCtrl.playLanding += PlayLanding;
        EndingBallCtrl.OnFootsteps += EndingFootstep;
        EndingBallCtrl.playGoalSound += PlayGoal;
    }

    void OnDisable()
    {
        BallCtrl.playLanding -= PlayLanding;
        BallCtrl.playDie -= PlayDie;
        BallCtrl.playGoalSound -= PlayGoal;
        BallCtrl.playPortal -= PlayPortal;
        BallCtrl.playPushBlocked -= PlayPushBlocked;
        BallCtrl.playFixed -= PlayFixedSound;
        BallCtrl.playPush -= PlayPush;
        UIMgr.playUI -= PlayUI;
        GameMgr.RotSound -= RotateSound;
        PopupMenuCtrl2.playUI -= PlayUI;
        PopupMenuCtrl.playUI -= PlayUI;
        
        
        DataMgr.playUI -= PlayUI;
        LanguageSetting.playUI -= PlayUI;
        
        StoryMgr.playUI -= PlayUI;
        GPGSMgr.playUI -= PlayUI;
        
        //Ending
        EndingBallCtrl.playLanding -= PlayLanding;
        EndingBallCtrl.OnFootsteps -= EndingFootstep;
        EndingBallCtrl.playGoalSound -= PlayGoal;

    }

    void EndingFootstep(int flag)
    {
        // A positive flag starts the loop unless it is already running. Zero or a negative flag
        // stops it and clears the handle, so a later positive flag can start it again.
        if (flag > 0)
        {
            if (cor == null)
            {
                cor = StartCoroutine(PlayFootstep());
            }
        }
        else
        {
            if (cor != null)
            {
                StopCoroutine(cor);
            }
            cor = null;

        }
    }

    IEnumerator PlayFootstep()
    {
        while (true)
        {
            source.PlayOneShot(endingFootsteps, .3f);
            // Plays one step every 0.3 s at volume 0.3, about 3.3 steps per second.
            yield return new WaitForSeconds(.3f);
        }
    }

    void RotateSound()
    {
        source.PlayOneShot(rotateSound, .5f);
    }

    void PlayPush()
    {
        source.PlayOneShot(push, 0.3f);
    }

    void PlayFixedSound()
    {
        source.PlayOneShot(fixed_sound, 0.7f);
    }

    void PlayDie()
    {
        source.PlayOneShot(die, .7f);
    }

    void PlayUI()
    {
        source.PlayOneShot(uiTouch, .7f);
    }

    void PlayLanding()
    {
        // Build indices 13 through 22 get the soft landing clip and all others the hard one, so
        // index 12 plays hard and 13 plays soft.
        if (SceneManager.GetActiveScene().buildIndex > 12 && SceneManager.GetActiveScene().buildIndex < 23)
        {
            source.PlayOneShot(landing_soft, .7f);
        }
        else
        {
            source.PlayOneShot(landing_hard, .7f);
        }
    }

    void PlayPortal()
    {
        source.PlayOneShot(portal, .7f);
    }

    void PlayGoal()
    {
        source.PlayOneShot(goal, 1f);
    }

    void PlayPushBlocked()
    {
        source.PlayOneShot(push_blocked, 0.3f);
    }
}
