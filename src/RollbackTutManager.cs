/*
 * Runs the rollback tutorial. When GameMgr raises its first-rotation event, it freezes player
 * control and hides the sound, home and restart buttons, then waits until the ball and cube are at
 * rest. It then shows the panel and fades in a speech bubble with localized text. The rollback
 * button stays non-interactable during that wait and becomes usable once the panel shows. When
 * UIMgr raises its rollback-tutorial event, the panel is hidden and, after any cube rotation ends,
 * the buttons and control come back. Start must run before either event fires, since both paths
 * use the objects it looks up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RollbackTutManager : MonoBehaviour
{
    /// <summary>
    /// Awake assigns this unconditionally, so the last instance awakened is the one other code
    /// reaches.
    /// </summary>
    public static RollbackTutManager instance = null;

    private GameObject tutPanel;
    private Image malpoongseon;
    private Text tutText;
    private StructTexts st;

    public bool isTutPerformed_GameMgr;
    public bool isTutPerformed_UIMgr;
    
    void Awake()
    {
        instance = this;    
    }
    
    void Start()
    {
        st = new StructTexts(true);
        tutPanel = GameObject.Find("TutPanel");
        malpoongseon = GameObject.Find("malpoongseon").GetComponent<Image>();
        tutText = GameObject.Find("rollbackText").GetComponent<Text>();

        // GameObject.Find returns only active objects, so all three must be active when Start
        // runs. Zero alpha hides them without deactivating them, and the tutorial later raises the
        // alpha.
        tutPanel.GetComponent<Image>().color = new Color(1f,1f,1f,0f);
        malpoongseon.color = new Color(1f, 1f, 1f, 0f);
        tutText.color = new Color(1f, 1f, 1f, 0f);

    }

    void OnEnable()
    {
        GameMgr.OnFirstRotation += LetsStartRollbackTut;
        UIMgr.RollBackTut += CheckBtnClicked;
    }

    void OnDisable()
    {
        GameMgr.OnFirstRotation -= LetsStartRollbackTut;
        UIMgr.RollBackTut -= CheckBtnClicked;
    }
    
    void CheckBtnClicked()
    {
        tutPanel.SetActive(false);
        StartCoroutine(ReturnToNormalMode());
    }

    IEnumerator ReturnToNormalMode()
    {
        // Control is handed back only once a rotation in progress has finished.
        while (CubeCtrl.instance.isRotating)
        {
            yield return null;
        }

        OtherButtonCtrl(true);
        GameMgr.instance.controllable = true;
    }


    void LetsStartRollbackTut()
    {
        // Control and the rollback button are locked at once, before the coroutine waits, so no
        // input slips in while the ball or cube is still moving.
        GameMgr.instance.controllable = false;
        var rollbackBtn = GameObject.Find("RollbackBtn");
        rollbackBtn.GetComponent<Button>().interactable = false;
        
        OtherButtonCtrl(false);
        StartCoroutine(CheckCharacterIsMoving());
    }

    void OtherButtonCtrl(bool enable)
    {
        var soundBtn = GameObject.Find("SoundBtn");
        var homeBtn = GameObject.Find("HomeBtn");
        var restartBtn = GameObject.Find("RestartBtn");

        if (enable)
        {
            soundBtn.GetComponent<Image>().enabled = true;
            soundBtn.GetComponent<Button>().interactable = true;
            homeBtn.GetComponent<Image>().enabled = true;
            homeBtn.GetComponent<Button>().interactable = true;
            restartBtn.GetComponent<Image>().enabled = true;
            restartBtn.GetComponent<Button>().interactable = true;
        }
        else
        {
            soundBtn.GetComponent<Image>().enabled = false;
            soundBtn.GetComponent<Button>().interactable = false;
            homeBtn.GetComponent<Image>().enabled = false;
            homeBtn.GetComponent<Button>().interactable = false;
            restartBtn.GetComponent<Image>().enabled = false;
            restartBtn.GetComponent<Button>().interactable = false;
        }
    }

    IEnumerator CheckCharacterIsMoving()
    {
        // Polls once per frame until the ball can no longer fall and the cube has stopped, so the
        // tutorial appears only with the character at rest.
        while (BallCtrl.instance.fallAvailable || CubeCtrl.instance.isRotating)
        {
            yield return null;
        }

        // The panel becomes opaque at once; only the bubble and its text fade in.
        tutPanel.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        StartCoroutine(LerpImage());

        var rollbackBtn = GameObject.Find("RollbackBtn");
        rollbackBtn.GetComponent<Button>().interactable = true;
    }

    IEnumerator LerpImage()
    {
        tutText.resizeTextForBestFit = true;
        tutText.lineSpacing = 1.2f;
        
        // With any other language the text keeps whatever it already held.
        if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
        {
            tutText.text = st.tutBack_text_KR;
        }
        else if (DataMgr.instance.language == DataMgr.SelectedLanguage.english)
        {
            tutText.text = st.tutBack_text_ENG;
        }
        
        // The loop ends once alpha reaches or passes 1, so the last step may leave it slightly
        // above 1.
        while (malpoongseon.color.a < 1f)
        {
            var alpha = malpoongseon.color.a;
            // Adds 1/50 alpha per frame, so the bubble and its text are fully opaque after 50
            // frames, about 0.8 s at 60 fps.
            alpha += (1f / 50f);
            
            malpoongseon.color = new Color(1f, 1f, 1f, alpha);
            tutText.color = new Color(1f, 1f, 1f, alpha);
            yield return null;
        }
    }
    
}
