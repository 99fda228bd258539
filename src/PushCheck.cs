/*
 * Runs on a block and probes straight down from five points each frame to find when it rests on
 * something lower while stuck to the ball. Update first starts a 0.1-second position sample that
 * sets isMoving. It then places four probe origins half of 1/N away from the centre in the four
 * horizontal directions, where N is the level size, and keeps the centre as a fifth origin.
 * Downward rays of length maxRange look for PLATFORM, for PUSH (a block with a different ID) or,
 * from the centre only, for GAMEOVER. A qualifying hit while CubeCtrl is not rotating and
 * stickToBall is set latches Trigger true and Move false, then pulls the block toward a seat above
 * what it hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PushCheck : MonoBehaviour {

    /*
     * 내가 지금 가고싶은 방향이 막혀있는지 검사하는 스크립트
     */
    public static PushCheck instance = null;

    /// <summary>
    /// Cached once in Start, which Unity runs before this object's first Update.
    /// </summary>
    private Transform tr;

    /// <summary>
    /// Probe origins for forward, back, left and right. They are recomputed every frame from the
    /// current position and level size, and keep their old values if the level is none of size4 to
    /// size8.
    /// </summary>
    private Vector3 start1;
    private Vector3 start2;
    private Vector3 start3;
    private Vector3 start4;
    private Vector3 startCen;

    /// <summary>
    /// Length of every downward probe ray; colliders farther than this below a probe origin are not
    /// seen.
    /// </summary>
    public float maxRange = 0.1f;

    /// <summary>
    /// Written by the CheckingMove samples: true when the position changed across the most recently
    /// finished 0.1-second window.
    /// </summary>
    public bool isMoving;

    public bool flag;
    /// <summary>
    /// Target the block is pulled or snapped to; it keeps its last value when the level size
    /// matches no branch.
    /// </summary>
    private Vector3 blockedPos;

    /// <summary>
    /// Only Start sets this to false. The hit branches in Update set it to true, and nothing in
    /// this class clears it again.
    /// </summary>
    public bool Trigger;                    // 공이 1.5칸 사이에 끼었는지
    /// <summary>
    /// Starts true in Start and is set to false together with Trigger.
    /// </summary>
    public bool Move;                   // 얘가 공에 꼈을 때 이동이 가능한지 불가능한지
    /// <summary>
    /// Every hit branch requires this flag; while it is false, Update only probes and draws rays.
    /// </summary>
    public bool stickToBall;                // 2단계에서 공에 들어간 애들 체크하기
    /// <summary>
    /// Compared with the PushCheck on a PUSH hit's parent, so a ray hitting a block with the same
    /// ID is ignored.
    /// </summary>
    public int ID;

    void Awake() {
        instance = this;
    }

    void Start() {
        tr = this.gameObject.GetComponent<Transform>();
        Trigger = false;
        Move = true;
    }

    /// <summary>
    /// Called from Update, so a new CheckingMove coroutine starts every frame and several run at
    /// once, each finishing 0.1 seconds after it began.
    /// </summary>
    void MoveCheck() {
        StartCoroutine(CheckingMove());
    }

    IEnumerator CheckingMove() {

        // Position sampled before the wait. After the wait, Unity's approximate Vector3 equality
        // decides whether the block moved.
        Vector3 prev = this.gameObject.transform.position;

        // WaitForSeconds runs on scaled time, so while Time.timeScale is 0 no sample finishes and
        // isMoving stops changing.
        yield return new WaitForSeconds(0.1f);

        Vector3 cur = this.gameObject.transform.position;

        if (prev == cur) {
            isMoving = false;
        }
        else {
            isMoving = true;
        }


    }

    void Update() {
        // The sample's result arrives 0.1 seconds later, so isMoving never reflects the adjustment
        // made in this frame.
        MoveCheck();
        // The offset is half of 1/N for level size N: size8 gives 0.5 / 8 = 0.0625 and size5 gives
        // 0.5 / 5 = 0.1; size7 and size6 use rounded values.
        if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size8) {
            start1 = tr.position + Vector3.forward * 0.0625f;
            start2 = tr.position + Vector3.back * 0.0625f;
            start3 = tr.position + Vector3.left * 0.0625f;
            start4 = tr.position + Vector3.right * 0.0625f;
            startCen = tr.position;
        }
        else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size7) {
            start1 = tr.position + Vector3.forward * 0.0715f;
            start2 = tr.position + Vector3.back * 0.0715f;
            start3 = tr.position + Vector3.left * 0.0715f;
            start4 = tr.position + Vector3.right * 0.0715f;
            startCen = tr.position;
        }
        else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size6) {
            start1 = tr.position + Vector3.forward * 0.0833f;
            start2 = tr.position + Vector3.back * 0.0833f;
            start3 = tr.position + Vector3.left * 0.0833f;
            start4 = tr.position + Vector3.right * 0.0833f;
            startCen = tr.position;
        }
        else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size5) {
            start1 = tr.position + Vector3.forward * 0.1f;
            start2 = tr.position + Vector3.back * 0.1f;
            start3 = tr.position + Vector3.left * 0.1f;
            start4 = tr.position + Vector3.right * 0.1f;
            startCen = tr.position;
        }
        else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size4) {
            start1 = tr.position + Vector3.forward * 0.125f;
            start2 = tr.position + Vector3.back * 0.125f;
            start3 = tr.position + Vector3.left * 0.125f;
            start4 = tr.position + Vector3.right * 0.125f;
            startCen = tr.position;
        }

        // These are editor debug lines only; they have no effect on the probes.
        Debug.DrawRay(start1, Vector3.down * maxRange, Color.red);
        Debug.DrawRay(start2, Vector3.down * maxRange, Color.blue);
        Debug.DrawRay(start3, Vector3.down * maxRange, Color.green);
        Debug.DrawRay(start4, Vector3.down * maxRange, Color.magenta);
        Debug.DrawRay(startCen, Vector3.down * maxRange, Color.red);

        // Each of hit1 to hit5 is read only inside the branch of the Raycast that filled it.
        RaycastHit hit1, hit2, hit3, hit4, hit5;

        // Probes 1 to 3 form one else-if chain, and only the first whose ray hits any collider is
        // examined. A hit under start1 on an untagged or same-ID collider therefore stops start2
        // and start3 from being checked that frame.
        if (Physics.Raycast(start1, Vector3.down, out hit1, maxRange)) {
            // The height test and the seat use the hit collider's parent, so PLATFORM colliders
            // are expected to sit under a parent object whose position marks the platform.
            if (hit1.collider.tag == "PLATFORM" && !CubeCtrl.instance.isRotating) {
                // Qualifies only when the parent is more than 0.05 below this block. For example,
                // parent y 0.3 with block y 0.4 gives -0.1 and passes, while a difference of -0.03
                // does not.
                if (hit1.transform.parent.gameObject.transform.position.y - tr.position.y < -0.05 && stickToBall) {
                    Debug.Log("1");
                    Trigger = true;
                    Move = false;

                    // The seat is one 1/N step above the hit's parent: size8 adds 0.125 and size4
                    // adds 0.25.
                    if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size8) {
                        blockedPos = hit1.transform.parent.gameObject.transform.position + Vector3.up * 0.125f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size7) {
                        blockedPos = hit1.transform.parent.gameObject.transform.position + Vector3.up * 0.143f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size6) {
                        blockedPos = hit1.transform.parent.gameObject.transform.position + Vector3.up * 0.1666f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size5) {
                        blockedPos = hit1.transform.parent.gameObject.transform.position + Vector3.up * 0.2f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size4) {
                        blockedPos = hit1.transform.parent.gameObject.transform.position + Vector3.up * 0.25f;
                    }


                    // Each frame moves the block by 10 × deltaTime of the remaining distance,
                    // about a sixth at 60 fps. Vector3.Lerp clamps that fraction at 1, so at 10
                    // fps or slower the block reaches blockedPos in a single frame.
                    tr.position = Vector3.Lerp(tr.position, blockedPos, 10 * Time.deltaTime);
                }
            }
            else if (hit1.collider.tag == "PUSH" && hit1.transform.parent.gameObject.GetComponent<PushCheck>().ID != ID && !CubeCtrl.instance.isRotating) {
                // From here on this works like the PLATFORM branch, with the other block's parent
                // position as the base.
                if (hit1.transform.parent.gameObject.transform.position.y - tr.position.y < -0.05 && stickToBall) {
                    Debug.Log("1-2");
                    Trigger = true;
                    Move = false;

                    if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size8) {
                        blockedPos = hit1.transform.parent.gameObject.transform.position + Vector3.up * 0.125f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size7) {
                        blockedPos = hit1.transform.parent.gameObject.transform.position + Vector3.up * 0.143f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size6) {
                        blockedPos = hit1.transform.parent.gameObject.transform.position + Vector3.up * 0.1666f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size5) {
                        blockedPos = hit1.transform.parent.gameObject.transform.position + Vector3.up * 0.2f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size4) {
                        blockedPos = hit1.transform.parent.gameObject.transform.position + Vector3.up * 0.25f;
                    }

                    tr.position = Vector3.Lerp(tr.position, blockedPos, 10 * Time.deltaTime);
                }
            }
        }
        else if (Physics.Raycast(start2, Vector3.down, out hit2, maxRange)) {
            if (hit2.collider.tag == "PLATFORM" && !CubeCtrl.instance.isRotating) {
                if (hit2.transform.parent.gameObject.transform.position.y - tr.position.y < -0.05 && stickToBall) {
                    Debug.Log("2");
                    Trigger = true;
                    Move = false;

                    if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size8) {
                        blockedPos = hit2.transform.parent.gameObject.transform.position + Vector3.up * 0.125f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size7) {
                        blockedPos = hit2.transform.parent.gameObject.transform.position + Vector3.up * 0.143f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size6) {
                        blockedPos = hit2.transform.parent.gameObject.transform.position + Vector3.up * 0.1666f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size5) {
                        blockedPos = hit2.transform.parent.gameObject.transform.position + Vector3.up * 0.2f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size4) {
                        blockedPos = hit2.transform.parent.gameObject.transform.position + Vector3.up * 0.25f;
                    }

                    tr.position = Vector3.Lerp(tr.position, blockedPos, 10 * Time.deltaTime);
                }
            }
            else if (hit2.collider.tag == "PUSH" && hit2.transform.parent.gameObject.GetComponent<PushCheck>().ID != ID && !CubeCtrl.instance.isRotating) {
                if (hit2.transform.parent.gameObject.transform.position.y - tr.position.y < -0.05 && stickToBall) {
                    Debug.Log("2-2");
                    Trigger = true;
                    Move = false;

                    if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size8) {
                        blockedPos = hit2.transform.parent.gameObject.transform.position + Vector3.up * 0.125f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size7) {
                        blockedPos = hit2.transform.parent.gameObject.transform.position + Vector3.up * 0.143f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size6) {
                        blockedPos = hit2.transform.parent.gameObject.transform.position + Vector3.up * 0.1666f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size5) {
                        blockedPos = hit2.transform.parent.gameObject.transform.position + Vector3.up * 0.2f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size4) {
                        blockedPos = hit2.transform.parent.gameObject.transform.position + Vector3.up * 0.25f;
                    }

                    tr.position = Vector3.Lerp(tr.position, blockedPos, 10 * Time.deltaTime);
                }
            }
        }
        else if (Physics.Raycast(start3, Vector3.down, out hit3, maxRange)) {
            if (hit3.collider.tag == "PLATFORM" && !CubeCtrl.instance.isRotating) {
                if (hit3.transform.parent.gameObject.transform.position.y - tr.position.y < -0.05 && stickToBall) {
                    Debug.Log("3");
                    Trigger = true;
                    Move = false;

                    if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size8) {
                        blockedPos = hit3.transform.parent.gameObject.transform.position + Vector3.up * 0.125f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size7) {
                        blockedPos = hit3.transform.parent.gameObject.transform.position + Vector3.up * 0.143f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size6) {
                        blockedPos = hit3.transform.parent.gameObject.transform.position + Vector3.up * 0.1666f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size5) {
                        blockedPos = hit3.transform.parent.gameObject.transform.position + Vector3.up * 0.2f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size4) {
                        blockedPos = hit3.transform.parent.gameObject.transform.position + Vector3.up * 0.25f;
                    }

                    tr.position = Vector3.Lerp(tr.position, blockedPos, 10 * Time.deltaTime);
                }
            }
            else if (hit3.collider.tag == "PUSH" && hit3.transform.parent.gameObject.GetComponent<PushCheck>().ID != ID && !CubeCtrl.instance.isRotating) {
                if (hit3.transform.parent.gameObject.transform.position.y - tr.position.y < -0.05 && stickToBall) {
                    Debug.Log("3-2");
                    Trigger = true;
                    Move = false;


                    if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size8) {
                        blockedPos = hit3.transform.parent.gameObject.transform.position + Vector3.up * 0.125f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size7) {
                        blockedPos = hit3.transform.parent.gameObject.transform.position + Vector3.up * 0.143f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size6) {
                        blockedPos = hit3.transform.parent.gameObject.transform.position + Vector3.up * 0.1666f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size5) {
                        blockedPos = hit3.transform.parent.gameObject.transform.position + Vector3.up * 0.2f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size4) {
                        blockedPos = hit3.transform.parent.gameObject.transform.position + Vector3.up * 0.25f;
                    }

                    tr.position = Vector3.Lerp(tr.position, blockedPos, 10 * Time.deltaTime);
                }
            }
        }

        // Probe 4 is a separate if, so it is checked every frame regardless of probes 1 to 3. It
        // can overwrite blockedPos and move the block a second time in the same frame.
        if (Physics.Raycast(start4, Vector3.down, out hit4, maxRange)) {
            if (hit4.collider.tag == "PLATFORM" && !CubeCtrl.instance.isRotating) {
                if (hit4.transform.parent.gameObject.transform.position.y - tr.position.y < -0.05 && stickToBall) {
                    Debug.Log("4");
                    Trigger = true;
                    Move = false;

                    if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size8) {
                        blockedPos = hit4.transform.parent.gameObject.transform.position + Vector3.up * 0.125f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size7) {
                        blockedPos = hit4.transform.parent.gameObject.transform.position + Vector3.up * 0.143f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size6) {
                        blockedPos = hit4.transform.parent.gameObject.transform.position + Vector3.up * 0.1666f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size5) {
                        blockedPos = hit4.transform.parent.gameObject.transform.position + Vector3.up * 0.2f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size4) {
                        blockedPos = hit4.transform.parent.gameObject.transform.position + Vector3.up * 0.25f;
                    }

                    tr.position = Vector3.Lerp(tr.position, blockedPos, 10 * Time.deltaTime);
                }
            }
            else if (hit4.collider.tag == "PUSH" && hit4.transform.parent.gameObject.GetComponent<PushCheck>().ID != ID && !CubeCtrl.instance.isRotating) {
                if (hit4.transform.parent.gameObject.transform.position.y - tr.position.y < -0.05 && stickToBall) {
                    Debug.Log("4-2");
                    Trigger = true;
                    Move = false;


                    if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size8) {
                        blockedPos = hit4.transform.parent.gameObject.transform.position + Vector3.up * 0.125f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size7) {
                        blockedPos = hit4.transform.parent.gameObject.transform.position + Vector3.up * 0.143f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size6) {
                        blockedPos = hit4.transform.parent.gameObject.transform.position + Vector3.up * 0.1666f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size5) {
                        blockedPos = hit4.transform.parent.gameObject.transform.position + Vector3.up * 0.2f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size4) {
                        blockedPos = hit4.transform.parent.gameObject.transform.position + Vector3.up * 0.25f;
                    }

                    tr.position = Vector3.Lerp(tr.position, blockedPos, 10 * Time.deltaTime);
                }
            }
        }

        // The centre probe is also independent and runs last, so its adjustment is applied on top
        // of any the side probes made this frame.
        if (Physics.Raycast(startCen, Vector3.down, out hit5, maxRange)) {
            // GAMEOVER is matched on the hit collider itself, not its parent, and has no 0.05
            // height test.
            if (hit5.collider.tag == "GAMEOVER" && !CubeCtrl.instance.isRotating) {
                if (stickToBall) {
                    Debug.Log("5");
                    Trigger = true;
                    Move = false;

                    // Only the height changes: x and z stay as they are, and y becomes half of 1/N
                    // above the hit object, for example 0.0625 above it for size8.
                    if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size8) {
                        blockedPos = new Vector3(tr.position.x, (hit5.transform.position + Vector3.up * 0.0625f).y, tr.position.z);
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size7) {
                        blockedPos = new Vector3(tr.position.x, (hit5.transform.position + Vector3.up * 0.0715f).y, tr.position.z);
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size6) {
                        blockedPos = new Vector3(tr.position.x, (hit5.transform.position + Vector3.up * 0.0833f).y, tr.position.z);
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size5) {
                        blockedPos = new Vector3(tr.position.x, (hit5.transform.position + Vector3.up * 0.1f).y, tr.position.z);
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size4) {
                        blockedPos = new Vector3(tr.position.x, (hit5.transform.position + Vector3.up * 0.125f).y, tr.position.z);
                    }
                    // Assigned directly rather than lerped, so the block snaps to that height in
                    // one frame.
                    tr.position = blockedPos;
                }
            }
            else if (hit5.collider.tag == "PUSH" && hit5.transform.parent.gameObject.GetComponent<PushCheck>().ID != ID && !CubeCtrl.instance.isRotating) {
                if (hit5.transform.parent.gameObject.transform.position.y - tr.position.y < -0.05 && stickToBall) {
                    Debug.Log("5-2");
                    Trigger = true;
                    Move = false;

                    if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size8) {
                        blockedPos = hit5.transform.parent.gameObject.transform.position + Vector3.up * 0.125f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size7) {
                        blockedPos = hit5.transform.parent.gameObject.transform.position + Vector3.up * 0.143f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size6) {
                        blockedPos = hit5.transform.parent.gameObject.transform.position + Vector3.up * 0.1666f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size5) {
                        blockedPos = hit5.transform.parent.gameObject.transform.position + Vector3.up * 0.2f;
                    }
                    else if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size4) {
                        blockedPos = hit5.transform.parent.gameObject.transform.position + Vector3.up * 0.25f;
                    }

                    tr.position = Vector3.Lerp(tr.position, blockedPos, 10 * Time.deltaTime);
                }
            }
        }


    }

}
