/*
 * Rotates the main cube in answer to MainInputCtrl's events. Each handler sets the rotation of a
 * separate target transform relative to tempRotation, the target rotation saved when a touch
 * began; Update slerps the cube toward the target, slowly while the touch is held and faster after
 * release. Previews turn up to 80 degrees scaled by swipe length, commits turn 90, and cancels
 * restore the saved rotation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainCubeCtrl : MonoBehaviour {

    // Singleton
    [HideInInspector]
    static public MainCubeCtrl instance = null;

    public Transform target;
    public bool targeting;

    public Transform cube;

    /// <summary>
    /// Commits turn ±90° about Y; previews stop at ±80°, so a held swipe never shows the whole
    /// turn.
    /// </summary>
    private Vector3 rotateVector_LeftY = new Vector3(0, 90, 0);
    private Vector3 rotateVector_RightY = new Vector3(0, -90, 0);

    private Vector3 preRotateVector_LeftY = new Vector3(0, 80, 0);
    private Vector3 preRotateVector_RightY = new Vector3(0, -80, 0);

    private Quaternion tempRotation;
    private Quaternion beforeRotation;

    public bool isRotating;
    private bool holdTouchFlag;
    public bool touchEndWorked;
    public float dircheck;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        cube = this.gameObject.GetComponent<Transform>();        
    }

    void OnEnable()
    {
        MainInputCtrl.OnLeftYRot += new MainInputCtrl.LeftYHandler(OnLeftYRot);
        MainInputCtrl.OnRightYRot += new MainInputCtrl.RightYHandler(OnRightYRot);

        MainInputCtrl.PreLeftYRot += new MainInputCtrl.PreLeftYHandler(PreLeftYRot);
        MainInputCtrl.PreRightYRot += new MainInputCtrl.PreRightYHandler(PreRightYRot);

        MainInputCtrl.SaveState += new MainInputCtrl.SaveStateHandler(SaveRotation);
        MainInputCtrl.RemoveState += new MainInputCtrl.RemoveStateHandler(RemoveState);
        MainInputCtrl.OnCancelRot += new MainInputCtrl.OnCancelRotHandler(OnCancelRot);

        MainInputCtrl.PreCancelRot += new MainInputCtrl.PreCancelRotHandler(PreCancelRot);
    }

    void OnDisable()
    {
        MainInputCtrl.OnLeftYRot -= new MainInputCtrl.LeftYHandler(OnLeftYRot);
        MainInputCtrl.OnRightYRot -= new MainInputCtrl.RightYHandler(OnRightYRot);

        MainInputCtrl.PreLeftYRot -= new MainInputCtrl.PreLeftYHandler(PreLeftYRot);
        MainInputCtrl.PreRightYRot -= new MainInputCtrl.PreRightYHandler(PreRightYRot);

        MainInputCtrl.SaveState -= new MainInputCtrl.SaveStateHandler(SaveRotation);
        MainInputCtrl.RemoveState -= new MainInputCtrl.RemoveStateHandler(RemoveState);
        MainInputCtrl.OnCancelRot -= new MainInputCtrl.OnCancelRotHandler(OnCancelRot);

        MainInputCtrl.PreCancelRot -= new MainInputCtrl.PreCancelRotHandler(PreCancelRot);
    }

    /// <summary>
    /// Scales a preview by swipe length over 250 pixels, capped at 1: a 125-pixel swipe turns the
    /// left preview (0, 80, 0) into (0, 40, 0), and anything past 250 gives the full 80.
    /// </summary>
    Vector3 calculateLerp(Vector3 dirVector)
    {
        Vector3 finalVector;
        float floatCheck;
        float holdSize = MainInputCtrl.instance.touchSize;

        if(holdSize > 250) {
            floatCheck = 1.0f;
        } else {
            floatCheck = holdSize / 250;
        }

        finalVector = new Vector3(floatCheck * dirVector.x, floatCheck * dirVector.y, floatCheck * dirVector.z);

        dircheck = floatCheck;

        return finalVector;
    }

    void PreLeftYRot()
    {
        // Multiplied onto tempRotation rather than the current target, so each frame's preview
        // replaces the last instead of adding to it.
        target.rotation = Quaternion.Euler(calculateLerp(preRotateVector_LeftY)) * tempRotation;
    }

    void PreRightYRot()
    {
        target.rotation = Quaternion.Euler(calculateLerp(preRotateVector_RightY))* tempRotation;
    }

    void PreCancelRot()
    {
        target.rotation = tempRotation;
    }


    void OnLeftYRot()
    {
        // Also built from tempRotation, so a commit lands exactly 90° from the touch's start,
        // whatever preview was showing.
        target.rotation = Quaternion.Euler(rotateVector_LeftY)*tempRotation;
    }

    void OnRightYRot()
    {
        target.rotation = Quaternion.Euler(rotateVector_RightY)*tempRotation;
    }

    void OnCancelRot()
    {
        target.rotation = tempRotation;
    }

    void RotateTargeting()
    {
        if (targeting)
        {
            Quaternion rotation = target.rotation;
            // A factor of 10·deltaTime, about 0.17 at 60 fps, closes most of the gap within a few
            // frames.
            cube.rotation = Quaternion.Slerp(cube.rotation, rotation, 10 * Time.deltaTime);
        }
    }

    void PreRotateTargeting()
    {
        if (targeting)
        {
            Quaternion rotation = target.rotation;
            // A factor of 4 while the touch is held makes the cube trail the preview more slowly.
            cube.rotation = Quaternion.Slerp(cube.rotation, rotation, 4 * Time.deltaTime);
        }
    }

    void SaveRotation()
    {
        holdTouchFlag = true;
        // Every Pre and On handler rotates from this snapshot until the next SaveState replaces
        // it.
        tempRotation = target.rotation;
    }

    void RemoveState()
    {
        holdTouchFlag = false;
    }

    /// <summary>
    /// After 0.01 s, isRotating goes false only if the cube and target rotations compare equal;
    /// Unity's Quaternion == allows tiny differences, so the slerp's tail counts as finished.
    /// </summary>
    IEnumerator WhyCoroutune()
    {
        yield return new WaitForSeconds(0.01f);
        if(this.cube.rotation == target.rotation)
        {
            isRotating = false;
        }
        else
        {
            isRotating = true;
        }
    }

    void RotateCheck()
    {
        StartCoroutine(WhyCoroutune());
    }

    // Update is called once per frame
    void Update()
    {
        // A new check starts every frame, so isRotating lags the cube by the 0.01 s wait;
        // MainInputCtrl also sets it true directly.
        RotateCheck();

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
