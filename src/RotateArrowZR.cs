/*
 * Spins this arrow about Vector3.back at AxisMgr's shared rotateSpeed. While AxisMgr has arrow id
 * 4 selected in axis mode, it eases toward the world origin, otherwise toward its negative z
 * offset.
 */
using UnityEngine;
using System.Collections;

public class RotateArrowZR : MonoBehaviour {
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
        // Until this wait ends, moveSpeed is 0, so the position stays unchanged.
        yield return new WaitForSeconds(0.2f);
        // The default movePos of 0.35 becomes the target (0, 0, -0.35).
        movePos = new Vector3(0, 0, -AxisMgr.instance.movePos);
        moveSpeed = AxisMgr.instance.moveSpeed;
    }

    void Update()
    {
        rotateSpeed = AxisMgr.instance.rotateSpeed;
        tr.Rotate(Vector3.back, Time.deltaTime * rotateSpeed);

        if (AxisMgr.instance.globalArrowId == 4 && AxisMgr.instance.axisMod)
            tr.position = Vector3.Lerp(tr.position, Vector3.zero, Time.deltaTime * moveSpeed);
        else
            tr.position = Vector3.Lerp(tr.position, movePos, Time.deltaTime * moveSpeed);
    }
}
