/*
 * Spins this arrow about Vector3.right at AxisMgr's shared rotateSpeed. While AxisMgr has arrow id
 * 1 selected in axis mode, it eases toward the world origin, otherwise toward its x offset.
 */
using UnityEngine;
using System.Collections;

public class RotateArrowXR : MonoBehaviour
{
    Transform tr;
    float rotateSpeed;
    Vector3 movePos = Vector3.zero;
    float moveSpeed;
    void Start()
    {
        tr = GetComponent<Transform>();
        StartCoroutine(DelayInitation());
    }

    IEnumerator DelayInitation()
    {
        // Before this wait ends, moveSpeed is 0 and Lerp leaves the position where it is.
        yield return new WaitForSeconds(0.2f);
        movePos = new Vector3(AxisMgr.instance.movePos, 0, 0);
        moveSpeed = AxisMgr.instance.moveSpeed;
    }

    /// <summary>
    /// rotateSpeed is re-read each frame, so it follows AxisMgr's touch-based speed.
    /// </summary>
    void Update()
    {
        rotateSpeed = AxisMgr.instance.rotateSpeed;
        tr.Rotate(Vector3.right, Time.deltaTime * rotateSpeed);

        if (AxisMgr.instance.globalArrowId == 1 && AxisMgr.instance.axisMod)
            tr.position = Vector3.Lerp(tr.position, Vector3.zero, Time.deltaTime * moveSpeed);
        else
            tr.position = Vector3.Lerp(tr.position, movePos, Time.deltaTime * moveSpeed);
    }
}
