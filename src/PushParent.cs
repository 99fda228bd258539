/*
 * Keeps the PushRay children of one parent in agreement. Start records the direct children. Each
 * Update sets pushFlag if any child's PushRay reports Hit and then copies that flag into isBlocked
 * on every child that has a PushRay.
 */
using UnityEngine;

public class PushParent : MonoBehaviour {
    /*
     * 공과 밀착되어있는 블록의 오브젝트
     */
    public static PushParent instance = null;

    /// <summary>
    /// Filled once in Start, so children added or removed later are not tracked.
    /// </summary>
    GameObject[] child; // 내 자식 개수만큼 child push ray
    bool pushFlag;

    void Awake() {
        instance = this;
    }

    void Start() {
        child = new GameObject[this.gameObject.transform.childCount];
        for(int i = 0; i < this.gameObject.transform.childCount; i++) {
            child[i] = transform.GetChild(i).gameObject;
        }
    }

    void Update() {
        // The loop stops at the first Hit. If no child has a PushRay, pushFlag keeps its previous
        // value, which starts out false.
        for (int i = 0; i < child.Length; i++) {
            if (child[i].GetComponent<PushRay>() != null) {
                if (child[i].GetComponent<PushRay>().Hit) {
                    pushFlag = true;
                    break;
                }
                else {
                    pushFlag = false;
                }
            }
        }

        if (pushFlag) {
            for (int i = 0; i < child.Length; i++) {
                if (child[i].GetComponent<PushRay>() != null) {
                    child[i].GetComponent<PushRay>().isBlocked = true;
                }
            }
        }
        else {
            for (int i = 0; i < child.Length; i++) {
                if (child[i].GetComponent<PushRay>() != null) {
                    child[i].GetComponent<PushRay>().isBlocked = false;
                }
            }
        }


    }

}
