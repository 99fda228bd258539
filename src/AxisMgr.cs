/*
 * Persistent singleton that holds the shared axis and arrow materials, prefabs and tuning values
 * other scripts read, and animates the axis and arrow visuals. GameMgr's OnArrowActive event sets
 * globalArrowId, and Update brightens the matching material in arrowMaterialList while fading the
 * rest. DelayAxisACtivating switches axisMod and starts AxisFadeIn or AxisFadeOut. These step the
 * alpha of M_X, M_Y and M_Z until GameMgr's holdTouchFlag or TurnObservation halts them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AxisMgr : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake. Later copies destroy their GameObject, and the kept one survives
    /// scene loads.
    /// </summary>
    public static AxisMgr instance = null;

    public Sprite homeBtnImg;
    public Material M_X, M_Y, M_Z;
    public Material M_AXR, M_AXL, M_AYR, M_AYL, M_AZR, M_AZL;
    /// <summary>
    /// The order fixes the ids used by globalArrowId: 0 M_AXR, 1 M_AXL, 2 M_AYR, 3 M_AYL, 4 M_AZR,
    /// 5 M_AZL.
    /// </summary>
    public List<Material> arrowMaterialList;
    private Color zeroColor, activeColor;
    public float normalColor = 0.3f;
    private float lerpColorSpeed;

    /// <summary>
    /// Any value of 6 or more matches no arrow, so Update fades every arrow out.
    /// </summary>
    public int globalArrowId = 7;
    public float rotateSpeed;

    public float moveSpeed;
    public float movePos;
    public bool axisMod;

    public Shader mobileBlur;

    // BLOOM
    public Shader screenBlend;
    public Shader lensFlareMaterial;
    public Shader vignetteMaterial;
    public Shader separableBlurMaterial;
    public Shader addBrightStuffBlendOneOneMaterial;
    public Shader hollywoodFlaresMaterial;
    public Shader brightPassFilterMaterial;
    public Shader blurEffectConeTaps;

    // PLAT_3D
    public GameObject[] randomPlats;
    public GameObject plat1_3D, plat2_3D, plat3_3D;
    public GameObject push_3D, fixed_3D, warp_3D;
    public Material M_1_1, M_1_2, M_2_1, M_2_2, M_3_1, M_3_2, M_4_1, M_4_2;
    public Material M_push1, M_push2, M_fixed, M_warp1, M_warp2, M_warp3;
    public Material M_push3, M_push4, M_push5;

    // GOAL_P PREF & PARTICLES
    public GameObject goal_P;
    public GameObject ch1Efct, ch2Efct, ch3Efct, ch4Efct, exitParticle ,Leveldots;
    public GameObject[] dots;
    public Sprite bigDot;

    // _CUBEEFACE
    public GameObject CubeOutline;
    public Material aliceOutline;

    void Awake()
    {
        // failsafe
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }

        // rotateSpeed, moveSpeed and movePos are public, so these assignments replace any
        // Inspector values before the RotateArrow scripts read them.
        lerpColorSpeed = 7f;
        rotateSpeed = 50f;
        moveSpeed = 5f;
        movePos = 0.35f;
    }

    void Start()
    {
        globalArrowId = 7;

        zeroColor = new Color(1, 1, 1, 0);
        activeColor = new Color(1, 1, 1, 1);

        normalColor = 0.3f;
        // The axes start fully transparent. Every renderer sharing these Material objects changes
        // along with them.
        M_X.color = new Color(normalColor, normalColor, normalColor, 0);
        M_Y.color = new Color(normalColor, normalColor, normalColor, 0);
        M_Z.color = new Color(normalColor, normalColor, normalColor, 0);

        arrowMaterialList = new List<Material>();
        arrowMaterialList.Add(M_AXR);
        arrowMaterialList.Add(M_AXL);
        arrowMaterialList.Add(M_AYR);
        arrowMaterialList.Add(M_AYL);
        arrowMaterialList.Add(M_AZR);
        arrowMaterialList.Add(M_AZL);

        randomPlats = new GameObject[3];
        randomPlats[0] = plat1_3D;
        randomPlats[1] = plat2_3D;
        randomPlats[2] = plat3_3D;
    }

    void OnEnable()
    {
        GameMgr.OnArrowActive += ArrowActiveFunc;
    }

    void OnDisable()
    {
        GameMgr.OnArrowActive -= ArrowActiveFunc;
    }

    void ArrowActiveFunc(int id)
    {
        globalArrowId = id;
    }

    /// <summary>
    /// Alpha drops by 2 per second, so a full fade from 1 takes about 0.5 s. The loop stops early
    /// once a touch is held again or TurnObservation is set.
    /// </summary>
    public IEnumerator AxisFadeOut()
    {
        // 손을 떼면 
        while (M_X.color.a > 0 && !GameMgr.instance.holdTouchFlag && !GameMgr.instance.TurnObservation)
        {
            float tempA = M_X.color.a;
            tempA -= Time.deltaTime * 2f;
            M_X.color = new Color(normalColor, normalColor, normalColor, tempA);
            M_Y.color = new Color(normalColor, normalColor, normalColor, tempA);
            M_Z.color = new Color(normalColor, normalColor, normalColor, tempA);
            yield return null;
        }
        // If a new hold cut the fade short, axisMod stays on, so the next activation skips the 0.3
        // s wait.
        normalColor = 0.3f;
        if (!GameMgr.instance.holdTouchFlag)
        {
            axisMod = false;
        }
    }

    public IEnumerator AxisFadeIn()
    {
        // Alpha rises by 3.5 per second, about 0.29 s from 0 to 1. The loop stops if the hold ends
        // or TurnObservation is set.
        while (M_X.color.a < 1 && GameMgr.instance.holdTouchFlag && !GameMgr.instance.TurnObservation)
        {
            float tempA = M_X.color.a;
            tempA += Time.deltaTime * 3.5f;
            M_X.color = new Color(normalColor, normalColor, normalColor, tempA);
            M_Y.color = new Color(normalColor, normalColor, normalColor, tempA);
            M_Z.color = new Color(normalColor, normalColor, normalColor, tempA);
            yield return null;
        }
    }

    /// <summary>
    /// A true flag with axisMod already on fades in at once. Otherwise it waits 0.3 s and turns
    /// axisMod on only if holdTouchFlag is still set, so a release within that time leaves the axes
    /// off.
    /// </summary>
    public IEnumerator DelayAxisACtivating(bool modbit)
    {
        // 활성화
        if (modbit == true)
        {
            if (axisMod)
            {
                StartCoroutine(AxisFadeIn());
                // A line prefab is spawned only when no object tagged LINE exists and
                // TurnObservation is off. When a StoryMgr object is present, its nowInputOK must
                // also be true.
                if (GameObject.Find("StoryMgr") != null)
                {
                    if (StoryMgr.instance.nowInputOK && GameObject.FindGameObjectWithTag("LINE") == null && !GameMgr.instance.TurnObservation)
                    Instantiate(GameMgr.instance.linePrefab);
                }
                else
                {
                    if (GameObject.FindGameObjectWithTag("LINE") == null && !GameMgr.instance.TurnObservation)
                        Instantiate(GameMgr.instance.linePrefab);
                }
                
            }
            else
            {
                yield return new WaitForSeconds(0.3f);
                if (GameMgr.instance.holdTouchFlag)
                {
                    axisMod = true;
                    StartCoroutine(AxisFadeIn());
                    if (GameObject.Find("StoryMgr") != null)
                    {
                        if (StoryMgr.instance.nowInputOK && GameObject.FindGameObjectWithTag("LINE") == null && !GameMgr.instance.TurnObservation)
                            Instantiate(GameMgr.instance.linePrefab);
                    }
                    else
                    {
                        if (GameObject.FindGameObjectWithTag("LINE") == null && !GameMgr.instance.TurnObservation)
                            Instantiate(GameMgr.instance.linePrefab);
                    }
                        
                }
                else
                {
                    axisMod = false;
                }
            }
        }
        // 비 활성화
        else
        {
            StartCoroutine(AxisFadeOut());
        }
    }

    void ControlRotateSpeed()
    {
        // The speed is half the touch size, floored at 50. A touchSize of 160 gives 80, while 60
        // gives 30 and is raised to 50.
        rotateSpeed = GameMgr.instance.touchSize / 2;

        if (rotateSpeed < 50f)
        {
            rotateSpeed = 50f;
        }
    }

    void Update()
    {
        // 직접 광량 컨트롤
        if (globalArrowId < 6 && axisMod)
        {
            // Each frame Lerp covers Time.deltaTime * 7 of the remaining gap, about 0.12 at 60
            // fps, so colors ease rather than jump.
            arrowMaterialList[globalArrowId].color = Color.Lerp(arrowMaterialList[globalArrowId].color, activeColor, Time.deltaTime * lerpColorSpeed);

            for (int i = 0; i < arrowMaterialList.Count; i++)
            {
                if (i != globalArrowId)
                {
                    arrowMaterialList[i].color = Color.Lerp(arrowMaterialList[i].color, zeroColor, Time.deltaTime * lerpColorSpeed);
                }
            }
        }
        else
        {
            for (int i = 0; i < arrowMaterialList.Count; i++)
            {
                arrowMaterialList[i].color = Color.Lerp(arrowMaterialList[i].color, zeroColor, Time.deltaTime * lerpColorSpeed);
            }
        }

        // Because this runs every frame, rotateSpeed, which the arrow scripts read in their
        // Update, keeps up with touchSize.
        ControlRotateSpeed();
    }
}
