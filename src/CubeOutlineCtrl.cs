/*
 * Makes a shared outline material pulse while GameMgr.validSizeFlag is false, and holds it solid
 * otherwise. Each frame, unless GameMgr.TurnObservation is set, it casts three short rays to
 * record which Outline-layer objects lie to the back, right and top. The coroutine and the
 * raycasts run independently; only the COleft, COright and COup fields carry the raycast results.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CubeOutlineCtrl : MonoBehaviour
{       
    //-- Singleton
    public static CubeOutlineCtrl instance = null;
    //--

    Vector3 startLeft;
    /// <summary>
    /// Ray origins one unit out on back, right and up; Start casts each toward the origin.
    /// </summary>
    Vector3 startRight;
    Vector3 startUp;

    RaycastHit hitLeft;
    RaycastHit hitRight;
    RaycastHit hitUp;

    public Transform COleft;
    public Transform COright;
    public Transform COup;
    public GameObject[] childs;

    public Material COmaterial;
    /// <summary>
    /// The base color is cached once in Start so the blink changes only alpha.
    /// </summary>
    private float r;
    private float g;
    private float b;

    int layerMask;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        startLeft = Vector3.back;
        startRight = Vector3.right;
        startUp = Vector3.up;

        r = COmaterial.color.r;
        g = COmaterial.color.g;
        b = COmaterial.color.b;

        // A single-bit mask, so the rays hit only colliders on the Outline layer.
        layerMask = 1 << LayerMask.NameToLayer("Outline"); 

        StartCoroutine(BlinkMaterial());
    }

    IEnumerator BlinkMaterial()
    {
        while (true)
        {
            if (!GameMgr.instance.validSizeFlag)
            {
                // Alpha rises at 2 per second to 1 and then falls to 0.6; one half-cycle from 0.6
                // to 1 takes about 0.2 seconds. Either loop ends as soon as the size becomes
                // valid, and the next pass sets full alpha.
                while (COmaterial.color.a < 1f && !GameMgr.instance.validSizeFlag)
                {
                    float a = COmaterial.color.a;
                    a += Time.deltaTime * 2f;
                    COmaterial.color = new Color(r, g, b, a);
                    yield return null;
                }
                while (COmaterial.color.a > 0.6f && !GameMgr.instance.validSizeFlag)
                {
                    float a = COmaterial.color.a;
                    a -= Time.deltaTime * 2f;
                    COmaterial.color = new Color(r, g, b, a);
                    yield return null;
                }
            }
            else
            {
                // Assigning to COmaterial changes every renderer that shares this material.
                COmaterial.color = new Color (r, g, b, 1f);
            }
            yield return null;
        }
    }
    void DetermineWhichSide()
    {
        // Each ray is 1 unit long, from one unit out to the origin. On a miss, the field keeps its
        // previous transform.
        if(Physics.Raycast(startLeft, -startLeft, out hitLeft, 1f, layerMask))
        {
            COleft = hitLeft.transform;
        }
        if(Physics.Raycast(startRight, -startRight, out hitRight, 1f, layerMask))
        {
            COright = hitRight.transform;
        }
        if(Physics.Raycast(startUp, -startUp, out hitUp, 1f, layerMask))
        {
            COup = hitUp.transform;
        }            
    }
    void Update()
    {  
        if(!GameMgr.instance.TurnObservation)
        {
            DetermineWhichSide();
        }
    }
}
