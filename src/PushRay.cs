/*
 * Probes straight down from a pushable block each frame to decide whether it rests on something.
 * Start sets the collider size and a layer mask, and a delayed coroutine picks the probe length
 * from GameMgr's loaded level. Update samples motion into isMoving and, unless a rollback is
 * flagged, raycasts into Hit, forcing Hit false while CubeCtrl reports a rotation.
 */
using System;
using System.Collections;
using UnityEngine;

public class PushRay : MonoBehaviour
{
public static PushRay instance = null;

Transform tr;
public GameObject parent;
public int ID;
public bool Hit;
public bool Move=true;
public bool isMoving;

Vector3 blockedPos;
public bool isBlocked;
int layerMask_goal;

public float maxRange=0.09f;

void Awake(){
	instance = this;
}

void Start(){
	// Inverting the single Goal bit gives a mask of every other layer, so colliders on the Goal
	// layer never stop the ray.
	layerMask_goal=~(1<<LayerMask.NameToLayer("Goal"));
    tr=GetComponent<Transform>();
	parent=transform.parent.gameObject;
	Move=true;
	if(gameObject.name!="FakePush")
		gameObject.GetComponent<BoxCollider>().size=new Vector3(0.9f,0.9f,0.9f);

	StartCoroutine(AssignMaxRange());
}

/// <summary>
/// Waits 0.2 seconds before reading GameMgr.loadedLevel; any level other than size4 to size8 keeps
/// the default range of 0.09.
/// </summary>
IEnumerator AssignMaxRange(){
	yield return new WaitForSeconds(0.2f);
	if(GameMgr.instance.loadedLevel==GameMgr.LoadedLevel.size8)
		maxRange=0.08f;
	else if(GameMgr.instance.loadedLevel==GameMgr.LoadedLevel.size7)
		maxRange=0.085f;
	else if(GameMgr.instance.loadedLevel==GameMgr.LoadedLevel.size6)
		maxRange=0.11f;
	else if(GameMgr.instance.loadedLevel==GameMgr.LoadedLevel.size5)
		maxRange=0.12f;
	else if(GameMgr.instance.loadedLevel==GameMgr.LoadedLevel.size4)
		maxRange=0.15f;
	
}

void MoveCheck(){
	StartCoroutine(CheckingMove());
}

/// <summary>
/// Compares the position now with the position 0.01 seconds later. Update starts a new sample every
/// frame, so several can be in flight at once, and the last one to finish sets isMoving.
/// </summary>
IEnumerator CheckingMove(){
	Vector3 prev=gameObject.transform.position;
	yield return new WaitForSeconds(0.01f);
	Vector3 cur=gameObject.transform.position;
	if(prev==cur)
		isMoving=false;
	else
		isMoving=true;
}

void CollisionCheck(){
	RaycastHit hitInfo;

	if(Physics.Raycast(tr.position,Vector3.down,out hitInfo,maxRange,layerMask_goal)){
				// A hit on a tag outside these lists leaves Hit at its previous value; only a miss
				// sets it false.
				if(hitInfo.transform.tag.Equals("PLATFORM") || hitInfo.transform.tag.Equals("GAMEOVER") || hitInfo.transform.tag.Equals("GOAL")
				|| hitInfo.transform.tag.Equals("WARP_POS1_1") || hitInfo.transform.tag.Equals("WARP_POS1_2")
				|| hitInfo.transform.tag.Equals("WARP_POS2_1") || hitInfo.transform.tag.Equals("WARP_POS2_2")
				|| hitInfo.transform.tag.Equals("WARP_POS3_1") || hitInfo.transform.tag.Equals("WARP_POS3_2")
				|| hitInfo.transform.tag.Equals("WARP1_1") || hitInfo.transform.tag.Equals("WARP1_2")
				|| hitInfo.transform.tag.Equals("WARP2_1") || hitInfo.transform.tag.Equals("WARP2_2")
				|| hitInfo.transform.tag.Equals("WARP3_1") || hitInfo.transform.tag.Equals("WARP3_2")
				){
					Hit=true;
				}
				else if(hitInfo.transform.tag.Equals("PUSH") && hitInfo.transform.GetComponent<PushRay>().parent!=this.parent){
					Hit=true;
				}

    	}

		else{
			Hit=false;
		}

}
void Update(){
	MoveCheck();
	if(!GameMgr.instance.isRollbackFlag){
		if(!CubeCtrl.instance.isRotating)
			CollisionCheck();
		else
			Hit=false;
	}
}



}
