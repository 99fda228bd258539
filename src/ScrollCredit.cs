/*
 * Scrolls a credits RectTransform upward at a fixed rate and lets a touch drag it. StartScroll,
 * triggered by Credit_Central's event, starts two coroutines that share holdTouchFlag.
 * InputControl sets the flag while a finger is down and moves the rect with the drag, and
 * Scrolling halts its automatic motion while the flag is set. Initialize, also reached through
 * Credit_Me's event, puts the rect one rect-height below its anchor. Both coroutines act only
 * while DataMgr reports the credit state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScrollCredit : MonoBehaviour
{
    private RectTransform tr;
    private bool holdTouchFlag;
    private float heightRect;
    private float heightScreen;

    void Start()
    {
        tr = GetComponent<RectTransform>();
        heightScreen = Screen.height;
        heightRect = tr.rect.height;
    }
    
    public IEnumerator InputControl()
    {
        Vector2 startPos = Vector2.zero;
        Vector2 endPos = Vector2.zero;
        Vector2 swipe = Vector2.zero;
        
        float PrePosY = 0;

        var timer = 0f;
        
        while (true)
        {
            if (Input.touches.Length > 0 && DataMgr.instance.gameState == DataMgr.GameState.credit)
            {
                Touch t = Input.GetTouch(0);
                
                // Began records the finger start and the rect's y. Moved then sets the rect to
                // that y plus the total vertical drag, so a 120-pixel upward drag from y = -300
                // puts it at -180.
                if (t.phase == TouchPhase.Began)
                {
                    holdTouchFlag = true;
                    startPos = t.position;
                    PrePosY = tr.anchoredPosition.y;
                    timer = Time.time;
                }
                
                else if (t.phase == TouchPhase.Moved)
                {
                    endPos = t.position;
                    swipe = endPos - startPos;

                    float tmpPos = PrePosY + swipe.y;
                    float deltaPos = tr.anchoredPosition.y;
                    
                    deltaPos = tmpPos;
                    tr.anchoredPosition = new Vector2(0, deltaPos);
                }

                else if (t.phase == TouchPhase.Stationary)
                {
                    // Stationary re-bases both the start point and the y, so the next move is
                    // measured from where the finger rested.
                    startPos = t.position;
                    PrePosY = tr.anchoredPosition.y;
                }
                
                else if (t.phase == TouchPhase.Ended)
                {
                    holdTouchFlag = false;
                }
            }

            yield return null;
        }
    }

    IEnumerator LerpScrolling(float time, float distance, int dir, float preRecY)
    {
        if (time > 0.2f)
        {
            holdTouchFlag = false;
            yield break;
        }
        else
        {
            var speed = distance / time;
            var moveLength = speed * time;

            if (dir < 0)
            {
                moveLength = -moveLength;
            }

            Debug.Log(moveLength);

            var tmpY = preRecY + moveLength;
            
            yield return null;
        }
        
    }

    public IEnumerator Scrolling(float max)
    {
        while (true)
        {
            var deltaPos = tr.anchoredPosition.y;
            
            // Advances 200 units per second, about 3.3 per frame at 60 fps. It stops when max is
            // reached, the state leaves credit, or a touch is held.
            while ((deltaPos < max) && DataMgr.instance.gameState == DataMgr.GameState.credit &&
                   !holdTouchFlag)
            {
                deltaPos += Time.deltaTime * 200;
                tr.anchoredPosition = new Vector2(0, deltaPos);
                yield return null;
            }
            
            // Passing the top limit or being dragged below -heightRect sends the rect back to its
            // start below the screen.
            if (deltaPos >= max || deltaPos < -heightRect)
            {
                Initialize();
            }
            
            yield return null;
        }

    }

    void StartScroll()
    {
        // Sizes are re-read here, so the limit given to Scrolling is the screen height at the
        // moment scrolling starts.
        heightScreen = Screen.height;
         heightRect = tr.rect.height;
        
        StartCoroutine(InputControl());
        StartCoroutine(Scrolling(heightScreen));
    }

    void OnEnable()
    {
        Credit_Me.OnInitCredit += Initialize;
        Credit_Central.OnScroll += StartScroll;
    }

    void OnDisable()
    {
        Credit_Me.OnInitCredit -= Initialize;
        Credit_Central.OnScroll -= StartScroll;
    }

    void Initialize()
    {
        tr.anchoredPosition = new Vector2(0, -heightRect);
    }

}
