/*
 * Attaches a rigidbody object to the first CUBE it touches and resets it when it stays near the
 * cube's center or falls far below. A reset moves it to a random point above the origin and
 * deactivates it, which also stops its coroutines.
 */
using System.Collections;
using UnityEngine;

public class RockCtrl : MonoBehaviour {
    public static RockCtrl instance=null;

    bool oneFlag=true;
    Transform       tr;
    Rigidbody       rb;
    float           y;
    Vector3         forceDir;
    Transform cubeTr;
	// Use this for initialization
	void Start () {
        tr=GetComponent<Transform>();
        rb=GetComponent<Rigidbody>();
        StartCoroutine(CheckPosition());
	}
    void InitTransform(){
        tr.parent=null;
        
        
        float   x;
        float   z=0f;
        // The int overload returns a whole number from 0 to 359; c=100 gives angles of (100, 160,
        // 220).
        float c=Random.Range(0,360);
        
        Vector3 rot=new Vector3(c,(c+60f),(c+120f));
        x=Random.Range(-0.6f,0.6f);
        z=Random.Range(-0.6f,0.6f);
        
        transform.position=new Vector3(x,2.5f,z);
        transform.rotation=Quaternion.Euler(rot);
        gameObject.SetActive(false);
    }
 

    void OnCollisionEnter (Collision col){
        if(col.transform.tag.Equals("CUBE") && oneFlag){
            // 충돌 시 Cube의 자식으로 붙이고, 1초 후 Cube 내부에 있으면 초기화하면서 비활성화
            tr.parent=col.transform;
            StartCoroutine(CheckColError());
            // No method here sets oneFlag back to true, so only the first CUBE contact attaches
            // the object.
            oneFlag=false;
        }
    }

    IEnumerator CheckColError(){
        // Reads the position in the cube's local space at contact time and tests it one second
        // later against a box of 0.51 on each axis.
        float   x=tr.localPosition.x;
        float   y=tr.localPosition.y;
        float   z=tr.localPosition.z;

        yield return new WaitForSeconds(1f);
        if(x>-0.51 && x<0.51 &&
            y>-0.51 && y<0.51 && 
            z>-0.51 && z<0.51 ){
            
            InitTransform();
        }

    }

    IEnumerator CheckPosition(){
        while(true){
            y=tr.position.y;
            if(y<-0.3){
                tr.parent=null;
                StartCoroutine(CheckDestroy());
                break;
            }
            yield return null;
        }
        
    }

    IEnumerator CheckDestroy(){
        while(true){
            // The object has no parent at this point, so its local y equals its world y.
            y=tr.localPosition.y;
            
            if(y<-5f){
                InitTransform();
            }
            yield return null;
        }
    }

}
