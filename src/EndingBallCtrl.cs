/*
 * Drives the ending-scene character from its drop to the goal. Start sets up states and music;
 * Fall then brings the character down, settles it at the origin and raises OnNarrative, while
 * FollowingShadow keeps the shadow under it. InputSystem turns each tap into a facing, a bounce
 * and a clamped walk. The fifth tap's walk ends at the goal: it stops input, raises the goal
 * events, sinks the character into the goal, spawns the effect and loads Level41 after a fade. The
 * angleFunc, movingFunc and bounceFunc handles let a running coroutine of each kind be stopped
 * before another starts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndingBallCtrl : MonoBehaviour
{
    Animator animator;
    Transform tr;
    public GameObject shadow = null;
    public Coroutine inputCoroutine;
    Ray ray;
    RaycastHit hit;
    Transform goalTr;

    /// <summary>
    /// Cleared in PlayGoalEffect, which ends FollowingShadow and hides the shadow.
    /// </summary>
    bool followingShadow = true;

    /// <summary>
    /// Guards PlayGoal so the goal effect and the level change start only once.
    /// </summary>
    bool goalEffectFlag = false;
    public GameObject goalEffect;

    // DirChange 코루틴으로 캐릭터 각도조절
    Coroutine angleFunc;
    /// <summary>
    /// Yaw targets for DirChange: 60 and 120 degrees face left and left-back; 300 and 240 face
    /// right and right-back.
    /// </summary>
    Vector3 angleLeft, angleRight, angleLeftBack, angleRightBack;

    // MoveCoroutine 코루틴
    Coroutine movingFunc;
    // Bounce 코루틴
    Coroutine bounceFunc;

    /// <summary>
    /// The animated child model that Bounce moves up and down.
    /// </summary>
    Transform subModel;

    /// <summary>
    /// Taps left before the goal walk, counted down in InputSystem.
    /// </summary>
    int counter;

    /// <summary>
    /// Marker shown at the clamped destination while the character walks.
    /// </summary>
    public GameObject point;

    public static EndingBallCtrl instance = null;

    public delegate void GoalHandler();
    public static event GoalHandler playGoalSound;

    public delegate void ActiveGoal();
    public static event ActiveGoal OnActiveGoal;

    public delegate void LandingHandler();
    public static event LandingHandler playLanding;

    public delegate void Footsteps(int flag);
    public static event Footsteps OnFootsteps;

    public delegate void NarrativeHndlr();
    public static event NarrativeHndlr OnNarrative;

    public delegate void OrientedDir(int dir);
    public static event OrientedDir OnOrientedDir;

    public delegate void ResetTarget();
    public static event ResetTarget OnResetTarget;

    void Start()
    {
        // Each ending scene's ball overwrites instance when it starts.
        instance = this;

        tr = GetComponent<Transform>();
        animator = GetComponent<Animator>();

        // 코루틴들 초기화
        movingFunc = null;
        bounceFunc = null;
        angleFunc = null;

        subModel = tr.FindChild("alice_ani");
        point.SetActive(false);

        goalEffectFlag = false;

        followingShadow = true;

        // An object tagged GOAL must exist in the scene.
        goalTr = GameObject.FindGameObjectWithTag("GOAL").transform;

        counter = 4;

        DataMgr.instance.gameState = DataMgr.GameState.play;

        GameMgr.instance.chapterState = GameMgr.ChapterState.none;

        SoundMgr.instance.SelectMusic();

        angleLeft = new Vector3(0, 60, 0);
        angleLeftBack = new Vector3(0, 120, 0);
        angleRight = new Vector3(0, 300, 0);
        angleRightBack = new Vector3(0, 240, 0);

        animator.SetBool("FallFlag", true);

        // Both coroutines run together: Fall moves the character while FollowingShadow tracks it
        // every frame.
        StartCoroutine(Fall());
        StartCoroutine(FollowingShadow(tr));
    }

    /// <summary>
    /// Copies the target's X and Z to the shadow at height 0.01 each frame until followingShadow is
    /// cleared, then hides the shadow.
    /// </summary>
    IEnumerator FollowingShadow(Transform target)
    {
        Vector3 newPos = new Vector3();

        while (followingShadow)
        {
            newPos = new Vector3(target.position.x, .01f, target.position.z);
            shadow.transform.position = newPos;
            yield return null;
        }

        shadow.SetActive(false);
    }

    /// <summary>
    /// Adds 0.1 per call. Fall calls it once per frame, so speed grows with frame count, not
    /// elapsed time: 1.1, 1.2 and 1.3 units per second over the first three frames.
    /// </summary>
    private float GravitationalAcceleration(float param)
    {
        param = param + .1f;
        return param;
    }

    IEnumerator Fall()
    {
        float tmpAccel = 1;

        // Falls straight down until y reaches 0.2, then plays the landing animation and, if
        // effects are on, the landing sound.
        while (tr.position.y > .2)
        {
            tmpAccel = GravitationalAcceleration(tmpAccel);
            tr.Translate(Vector3.down * tmpAccel * Time.deltaTime, Space.World);
            yield return null;
        }

        animator.SetBool("FallFlag", false);
        animator.SetTrigger("LookTrigger");

        if (SoundEffectMgr.instance != null)
        {
            if (SoundEffectMgr.instance.soundEffectOnFlag)
                playLanding();
        }

        // Eases toward the world origin, so X and Z are pulled to 0 along with Y; stops once y is
        // 0.005 or less.
        while (tr.position.y > .005)
        {
            tr.position = Vector3.Lerp(tr.position, Vector3.zero, Time.deltaTime * 5);
            yield return null;
        }

        OnNarrative();
    }

    /// <summary>
    /// Endless hop of the sub-model between world y 0 and 0.08 at 1 unit per second. MoveCoroutine
    /// stops it on arrival and sets its y back to 0.
    /// </summary>
    IEnumerator Bounce()
    {
        while (true)
        {
            while (subModel.position.y < .08)
            {
                subModel.Translate(Vector3.up * Time.deltaTime * 1, Space.Self);
                yield return null;
            }

            while (subModel.position.y > .0)
            {
                subModel.Translate(Vector3.down * Time.deltaTime * 1, Space.Self);
                yield return null;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Walks the character toward a tapped point at 1.5 units per second, keeping its starting
    /// height. The point is clamped to x in -3.3 to 3.3 and z in -1 to 1.5, so a tap at (5, 0, -2)
    /// becomes (3.3, y, -1). When isTouchGoal is true, arrival hands over to the goal sequence and
    /// the loop ends.
    /// </summary>
    IEnumerator MoveCoroutine(Vector3 targetPos, bool isTouchGoal)
    {
        float originY = tr.position.y;

        float x = targetPos.x;
        float z = targetPos.z;

        if (x > 3.3f)
            x = 3.3f;
        else if (x < -3.3f)
            x = -3.3f;

        if (z > 1.5f)
            z = 1.5f;
        else if (z < -1)
            z = -1;

        // 이동지점에 View 오브젝트 띄움
        point.SetActive(true);
        point.transform.position = new Vector3(x, originY, z);

        // 캐릭터와 터치지점의 XZ 평면상 거리
        float distance = 0;

        // 이동할 목표 위치
        Vector3 targetVec = Vector3.zero;

        while (true)
        {
            // 이동할 목표 벡터
            targetVec = new Vector3(x, originY, z);

            // 목표벡터 - 캐릭터벡터, 캐릭터에서 목표로 향하는 벡터
            Vector3 deltaVec = targetVec - tr.position;

            // 캐릭터와 목표지점의 XZ 평면상 거리
            distance = deltaVec.magnitude;

            // 단위벡터, 방향벡터
            Vector3 unitVec = deltaVec;
            unitVec.Normalize();



            // 0.05 is the arrival radius. Each step follows the unit vector, so speed does not
            // depend on the remaining distance.
            if (distance > .05f)
            {
                tr.Translate(unitVec * Time.deltaTime * 1.5f, Space.World);
            }
            // 캐릭터가 목적지에 도착하면
            else
            {
                // BounceCoroutine 종료 
                if (bounceFunc != null)
                {
                    StopCoroutine(bounceFunc);
                    bounceFunc = null;

                    subModel.position = new Vector3(subModel.position.x, 0, subModel.position.z);
                }

                // On a normal walk this arrival branch repeats every frame until the next tap
                // stops the coroutine, restarting the turn to face straight ahead each time.
                if (angleFunc != null)
                {
                    StopCoroutine(angleFunc);
                }
                angleFunc = StartCoroutine(DirChange(0));

                if (SoundEffectMgr.instance.soundEffectOnFlag)
                    OnFootsteps(0);
                point.SetActive(false);

                // Goal arrival: the home button is disabled, input stops, the character turns
                // straight ahead, and listeners are told to reset their target and activate the
                // goal; after 0.8 s PlayGoal takes over.
                if (isTouchGoal)
                {
                    GameObject homeBtn = GameObject.Find("HomeBtn");
                    homeBtn.GetComponent<Button>().interactable = false;

                    if (inputCoroutine != null)
                    {
                        StopCoroutine(inputCoroutine);
                        inputCoroutine = null;
                    }

                    if (angleFunc != null)
                    {
                        StopCoroutine(angleFunc);
                        angleFunc = null;

                        // Replaces the endless DirChange with GoZeroAngle, which finishes on its
                        // own.
                        StartCoroutine(GoZeroAngle());
                    }

                    OnResetTarget();
                    point.SetActive(false);

                    OnActiveGoal();

                    yield return new WaitForSeconds(.8f);

                    StartCoroutine(PlayGoal(goalTr));
                    break;
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Spins about Y by 10 degrees per frame, without end.
    /// </summary>
    IEnumerator Rotating()
    {
        Vector3 tmpAngle = Vector3.zero;
        float degree = 0;
        
        while (true)
        {
            degree += 10;
            tmpAngle = new Vector3(0, degree, 0);
            tr.rotation = Quaternion.Euler(tmpAngle);

            yield return null;
        }
    }

    /// <summary>
    /// Rocks about Z between 10 and -10 degrees at 250 degrees per second, without end; the X and Y
    /// angles are set to 0.
    /// </summary>
    IEnumerator Shaking()
    {
        float degree = tr.rotation.eulerAngles.z;
        while (true)
        {
            while (degree < 10)
            {
                degree += Time.deltaTime * 250f;
                tr.rotation = Quaternion.Euler(0, 0, degree);
                yield return null;
            }

            while (degree > -10)
            {
                degree -= Time.deltaTime * 250f;
                tr.rotation = Quaternion.Euler(0, 0, degree);
                yield return null;
            }

            yield return null;
        }
    }

    /// <summary>
    /// After 0.5 s, eases each frame toward a point 1.5 below the goal; the first frame below y 0
    /// triggers PlayGoalEffect. The loop has no exit and ends when the scene changes.
    /// </summary>
    IEnumerator PlayGoal(Transform goal)
    {
        yield return new WaitForSeconds(.5f);

        while (true)
        {
            tr.position = Vector3.Lerp(tr.position, new Vector3(goal.position.x, goal.position.y - 1.5f, goal.position.z), Time.deltaTime * 1.5f);

            if (tr.position.y < 0 && goalEffectFlag == false)
            {
                goalEffectFlag = true;
                PlayGoalEffect(goal);
            }
            yield return null;
        }
    }

    /// <summary>
    /// Stops the shadow, plays the goal sound if effects are on, spawns goalEffect at the goal's
    /// pose and starts the level change.
    /// </summary>
    private void PlayGoalEffect(Transform goal)
    {
        followingShadow = false;

        if (SoundEffectMgr.instance.soundEffectOnFlag)
            playGoalSound();

        Instantiate(goalEffect, goal.position, goal.rotation);
        StartCoroutine(ChangeLevel());
    }

    /// <summary>
    /// Waits 1 s, then waits as long as BeginFade(1) reports before loading Level41.
    /// </summary>
    IEnumerator ChangeLevel()
    {
        yield return new WaitForSeconds(1f);
        float fadeTime = Camera.main.GetComponent<Fading>().BeginFade(1);

        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene("Level41");
    }

    /// <summary>
    /// Turns toward a fixed yaw without end: 1 is right, 2 right-back, -1 left, -2 left-back, and
    /// any other value straight ahead at rate 6 instead of 8. Callers stop the previous angleFunc
    /// before starting a new one, since no instance ever finishes.
    /// </summary>
    IEnumerator DirChange(int dir)
    {
        while (true)
        {
            if (dir == 1)
            {
                tr.rotation = Quaternion.Lerp(tr.rotation, Quaternion.Euler(angleRight), Time.deltaTime * 8);
            }
            else if (dir == 2)
            {
                tr.rotation = Quaternion.Lerp(tr.rotation, Quaternion.Euler(angleRightBack), Time.deltaTime * 8);
            }
            else if (dir == -1)
            {
                tr.rotation = Quaternion.Lerp(tr.rotation, Quaternion.Euler(angleLeft), Time.deltaTime * 8);
            }
            else if (dir == -2)
            {
                tr.rotation = Quaternion.Lerp(tr.rotation, Quaternion.Euler(angleLeftBack), Time.deltaTime * 8);
            }
            else
            {
                tr.rotation = Quaternion.Lerp(tr.rotation, Quaternion.Euler(Vector3.zero), Time.deltaTime * 6);
            }

            yield return null;
        }
    }

    IEnumerator GoZeroAngle()
    {
        // eulerAngles.y lies between 0 and 360, so the loop ends only once it is 1 degree or less;
        // the rotation is then set exactly to zero.
        while (tr.rotation.eulerAngles.y > 1 || tr.rotation.eulerAngles.y < -1)
        {
            tr.rotation = Quaternion.Lerp(tr.rotation, Quaternion.Euler(Vector3.zero), Time.deltaTime * 6);
            yield return null;
        }
        tr.rotation = Quaternion.Euler(Vector3.zero);
    }
    
    /// <summary>
    /// Reads the first touch each frame and acts only on a Began touch whose ray hits a collider.
    /// Each hit spends one of counter's taps, turns and bounces the character and restarts the
    /// walk; once counter goes below 0 the walk is a goal walk and this coroutine exits.
    /// </summary>
    public IEnumerator InputSystem()
    {
        while (true)
        {
            if (Input.touches.Length > 0)
            {
                Touch touch = Input.GetTouch(0);

                if (touch.phase == TouchPhase.Began)
                {
                    ray = Camera.main.ScreenPointToRay(touch.position);

                    if (Physics.Raycast(ray, out hit))
                    {
                        counter--;

                        // Listeners get 1 for a hit to the right of the character and -1 for one
                        // to the left; an equal x sends nothing.
                        if (hit.point.x > tr.position.x)
                        {
                            OnOrientedDir(1);
                        }
                        else if (hit.point.x < tr.position.x)
                        {
                            OnOrientedDir(-1);
                        }

                        // Facing: right and nearer in z (hit z below the character's) gives 1,
                        // right and farther gives 2; left, including equal x, gives -1 or -2 in
                        // the same way.
                        if (hit.point.x > tr.position.x)
                        {
                            if (angleFunc != null)
                            {
                                StopCoroutine(angleFunc);
                            }
                            if (hit.point.z < tr.position.z)
                            {
                                // 각도에 따른 캐릭터 각도 변경
                                angleFunc = StartCoroutine(DirChange(1));
                            }
                            else
                            {
                                // 각도에 따른 캐릭터 각도 변경
                                angleFunc = StartCoroutine(DirChange(2));
                            }
                        }
                        else
                        {
                            if (angleFunc != null)
                            {
                                StopCoroutine(angleFunc);
                            }
                            if (hit.point.z < tr.position.z)
                            {
                                // 각도에 따른 캐릭터 각도 변경
                                angleFunc = StartCoroutine(DirChange(-1));
                            }
                            else
                            {
                                // 각도에 따른 캐릭터 각도 변경
                                angleFunc = StartCoroutine(DirChange(-2));
                            }
                        }

                        // Bounce is started once and keeps running across taps until a walk
                        // arrives.
                        if (bounceFunc == null)
                        {
                            // 캐릭터의 시각적 움직임
                            bounceFunc = StartCoroutine(Bounce());
                        }

                        if (SoundEffectMgr.instance.soundEffectOnFlag)
                            OnFootsteps(1);

                        // 이동 처리를 해주는 코루틴이 작동중이라면 멈춥니다.
                        if (movingFunc != null)
                        {
                            StopCoroutine(movingFunc);
                        }

                        // Example: counter starts at 4, so hits one to four leave 3, 2, 1 and 0,
                        // and the fifth leaves -1, which starts the goal walk.
                        if (counter < 0)
                        {
                            movingFunc = StartCoroutine(MoveCoroutine(hit.point, true));
                            break;
                        }
                        else
                        {
                            movingFunc = StartCoroutine(MoveCoroutine(hit.point, false));
                        }
                    }
                }
            }

            yield return null;
        }
    }


}
