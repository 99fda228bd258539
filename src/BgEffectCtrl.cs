/*
 * Spawns and drives background effects for each chapter. When GameMgr raises OnBgEffect with a
 * chapter number, WhichChapter builds a pool of prefab copies through InitTransform and starts
 * coroutines that keep activating random pool entries. In chapters 1 and 4, a timing coroutine
 * re-rolls a shared delay field every few seconds, and a play coroutine waits that long between
 * activations. In chapter 3, one of three pooled objects runs its Thunder1 intensity routine at
 * random intervals. The first instance survives scene loads, and it listens for the event only
 * while enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BgEffectCtrl : MonoBehaviour
{
    // -- Singleton
    public static BgEffectCtrl instance = null;
    // --

    public GameObject[] rocks = new GameObject[5];
    /// <summary>
    /// Filled by InitTransform(1) with twenty copies taken from rocks by (i + 1) % 5, so rocks
    /// needs five prefabs.
    /// </summary>
    private GameObject[] rocks_pool = new GameObject[20];

    public GameObject straw;
    /// <summary>
    /// Ten copies of straw, all placed at one shared random point by InitTransform(4).
    /// </summary>
    private GameObject[] straw_pool = new GameObject[10];

    public GameObject[] thunders = new GameObject[3];
    /// <summary>
    /// Ch3Play picks indices 0 to 2 from this pool, so it must hold three entries.
    /// </summary>
    private GameObject[] thunders_pool = new GameObject[3];

    private GameObject cubeObj;

    /// <summary>
    /// Scratch values for spawn positions, rerolled in each InitTransform case.
    /// </summary>
    private float posX;
    private float posZ;

    /// <summary>
    /// Handles returned by StartCoroutine for the two chapter 1 loops started in WhichChapter.
    /// </summary>
    public Coroutine preCo1_1;
    public Coroutine preCo1_2;
    

    /// <summary>
    /// Ch1TimeCtrl writes this wait in seconds (4 to 10) and Ch1Play reads it after each rock it
    /// shows.
    /// </summary>
    private float delay;

    /// <summary>
    /// While true, Ch1Play shows no rocks and checks again every frame.
    /// </summary>
    public bool bombFlag;
    private float bombDuration;


    public Coroutine preCo3_1;
    
   
    public Coroutine preCo4_1;
    public Coroutine preCo4_2;
    /// <summary>
    /// The wait between straw activations, rerolled by Ch4TimeCtrl to between 1 and 7 seconds.
    /// </summary>
    private float delay4;

    /// <summary>
    /// The first instance keeps the slot and is kept across scene loads; any later copy destroys
    /// itself before claiming instance.
    /// </summary>
    void Awake()
    {
        if(instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        
        DontDestroyOnLoad(this.gameObject);
        instance = this;
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled or destroyed instance stops getting
        // chapter events.
        GameMgr.OnBgEffect += WhichChapter;
    }

    void OnDisable()
    {
        GameMgr.OnBgEffect -= WhichChapter;
    }
    /// <summary>
    /// Each call instantiates a new pool and starts a new set of coroutines for that chapter.
    /// Chapter 2 does nothing, and unknown numbers only log. It reads CubeCtrl.instance, so the
    /// cube must exist first.
    /// </summary>
    void WhichChapter(int chapterNum)
    {
        if (CubeCtrl.instance.transform.gameObject != null)
        {
            cubeObj = CubeCtrl.instance.transform.gameObject;
            switch (chapterNum)
            {
                case 1:
                    // The pool must exist before the play coroutine starts, because that coroutine
                    // indexes it straight away.
                    InitTransform(1);
                    // StartCoroutine runs a routine up to its first yield at once, so starting the
                    // timer first sets delay before Ch1Play first waits on it.
                    preCo1_1 = StartCoroutine(Ch1TimeCtrl());
                    preCo1_2 = StartCoroutine(Ch1Play());
                    break;
                case 2:
                    break;
                case 3:
                    InitTransform(3);
                    preCo3_1 = StartCoroutine(Ch3Play());
                    break;
                case 4:
                    InitTransform(4);
                    preCo4_1 = StartCoroutine(Ch4TimeCtrl());
                    preCo4_2 = StartCoroutine(Ch4Play());
                    break;
                default:
                    Debug.Log("Wrong parameter: BgEffectCtrl.cs");
                    break;
            }
        }
    }
    /// <summary>
    /// Every 2 to 6 seconds, picks a new straw interval for Ch4Play to use on its next wait.
    /// </summary>
    IEnumerator Ch4TimeCtrl()
    {
        while (true)
        {
            float delayForChangeMode = Random.Range(2f, 6f);
            delay4 = Random.Range(1f, 7f);
            yield return new WaitForSeconds(delayForChangeMode);
        }        
    }
    IEnumerator Ch4Play()
    {
        while(true)
        {
            // The integer Random.Range excludes its upper bound, so this gives 0 to 9 and covers
            // all ten straws.
            int index = Random.Range(0, 10);
            straw_pool[index].SetActive(true);
            yield return new WaitForSeconds(delay4);
        }
    }

    IEnumerator Ch3Play()
    {
        while(true)
        {
            // This local shadows the field; each thunder waits 7 to 25 seconds, and the index is
            // chosen before the wait.
            float delay = Random.Range(7f, 25f);
            int index = Random.Range(0, 3);
            yield return new WaitForSeconds(delay);
            // The thunder coroutine runs on this component, so its lifetime follows BgEffectCtrl
            // rather than the thunder object.
            StartCoroutine(thunders_pool[index].GetComponent<Thunder1>().LerpIntensity(index));
        }
    }

    IEnumerator Ch1TimeCtrl()
    {
        while (true)
        {
            float delayForChangeMode = Random.Range(2f, 5f);
            delay = Random.Range(4f, 10f);
            yield return new WaitForSeconds(delayForChangeMode);
        }
    }
    IEnumerator Ch1Play()
    {
        while (true)
        {
            // Gives 0 to 19, one of the twenty pooled rocks.
            int index = Random.Range(0, 20);

            if (!bombFlag)
            {
                rocks_pool[index].SetActive(true);
                yield return new WaitForSeconds(delay);
            }

            // Runs after every pass. After a rock's wait it adds one extra frame, and while
            // bombFlag is set it becomes a one-frame poll.
            yield return null;           
        }
    }
    void InitTransform(int chapterID)
    {
        switch(chapterID)
        {
            case 1:
                {
                    Vector3 rotation = new Vector3(0f, 0f, 0f);
                    for (int i = 0; i < rocks_pool.Length; i++)
                    {
                        // Integer arguments give a whole number from 0 to 359; the three axes are
                        // offset by 60 and 120 degrees from it.
                        float rnd = Random.Range(0, 360);
                        rotation = new Vector3(rnd, rnd + 60, rnd + 120);
                        // Each rock starts at a random point within ±0.6 on X and Z, at height
                        // 2.5.
                        posX = Random.Range(-0.6f, 0.6f);
                        posZ = Random.Range(-0.6f, 0.6f);
                        // Example: i = 0 uses rocks[1], i = 4 uses rocks[0], i = 5 uses rocks[1]
                        // again, so each of the five prefabs gets four copies.
                        rocks_pool[i] = Instantiate(rocks[(i + 1) % 5], new Vector3(posX, 2.5f, posZ), Quaternion.Euler(rotation));
                        rocks_pool[i].SetActive(false);
                    }
                }
                break;
            case 3:
                {
                    for (int i = 0; i < thunders.Length; i++)
                    {
                        thunders_pool[i] = Instantiate(thunders[i]);
                        // Thunders stay active from the start, while rocks and straw stay hidden
                        // until their play loops activate them.
                        thunders_pool[i].SetActive(true);
                    }
                }break;
            case 4: 
                {
                    // Rolled once, outside the loop, so all ten straws share one spawn point.
                    posX = Random.Range(-1f, 1f);
                    posZ = Random.Range(-1f, 1f);
                    for (int i = 0; i < straw_pool.Length; i++)
                    {
                        straw_pool[i] = Instantiate(straw, new Vector3(posX, 2f, posZ), Quaternion.identity);
                        straw_pool[i].SetActive(false);
                    }
                }
                break;
        }
    }
}
