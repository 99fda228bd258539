/*
 * Places the chapter boards and background sprites for level select. Start casts three short rays
 * at fixed world points to find the holders for the center, left and right boards, then parents
 * boards by chapter. While no finger is down, Update repeats the rays, parks the old side boards
 * far away and reattaches boards by curChapter. AllocateChapter updates curChapter when OnRotate
 * fires.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class R_LevelSelectMgr : MonoBehaviour {
	
	public enum CurrentChapter{
		ch1=0,
		ch2=1,
		ch3=2,
		ch4=3,
		lastCh=4
	}

	public static R_LevelSelectMgr instance=null;
	public CurrentChapter curChapter;

	public Sprite[] sprites;

	public GameObject bgCenter;
	public GameObject bgLeft;
	public GameObject bgRight;

	public GameObject[] boards;


	RaycastHit hitLeft;
	RaycastHit hitRight;
	RaycastHit hit;

	Vector3 hitLeftPosFrom;
	Vector3 hitLeftPosTo;
	Vector3 hitRightPosFrom;
	Vector3 hitRightPosTo;
	Vector3 lengthLeft;
	Vector3 lengthRight;
	Vector3 lengthCenter;
	Vector3 hitCenterPosFrom;
	Vector3 hitCenterPosTo;
	Transform boardPosCenter;
	Transform boardPosLeft;
	Transform boardPosRight;

	Vector3 farAway=new Vector3(0f,100f,0f);

	private void Awake(){
		instance=this;
	}


	private void Start(){

		hitLeftPosFrom=new Vector3(9.0f,0,10.0f);
		hitLeftPosTo=new Vector3(9.75f,0,10.0f);
		hitRightPosFrom=new Vector3(11f,0,10f);
		hitRightPosTo=new Vector3(10.25f,0f,10f);

		hitCenterPosFrom=new Vector3(10.0f,0,8.0f);
		hitCenterPosTo=new Vector3(10f,0f,10.0f);

		lengthLeft=hitLeftPosTo-hitLeftPosFrom;
		lengthRight=hitRightPosTo-hitRightPosFrom;
		lengthCenter=hitCenterPosTo-hitCenterPosFrom;

		curChapter=CurrentChapter.ch1;

		// curChapter was just set to ch1, so only the right neighbour's sprite is assigned here.
		if(curChapter!=CurrentChapter.ch1){
			bgLeft.GetComponent<Image>().sprite=sprites[(int)curChapter-1];
		}
		if(curChapter!=CurrentChapter.lastCh){
			bgRight.GetComponent<Image>().sprite=sprites[(int)curChapter+1];	
		}

		// Each ray runs from a fixed point toward its mark and stops at that distance (0.75 for
		// the sides, 2 for the center), so it finds only the holder at that spot.
		if(Physics.Raycast(hitLeftPosFrom,lengthLeft,out hitLeft,0.75f)){	// 시점 시야 측정
			boardPosLeft=hitLeft.transform;
		}

		if(Physics.Raycast(hitRightPosFrom,lengthRight,out hitRight,0.75f)){
			boardPosRight=hitRight.transform;
		}

		if(Physics.Raycast(hitCenterPosFrom, lengthCenter,out hit, 2.0f)){
			boardPosCenter=hit.transform;
		}

		SetChapterBoards((int)curChapter);

	}

	/// <summary>
	/// Boards and sprites are indexed by chapter value, 0 to 4. Neighbours are skipped at the ends,
	/// which keeps curCh-1 and curCh+1 in range.
	/// </summary>
	void SetChapterBoards(int curCh){
		boards[curCh].transform.parent=boardPosCenter;
		boards[curCh].transform.localPosition=Vector3.zero;
		boards[curCh].transform.localEulerAngles=Vector3.zero;
		
		if(curCh!=(int)CurrentChapter.ch1){
			boards[curCh-1].transform.parent=boardPosLeft;
			boards[curCh-1].transform.localPosition=Vector3.zero;
			boards[curCh-1].transform.localEulerAngles=Vector3.zero;
		}

		if(curCh!=(int)CurrentChapter.lastCh){
			boards[curCh+1].transform.parent=boardPosRight;
			boards[curCh+1].transform.localPosition=Vector3.zero;
			boards[curCh+1].transform.localEulerAngles=Vector3.zero;
		}

	}

	void ReleaseChapterBoards(){
		if(curChapter!=CurrentChapter.ch1){
			// Only the first child of each side holder is detached and moved to y=100;
			// SetChapterBoards then refills the holders.
			if(boardPosLeft.childCount>0){
				Transform t=boardPosLeft.GetChild(0);
				t.parent=null;
				t.position=farAway;
			}
		}
		
		if(curChapter!=CurrentChapter.lastCh){
			if(boardPosRight.childCount>0){
				Transform t=boardPosRight.GetChild(0);
				t.parent=null;
				t.position=farAway;
			}
		}
	}
		
		


	void AllocateChapter(int curCh){
		curChapter=(CurrentChapter) curCh;
		bgCenter.GetComponent<Image>().sprite=sprites[curCh];

		if(curChapter!=CurrentChapter.ch1){
			// Side sprites wait for imgChangeOK, so they change only after ReleaseAlpha ends. For
			// chapter 2, left gets sprites[1] and right gets sprites[3].
			StartCoroutine(DelayChangeImg(-1,curCh));
		}

		if(curChapter!=CurrentChapter.lastCh){
			StartCoroutine(DelayChangeImg(1,curCh));
		}
	}

	IEnumerator DelayChangeImg(int dir, int curCh){
		while(R_LevelSelectInput.instance.imgChangeOK==false){
			yield return null;
		}
		if(dir<0){
			bgLeft.GetComponent<Image>().sprite=sprites[curCh-1];
		}
		else{
			bgRight.GetComponent<Image>().sprite=sprites[curCh+1];
		}

	}


	void OnEnable(){
		R_LevelSelectInput.OnRotate+=AllocateChapter;
	}
	void OnDisable(){
		
		R_LevelSelectInput.OnRotate-=AllocateChapter;
	}

	void ShootRay(){
		int curCh=(int)curChapter;
		// A side holder is refreshed only when that neighbour exists, so at an end the previous
		// holder is kept.
		if(Physics.Raycast(hitLeftPosFrom,lengthLeft,out hitLeft,0.75f) && curCh>(int)CurrentChapter.ch1){
			boardPosLeft=hitLeft.transform;
		}

		if(Physics.Raycast(hitRightPosFrom,lengthRight,out hitRight,0.75f) && curCh<(int)CurrentChapter.lastCh){
			boardPosRight=hitRight.transform;
		}

		if(Physics.Raycast(hitCenterPosFrom,lengthCenter,out hit,2.0f)){
			boardPosCenter=hit.transform;
		}

		ReleaseChapterBoards();
		SetChapterBoards(curCh);
	}


	void Update(){
		if(R_LevelSelectInput.instance.holdTouch==false){
			ShootRay();
		}
	}


}
