/*
 * Turns horizontal swipes on the level-select screen into chapter changes. While a finger is down,
 * the target rotation follows the drag and a side background cross-fades against the center one.
 * On release, the swipe either snaps a full 90 degrees and raises OnRotate with the new chapter,
 * or reverts. Every frame the cube eases toward the target.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class R_LevelSelectInput : MonoBehaviour {
	public static R_LevelSelectInput instance=null;
	public GameObject cube;
	public GameObject target;
	Quaternion tmpTargetRot;

	public delegate void ChapterHandlr(int ch);
	public static event ChapterHandlr OnRotate;

	Vector3 leftVec=new Vector3(0f,90f,0f);
	Vector3 rightVec=new Vector3(0f,-90f,0f);
	int dir=0;

	Vector2 firstPos;
	Vector2 secondPos;
	Vector2 swipe;
	float touchLength;
	int w;

	public bool holdTouch=false;

	Image bgl;
	Image bgr;
	Image bgc;
	public bool imgChangeOK=false;

	int curCh;
	float speed=20;

	private void Awake(){
		instance=this;
	}
	private void Start(){
		w=Screen.width;
		curCh=(int)R_LevelSelectMgr.instance.curChapter;
		// Runs after every object's Awake and OnEnable, so R_LevelSelectMgr.instance is already
		// set and AllocateChapter is already subscribed.
		OnRotate(curCh);

		bgl=R_LevelSelectMgr.instance.bgLeft.GetComponent<Image>();
		bgr=R_LevelSelectMgr.instance.bgRight.GetComponent<Image>();
		bgc=R_LevelSelectMgr.instance.bgCenter.GetComponent<Image>();
	}


	void Targeting(){
		Quaternion targetRot=target.transform.rotation;
		// speed times frame time is the Slerp fraction. At 15 and 60 frames per second, the cube
		// closes a quarter of the remaining angle each frame.
		cube.transform.rotation=Quaternion.Slerp(cube.transform.rotation,targetRot,speed*Time.deltaTime);

	}

	Vector3 calculateLerp(Vector3 dirVector,float degree){
		Vector3 vec=new Vector3(dirVector.x*degree,dirVector.y*degree,dirVector.z*degree);
		return vec;
	}


	void BgAlphaCtrl(int dir, float degree){
		degree=Mathf.Abs(degree);
		switch(dir){
			case -1:	// moving to left
				if(R_LevelSelectMgr.instance.bgLeft.activeSelf==true)
					R_LevelSelectMgr.instance.bgLeft.SetActive(false);
				if(R_LevelSelectMgr.instance.bgRight.activeSelf==false)
					R_LevelSelectMgr.instance.bgRight.SetActive(true);

				// The side alpha is 1.2 times the drag ratio and the center gets the rest; a
				// half-screen drag gives 0.6 and 0.4. Past about 0.83 of the width, the side is
				// fully opaque.
				bgr.color=new Color(1f,1f,1f,degree*1.2f);
				bgc.color=new Color(1f,1f,1f,1f-degree*1.2f);

				break;

			case 1: 	// moving to right
				
				if(R_LevelSelectMgr.instance.bgRight.activeSelf==true)
					R_LevelSelectMgr.instance.bgRight.SetActive(false);
				if(R_LevelSelectMgr.instance.bgLeft.activeSelf==false)
					R_LevelSelectMgr.instance.bgLeft.SetActive(true);

				bgl.color=new Color(1f,1f,1f,degree*1.2f);
				bgc.color=new Color(1f,1f,1f,1f-degree*1.2f);
				break;

			default:
				Debug.Log("BgAlphaCtrl()-default input-R_LevelSelectInput.cs");
				break;

		}
	}

	IEnumerator ReleaseAlpha(){
		// Raises the center alpha at 3.2 per second and stops early if a new touch begins. Either
		// way, imgChangeOK turns true when the loop ends.
		while(bgc.color.a<1f && !holdTouch){
			float alpha=bgc.color.a;
			alpha+=Time.deltaTime*3.2f;
			bgc.color=new Color(1f,1f,1f,alpha);
			
			yield return null;
		}
		imgChangeOK=true;
	}



	void InputCtrl(){

		if(Input.touches.Length>0){
			Touch t=Input.GetTouch(0);
			if(t.phase==TouchPhase.Began){
				holdTouch=true;
				imgChangeOK=false;
				firstPos=new Vector2(t.position.x,t.position.y);
				touchLength=0f;
				speed=15;
				curCh=(int)R_LevelSelectMgr.instance.curChapter;
				tmpTargetRot=target.transform.rotation;
			}
			else if(t.phase==TouchPhase.Moved || t.phase==TouchPhase.Stationary){
				secondPos=new Vector2(t.position.x,t.position.y);
				swipe=secondPos-firstPos;
				touchLength=swipe.magnitude;
				float dist=swipe.x;
				float distRatio=dist/w;

				if(dist<0 && curCh!=(int)R_LevelSelectMgr.CurrentChapter.lastCh){	//moving left
					dir=-1;
					// Applied to the orientation saved at touch start, so the rotation tracks the
					// total drag instead of accumulating; dragging left by half the width turns 45
					// degrees about y.
					target.transform.rotation=Quaternion.Euler(calculateLerp(leftVec,-distRatio))*tmpTargetRot;
					BgAlphaCtrl(dir,distRatio);
				}
				else if(dist>0 && curCh!=(int)R_LevelSelectMgr.CurrentChapter.ch1){	// moving right
					dir=1;
					target.transform.rotation=Quaternion.Euler(calculateLerp(rightVec,distRatio))*tmpTargetRot;
					BgAlphaCtrl(dir, distRatio);
				}
				else
					dir=0;

			}
			else if(t.phase==TouchPhase.Ended){
				// w is an int, so this is integer division: 270 pixels on a 1080-wide screen.
				// touchLength includes vertical motion.
				if(touchLength>w/4){	// success case
					if(dir>0){
						target.transform.rotation=Quaternion.Euler(rightVec)*tmpTargetRot;
						if(curCh>(int)R_LevelSelectMgr.CurrentChapter.ch1){
							curCh--;
							OnRotate(curCh);
						}
					}
					else if(dir < 0){	// apply moving to the left
						target.transform.rotation=Quaternion.Euler(leftVec)*tmpTargetRot;
						if(curCh<(int)R_LevelSelectMgr.CurrentChapter.lastCh){
							curCh++;
							OnRotate(curCh);
						}
					}
				}
				else{	// failed case
					target.transform.rotation=tmpTargetRot;
				}
				holdTouch=false;
				StartCoroutine(ReleaseAlpha());
			}
		}
	}

	void OnEnable(){

	}

	void OnDisable(){

	}

	void Update(){
		InputCtrl();
		Targeting();
	}



}
