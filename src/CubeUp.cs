/*
 * After other code sets start to true, waits 0.3 seconds and then lifts this object and every
 * DONT-tagged object upward together in world space, speeding up until this object's height
 * reaches 10.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CubeUp : MonoBehaviour
{
    //-- Singleton
    public static CubeUp instance = null;
    //--

    public bool start;
    private Transform tr;
    public bool waitFlag;

    private GameObject[] dontMove;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        tr = this.GetComponent<Transform>();
        start = false;
        waitFlag = false;

        // Collected once, so objects tagged DONT later are not lifted.
        dontMove = GameObject.FindGameObjectsWithTag("DONT");
    }
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.3f);
        waitFlag = true;
    }


    /// <summary>
    /// Grows by 0.03 each frame while lifting, so the acceleration depends on frame rate: after 100
    /// frames, speed is 4.
    /// </summary>
    float speed = 1f;
    void Update()
    {
        if (start)
        {
            // Cleared at once so the delay coroutine starts only once per trigger.
            start = false;
            StartCoroutine(Wait());
        }

        if(waitFlag)
        {
            // Only this object's height is checked; the DONT objects stop at the same moment,
            // wherever they are.
            if (tr.position.y < 10f)
            {
                tr.Translate(Vector3.up * Time.deltaTime * speed, Space.World);

                for (int i = 0; i < dontMove.Length; i++)
                {
                    dontMove[i].transform.Translate(Vector3.up * Time.deltaTime * speed, Space.World);
                }

                speed += 0.03f;
            }
        }
    }
}
