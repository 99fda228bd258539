/*
 * Turns the puzzle cube in response to GameMgr and UIMgr events. Handlers set the target
 * transform's rotation, and Update slerps the cube toward it: slowly while a touch is held as a
 * preview, and faster after a commit. SaveRotation snapshots the cube at the start of a gesture.
 * Preview handlers tilt up to 80 degrees from that snapshot in proportion to drag length, and
 * commit handlers turn 90 degrees from it. A history list lets RollBackCube animate back to
 * earlier orientations, and a polling coroutine switches PushRay movement on PUSH-tagged platforms
 * and the rollback button depending on whether the cube is still turning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CubeCtrl : MonoBehaviour
{    
     
    //-- Singleton
    public static CubeCtrl instance = null;
    //-- 

    public Transform target;    
    /// <summary>
    /// Both slerp methods do nothing unless this is true, so the cube then ignores the target.
    /// </summary>
    public bool targeting;
    /// <summary>
    /// Assigned this object's own transform in Start.
    /// </summary>
    public Transform cube;
    
    /// <summary>
    /// Full 90-degree commit turns, applied on the world side of the snapshot in tempRotation.
    /// </summary>
    private Vector3 rotateVector_Front = new Vector3( -90f, 0f, 0f);
    private Vector3 rotateVector_Back = new Vector3(90f, 0f, 0f);
    private Vector3 rotateVector_LeftY = new Vector3(0f, 90f, 0f);
    private Vector3 rotateVector_RightY = new Vector3(0f, -90f, 0f);
    private Vector3 rotateVector_LeftZ = new Vector3(0f, 0f, 90f);
    private Vector3 rotateVector_RightZ = new Vector3(0f, 0f, -90f);

    /// <summary>
    /// Preview angles stop at 80 degrees, so even a full-length drag previews less than the
    /// committed 90-degree turn.
    /// </summary>
    private Vector3 preRotateVector_Front = new Vector3(-80f, 0f, 0f);
    private Vector3 preRotateVector_Back = new Vector3(80f, 0f, 0f);
    private Vector3 preRotateVector_LeftY = new Vector3(0f, 80f, 0f);
    private Vector3 preRotateVector_RightY = new Vector3(0f, -80f, 0f);
    private Vector3 preRotateVector_LeftZ = new Vector3(0f, 0f, 80f);
    private Vector3 preRotateVector_RightZ = new Vector3(0f, 0f, -80f);


    /// <summary>
    /// Set by each commit or cancel and cleared by WhyCoroutune on the first settled poll, so the
    /// settle-time platform update runs once per turn.
    /// </summary>
    private bool stateTransitionFlag = true;

    /// <summary>
    /// Rewritten by WhyCoroutune on each poll: false once the cube matches the target with no touch
    /// held, otherwise true.
    /// </summary>
    public bool isRotating;
    private Quaternion tempRotation;


    /// <summary>
    /// True from SaveRotation until RemoveState or RollBackCube. It selects the slower preview
    /// slerp and holds off the settled branch in WhyCoroutune.
    /// </summary>
    public bool holdTouchFlag = false;

    /// <summary>
    /// Set true by the Front, Back and both Z commits, not by the Y turns; nothing in this class
    /// clears it.
    /// </summary>
    public bool touchEndWorked = false;
    private Quaternion tempRotation_2;

    /// <summary>
    /// The last preview fraction from calculateLerp, from 0 to 1.
    /// </summary>
    public float dircheck = 0f;

    /// <summary>
    /// Lets PopLastRotation remove only one entry; it is cleared there and not set back to true in
    /// this class.
    /// </summary>
    public bool popOnlyOne = true;

    public bool rollBackClicked;
    private Quaternion beforeRotation;

    /// <summary>
    /// Orientations pushed by SaveRotation_2; the last element is the one RollBackCube returns to.
    /// </summary>
    private List<Quaternion> _preRotations;

    /// <summary>
    /// Gathered once in Start. Every loop calls GetComponent&lt;PushRay&gt; on each entry, so each
    /// PUSH object needs that component.
    /// </summary>
    private GameObject[] pushPlats;

    /// <summary>
    /// Screen width, capped at 1080 in Start and used to scale preview length.
    /// </summary>
    private int w;
    private Quaternion tmpQuaternionValue;
   
    /// <summary>
    /// Unlike BgEffectCtrl, this has no duplicate check, so the last CubeCtrl to wake becomes
    /// instance. It also sets layer 15 and the CUBE tag in code.
    /// </summary>
    void Awake()
    {
        instance = this;
        _preRotations = new List<Quaternion>();
        gameObject.transform.gameObject.layer = 15;
        gameObject.transform.tag = "CUBE";
    }
	/// <summary>
	/// The platforms are collected before WhyCoroutune starts, because the coroutine loops over
	/// them.
	/// </summary>
	void Start () {
        cube = this.gameObject.GetComponent<Transform>();
              
        pushPlats = GameObject.FindGameObjectsWithTag("PUSH");
        
        StartCoroutine(WhyCoroutune());
        
        w = Screen.width;
        
        if (w > 1080) // UI Image Size 1080 (UI Canvas Scale Factor, 1080)
        {
            w = 1080;
        }
    }

    /// <summary>
    /// Each handler added here is removed in OnDisable, so a disabled cube stops reacting to input
    /// events.
    /// </summary>
    void OnEnable()
    {
        GameMgr.OnFrontRot += OnFrontRot;
        GameMgr.OnBackRot += OnBackwardRot;
        GameMgr.OnLeftYRot += OnLeftYRot;
        GameMgr.OnRightYRot += OnRightYRot;
        GameMgr.OnLeftZRot += OnLeftZRot;
        GameMgr.OnRightZRot += OnRightZRot;

        GameMgr.PreFrontRot += PreFrontRot;
        GameMgr.PreBackRot += PreBackwardRot;
        GameMgr.PreLeftYRot += PreLeftYRot;
        GameMgr.PreRightYRot += PreRightYRot;
        GameMgr.PreLeftZRot += PreLeftZRot;
        GameMgr.PreRightZRot += PreRightZRot;


        GameMgr.SaveState += SaveRotation;
        GameMgr.RemoveState += RemoveState;
        GameMgr.OnCancelRot += OnCancelRot;
        GameMgr.PreCancelRot += PreCancelRot;
        GameMgr.SaveState_2 += SaveRotation_2;

        UIMgr.RollBackCube += RollBackCube;
    }

    void OnDisable()
    {
        GameMgr.OnFrontRot -= OnFrontRot;
        GameMgr.OnBackRot -= OnBackwardRot;
        GameMgr.OnLeftYRot -= OnLeftYRot;
        GameMgr.OnRightYRot -= OnRightYRot;
        GameMgr.OnRightZRot -= OnRightZRot;
        GameMgr.OnLeftZRot -= OnLeftZRot;

        GameMgr.PreFrontRot -= PreFrontRot;
        GameMgr.PreBackRot -= PreBackwardRot;
        GameMgr.PreLeftYRot -= PreLeftYRot;
        GameMgr.PreRightYRot -= PreRightYRot;
        GameMgr.PreLeftZRot -= PreLeftZRot;
        GameMgr.PreRightZRot -= PreRightZRot;


        GameMgr.SaveState -= SaveRotation;
        GameMgr.RemoveState -= RemoveState;
        GameMgr.OnCancelRot -= OnCancelRot;
        GameMgr.PreCancelRot -= PreCancelRot;
        GameMgr.SaveState_2 -= SaveRotation_2;

        UIMgr.RollBackCube -= RollBackCube;
    }

    /// <summary>
    /// The drag length in GameMgr.touchSize is divided by three quarters of w, capped at 1, and the
    /// result scales the preview vector. Example: with w = 1080, the full length is 810, so a 405
    /// drag gives 0.5 and the front preview becomes (-40, 0, 0). Any drag over 810 gives the full
    /// 80 degrees.
    /// </summary>
    private Vector3 calculateLerp(Vector3 dirVector)
    {
        Vector3 result;
        float lerpValue;

        // This is integer arithmetic before it becomes a float: w = 1001 gives 3003 / 4 = 750.
        float fullPreviewLength = (w * 3) / 4;
        float holdSize = GameMgr.instance.touchSize;

        if (holdSize > fullPreviewLength)
        {
            lerpValue = 1f;
        }
        else
        {
            lerpValue = holdSize/fullPreviewLength;
        }

        result = new Vector3(lerpValue * dirVector.x, lerpValue * dirVector.y, lerpValue * dirVector.z);
        dircheck = lerpValue;      

        return result;
    }

    /// <summary>
    /// Multiplying the Euler rotation on the left of the snapshot turns the cube about world axes,
    /// whatever the cube's current orientation.
    /// </summary>
    void PreFrontRot()
    {
        target.rotation = Quaternion.Euler(calculateLerp(preRotateVector_Front)) * tempRotation;
    }
    void PreBackwardRot()
    {
        target.rotation = Quaternion.Euler(calculateLerp(preRotateVector_Back)) * tempRotation;
    }
    void PreLeftYRot()
    {
        target.rotation = Quaternion.Euler(calculateLerp(preRotateVector_LeftY)) * tempRotation;
    }
    void PreRightYRot()
    {
        target.rotation = Quaternion.Euler(calculateLerp(preRotateVector_RightY)) * tempRotation;
    }
    void PreRightZRot()
    {
        target.rotation = Quaternion.Euler(calculateLerp(preRotateVector_RightZ)) * tempRotation;
    }
    void PreLeftZRot()
    {
        target.rotation = Quaternion.Euler(calculateLerp(preRotateVector_LeftZ)) * tempRotation;
    }
    /// <summary>
    /// Sends the target back to the snapshot; Update then slerps the cube back.
    /// </summary>
    void PreCancelRot()
    {
        target.rotation = tempRotation;
    }

    /// <summary>
    /// Commits the turn from the snapshot, and stops every platform and the ball's push movement
    /// until WhyCoroutune sees the new state. dirChange true lets platforms move during this turn.
    /// </summary>
    void OnFrontRot()
    {       
        target.rotation = Quaternion.Euler(rotateVector_Front) * tempRotation;

        BallCtrl.instance.dirChange = true;
        BallCtrl.instance.onPushEventTrigger = false;
        BallCtrl.instance.onPushMover = false;

        stateTransitionFlag = true;

        for (int i = 0; i < pushPlats.Length; i++)
        {
            pushPlats[i].GetComponent<PushRay>().Move = false;
        }

        touchEndWorked = true;
    }
    void OnBackwardRot()
    {      
        target.rotation = Quaternion.Euler(rotateVector_Back) * tempRotation;

        BallCtrl.instance.dirChange = true;
        BallCtrl.instance.onPushEventTrigger = false;
        BallCtrl.instance.onPushMover = false;

        stateTransitionFlag = true;

        for (int i = 0; i < pushPlats.Length; i++)
        {
            pushPlats[i].GetComponent<PushRay>().Move = false;
        }

        touchEndWorked = true;
    }
    /// <summary>
    /// The Y-axis turns set dirChange to false, so WhyCoroutune keeps every platform still while
    /// they animate; they also leave touchEndWorked untouched.
    /// </summary>
    void OnLeftYRot()
    {       
        target.rotation = Quaternion.Euler(rotateVector_LeftY) * tempRotation;

        BallCtrl.instance.dirChange = false;
        BallCtrl.instance.onPushEventTrigger = false;
        BallCtrl.instance.onPushMover = false;

        stateTransitionFlag = true;

        for (int i = 0; i < pushPlats.Length; i++)
        {
            pushPlats[i].GetComponent<PushRay>().Move = false;
        }        
    }
    void OnRightYRot()
    {      
        target.rotation = Quaternion.Euler(rotateVector_RightY) * tempRotation;

        BallCtrl.instance.dirChange = false;
        BallCtrl.instance.onPushEventTrigger = false;
        BallCtrl.instance.onPushMover = false;

        stateTransitionFlag = true;

        for (int i = 0; i < pushPlats.Length; i++)
        {
            pushPlats[i].GetComponent<PushRay>().Move = false;
        }        
    }
    void OnRightZRot()
    {       
        target.rotation = Quaternion.Euler(rotateVector_RightZ) * tempRotation;

        BallCtrl.instance.dirChange = true;
        BallCtrl.instance.onPushEventTrigger = false;
        BallCtrl.instance.onPushMover = false;

        stateTransitionFlag = true;

        for (int i = 0; i < pushPlats.Length; i++)
        {
            pushPlats[i].GetComponent<PushRay>().Move = false;
        }
        
        touchEndWorked = true;
    }
    void OnLeftZRot()
    {       
        target.rotation = Quaternion.Euler(rotateVector_LeftZ) * tempRotation;

        BallCtrl.instance.dirChange = true;
        BallCtrl.instance.onPushEventTrigger = false;
        BallCtrl.instance.onPushMover = false;

        stateTransitionFlag = true;

        for (int i = 0; i < pushPlats.Length; i++)
        {
            pushPlats[i].GetComponent<PushRay>().Move = false;
        }

        touchEndWorked = true;
    }
    /// <summary>
    /// Returns to the snapshot without touching dirChange, so platform behavior during the return
    /// follows the previous turn type.
    /// </summary>
    void OnCancelRot()
    {
        target.rotation = tempRotation;

        BallCtrl.instance.onPushEventTrigger = false;
        BallCtrl.instance.onPushMover = false;

        stateTransitionFlag = true;

        for (int i = 0; i < pushPlats.Length; i++)
        {
            pushPlats[i].GetComponent<PushRay>().Move = false;
        }
    }

    /// <summary>
    /// The slerp factor is 10 × deltaTime, about 0.17 of the remaining angle per frame at 60 fps,
    /// an exponential approach that ends when the rotations compare equal.
    /// </summary>
    void RotateTargeting()
    {
        if(targeting == true)
        {
            Quaternion Q = target.rotation;
            cube.rotation = Quaternion.Slerp(cube.rotation, Q, 10f * Time.deltaTime);
        }

    }
    /// <summary>
    /// The preview factor is 3.8 × deltaTime, about 0.06 per frame at 60 fps, so the drag preview
    /// lags behind the finger.
    /// </summary>
    void PreRotateTargeting()
    {
        if(targeting == true)
        {
            Quaternion Q = target.rotation;
            cube.rotation = Quaternion.Slerp(cube.rotation, Q, 3.8f * Time.deltaTime);
        }
    }

    /// <summary>
    /// Copies the cube, not the target, so a gesture begun mid-animation starts from what is on
    /// screen.
    /// </summary>
    void SaveRotation()
    {
        holdTouchFlag = true;
        tempRotation = cube.rotation;
    }
    void AddPreRotation(Quaternion rotation)
    {
        if(_preRotations != null)
        {
            _preRotations.Add(rotation);
        }
        else
        {
            Debug.Log("_preRotations(CubeCtrl.cs) List is not exist!");
        }
    }
    /// <summary>
    /// Returns identity when the history is empty. Example: with history [A, B] and popOnlyOne
    /// true, it returns B, leaves [A] and clears the flag; later calls return B again without
    /// removing anything.
    /// </summary>
    Quaternion PopLastRotation()
    {
        if (_preRotations != null)
        {
            if (_preRotations.Count == 0)
                return Quaternion.identity;
            if (popOnlyOne)
            {
                popOnlyOne = false;
                tmpQuaternionValue = _preRotations[_preRotations.Count - 1];
                _preRotations.RemoveAt(_preRotations.Count - 1);
                return tmpQuaternionValue;
            }
            return tmpQuaternionValue;
        }
        else
        {
            return Quaternion.identity;
        }        
    }

    /// <summary>
    /// Pushes the snapshot taken by SaveRotation, so it must follow SaveRotation for the entry to
    /// be the pre-gesture orientation.
    /// </summary>
    void SaveRotation_2()
    {
        AddPreRotation(tempRotation);
    }

    /// <summary>
    /// Clears the GameMgr cancel flags and the hold state, then animates to the popped orientation.
    /// The history count is checked after the pop, so removing the last entry disables the button.
    /// </summary>
    void RollBackCube()
    {
        GameMgr.instance.cancelFlag = false;
        GameMgr.instance.preCancelFlag = false;
        rollBackClicked = false;
        isRotating = false;
        holdTouchFlag = false;
        StartCoroutine(RollbackCubeAnim(PopLastRotation()));
        
        if(_preRotations.Count == 0)
        {
            GameObject rollbackBtn = GameObject.Find("RollbackBtn");
            rollbackBtn.GetComponent<UnityEngine.UI.Button>().interactable = false;
        }
    }

    /// <summary>
    /// Unity's Quaternion equality allows a small tolerance, so the loop ends when the target is
    /// close, and the final assignments snap both transforms exactly.
    /// </summary>
    IEnumerator RollbackCubeAnim(Quaternion targetQuaternion)
    {
        while (target.rotation != targetQuaternion)
        {            
            target.rotation = Quaternion.Slerp(target.rotation, targetQuaternion, Time.deltaTime * 2.5f);
            // Slerps from the target's newly updated rotation, so the cube stays a step closer to
            // the goal than the target does.
            cube.rotation = Quaternion.Slerp(target.rotation, targetQuaternion, Time.deltaTime * 2.5f);
            yield return null;
        }

        target.rotation = targetQuaternion;
        cube.rotation = targetQuaternion;

        // Update skips its own slerp while this flag is set, so clearing it here hands control of
        // the cube back to Update.
        GameMgr.instance.isRollbackFlag = false;
        GameObject UIcanvas = GameObject.Find("Canvas");
        UIcanvas.GetComponent<Canvas>().enabled = true;
    }

    void RemoveState()
    {
        holdTouchFlag = false;
    }
    /// <summary>
    /// Polls every 0.01 seconds, in practice at most once per frame. Once the cube settles with no
    /// touch held, it applies the platform state once per turn and enables rollback if history
    /// exists and the ball cannot fall. While the cube is turning, it decides each frame which
    /// platforms may move.
    /// </summary>
    public IEnumerator WhyCoroutune()
    {
        while (true)
        {  
            yield return new WaitForSeconds(0.01f);

            if(target.rotation == cube.rotation && !holdTouchFlag)
            {               
                isRotating = false;

                if (stateTransitionFlag)
                {
                    stateTransitionFlag = false;
                    
                    // When the ball cannot fall, the platforms and the ball's push movement stop;
                    // otherwise every platform is allowed to move.
                    if (!BallCtrl.instance.fallAvailable)
                    {
                        BallCtrl.instance.onPushMover = false;
                        for (int i = 0; i < pushPlats.Length; i++)
                        {
                            pushPlats[i].GetComponent<PushRay>().Move = false;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < pushPlats.Length; i++)
                        {
                            pushPlats[i].GetComponent<PushRay>().Move = true;
                        }
                    }                    
                }

                if(GameObject.Find("RollbackBtn") != null && _preRotations != null && _preRotations.Count > 0)
                {
                    if (!BallCtrl.instance.fallAvailable)
                    {
                        UnityEngine.UI.Button rollbackBtn = GameObject.Find("RollbackBtn").GetComponent<UnityEngine.UI.Button>();
                        rollbackBtn.interactable = true;
                    }                    
                }

            }
            else
            {
                isRotating = true;

                // Only non-Y turns can move platforms. If the ball can fall, unblocked platforms
                // move; if it is being pushed, all stop; otherwise all move and the ball's push
                // flags are raised.
                if (BallCtrl.instance.dirChange)
                {
                    if (BallCtrl.instance.fallAvailable)
                    {
                        for (int i = 0; i < pushPlats.Length; i++)
                        {
                            if (pushPlats[i].GetComponent<PushRay>().isBlocked)
                            {
                                pushPlats[i].GetComponent<PushRay>().Move = false;
                            }
                            else
                            {
                                pushPlats[i].GetComponent<PushRay>().Move = true;
                            }
                        }
                    }
                    else
                    {
                        if (BallCtrl.instance.onPush)
                        {
                            for (int i = 0; i < pushPlats.Length; i++)
                            {
                                pushPlats[i].GetComponent<PushRay>().Move = false;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < pushPlats.Length; i++)
                            {
                                pushPlats[i].GetComponent<PushRay>().Move = true;
                                // These flags are set inside the loop, so they are raised only if
                                // at least one PUSH platform exists.
                                BallCtrl.instance.onPushEventTrigger = true;
                                BallCtrl.instance.onPushMover = true;
                            }
                        }
                    }                    
                }
                else
                {
                    for (int i = 0; i < pushPlats.Length; i++)
                    {
                        pushPlats[i].GetComponent<PushRay>().Move = false;
                    }
                }
            }
        }
    }

    void Update ()
    {                
        // During a rollback, RollbackCubeAnim drives both transforms alone.
        if (GameMgr.instance.isRollbackFlag == false) {
            if (holdTouchFlag)
            {
                PreRotateTargeting();
            }
            else
            {
                RotateTargeting();
            }
        }
	}
}
