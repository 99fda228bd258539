/*
 * Spins this arrow about Vector3.left at AxisMgr's shared rotateSpeed. While AxisMgr has arrow id
 * 0 selected in axis mode, it eases toward the world origin, otherwise toward its x offset.
 */
using UnityEngine;
using System.Collections;

public class RotateArrowXL : MonoBehaviour
{
    Transform tr;
    float rotateSpeed;
    Vector3 movePos=Vector3.zero;
    float moveSpeed;

    void Start()
    {
        tr = GetComponent<Transform>();
        StartCoroutine(DelayInitation());
    }

    IEnumerator DelayInitation()
    {
        // Until this wait ends, moveSpeed is 0, so Lerp leaves the position unchanged.
        yield return new WaitForSeconds(0.2f);
        // With AxisMgr's default 0.35 the rest target is (0.35, 0, 0).
        movePos = new Vector3(AxisMgr.instance.movePos, 0, 0);
        moveSpeed = AxisMgr.instance.moveSpeed;
    }

    void Update()
    {
        rotateSpeed = AxisMgr.instance.rotateSpeed;
        tr.Rotate(Vector3.left, Time.deltaTime * rotateSpeed);

        if (AxisMgr.instance.globalArrowId == 0 && AxisMgr.instance.axisMod)
            tr.position = Vector3.Lerp(tr.position, Vector3.zero, Time.deltaTime * moveSpeed);
        else
            tr.position = Vector3.Lerp(tr.position, movePos, Time.deltaTime * moveSpeed);
    }
}
