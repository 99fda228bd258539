/*
 * Moves the ball through a grid puzzle. Each frame Update casts a short ray downward to decide
 * whether the ball may fall, settles it on platforms, ends the run on game-over tiles, rides push
 * platforms and starts the goal sequence; LateUpdate then applies the accelerating fall through
 * Falling. A kinematic trigger collider added at Start lets warp pads teleport the ball to their
 * paired pad. For undo, GameMgr events snapshot the ball and push-platform poses and commit them
 * to parallel stacks, and a UIMgr event pops the last entry and animates everything back. Sounds,
 * warp lights and push moves go out through static events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Awake stores each instance in the static instance field, so the instance that wakes last is the
/// one reached through BallCtrl.instance.
/// </summary>
public class BallCtrl : MonoBehaviour
{
    //Binding parent comp
    private Transform ball;
    //Values
    public bool fallAvailable = true;       
    /// <summary>
    /// Current fall speed in world units per second. It starts at 0.4, grows by acceleration every
    /// falling frame, and goes back to 0.4 when falling stops or a warp fires.
    /// </summary>
    private float gravity = 0.4f;
    public float deltaGravity = 0;
    private float maxGravity = 3.5f;
    /// <summary>
    /// Length of the downward ground ray. AdjustmentMaxRange replaces it per grid size 0.2 s after
    /// Start, so the first frames use 0.09.
    /// </summary>
    public float maxRange = 0.09f;
    public static BallCtrl instance;
    /// <summary>
    /// While true, Update forces the ball's Euler angles to dirChangeVector every frame. The ray
    /// check clears it whenever nothing is below the ball.
    /// </summary>
    public bool dirChange = false;
    /// <summary>
    /// Set once the ground ray hits the goal. From then on Update runs the goal sequence, and
    /// Falling no longer caps gravity.
    /// </summary>
    public bool playGoal = false;
    public bool ctrlFlag = true;
    /// <summary>
    /// Latch so OnPush, and therefore NextPos, runs once per landing on a push platform; Falling
    /// re-arms it while the ball is in the air.
    /// </summary>
    public bool onPushEventTrigger = true;
    /// <summary>
    /// Lets the push branch pull the ball toward newPos_Ball. The rollback rotation animation
    /// clears it, and Falling sets it again.
    /// </summary>
    public bool onPushMover = true;    
    private bool waitForTouch = false;
    private bool goTouch = false;
    private bool gameoverState = false;
    /// <summary>
    /// Target world position for the push platform's parent, computed by NextPos and approached by
    /// lerp in CheckFallAvailable.
    /// </summary>
    public Vector3 newPos;
    /// <summary>
    /// Target world position for the ball while it rides a push platform, computed by NextPos
    /// together with newPos.
    /// </summary>
    private Vector3 newPos_Ball;
    private GameObject motherPush;    
    public GameObject[] pushPlats;
    public GameObject[] motherPushes;
    public bool onPush = false;
    /// <summary>
    /// Blocks OnTriggerEnter for 0.2 s after a teleport. The ball lands exactly on the partner
    /// pad's trigger, which would otherwise fire at once and send it straight back.
    /// </summary>
    public bool warping;
    public bool warp_cmp = false;
    /// <summary>
    /// Added to gravity once per frame, not per second, so the speed-up depends on frame rate.
    /// </summary>
    private float acceleration = 0.04f;
    /// <summary>
    /// Latch that lets Goal start LookAtHer and NextDelay only on its first call.
    /// </summary>
    private bool onetimeNextDelay = true;
    GameObject Warp1_1, Warp1_2, Warp2_1, Warp2_2, Warp3_1, Warp3_2;
    /// <summary>
    /// Fixed orientation applied to the ball every frame while dirChange is set.
    /// </summary>
    private Vector3 dirChangeVector = new Vector3(-90, 0, 0);
    //Stack Push
    private Vector3 tempBall;
    private Quaternion tempBallRot;
    private Vector3 tempBall_2;
    private Quaternion tempBallRot_2;
    private Transform tempBallPosRots;
    /// <summary>
    /// Pending local positions of each push platform and each parent of a push platform, indexed
    /// like pushPlats and motherPushes. They are allocated only when the level has push platforms.
    /// </summary>
    private Vector3[] tempPushFlats;
    private Vector3[] tempMother_Push;
    /// <summary>
    /// Four undo stacks. The ball lists grow on every commit. The two array lists grow only in
    /// levels with push platforms, and each entry is its own array, one per commit.
    /// </summary>
    private List<Vector3> _preBallPositions;
    private List<Quaternion> _preBallRotations;
    private List<Vector3[]> _prePushPostions;
    private List<Vector3[]> _preMother_PushPositions;
    //Goal
    public GameObject goalEffect;
    /// <summary>
    /// Ensures the goal effect is instantiated only once.
    /// </summary>
    private bool effectFlag = false;
    public delegate void LoadingScreenHandler(int index, int flag);
    public static event LoadingScreenHandler OnLoadingScreen;
    //Warping
    private Vector3 warpPos;
    public bool warpPosWorked;
    //Animation
    public Animator animController;
    public Animator animCtrlOutline;
    /// <summary>
    /// Colliders of all game-over tiles and of the goal. They are disabled on reaching the goal so
    /// the ground ray stops hitting them.
    /// </summary>
    private GameObject[] OverPlatforms;
    private GameObject GoalPlatform;
    private bool playOnceFlag = true;
    //Event Trigger.
    private int layerWarp;
    /// <summary>
    /// One-shot latches, cleared after first use. trigger1 is the landing or fixed sound, trigger2
    /// the die sound, trigger3 vibration, trigger4 the goal sound, trigger6 the blocked-push sound
    /// and trigger7 the push sound. trigger1, 2, 3 and 7 are re-armed whenever the ray finds
    /// nothing below.
    /// </summary>
    public bool trigger1, trigger2, trigger3, trigger4, trigger5, trigger6, trigger7;
    //Text.
    Text text;
    //Camera look anim.
    private bool lookFlag = false;
    private GameObject canvas;
    private GameObject panel;
    private bool flag = false;

    /// <summary>
    /// stopFlag halts Falling in LateUpdate, and stopFlag2 lets Update tilt the camera. LookAtHer
    /// sets both, 2.1 s apart.
    /// </summary>
    private bool stopFlag = false;
    private bool stopFlag2 = false;
    /// <summary>
    /// Keeps the tutorial goal coroutine on Level01 or Level02 from starting more than once, since
    /// Update runs it every frame while playGoal is set.
    /// </summary>
    private bool tutOverallOnce = false;

    /// <summary>
    /// Suspends CheckFallAvailable during a rollback so ground snapping and push movement do not
    /// fight the rollback animation. RollbackBallPosAnim clears it when the ball arrives.
    /// </summary>
    private bool blockWhenRollback = false;

    private void Awake()
    {
        // Set in Awake so other components can reach this instance in their Start, before this
        // component's own Start runs.
        instance = this;
        // On Level24 only, the fall ramps up at half rate for the first 0.5 s.
        if (SceneManager.GetActiveScene().name == "Level24")
            StartCoroutine(VelocityCtrl());
    }
    //Velocity change.
    private IEnumerator VelocityCtrl()
    {
        // Half the normal rate. After 0.5 s it returns to 0.04, the same value the field starts
        // with.
        acceleration = 0.02f;
        yield return new WaitForSeconds(0.5f);
        acceleration = 0.04f;
    }

    // Start is called before the first frame update
    void Start()
    {
        tutOverallOnce = false;
        // Puts the ball on layer 13; the warp pads are later put on layer 14.
        gameObject.layer = 13;
        blockWhenRollback = false;
        _preBallPositions = new List<Vector3>();
        _preBallRotations = new List<Quaternion>();
        _prePushPostions = new List<Vector3[]>();
        _preMother_PushPositions = new List<Vector3[]>();
        // Shifts one bit per named layer, ORs the four bits and inverts the result, so the ray
        // hits everything except those four layers.
        layerWarp = ~((1 << LayerMask.NameToLayer("Ignowarp")) | (1 << LayerMask.NameToLayer("Cube")) | (1 << LayerMask.NameToLayer("Outline")) | (1 << LayerMask.NameToLayer("Environmental")));
        text = GameObject.Find("Text").GetComponent<Text>();
        ball = gameObject.GetComponent<Transform>();
        // Collected once at Start. The undo arrays depend on this ordering, so the rollback index
        // i refers to the same platform that was saved.
        pushPlats = GameObject.FindGameObjectsWithTag("PUSH");
        motherPushes = GameObject.FindGameObjectsWithTag("MOTHER_PUSH");
        playGoal = false;
        ctrlFlag = true;
        stopFlag = false;
        stopFlag2 = false;
        // Arms the goal-sound latch; trigger5 is also armed here.
        trigger4 = trigger5 = true;
        animController = gameObject.GetComponent<Animator>();
        animCtrlOutline = GameObject.Find("Outline").GetComponent<Animator>();
        animController.speed = 1.0f;
        animCtrlOutline.speed = 1.0f;        
        OverPlatforms = GameObject.FindGameObjectsWithTag("GAMEOVER");
        GoalPlatform = GameObject.FindGameObjectWithTag("GOAL");
        Warp1_1 = GameObject.FindGameObjectWithTag("WARP_POS1_1");
        Warp1_2 = GameObject.FindGameObjectWithTag("WARP_POS1_2");
        Warp2_1 = GameObject.FindGameObjectWithTag("WARP_POS2_1");
        Warp2_2 = GameObject.FindGameObjectWithTag("WARP_POS2_2");
        Warp3_1 = GameObject.FindGameObjectWithTag("WARP_POS3_1");
        Warp3_2 = GameObject.FindGameObjectWithTag("WARP_POS3_2");
        effectFlag = false;
        lookFlag = false;
        // Seeds the pending snapshot, so a commit before any SaveTempPose stores the starting
        // pose.
        tempBall = ball.position;
        tempBallRot = ball.rotation;
        tempBall_2 = ball.position;
        tempBallRot_2 = ball.rotation;
        // Both snapshot arrays exist only when push platforms are present. Every later use sits
        // behind this same length check.
        if (pushPlats.Length > 0)
        {
            tempPushFlats = new Vector3[pushPlats.Length];
            tempMother_Push = new Vector3[motherPushes.Length];
            for (int i = 0; i < pushPlats.Length; i++)
            {
                tempPushFlats[i] = pushPlats[i].transform.localPosition;
            }
            for (int i = 0; i < motherPushes.Length; i++)
            {
                tempMother_Push[i] = motherPushes[i].transform.localPosition;
            }
        }
        dirChange = false;
        // Runs 0.2 s later, after GameMgr has had time to set loadedLevel.
        StartCoroutine(AdjustmentMaxRange());
        // Sets up the ball's trigger collider and the warp pads' colliders so OnTriggerEnter can
        // fire.
        InitiateWarpSystem();
    }

    /// <summary>
    /// Raised from CheckFallAvailable when the ball first stands on a push platform; NextPos
    /// handles it through the subscription in OnEnable.
    /// </summary>
    public delegate void PushHandler(RaycastHit hit);
    //Event.    
    public static event PushHandler OnPush;
    public delegate void WarpLightHndlr(int id);
    public static event WarpLightHndlr OnWarp;

    public delegate void ChangeAnimSpeedHndlr(int param);
    public static event ChangeAnimSpeedHndlr changeAnimSpeed;

    //////////////////Sound effect///////////////////
    public delegate void DieHandler();
    public static event DieHandler playDie;
    public delegate void LandingHandler();
    public static event LandingHandler playLanding;
    public delegate void GoalHandler();
    public static event GoalHandler playGoalSound;
    public delegate void PortalHandler();
    public static event PortalHandler playPortal;
    public delegate void PushSoundHandler();
    public static event PushSoundHandler playPush;
    public delegate void PushBlockHandler();
    public static event PushBlockHandler playPushBlocked;
    public delegate void FixedHandler();
    public static event FixedHandler playFixed;

    /// <summary>
    /// Gives the ball a kinematic rigidbody and a trigger box, then turns every warp pad present
    /// into a small trigger on layer 14.
    /// </summary>
    private void InitiateWarpSystem()
    {
        // Unity fires trigger callbacks only when one of the two colliders has a rigidbody.
        // Gravity is off and the body is kinematic because the ball moves only by Translate.
        gameObject.AddComponent<Rigidbody>();
        gameObject.GetComponent<Rigidbody>().useGravity = false;
        gameObject.GetComponent<Rigidbody>().isKinematic = true;
        gameObject.AddComponent<BoxCollider>();
        gameObject.GetComponent<BoxCollider>().isTrigger = true;
        // The ball's trigger is a 0.12 cube and each pad's is a 0.1 cube.
        gameObject.GetComponent<BoxCollider>().size = new Vector3(0.12f, 0.12f, 0.12f);
        // Each pair is configured only when its first pad tag exists; the second pad is then used
        // without its own check.
        if (GameObject.FindGameObjectWithTag("WARP_POS1_1") != null)
        {
            Warp1_1.GetComponent<BoxCollider>().isTrigger = true;
            Warp1_2.GetComponent<BoxCollider>().isTrigger = true;
            Warp1_1.GetComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
            Warp1_2.GetComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
            // Layer 14 for the pads, which the ground ray still hits because layerWarp excludes
            // only four other layers.
            Warp1_1.layer = 14;
            Warp1_2.layer = 14;
        }
        if (GameObject.FindGameObjectWithTag("WARP_POS2_1") != null)
        {
            Warp2_1.GetComponent<BoxCollider>().isTrigger = true;
            Warp2_2.GetComponent<BoxCollider>().isTrigger = true;
            Warp2_1.GetComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
            Warp2_2.GetComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
            Warp2_1.layer = 14;
            Warp2_2.layer = 14;
        }
        if (GameObject.FindGameObjectWithTag("WARP_POS3_1") != null)
        {
            Warp3_1.GetComponent<BoxCollider>().isTrigger = true;
            Warp3_2.GetComponent<BoxCollider>().isTrigger = true;
            Warp3_1.GetComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
            Warp3_2.GetComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
            Warp3_1.layer = 14;
            Warp3_2.layer = 14;
        }
    }

    /// <summary>
    /// Each pad sends the ball to its partner in the same pair (1_1 and 1_2, and so on) and raises
    /// OnWarp with the pair number 1, 2 or 3.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if (col.tag.Equals("WARP_POS1_1"))
        {
            if (!warping)
            {
                warping = true;
                // Resets the fall speed so the ball leaves the destination pad slowly instead of
                // carrying its earlier speed.
                gravity = 0.4f;
                if (SoundEffectMgr.instance.soundEffectOnFlag)
                    playPortal();
                // Translating by the difference of the two positions places the ball exactly on
                // the partner pad.
                ball.Translate(Warp1_2.transform.position - ball.position, Space.World);
                // Clears warping after 0.2 s, so the ball may warp again later.
                StartCoroutine(Warp_Delay());
                OnWarp(1);                
            }
        }
        else if (col.tag.Equals("WARP_POS1_2"))
        {
            if (!warping)
            {
                warping = true;
                gravity = 0.4f;
                if (SoundEffectMgr.instance.soundEffectOnFlag)
                    playPortal();
                ball.Translate(Warp1_1.transform.position - ball.position, Space.World);
                StartCoroutine(Warp_Delay());
                OnWarp(1);
            }            
        }
        else if (col.tag.Equals("WARP_POS2_1"))
        {
            if (!warping)
            {
                warping = true;
                gravity = 0.4f;
                if (SoundEffectMgr.instance.soundEffectOnFlag)
                    playPortal();
                ball.Translate(Warp2_2.transform.position - ball.position, Space.World);
                StartCoroutine(Warp_Delay());
                OnWarp(2);
            }            
        }
        else if (col.tag.Equals("WARP_POS2_2"))
        {
            if (!warping)
            {
                warping = true;
                gravity = 0.4f;
                if (SoundEffectMgr.instance.soundEffectOnFlag)
                    playPortal();
                ball.Translate(Warp2_1.transform.position - ball.position, Space.World);
                StartCoroutine(Warp_Delay());
                OnWarp(2);
            }            
        }
        else if (col.tag.Equals("WARP_POS3_1"))
        {
            if (!warping)
            {
                warping = true;
                gravity = 0.4f;
                if (SoundEffectMgr.instance.soundEffectOnFlag)
                    playPortal();
                ball.Translate(Warp3_2.transform.position - ball.position, Space.World);
                StartCoroutine(Warp_Delay());
                OnWarp(3);
            }            
        }
        else if (col.tag.Equals("WARP_POS3_2"))
        {
            if (!warping)
            {
                warping = true;
                gravity = 0.4f;
                if (SoundEffectMgr.instance.soundEffectOnFlag)
                    playPortal();
                ball.Translate(Warp3_1.transform.position - ball.position, Space.World);
                StartCoroutine(Warp_Delay());
                OnWarp(3);
            }            
        }
    }

    /// <summary>
    /// Picks the ground-ray length for the grid size GameMgr reports. Any other size keeps the
    /// current value.
    /// </summary>
    private IEnumerator AdjustmentMaxRange()
    {        
        yield return new WaitForSeconds(0.2f);

        // Smaller sizes give longer rays: size8 0.09, size7 0.11, size6 0.12, size5 0.13, size4
        // 0.16.
        if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size8)
            maxRange = 0.09f;
        else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size7)
            maxRange = 0.11f;
        else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size6)
            maxRange = 0.12f;
        else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size5)
            maxRange = 0.13f;
        else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size4)
            maxRange = 0.16f;
    }

    /// <summary>
    /// Starts a fade to opaque and waits for its duration. Then it sets GameMgr's nextLevelFlag.
    /// </summary>
    public IEnumerator ChangeLevel()
    {
        GameMgr.instance.controllable = true;
        // BeginFade returns the fade duration, which is used directly as the wait time.
        float fadeTime = GameObject.Find("GameManager").GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        GameMgr.instance.nextLevelFlag = true;
    }

    /// <summary>
    /// Runs every Update unless a rollback is animating. It casts the ground ray twice. The first
    /// cast decides fallAvailable, game over, goal entry and the fall animation. The second cast
    /// applies the effects of whatever is below: settling on a platform, death, or riding a push
    /// platform.
    /// </summary>
    private void CheckFallAvailable()
    {
        // Casts maxRange units straight down through layerWarp. This first cast runs even while
        // the cube rotates.
        if (Physics.Raycast(ball.position, Vector3.down, out RaycastHit hit, maxRange, layerWarp))
        {
            // Goal.
            if (hit.collider.tag != "GOAL" && !playGoal)
            {
                // Anything below that is not the goal stops the fall. The warp check below may
                // allow it again.
                fallAvailable = false;
                if (hit.collider.tag == "GAMEOVER")
                {
                    // Latches game over for the rest of the scene and disables the rollback button
                    // if it exists.
                    gameoverState = true;
                    // Attached RollbackBtn code.
                    if (GameObject.Find("RollbackBtn") != null)
                    {
                        GameObject rollbackBtn = GameObject.Find("RollbackBtn");
                        rollbackBtn.GetComponent<Button>().interactable = false;
                    }
                }
                // Any solid hit switches both animators out of the falling pose.
                animController.SetBool("FallFlag", false);
                animCtrlOutline.SetBool("FallFlag", false);
                if (!gameoverState)
                {
                    // Warp pads do not hold the ball up, so standing over one keeps the fall going
                    // until the trigger teleports it.
                    if (hit.transform.tag == "WARP1_1" || hit.transform.tag == "WARP1_2" || hit.transform.tag == "WARP2_1" || hit.transform.tag == "WARP2_2" || hit.transform.tag == "WARP3_1" || hit.transform.tag == "WARP3_2" || hit.transform.tag.Equals("WARP_POS1_1") || hit.transform.tag.Equals("WARP_POS1_2") || hit.transform.tag.Equals("WARP_POS2_1") || hit.transform.tag.Equals("WARP_POS2_2") || hit.transform.tag.Equals("WARP_POS3_1") || hit.transform.tag.Equals("WARP_POS3_2"))
                    {
                        fallAvailable = true;
                    }
                    else
                    {
                        fallAvailable = false;
                    }
                }
                // Only warp!
                trigger5 = true;
            }
            else
            {
                // Touching and hiding UI trigger.
                if (hit.collider.tag == "GOAL" && !GameMgr.instance.holdTouchFlag && !CubeCtrl.instance.isRotating)
                {
                    // Attached RollbackBtn code.
                    if (GameObject.Find("RollbackBtn") != null)
                    {
                        // Goal reached. Only the first hit gets here, because the branch needs
                        // playGoal false.
                        GameObject rollbackBtn = GameObject.Find("RollbackBtn");
                        rollbackBtn.GetComponent<Button>().interactable = false;
                    }
                    // OUT!
                    for (int i = 0; i < OverPlatforms.Length; i++)
                    {
                        // Turning off the game-over and goal colliders keeps later ray checks from
                        // stopping or killing the ball while the goal sequence runs.
                        OverPlatforms[i].GetComponent<MeshCollider>().enabled = false;
                    }
                    GoalPlatform.GetComponent<BoxCollider>().enabled = false;
                    acceleration = 0.04f;
                    // From the next frame on, the first branch's !playGoal test fails, so
                    // fallAvailable is no longer cleared on contact.
                    playGoal = true;
                    // Detaches the ball from its parent so it moves in world space on its own.
                    ball.parent = null;                    
                }
            }
        }
        else
        {
            // While the cube rotates, the falling animation and the push and direction flags are
            // left as they are.
            if (!CubeCtrl.instance.isRotating)
            {
                animController.SetBool("FallFlag", true);
                animCtrlOutline.SetBool("FallFlag", true);
                onPush = false;
                dirChange = false;
            }
            // While GameMgr's holdTouchFlag is set, fallAvailable keeps its last value.
            if (!GameMgr.instance.holdTouchFlag)
            {
                fallAvailable = true;
                // Re-arms the landing, die, vibration and push latches so each can fire once at
                // the next contact.
                trigger1 = trigger2 = trigger3 = trigger7 = true;
            }
        }

        // Casts the same ray again for the effects; the whole block is skipped while the cube
        // rotates.
        if (Physics.Raycast(ball.position, Vector3.down, out hit, maxRange, layerWarp) && !CubeCtrl.instance.isRotating)
        {
            // Cleared every frame, then set again below when a push platform is still under the
            // ball.
            onPush = false;
            if (hit.transform.tag == "PLATFORM" || hit.transform.tag == "DONT")
            {
                // Sound plays once per landing, because trigger1 is re-armed only after a frame
                // with nothing below.
                if (SoundEffectMgr.instance != null && SoundEffectMgr.instance.soundEffectOnFlag && trigger1)
                {
                    if (hit.transform.tag.Equals("PLATFORM"))
                    {
                        playLanding();
                    }
                    else if (hit.transform.tag.Equals("DONT"))
                    {
                        playFixed();
                    }
                    trigger1 = false;
                }
                // Eases the ball to rest just above the platform's centre. The offset is 0.5
                // divided by the grid size, for example 0.5/8 = 0.0625 for size8 and 0.5/4 = 0.125
                // for size4. A lerp factor of 10·deltaTime closes about a sixth of the gap per
                // frame at 60 fps.
                if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size8)
                {
                    ball.position = Vector3.Lerp(ball.position, hit.transform.position + Vector3.up * 0.0625f, 10 * Time.deltaTime);
                }
                else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size7)
                {
                    ball.position = Vector3.Lerp(ball.position, hit.transform.position + Vector3.up * 0.0715f, 10 * Time.deltaTime);
                }
                else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size6)
                {
                    ball.position = Vector3.Lerp(ball.position, hit.transform.position + Vector3.up * 0.0833f, 10 * Time.deltaTime);
                }
                else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size5)
                {
                    ball.position = Vector3.Lerp(ball.position, hit.transform.position + Vector3.up * 0.1f, 10 * Time.deltaTime);
                }
                else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size4)
                {
                    ball.position = Vector3.Lerp(ball.position, hit.transform.position + Vector3.up * 0.125f, 10 * Time.deltaTime);
                }
            }
            else if (hit.transform.tag == "GAMEOVER")
            {
                // Vibration and the die sound each fire once through trigger3 and trigger2.
                // Control is removed and both animators play the die trigger.
                gameoverState = true;
                if (SoundMgr.instance != null)
                {
                    if (SoundMgr.instance.vibrate && trigger3)
                    {
                        trigger3 = false;
                        Handheld.Vibrate();
                    }
                    if (SoundEffectMgr.instance.soundEffectOnFlag && trigger2)
                    {
                        playDie();
                        trigger2 = false;
                    }
                }
                GameMgr.instance.controllable = false;
                animController.SetTrigger("DieTrigger");
                animCtrlOutline.SetTrigger("DieTrigger");
                if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size8)
                {
                    // Only y moves toward the tile top; x and z stay where the ball hit.
                    ball.position = Vector3.Lerp(ball.position, new Vector3(ball.position.x, (hit.transform.position + Vector3.up * 0.0625f).y, ball.position.z), 10 * Time.deltaTime);
                }
                else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size7)
                {
                    ball.position = Vector3.Lerp(ball.position, new Vector3(ball.position.x, (hit.transform.position + Vector3.up * 0.0715f).y, ball.position.z), 10 * Time.deltaTime);
                }
                else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size6)
                {
                    ball.position = Vector3.Lerp(ball.position, new Vector3(ball.position.x, (hit.transform.position + Vector3.up * 0.0833f).y, ball.position.z), 10 * Time.deltaTime);
                }
                else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size5)
                {
                    ball.position = Vector3.Lerp(ball.position, new Vector3(ball.position.x, (hit.transform.position + Vector3.up * 0.1f).y, ball.position.z), 10 * Time.deltaTime);
                }
                else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size4)
                {
                    ball.position = Vector3.Lerp(ball.position, new Vector3(ball.position.x, (hit.transform.position + Vector3.up * 0.125f).y, ball.position.z), 10 * Time.deltaTime);
                }
                // Tells GameMgr the run is over. This is set every frame while the ball stays on
                // the tile.
                GameMgr.instance.gameOverFlag = true;
            }
            else if (hit.transform.tag == "PUSH")
            {
                // The parent of the hit push platform. It must be set before OnPush fires, because
                // NextPos computes newPos from it.
                motherPush = hit.transform.parent.gameObject;
                onPush = true;                
                if(onPushEventTrigger)
                {
                    // Raised only on the first frame of a landing. The latch is re-armed only by
                    // Falling, so newPos and newPos_Ball stay fixed while the ball rides.
                    OnPush(hit);
                    onPushEventTrigger = false;
                }
                // Pulls the ball toward the position NextPos chose. Rollback clears onPushMover so
                // this does not drag the ball off its restored pose.
                if(onPushMover)
                    ball.position = Vector3.Lerp(ball.position, newPos_Ball, 10 * Time.deltaTime);
                //Control.
                if (hit.transform.GetComponent<PushRay>().Move)
                {
                    // The platform's parent slides toward newPos only when the platform's PushRay
                    // reports Move.
                    motherPush.transform.position = Vector3.Lerp(motherPush.transform.position, newPos, 10 * Time.deltaTime);
                    //Control.
                    if (ctrlFlag)
                    {
                        // Removes control for 0.45 s while the push plays out. ctrlFlag keeps it
                        // to one start.
                        StartCoroutine(ControlDelay());
                        ctrlFlag = false;
                    }
                    if(trigger7)
                    {
                        trigger7 = false;
                        if(SoundEffectMgr.instance.soundEffectOnFlag)
                        {
                            playPush();
                        }
                    }
                }
                else
                {
                    // The Move test here is always true on this branch; trigger6 limits the
                    // blocked sound to one play.
                    if(!hit.transform.GetComponent<PushRay>().Move && trigger6)
                    {
                        trigger6 = false;
                        if(SoundEffectMgr.instance.soundEffectOnFlag)
                        {
                            playPushBlocked();                            
                        }
                    }                    
                }
            }
        }        
    }

    /// <summary>
    /// Removes control, then gives it back after 0.45 s.
    /// </summary>
    private IEnumerator ControlDelay()
    {
        GameMgr.instance.controllable = false;
        yield return new WaitForSeconds(0.45f);
        GameMgr.instance.controllable = true;
    }

    /// <summary>
    /// Ends the warp lockout set in OnTriggerEnter.
    /// </summary>
    private IEnumerator Warp_Delay()
    {
        yield return new WaitForSeconds(0.2f);
        warping = false;
    }
    
    /// <summary>
    /// Subscriptions mirror OnDisable exactly, so a disabled ball receives no push, snapshot,
    /// rollback or animation-speed calls from these static events.
    /// </summary>
    private void OnEnable()
    {
        OnPush += NextPos;
        GameMgr.SaveTempPose += SaveTempPose;
        GameMgr.SaveTempPose_2 += SaveTempPose_2;
        UIMgr.RollBackBallAndFlats += RollBackBallAndFlats;
        changeAnimSpeed += ChangeAnimSpeedFunc;
    }

    private void OnDisable()
    {
        OnPush -= NextPos;
        GameMgr.SaveTempPose -= SaveTempPose;
        GameMgr.SaveTempPose_2 -= SaveTempPose_2;
        UIMgr.RollBackBallAndFlats -= RollBackBallAndFlats;
        changeAnimSpeed -= ChangeAnimSpeedFunc;
    }

    /// <summary>
    /// The int speed becomes the Animator speed for both ball and outline; 0 freezes them and 1 is
    /// normal.
    /// </summary>
    private void ChangeAnimSpeedFunc(int speed)
    {
        animController.speed = speed;
        animCtrlOutline.speed = speed;
    }

    /// <summary>
    /// Raised by OnPush. Per grid size it picks the targets for a push. If the platform is not
    /// blocked, its parent drops one full step and the ball settles half a step below the hit
    /// platform. If it is blocked, the parent stays put and the ball rests half a step above.
    /// </summary>
    private void NextPos(RaycastHit hit)
    {
        if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size8)
        {
            if (!hit.transform.GetComponent<PushRay>().isBlocked)
            {
                // For size8, one step is 0.125 and half a step 0.0625. For example, a parent at y
                // 1.0 targets y 0.875, and a platform at y 0.5 sends the ball to y 0.4375.
                newPos = motherPush.transform.position + Vector3.down * 0.125f;
                newPos_Ball = hit.transform.position + Vector3.down * 0.0625f;
            }
            else
            {
                newPos = motherPush.transform.position;
                newPos_Ball = hit.transform.position + Vector3.up * 0.0625f;
            }
        }
        else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size7)
        {
            if (!hit.transform.GetComponent<PushRay>().isBlocked)
            {
                // Size7 uses 0.1428 and 0.0715, roughly 1/7 and half of that; the sizes below
                // follow the same pattern with 1/6, 1/5 and 1/4.
                newPos = motherPush.transform.position + Vector3.down * 0.1428f;
                newPos_Ball = hit.transform.position + Vector3.down * 0.0715f;
            }
            else
            {
                newPos = motherPush.transform.position;
                newPos_Ball = hit.transform.position + Vector3.up * 0.0715f;
            }
        }
        else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size6)
        {
            if (!hit.transform.GetComponent<PushRay>().isBlocked)
            {
                newPos = motherPush.transform.position + Vector3.down * 0.1666f;
                newPos_Ball = hit.transform.position + Vector3.down * 0.0833f;
            }
            else
            {
                newPos = motherPush.transform.position;
                newPos_Ball = hit.transform.position + Vector3.up * 0.0833f;
            }
        }
        else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size5)
        {
            if (!hit.transform.GetComponent<PushRay>().isBlocked)
            {
                newPos = motherPush.transform.position + Vector3.down * 0.2f;
                newPos_Ball = hit.transform.position + Vector3.down * 0.1f;
            }
            else
            {
                newPos = motherPush.transform.position;
                newPos_Ball = hit.transform.position + Vector3.up * 0.1f;
            }
        }
        else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size4)
        {
            if (!hit.transform.GetComponent<PushRay>().isBlocked)
            {
                newPos = motherPush.transform.position + Vector3.down * 0.25f;
                newPos_Ball = hit.transform.position + Vector3.down * 0.125f;
            }
            else
            {
                newPos = motherPush.transform.position;
                newPos_Ball = hit.transform.position + Vector3.up * 0.125f;
            }
        }
    }

    /// <summary>
    /// Pushes one ball pose onto the parallel position and rotation stacks. The lists are created
    /// in Start, so a call before Start only logs.
    /// </summary>
    private void AddPrePositionAndRotation(Vector3 pos, Quaternion rot)
    {
        if (_preBallPositions != null)
        {
            _preBallPositions.Add(pos);
        }
        else
        {
            Debug.Log("_preBallPsitions List is not exist!");
        }
        if (_preBallRotations != null)
        {
            _preBallRotations.Add(rot);
        }
        else
        {
            Debug.Log("_preBallRotations List is not exist!");
        }
    }

    /// <summary>
    /// Stores the two snapshot arrays as one undo entry. The arrays are kept by reference, so
    /// callers pass fresh copies.
    /// </summary>
    private void AddPushPositions(Vector3[] poses, Vector3[] motherPoses)
    {
        if (_prePushPostions != null)
        {
            _prePushPostions.Add(poses);
        }
        else
        {
            Debug.Log("_prePushPostions List is not exist!");
        }
        if (_preMother_PushPositions != null)
        {
            _preMother_PushPositions.Add(motherPoses);
        }
        else
        {
            Debug.Log("_preMother_PushPositions List is not exist!");
        }
    }

    /// <summary>
    /// Pops the newest saved position. It returns Vector3.zero when the list is empty or missing.
    /// </summary>
    private Vector3 PopLastBallPosition()
    {
        if (_preBallPositions != null)
        {
            if (_preBallPositions.Count == 0)
            {
                return Vector3.zero;
            }
            Vector3 ret = _preBallPositions[_preBallPositions.Count - 1];
            _preBallPositions.RemoveAt(_preBallPositions.Count - 1);
            return ret;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Pops the newest saved rotation. It returns Quaternion.identity when the list is empty or
    /// missing.
    /// </summary>
    private Quaternion PopLastBallRotation()
    {
        if (_preBallRotations != null)
        {
            if (_preBallRotations.Count == 0)
            {
                return Quaternion.identity;
            }
            Quaternion ret = _preBallRotations[_preBallRotations.Count - 1];
            _preBallRotations.RemoveAt(_preBallRotations.Count - 1);
            return ret;
        }
        return Quaternion.identity;
    }

    /// <summary>
    /// Pops the newest platform snapshot. When there is none, it returns a zero-filled array of
    /// pushPlats.Length, so rollback indexing still lines up.
    /// </summary>
    private Vector3[] PopLastPushPosition()
    {
        if(_prePushPostions != null)
        {
            if(_prePushPostions.Count == 0)
            {
                return new Vector3[pushPlats.Length];
            }
            Vector3[] ret = _prePushPostions[_prePushPostions.Count - 1];
            _prePushPostions.RemoveAt(_prePushPostions.Count - 1);
            return ret;
        }
        return new Vector3[pushPlats.Length];
    }

    /// <summary>
    /// Same as the platform pop, but for the parents, sized by motherPushes.Length.
    /// </summary>
    private Vector3[] PopLastMother_Push()
    {
        if (_preMother_PushPositions != null)
        {
            if (_preMother_PushPositions.Count == 0)
            {
                return new Vector3[motherPushes.Length];
            }
            Vector3[] ret = _preMother_PushPositions[_preMother_PushPositions.Count - 1];
            _preMother_PushPositions.RemoveAt(_preMother_PushPositions.Count - 1);
            return ret;
        }
        return new Vector3[motherPushes.Length];
    }

    /// <summary>
    /// Overwrites the pending snapshot with the current ball local pose and platform local
    /// positions. Nothing is committed until SaveTempPose_2 runs.
    /// </summary>
    private void SaveTempPose()
    {
        tempBall = ball.localPosition;
        tempBallRot = ball.rotation;
        if (pushPlats.Length > 0)
        {
            for (int i = 0; i < pushPlats.Length; i++)
            {
                tempPushFlats[i] = pushPlats[i].transform.localPosition;
            }
            for (int i = 0; i < motherPushes.Length; i++)
            {
                tempMother_Push[i] = motherPushes[i].transform.localPosition;
            }
        }
    }

    /// <summary>
    /// Commits the pending snapshot as one undo entry, pushing whatever the last SaveTempPose or
    /// Start captured.
    /// </summary>
    private void SaveTempPose_2()
    {
        AddPrePositionAndRotation(tempBall, tempBallRot);
        if (pushPlats.Length > 0)
        {
            // Copies the arrays, because tempPushFlats and tempMother_Push are reused by the next
            // SaveTempPose and would otherwise change entries already stored.
            Vector3[] tPFs = new Vector3[pushPlats.Length];
            Vector3[] tMPs = new Vector3[motherPushes.Length];
            for (int i = 0; i < pushPlats.Length; i++)
            {
                tPFs[i] = tempPushFlats[i];
            }
            for (int i = 0; i < motherPushes.Length; i++)
            {
                tMPs[i] = tempMother_Push[i];
            }
            AddPushPositions(tPFs, tMPs);
        }
    }

    /// <summary>
    /// Undoes one step. It pops one entry from every stack and starts separate easing coroutines
    /// for the ball position, the ball rotation, each platform parent and each platform.
    /// </summary>
    private void RollBackBallAndFlats()
    {
        // Stops the ground check until the position animation finishes, so falling and push logic
        // do not move the ball mid-rollback.
        blockWhenRollback = true;
        Vector3 prePos = PopLastBallPosition();
        Quaternion preRot = PopLastBallRotation();
        StartCoroutine(RollbackBallPosAnim(prePos));
        StartCoroutine(RollbackBallRotAnim(preRot));
        if (pushPlats.Length > 0)
        {
            Vector3[] preMotherPoses = PopLastMother_Push();
            Vector3[] tPs = PopLastPushPosition();            
            // Each popped array has the length its source array had at Start, so index i addresses
            // the same object that was saved.
            for (int i = 0; i < preMotherPoses.Length; i++)
            {
                Vector3 motherPushSource = motherPushes[i].transform.localPosition;
                Vector3 motherPushTarget = preMotherPoses[i];
                StartCoroutine(RollbackMother_PushAnim(motherPushSource, motherPushTarget, i));
            }
            for (int i = 0; i < tPs.Length; i++)
            {
                Vector3 pushSource = pushPlats[i].transform.localPosition;
                Vector3 pushTarget = tPs[i];
                StartCoroutine(RollbackPushAnim(pushSource, pushTarget, i));
            }
        }
    }

    /// <summary>
    /// Eases the local position toward the target for as long as GameMgr's isRollbackFlag stays
    /// set. Unity's Vector3 inequality uses a small tolerance, so the loop ends once the ball is
    /// close enough.
    /// </summary>
    private IEnumerator RollbackBallPosAnim(Vector3 target)
    {
        while (ball.localPosition != target && GameMgr.instance.isRollbackFlag)
        {
            ball.localPosition = Vector3.Lerp(ball.localPosition, target, Time.deltaTime * 10);
            yield return null;
        }
        // Snaps to the exact target whether the loop ended by arrival or by the flag, then lets
        // CheckFallAvailable run again.
        ball.localPosition = target;
        blockWhenRollback = false;
    }

    /// <summary>
    /// Eases the rotation the same way while isRollbackFlag stays set, and holds onPushMover false
    /// on every step so the push branch cannot pull the ball.
    /// </summary>
    private IEnumerator RollbackBallRotAnim(Quaternion target)
    {
        while (ball.rotation != target && GameMgr.instance.isRollbackFlag)
        {
            ball.rotation = Quaternion.Slerp(ball.rotation, target, Time.deltaTime * 10);
            onPushMover = false;
            yield return null;
        }
        ball.rotation = target;
        onPushMover = false;
    }

    /// <summary>
    /// Eases one parent from its current local position toward the saved one. If isRollbackFlag
    /// clears early, it keeps the last eased value rather than the target.
    /// </summary>
    private IEnumerator RollbackMother_PushAnim(Vector3 source, Vector3 target, int index)
    {
        while (source != target && GameMgr.instance.isRollbackFlag)
        {
            source = Vector3.Lerp(source, target, Time.deltaTime * 10);
            motherPushes[index].transform.localPosition = source;
            yield return null;
        }
        motherPushes[index].transform.localPosition = source;
    }

    /// <summary>
    /// The same easing for one push platform, indexed into pushPlats.
    /// </summary>
    private IEnumerator RollbackPushAnim(Vector3 source, Vector3 target, int index)
    {
        while (source != target && GameMgr.instance.isRollbackFlag)
        {
            source = Vector3.Lerp(source, target, Time.deltaTime * 10);
            pushPlats[index].transform.localPosition = source;
            yield return null;
        }
        pushPlats[index].transform.localPosition = source;
    }

    /// <summary>
    /// Runs from LateUpdate, after this frame's ray check has set fallAvailable. It moves the ball
    /// down by gravity·deltaTime and raises gravity.
    /// </summary>
    private void Falling()
    {
        if(!CubeCtrl.instance.isRotating && fallAvailable)
        {
            ball.Translate(Vector3.down * Time.deltaTime * gravity, Space.World);
            // For example, starting at 0.4 with a step of 0.04, gravity is 3.48 after 77 frames
            // and hits the 3.5 cap on frame 78. During the goal, the cap is skipped.
            gravity += acceleration;
            if (gravity >= maxGravity && !playGoal)
            {
                gravity = maxGravity;
            }
            // Re-arms the push latches in the air, so the next push-platform landing recomputes
            // its targets.
            onPushEventTrigger = true;
            onPushMover = true;
        }
        else
        {
            // Grounded or rotating: the next fall starts again from the base speed.
            gravity = 0.4f;
        }
    }

    /// <summary>
    /// Goal camera sequence. It starts the camera drop and, after 0.6 s, stops the fall, enables
    /// the Update zoom and starts the shake. After 2.1 s more it enables the camera tilt.
    /// </summary>
    private IEnumerator LookAtHer()
    {
        StartCoroutine(CameraMovig());
        yield return new WaitForSeconds(0.6f);
        stopFlag = true;        
        lookFlag = true;
        StartCoroutine(Shaking());
        yield return new WaitForSeconds(2.1f);
        stopFlag2 = true;
    }

    /// <summary>
    /// Lowers the camera 0.001 per frame until its y is no longer above 0, pinning x and z to their
    /// starting values. Update's goal lerp also writes the camera position each frame.
    /// </summary>
    private IEnumerator CameraMovig()
    {
        float x = Camera.main.transform.position.x;
        float z = Camera.main.transform.position.z;
        while (Camera.main.transform.position.y > 0)
        {
            float y = Camera.main.transform.position.y;
            y -= 0.001f;
            Camera.main.transform.position = new Vector3(x, y, z);
            yield return null;
        }
    }

    private IEnumerator ZoomIn()
    {
        while(Camera.main.fieldOfView > 10f)
        {            
            Camera.main.fieldOfView -= Time.deltaTime * 0.1f;
            yield return null;
        }
        Camera.main.fieldOfView = 10f;
    }

    /// <summary>
    /// After 0.6 s it starts ShakeObj's Shake2. After 1.5 s more it clears ShakeObj's flag.
    /// </summary>
    private IEnumerator Shaking()
    {
        yield return new WaitForSeconds(0.6f);
        ShakeObj.instance.Shake2();        
        yield return new WaitForSeconds(1.5f);
        ShakeObj.instance.flag = false;
    }

    private void Goal()
    {
        // Levels 10 to 50 play the camera drop and shake. Goal runs every frame while playGoal is
        // set, so LookAtHer is started only on the first call, before the latch below is cleared.
        if (onetimeNextDelay && ((SceneManager.GetActiveScene().name.Equals("Level10")) ||
            (SceneManager.GetActiveScene().name.Equals("Level20")) ||
            (SceneManager.GetActiveScene().name.Equals("Level30")) ||
            (SceneManager.GetActiveScene().name.Equals("Level40")) ||
            (SceneManager.GetActiveScene().name.Equals("Level50"))))
            StartCoroutine(LookAtHer());
        // Called every frame while playGoal is set and the cube is still. Control stays off and
        // the UI keeps fading.
        GameMgr.instance.controllable = false;
        // Goal sound plays once, guarded by trigger4.
        if (SoundEffectMgr.instance.soundEffectOnFlag && trigger4)
        {
            trigger4 = false;
            playGoalSound();
        }
        HideUI();        
        // Every level except 10, 20, 30 and 40 sets CubeUp's start flag, Level50 included.
        if(SceneManager.GetActiveScene().name != "Level10")
            if(SceneManager.GetActiveScene().name != "Level20")
                if(SceneManager.GetActiveScene().name != "Level30")
                    if(SceneManager.GetActiveScene().name != "Level40")
                        CubeUp.instance.start = true;
        // Clearing the latch here is what stops the LookAtHer start above from repeating.
        if(onetimeNextDelay)
        {
            onetimeNextDelay = false;
            StartCoroutine(NextDelay());
        }
    }

    /// <summary>
    /// Called per frame during the goal. It finds Canvas and Panel by name each call, blocks
    /// interaction, and eases the panel toward y 0 and the Text alpha toward 0.
    /// </summary>
    private void HideUI()
    {
        canvas = GameObject.Find("Canvas");
        canvas.GetComponent<CanvasGroup>().interactable = false;
        panel = GameObject.Find("Panel");
        // A factor of 0.5·deltaTime moves only about 1/120 of the gap per frame at 60 fps, so the
        // panel slides slowly, while the text fades with 3·deltaTime.
        panel.transform.position = Vector2.Lerp(panel.transform.position, new Vector2(panel.transform.position.x, 0), Time.deltaTime * 0.5f);
        float alpha = text.color.a;
        alpha = Mathf.Lerp(alpha, 0, Time.deltaTime * 3);
        text.color = new Color(text.color.r, text.color.g, text.color.b, alpha);
    }

    /// <summary>
    /// Waits before leaving the level: 3.5 s on levels 10, 20, 30 and 40, and 1.5 s elsewhere,
    /// Level50 included.
    /// </summary>
    private IEnumerator NextDelay()
    {
        if ((SceneManager.GetActiveScene().name.Equals("Level10")) ||
            (SceneManager.GetActiveScene().name.Equals("Level20")) ||
            (SceneManager.GetActiveScene().name.Equals("Level30")) ||
            (SceneManager.GetActiveScene().name.Equals("Level40")))
            yield return new WaitForSeconds(3.5f);
        else
            yield return new WaitForSeconds(1.5f);
        // Unlocks one achievement for each of levels 10 through 50, then fades out through
        // ChangeLevel.
        if (SceneManager.GetActiveScene().name.Equals("Level10"))
            GPGSMgr.instance.UnlockAchievement2();
        else if (SceneManager.GetActiveScene().name.Equals("Level20"))
            GPGSMgr.instance.UnlockAchievement3();
        else if (SceneManager.GetActiveScene().name.Equals("Level30"))
            GPGSMgr.instance.UnlockAchievement4();
        else if (SceneManager.GetActiveScene().name.Equals("Level40"))
            GPGSMgr.instance.UnlockAchievement5();
        else if (SceneManager.GetActiveScene().name.Equals("Level50"))
            GPGSMgr.instance.UnlockAchievement6();
        StartCoroutine(ChangeLevel());
    }

    private IEnumerator Touching()
    {
        yield return new WaitForSeconds(2.5f);
        goTouch = true;
    }

    /// <summary>
    /// LateUpdate runs after every Update, so the fall always uses the fallAvailable that this
    /// frame's ray check produced.
    /// </summary>
    private void LateUpdate()
    {
        if(!stopFlag)
            Falling();
    }

    // Update is called once per frame
    void Update()
    {
        // Skipped while a rollback is animating the ball.
        if(!blockWhenRollback)
            CheckFallAvailable();
        if (dirChange)
        {
            // Reapplied every frame so nothing else can rotate the ball while dirChange is set.
            ball.eulerAngles = dirChangeVector;
        }
        if (playGoal)
        {
            // The goal sequence waits until the cube stops rotating.
            if(!CubeCtrl.instance.isRotating)
            {
                if (!effectFlag)
                {
                    effectFlag = true;
                    Instantiate(goalEffect, GoalPlatform.transform.position, GoalPlatform.transform.rotation);
                }
                // The two tutorial levels skip Goal and hand off to their tutorial coroutines.
                // They only fade the UI and play the goal sound once.
                if (SceneManager.GetActiveScene().name.Equals("Level01"))
                {
                    HideUI();
                    if (!tutOverallOnce)
                    {
                        tutOverallOnce = true;
                        StartCoroutine(TutorialCtrl.instance.TutOverall());
                    }
                    if (trigger4 && SoundEffectMgr.instance.soundEffectOnFlag)
                    {
                        trigger4 = false;
                        playGoalSound();
                    }
                }
                else if (SceneManager.GetActiveScene().name.Equals("Level02"))
                {
                    HideUI();
                    if (!tutOverallOnce)
                    {
                        tutOverallOnce = true;
                        StartCoroutine(TutorialCtrl1_2.instance.TutOverall());
                    }
                    if (trigger4 && SoundEffectMgr.instance.soundEffectOnFlag)
                    {
                        trigger4 = false;
                        playGoalSound();
                    }
                }
                else
                {
                    // All other levels run the full goal logic each frame.
                    Goal();                    
                    // After LookAtHer sets both flags, the ball eases toward (0, -10, 0), the
                    // field of view toward 10 and the camera height toward -6.4.
                    if(lookFlag && stopFlag) //Goal!
                    {
                        //Stop!
                        ball.position = Vector3.Lerp(ball.position,new Vector3(0,-10,0),Time.deltaTime * 2);
                        //Zoom.
                        Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 10, Time.deltaTime * 4);
                        //Camera.
                        Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, new Vector3(Camera.main.transform.position.x, -6.4f, Camera.main.transform.position.z), Time.deltaTime * 2);
                    }
                    if (stopFlag2) //Rot! //Goal!
                    {
                        // Tilts the camera around world X, 15 degrees per second, while its X
                        // Euler angle stays above 0.
                        if (Camera.main.transform.eulerAngles.x > 0)
                        {
                            Camera.main.transform.Rotate(Vector3.left * Time.deltaTime * 15, Space.World);
                        }
                    }
                }
            }
        }
        if (waitForTouch)
        {
            waitForTouch = false;
            StartCoroutine(Touching());
        }
        if (goTouch && Input.touches.Length > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                StartCoroutine(ChangeLevel());
            }
        }
    }
}
