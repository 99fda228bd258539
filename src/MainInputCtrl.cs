/*
 * Reads the first touch each frame while controllable and turns horizontal swipes into rotation
 * events for the main cube. A press saves its position and raises SaveState; dragging past 50
 * pixels within 30 degrees of horizontal locks a direction and drives preview events; release
 * commits that direction, shifts the chapter and face counters and re-skins two faces, or cancels
 * a short swipe. Flags set during the phase handling become events at the end of the same call.
 * MainCubeRotateSet replays left turns without input.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainInputCtrl : MonoBehaviour
{
    // Singleton
    [HideInInspector]
    static public MainInputCtrl instance = null;

    // controllable
    [HideInInspector]
    public bool controllable;

    // Variables for Touch.
    private Vector2 firstPressPos;
    private Vector2 secondPressPos;
    private Vector2 currentSwipe;

    /// <summary>
    /// Pending commit or cancel; each is raised once and cleared at the end of
    /// InputCheck_Integration, and only after the touch is released.
    /// </summary>
    private bool leftYFlag;
    private bool rightYFlag;
    private bool cancelFlag;

    public bool leftYFlagWorked;
    public bool rightYFlagWorked;
    /// <summary>
    /// Length of the current drag in screen pixels, measured from the press point; MainCubeCtrl
    /// scales previews by it.
    /// </summary>
    public float touchSize;
    public bool touchEndWorked;
    public bool movingFlatDebug;
    /// <summary>
    /// Preview flags stay set throughout the hold, so PreLeftYRot or PreRightYRot is raised every
    /// frame; preCancelFlag is raised once and cleared.
    /// </summary>
    private bool preLeftYFlag;
    private bool preRightYFlag;
    private bool preCancelFlag;

    // For Decision.
    private bool DirDecided;
    /// <summary>
    /// Together with DirDecided these keep the first direction locked during a drag and carry it to
    /// the release.
    /// </summary>
    private bool decidedLeftY;
    private bool decidedRightY;
    public bool holdTouchFlag;

    // zero angle of rotation.
    private Vector3 rightDirectionVector = new Vector3(1, 0);

    // Delegate
    public delegate void LeftYHandler();
    public static event LeftYHandler OnLeftYRot;

    public delegate void RightYHandler();
    public static event RightYHandler OnRightYRot;

    public delegate void OnCancelRotHandler();
    public static event OnCancelRotHandler OnCancelRot;


    public delegate void PreLeftYHandler();
    public static event PreLeftYHandler PreLeftYRot;

    public delegate void PreRightYHandler();
    public static event PreRightYHandler PreRightYRot;

    public delegate void PreCancelRotHandler();
    public static event PreCancelRotHandler PreCancelRot;

    // Delegate Save, Remove
    public delegate void SaveStateHandler();
    public static event SaveStateHandler SaveState;

    public delegate void RemoveStateHandler();
    public static event RemoveStateHandler RemoveState;

    // Texture
    public Material[] chapterImgs;
    /// <summary>
    /// Four face quads against five chapter materials: face counters wrap at 4 and chapter counters
    /// at 5, so chapterImgs needs five entries and each quad a MainCubeChange.
    /// </summary>
    public GameObject[] quads;

    public int currentChapter;
    public int currentQuad;

    /// <summary>
    /// The face and chapter re-skinned on either side after each turn.
    /// </summary>
    private int modifyingQuad_1;
    private int modifyingChapter_1;    

    private int modifyingQuad_2;
    private int modifyingChapter_2;

    public GameObject bn;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Input is ignored until controllable is set true.
        controllable = false;
    }

    void InputCheck_Integration()
    {
        if (Input.touches.Length > 0)
        {
            Touch touchTmp = Input.GetTouch(0);

            if (touchTmp.phase == TouchPhase.Began)
            {
                firstPressPos = new Vector2(touchTmp.position.x, touchTmp.position.y);

                MainCubeCtrl.instance.targeting = false;
                // Forcing isRotating at the press keeps MainCameraRay from treating a swipe as a
                // tap until MainCubeCtrl's check clears it.
                MainCubeCtrl.instance.isRotating = true;
                holdTouchFlag = true;

                // MainCubeCtrl snapshots the target rotation here; every preview and commit in
                // this touch is built on it.
                SaveState();
            }

            else if (touchTmp.phase == TouchPhase.Moved || (touchTmp.phase == TouchPhase.Stationary && holdTouchFlag))
            {
                // Stationary counts only within a hold begun here, so a finger at rest keeps
                // refreshing the same swipe.
                MainCubeCtrl.instance.targeting = true;

                touchEndWorked = false;

                secondPressPos = new Vector2(touchTmp.position.x, touchTmp.position.y);
                // Measured from the press point, not the previous frame, so touchSize is the total
                // drag distance.
                currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

                float angleTmp = ContAngle(currentSwipe, rightDirectionVector);
                touchSize = currentSwipe.magnitude;

                // Only the first frame past 50 pixels inside a sector can lock: a swipe of (-80,
                // 20) has an angle of about 166 and locks left, while one at 45° locks nothing and
                // is tested again next frame.
                if(touchSize > 50 && !DirDecided) {
                    if ((angleTmp >= -30 && angleTmp < 30))
                    {                  
                        // A rightward swipe raises the right preview, which MainCubeCtrl maps to a
                        // turn of -80° about Y.
                        preRightYFlag = true;
                        MainCubeCtrl.instance.isRotating = true;

                        rightYFlagWorked = true;

                        DirDecided = true;
                        decidedRightY = true;
                    }
                    else if ((angleTmp >= 150 && angleTmp < 180) || (angleTmp >= -180 && angleTmp < -150))
                    {
                        preLeftYFlag = true;
                        MainCubeCtrl.instance.isRotating = true;

                        leftYFlagWorked = true;

                        DirDecided = true;
                        decidedLeftY = true;
                    }
                }
                else if(touchSize <= 50)
                {
                    preCancelFlag = true;

                    decidedLeftY = false;
                    decidedRightY = false;

                    preLeftYFlag = false;
                    preRightYFlag = false;

                    MainCubeCtrl.instance.isRotating = true;
                    DirDecided = false;
                }
            }

            else if (touchTmp.phase == TouchPhase.Ended && holdTouchFlag)
            {
                // Preview state is cleared first; only the locked decidedLeftY or decidedRightY
                // decides the commit.
                DirDecided = false;

                preLeftYFlag = false;
                preRightYFlag = false;

                MainCubeCtrl.instance.targeting = true;

                holdTouchFlag = false;
                touchEndWorked = true;

                RemoveState();

                float angleTmp = ContAngle(currentSwipe, rightDirectionVector);

                // A long release with no locked direction, such as a diagonal drag, neither
                // commits nor cancels.
                if (touchSize > 50)
                {                    
                    if (decidedRightY)
                    {
                        decidedRightY = false;

                        rightYFlag = true;
                        rightYFlagWorked = true;
                        MainCubeCtrl.instance.isRotating = true;

                        // Right turn: from quad 0 and chapter 0, face 1 gets chapter 1, the
                        // counters step back to quad 3 and chapter 4, and face 2 gets chapter 3.
                        modifyingQuad_1 = currentQuad + 1;
                        if (modifyingQuad_1 == 4)
                        {
                            modifyingQuad_1 = 0;
                        }

                        modifyingChapter_1 = currentChapter + 1;
                        if (modifyingChapter_1 == 5)
                        {
                            modifyingChapter_1 = 0;
                        }

                        if (currentChapter == 0)
                        {
                            currentChapter = 4;
                        }
                        else
                        {
                            currentChapter--;
                        }

                        if (currentQuad == 0)
                        {
                            currentQuad = 3;
                        }
                        else
                        {
                            currentQuad--;
                        }

                        modifyingQuad_2 = currentQuad - 1;
                        if (modifyingQuad_2 == -1)
                        {
                            modifyingQuad_2 = 3;
                        }

                        modifyingChapter_2 = currentChapter - 1;
                        if (modifyingChapter_2 == -1)
                        {
                            modifyingChapter_2 = 4;
                        }

                        quads[modifyingQuad_1].GetComponent<MainCubeChange>().changeQuad(chapterImgs[modifyingChapter_1]);
                        quads[modifyingQuad_2].GetComponent<MainCubeChange>().changeQuad(chapterImgs[modifyingChapter_2]);
                    }

                    else if (decidedLeftY)
                    {
                        decidedLeftY = false;

                        leftYFlag = true;
                        leftYFlagWorked = true;
                        MainCubeCtrl.instance.isRotating = true;

                        // Left turn: from quad 0 and chapter 0, face 3 gets chapter 4, the
                        // counters step on to quad 1 and chapter 1, and face 2 gets chapter 2.
                        modifyingQuad_1 = currentQuad - 1;
                        if (modifyingQuad_1 == -1)
                        {
                            modifyingQuad_1 = 3;
                        }

                        modifyingChapter_1 = currentChapter - 1;
                        if (modifyingChapter_1 == -1)
                        {
                            modifyingChapter_1 = 4;
                        }

                        if (currentChapter == 4)
                        {
                            currentChapter = 0;
                        }
                        else
                        {
                            currentChapter++;
                        }

                        if (currentQuad == 3)
                        {
                            currentQuad = 0;
                        }
                        else
                        {
                            currentQuad++;
                        }


                        modifyingQuad_2 = currentQuad + 1;
                        if (modifyingQuad_2 == 4)
                        {
                            modifyingQuad_2 = 0;
                        }

                        modifyingChapter_2 = currentChapter + 1;
                        if (modifyingChapter_2 == 5)
                        {
                            modifyingChapter_2 = 0;
                        }

                        quads[modifyingQuad_1].GetComponent<MainCubeChange>().changeQuad(chapterImgs[modifyingChapter_1]);
                        quads[modifyingQuad_2].GetComponent<MainCubeChange>().changeQuad(chapterImgs[modifyingChapter_2]);
                    }
                }
                else
                {
                    // A short release queues OnCancelRot, sending the target back to the saved
                    // rotation.
                    cancelFlag = true;
                    MainCubeCtrl.instance.isRotating = true;
                }
            }
        }


        // While held, only preview events fire; after release, the commit or cancel fires in the
        // same call that saw the release.
        if (holdTouchFlag)
        {
            if (preLeftYFlag)
            {
                PreLeftYRot();
            }
            else if (preRightYFlag)
            {
                PreRightYRot();
            }
            else if(preCancelFlag)
            {
                preCancelFlag = false;
                PreCancelRot();
            }
        }
        else
        {
            if (leftYFlag)
            {
                leftYFlag = false;
                OnLeftYRot();
            }
            else if (rightYFlag)
            {
                rightYFlag = false;
                OnRightYRot();
            }
            else if(cancelFlag)
            {
                cancelFlag = false;
                OnCancelRot();
            }
        }
    }

    /// <summary>
    /// Returns the angle from zeroAngleVector to inputVector about +z, positive counter-clockwise
    /// on screen: (0, 1) gives 90 and (0, -1) gives -90. A swipe straight left gives -180, because
    /// the cross product is zero and Mathf.Sign(0) is 1.
    /// </summary>
    public float ContAngle(Vector3 inputVector, Vector3 zeroAngleVector)
    {
        Vector3 axis = new Vector3(0, 0, 1);
        float angleCheck = Vector3.Angle(inputVector, zeroAngleVector);

        float angleSign = Mathf.Sign(Vector3.Dot(axis, Vector3.Cross(inputVector, zeroAngleVector)));

        float signedAngle = angleCheck * angleSign;

        return (-signedAngle);
    }

    /// <summary>
    /// Applies curChapter left turns at once: each pass saves the target, repeats the left-commit
    /// counter and face bookkeeping and raises OnLeftYRot, so MainCubeCtrl stacks 90° per pass. A
    /// count of zero or less turns nothing.
    /// </summary>
    public void MainCubeRotateSet(int curChapter)
    {
        for (int i = 0; i < curChapter; i++)
        {
            SaveState();
            MainCubeCtrl.instance.targeting = true;
            RemoveState();

            decidedLeftY = false;

            leftYFlag = true;
            leftYFlagWorked = true;
            MainCubeCtrl.instance.isRotating = false;

            modifyingQuad_1 = currentQuad - 1;
            if (modifyingQuad_1 == -1)
            {
                modifyingQuad_1 = 3;
            }

            modifyingChapter_1 = currentChapter - 1;
            if (modifyingChapter_1 == -1)
            {
                modifyingChapter_1 = 4;
            }

            if (currentChapter == 4)
            {
                currentChapter = 0;
            }
            else
            {
                currentChapter++;
            }

            if (currentQuad == 3)
            {
                currentQuad = 0;
            }
            else
            {
                currentQuad++;
            }


            modifyingQuad_2 = currentQuad + 1;
            if (modifyingQuad_2 == 4)
            {
                modifyingQuad_2 = 0;
            }

            modifyingChapter_2 = currentChapter + 1;
            if (modifyingChapter_2 == 5)
            {
                modifyingChapter_2 = 0;
            }

            quads[modifyingQuad_1].GetComponent<MainCubeChange>().changeQuad(chapterImgs[modifyingChapter_1]);
            quads[modifyingQuad_2].GetComponent<MainCubeChange>().changeQuad(chapterImgs[modifyingChapter_2]);
            
            OnLeftYRot();
        }

        // Copying the target straight to the cube skips the slerp, so the cube shows the end
        // position at once.
        MainCubeCtrl.instance.cube.rotation = MainCubeCtrl.instance.target.rotation; 
    }

    // Update is called once per frame
    void Update()
    {
        // When not controllable, both the touch handling and the flag-to-event step are skipped,
        // so pending flags wait.
        if (controllable)
        {
            InputCheck_Integration();
        }
    }
}
