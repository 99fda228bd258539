/*
 * Spins this arrow about Vector3.down at AxisMgr's shared rotateSpeed. While AxisMgr has arrow id
 * 2 selected in axis mode, it eases toward the world origin, otherwise toward its y offset.
 */
using UnityEngine;
using System.Collections;

public class RotateArrowYR : MonoBehaviour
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
        // Until this wait ends, moveSpeed is 0, so Lerp keeps the position fixed.
        yield return new WaitForSeconds(0.2f);
        movePos = new Vector3(0, AxisMgr.instance.movePos, 0);
        moveSpeed = AxisMgr.instance.moveSpeed;
    }

    void Update()
    {
        rotateSpeed = AxisMgr.instance.rotateSpeed;
        // The speed is re-read every frame, so it tracks AxisMgr's value.
        tr.Rotate(Vector3.down, Time.deltaTime * rotateSpeed);

        if (AxisMgr.instance.globalArrowId == 2 && AxisMgr.instance.axisMod)
            tr.position = Vector3.Lerp(tr.position, Vector3.zero, Time.deltaTime * moveSpeed);
        else
            tr.position = Vector3.Lerp(tr.position, movePos, Time.deltaTime * moveSpeed);
    }
}
