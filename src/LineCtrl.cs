/*
 * Each frame this draws a guide line from the ball toward whichever direction GameMgr flags as
 * active. A ray from the ball either hits an object, which moves EndPos to the hit point and may
 * remark that object, or misses, which moves EndPos to the direction target. LetsChange picks a
 * highlight material from the scene build index, and MakeMarking restores the previously marked
 * object before tinting the new one. CheckingDistance sets isOK from the line length. While isOK
 * holds, the OutlineRender coroutine sends outline copies of the character along the line one at a
 * time, handing off with MoveLine through nextOutline.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LineCtrl : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake with no duplicate check, so if several LineCtrl objects exist the last one
	/// to wake is the one reachable here.
	/// </summary>
	public static LineCtrl instance = null;  

	public LineRenderer lr;
	private GameObject marking_negative;  //비표식 보여주기

	/// <summary>
	/// The line is drawn between these two transforms; Update writes EndPos in world space but
	/// passes both to the LineRenderer as local positions.
	/// </summary>
	public Transform StartPos;
	public Transform EndPos;


	/// <summary>
	/// Scroll amount for the line texture, kept between -10 and 0 by Update.
	/// </summary>
	float textureOffset = 0.0f;

	/// <summary>
	/// prevObj, currObj and prevMaterial record the last marked object and its look before marking,
	/// so the next MakeMarking call can restore it.
	/// </summary>
	public GameObject prevObj;
	public GameObject currObj;
	public Material prevMaterial;
	private GameObject outline;
	public Material outlineMat;
	float distanceFromStartToEnd;

	/// <summary>
	/// Set by CheckingDistance each frame; OutlineRender only spawns outline copies while it is
	/// true.
	/// </summary>
	private bool isOK = false;

	public GameObject garbage;

	/// <summary>
	/// The highlight material passed to MakeMarking; LetsChange picks one of these from the scene
	/// build index.
	/// </summary>
	public Material turn1_1, turn1_2 , turn2_1 ,turn2_2, turn3_1, turn3_2, turn4_1, turn4_2;
	public Material push1_origin, push2_origin, push1_turn, push2_turn;
	public Material push3_origin, push4_origin, push5_origin, push3_turn, push4_turn, push5_turn;
	public Material dontmove_turn;
	public Material warp1_turn, warp2_turn, warp3_turn ;
	/// <summary>
	/// Both colors are overwritten in Start, so values set in the Inspector have no effect.
	/// </summary>
	public Color color_green, color_red;
	/// <summary>
	/// Layer mask built in Start.
	/// </summary>
	int layer_ball;


	/// <summary>
	/// There is no up value; CheckingDirChange maps line_up to down as well.
	/// </summary>
	private enum Dir{front, back, leftZ, rightZ, down};
	Dir dir;
	/// <summary>
	/// Starts at down, so the first frame with any other flag counts as a direction change.
	/// </summary>
	Dir globalDir = Dir.down;

	/// <summary>
	/// Reads BallCtrl.instance, so the ball's controller must already have set its instance before
	/// this Awake runs.
	/// </summary>
	void Awake()
	{
		instance = this;
		EndPos.transform.position = BallCtrl.instance.transform.position; //공 위치 찾아오기
		outline = GameObject.Find("Outline");
		isOK = false;
	}

	// Use this for initialization
	void Start () {
	
		// -1 has every bit set, so subtracting the Ball layer's bit clears only that bit; with
		// Ball on layer 8 this gives -1 - 256 = -257, a mask of every layer except 8.
		layer_ball = -1 - (1 << LayerMask.NameToLayer("Ball"));

		Instantiate(garbage);
		lr = GetComponent<LineRenderer>();
		color_green = new Color (0f,1f,0f,1f);
		color_red = new Color (1f, 0f, 0f, 1f);

		marking_negative = GameObject.FindGameObjectWithTag ("NEGATIVE");

		prevObj = garbage;
		// Seeds prevObj and prevMaterial so the first MakeMarking call has an object to restore.
		prevMaterial = prevObj.GetComponent<MeshRenderer> ().sharedMaterial;

		//선 초기 색은 초록색
		outlineMat.SetColor ("_OutlineColor", new Color (0f, 1f, 0f,0.5f));

		// false means no outline copy is currently travelling.
		nextOutline = false;

		StartCoroutine (OutlineRender ());
	}

	/// <summary>
	/// Handoff flag between the coroutines: OutlineRender clears it before starting a copy, and
	/// MoveLine sets it when that copy's trip ends.
	/// </summary>
	private bool nextOutline;

	//현재위치에서부터 캐릭터 위치까지 선 이동
	IEnumerator OutlineRender()
	{
		// Runs for the life of the component; each pass either spawns one copy and waits for it,
		// or yields one frame.
		while (true) {
						if (isOK) {
					
								//캐릭터 처음 위치 찾아오기
								nextOutline = false;
								// The copy starts at the ball's current position and rotation.
								GameObject outlineCopy = Instantiate (outline, BallCtrl.instance.transform.position, BallCtrl.instance.transform.rotation);
								// With the Animator off, the copy keeps the pose it was spawned
								// in.
								outlineCopy.GetComponent<Animator> ().enabled = false;
								// Uses only the ball's x scale, so the ball is expected to be
								// uniformly scaled.
								outlineCopy.transform.localScale *= BallCtrl.instance.transform.localScale.x;
								// Parented to the cube, so the copy follows the cube while it
								// travels.
								outlineCopy.transform.parent = CubeCtrl.instance.transform;
								GameObject childObj;
								int childObjCnt;
								// A fixed child path into the model; a renamed or missing node
								// here throws before any material is set.
								childObj = outlineCopy.transform.GetChild (0).FindChild ("ALICE_group").FindChild ("group1").gameObject; // 몸통의 merge된 것들
								childObjCnt = childObj.transform.childCount;
								for (int i = 0; i < childObjCnt; i++) {
										childObj.transform.GetChild (i).GetComponent<SkinnedMeshRenderer> ().material = outlineMat;
								}

								childObj = outlineCopy.transform.GetChild (0).FindChild ("ALICE_group").FindChild ("group2").gameObject;  //눈썹, 옷, 신발, 눈, 머리
								childObjCnt = childObj.transform.childCount;
								for (int i = 0; i < childObjCnt; i++) {
										childObj.transform.GetChild (i).GetComponent<SkinnedMeshRenderer> ().material = outlineMat;
								}

								// Layer 0 is Unity's Default layer.
								outlineCopy.layer = 0;
								// DestroyCharLine finds copies by this tag.
								outlineCopy.tag = "LINENEW"; //line 캐릭터는 collider 없음.
				
								StartCoroutine (MoveLine (outlineCopy));
								// Blocks further spawning until MoveLine sets nextOutline, so at
								// most one copy from this loop travels at a time.
								while (!nextOutline) {
										yield return null;
								}
						}
			yield return null;
		}
	}



	IEnumerator MoveLine(GameObject obj)
	{
		// Nothing moves unless an object tagged LINE exists when the trip starts.
		if (obj != null &&GameObject.FindGameObjectWithTag("LINE") != null ) {
			float dist = (EndPos.transform.position - obj.transform.position).magnitude;
		
			// Lerp moves the copy a fraction deltaTime*1.7 of the remaining gap each frame, about
			// 0.028 at 60 fps, so it slows as it nears EndPos. It stops within 0.0715, when the
			// copy has been destroyed, or when the LINE object disappears.
			while (dist > 0.0715f && obj != null && GameObject.FindGameObjectWithTag("LINE") != null) {
				// Distance is measured before this frame's step, so the loop exits one frame after
				// the copy actually gets within range.
				dist = (EndPos.transform.position - obj.transform.position).magnitude;
				if (obj != null) obj.transform.position = Vector3.Lerp (obj.transform.position, EndPos.transform.position, Time.deltaTime * 1.7f);
				yield return null;
			}
		
			// Set on every exit from the loop, including a copy destroyed by DestroyCharLine,
			// which lets OutlineRender start the next one.
			nextOutline = true;
					
			if(obj !=null) Destroy (obj);
		}
	}


	/// <summary>
	/// Flags are checked in a fixed order (front, left, right, back, down, up) and the first true
	/// one wins; if none is set, dir keeps its last value. Up and down both give Dir.down, so
	/// switching between them is not treated as a change.
	/// </summary>
	void CheckingDirChange()
	{
		if(GameMgr.instance.line_front)
		{
			dir = Dir.front;
		} else if (GameMgr.instance.line_left)
		{
			dir = Dir.leftZ;
		} else if (GameMgr.instance.line_right)
		{
			dir = Dir.rightZ;
		} else if (GameMgr.instance.line_back)
		{
			dir = Dir.back;
		} else if(GameMgr.instance.line_down)
		{
			dir = Dir.down;
		}else if(GameMgr.instance.line_up)
		{
			dir = Dir.down;
		}

		if(globalDir!= dir)
		{
			DestroyCharLine();
		}
		
		globalDir = dir;
	}

	/// <summary>
	/// Removes every outline copy in flight; MoveLine then sees a destroyed object and ends.
	/// </summary>
	void DestroyCharLine()
	{
		if (GameObject.FindGameObjectWithTag ("LINENEW") != null) {
			GameObject[] lineCopies = GameObject.FindGameObjectsWithTag("LINENEW");
			for(int i=0;i<lineCopies.Length;i++)
			{
				Destroy(lineCopies[i]);

			}
			
		}
	}

	// 캐릭터에서 선까지 이동하는 것 중에서 겹치지 않아야 하는 블록들
	void MakeMarking(RaycastHit hit, GameObject currObject, Material turnedMaterial)
	{
		//모드가 바껴서 원래 있던 블럭 색 변경
		lr.startColor = color_green;
		// The first half of this method restores prevObj from prevMaterial by tag, and the second
		// half marks the hit object with turnedMaterial; both halves first reset the line and
		// outline to green.
		lr.endColor = color_green;
		outlineMat.SetColor ("_OutlineColor", new Color (0f, 1f, 0f,0.5f));

		// How the old look is put back depends on prevObj's tag, matching the way the second half
		// applied it.
		if(prevObj.tag == "PLATFORM")
		{
			prevObj.transform.GetChild(0).transform.GetChild(0).GetComponent<MeshRenderer> ().material = prevMaterial;
		}else if(prevObj.tag == "PUSH")
		{
			// A push block's siblings under one parent are recolored together. Each sibling's
			// children except Push10 get the original material, chosen by the tag on prevObj's own
			// Push10 child.
			GameObject pushObj = prevObj.transform.parent.gameObject;
			int pushObjCnt = pushObj.transform.childCount;

			for(int i=0;i<pushObjCnt;i++)
			{
				if(prevObj.transform.FindChild("Push10").tag.Equals("PUSH1"))
				{
					int tmpCnt = pushObj.transform.GetChild(i).childCount ;
					for(int j=0;j<tmpCnt;j++)
					{
						if(pushObj.transform.GetChild(i).GetChild(j).name != "Push10")
						{
							pushObj.transform.GetChild(i).GetChild(j).GetChild(0).GetComponent<MeshRenderer>().material = push1_origin;
						}
					}
				}else if(prevObj.transform.FindChild("Push10").tag.Equals("PUSH2"))
				{
					int tmpCnt = pushObj.transform.GetChild(i).childCount;
					for(int j=0;j<tmpCnt;j++)
					{
						if(pushObj.transform.GetChild(i).GetChild(j).name != "Push10")
						{
							pushObj.transform.GetChild(i).GetChild(j).GetChild(0).GetComponent<MeshRenderer>().material = push2_origin;

						}
					}
				}else if(prevObj.transform.FindChild("Push10").tag.Equals("PUSH3"))
				{
					int tmpCnt = pushObj.transform.GetChild(i).childCount;
					for(int j=0;j<tmpCnt;j++)
					{
						if(pushObj.transform.GetChild(i).GetChild(j).name != "Push10")
						{
							pushObj.transform.GetChild(i).GetChild(j).GetChild(0).GetComponent<MeshRenderer>().material = push3_origin;

						}
					}
				}else if(prevObj.transform.FindChild("Push10").tag.Equals("PUSH4"))
				{
					int tmpCnt = pushObj.transform.GetChild(i).childCount;
					for(int j=0;j<tmpCnt;j++)
					{
						if(pushObj.transform.GetChild(i).GetChild(j).name != "Push10")
						{
							pushObj.transform.GetChild(i).GetChild(j).GetChild(0).GetComponent<MeshRenderer>().material = push4_origin;

						}
					}
				}else if(prevObj.transform.FindChild("Push10").tag.Equals("PUSH5"))
				{
					int tmpCnt = pushObj.transform.GetChild(i).childCount;
					for(int j=0;j<tmpCnt;j++)
					{
						if(pushObj.transform.GetChild(i).GetChild(j).name != "Push10")
						{
							pushObj.transform.GetChild(i).GetChild(j).GetChild(0).GetComponent<MeshRenderer>().material = push5_origin;
							
						}
					}
				}
			}
		}else if(prevObj.tag == "GAMEOVER")
		{

		}else if(prevObj.tag == "DONT")
		{
			// DONT blocks hold several renderers under the first grandchild, and each one gets
			// prevMaterial back.
			int tmpCnt = prevObj.transform.GetChild(0).GetChild(0).childCount ;
			for(int i=0;i<tmpCnt;i++)
			{
				prevObj.transform.GetChild(0).GetChild(0).GetChild(i).GetComponent<MeshRenderer>().material = prevMaterial;
			}
		}else if(prevObj.tag == "WARP1_1" || prevObj.tag=="WARP1_2")
		{
			// Both ends of a warp pair are found by their position tags, so one hit on either end
			// restores both.
			GameObject origin1 = GameObject.FindGameObjectWithTag("WARP_POS1_1");
			GameObject origin2 = GameObject.FindGameObjectWithTag("WARP_POS1_2");
			
			origin1.transform.FindChild("warp_3d(Clone)").FindChild("teleport_thick").GetChild(0).GetComponent<MeshRenderer>().material = prevMaterial;
			origin2.transform.FindChild("warp_3d(Clone)").FindChild("teleport_thick").GetChild(0).GetComponent<MeshRenderer>().material = prevMaterial;
		}else if(prevObj.tag == "WARP2_1" || prevObj.tag=="WARP2_2")
		{
			GameObject origin1 = GameObject.FindGameObjectWithTag("WARP_POS2_1");
			GameObject origin2 = GameObject.FindGameObjectWithTag("WARP_POS2_2");
			
			origin1.transform.FindChild("warp_3d(Clone)").FindChild("teleport_thick").GetChild(0).GetComponent<MeshRenderer>().material = prevMaterial;
			origin2.transform.FindChild("warp_3d(Clone)").FindChild("teleport_thick").GetChild(0).GetComponent<MeshRenderer>().material = prevMaterial;
		}else if(prevObj.tag == "WARP3_1" || prevObj.tag=="WARP3_2")
		{
			GameObject origin1 = GameObject.FindGameObjectWithTag("WARP_POS3_1");
			GameObject origin2 = GameObject.FindGameObjectWithTag("WARP_POS3_2");
			
			origin1.transform.FindChild("warp_3d(Clone)").FindChild("teleport_thick").GetChild(0).GetComponent<MeshRenderer>().material = prevMaterial;
			origin2.transform.FindChild("warp_3d(Clone)").FindChild("teleport_thick").GetChild(0).GetComponent<MeshRenderer>().material = prevMaterial;
		}

		// A default that the PLATFORM, DONT and warp branches replace with the renderer they
		// actually recolor; PUSH and GAMEOVER keep this value. Reading .material makes Unity
		// create a per-renderer material instance.
		prevMaterial = currObject.GetComponent<MeshRenderer> ().material;
		//모드에 따라 블럭 표식
		lr.startColor = color_green;
		lr.endColor = color_green;
		outlineMat.SetColor ("_OutlineColor", new Color (0f, 1f, 0f,0.5f));

		if(hit.transform.tag == "PLATFORM")
		{
			// Saves the child renderer's current material before it is replaced, which is what the
			// PLATFORM restore branch puts back.
			prevMaterial = hit.transform.GetChild(0).transform.GetChild(0).GetComponent<MeshRenderer> ().material; //원래 색 기억하기
			currObject.transform.GetChild(0).transform.GetChild(0).GetComponent<MeshRenderer> ().material = turnedMaterial;
		}
		else if (hit.transform.tag == "PUSH")
		{
			GameObject pushObj = hit.transform.parent.gameObject;
			int pushObjCnt = pushObj.transform.childCount;
			for(int i=0;i<pushObjCnt;i++)
			{
				if(hit.transform.FindChild("Push10").tag.Equals("PUSH1"))
				{
					int tmpCnt = pushObj.transform.GetChild(i).childCount ;
					for(int j=0;j<tmpCnt;j++)
					{
						if(pushObj.transform.GetChild(i).GetChild(j).name != "Push10")
						{
							pushObj.transform.GetChild(i).GetChild(j).GetChild(0).GetComponent<MeshRenderer>().material = push1_turn;
						}
					}
				}else if(hit.transform.FindChild("Push10").tag.Equals("PUSH2"))
				{
					int tmpCnt = pushObj.transform.GetChild(i).childCount;
					for(int j=0;j<tmpCnt;j++)
					{
						if(pushObj.transform.GetChild(i).GetChild(j).name != "Push10")
						{
							pushObj.transform.GetChild(i).GetChild(j).GetChild(0).GetComponent<MeshRenderer>().material = push2_turn;

						}
					}
				}
				else if(hit.transform.FindChild("Push10").tag.Equals("PUSH3"))
				{
					int tmpCnt = pushObj.transform.GetChild(i).childCount ;
					for(int j=0;j<tmpCnt;j++)
					{
						if(pushObj.transform.GetChild(i).GetChild(j).name != "Push10")
						{
							pushObj.transform.GetChild(i).GetChild(j).GetChild(0).GetComponent<MeshRenderer>().material = push3_turn;
						}
					}
				}else if(hit.transform.FindChild("Push10").tag.Equals("PUSH4"))
				{
					int tmpCnt = pushObj.transform.GetChild(i).childCount;
					for(int j=0;j<tmpCnt;j++)
					{
						if(pushObj.transform.GetChild(i).GetChild(j).name != "Push10")
						{
							pushObj.transform.GetChild(i).GetChild(j).GetChild(0).GetComponent<MeshRenderer>().material = push4_turn;

						}
					}
				}else if(hit.transform.FindChild("Push10").tag.Equals("PUSH5"))
				{
					int tmpCnt = pushObj.transform.GetChild(i).childCount;
					for(int j=0;j<tmpCnt;j++)
					{
						if(pushObj.transform.GetChild(i).GetChild(j).name != "Push10")
						{
							pushObj.transform.GetChild(i).GetChild(j).GetChild(0).GetComponent<MeshRenderer>().material = push5_turn;
						}
					}
				}
			}
			
		}
		else if (hit.transform.tag == "GAMEOVER")
		{
			// A GAMEOVER hit turns the line and the outline copies red instead of tinting the
			// block.
			lr.startColor = color_red;
			lr.endColor = color_red;
			outlineMat.SetColor ("_OutlineColor", new Color (1f, 0f, 0f, 0.5f));
		}else if(hit.transform.tag == "DONT")
		{
			// Only the first renderer's material is saved, and the restore branch applies it to
			// all of them.
			prevMaterial = hit.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<MeshRenderer> ().material;
			int tmpCnt = currObject.transform.GetChild(0).GetChild(0).childCount ;
			for(int i=0;i<tmpCnt;i++)
			{
				currObject.transform.GetChild(0).GetChild(0).GetChild(i).GetComponent<MeshRenderer>().material = dontmove_turn;
			}
			
			// Reaching a DONT block clears the copies in flight unless the previous hit was itself
			// an outline copy.
			if(!prevObj.transform.CompareTag("LINENEW"))
			{
				DestroyCharLine();
			}
		}else if(hit.transform.tag=="WARP1_1" || hit.transform.tag=="WARP1_2")
		{
			// The material is read from the hit object's parent, then both ends of the pair get
			// the highlight.
			prevMaterial = hit.transform.parent.FindChild("warp_3d(Clone)").FindChild("teleport_thick").GetChild(0).GetComponent<MeshRenderer>().material;
			
			GameObject origin1 = GameObject.FindGameObjectWithTag("WARP_POS1_1");
			GameObject origin2 = GameObject.FindGameObjectWithTag("WARP_POS1_2");

			origin1.transform.FindChild("warp_3d(Clone)").FindChild("teleport_thick").GetChild(0).GetComponent<MeshRenderer>().material = warp1_turn;
			origin2.transform.FindChild("warp_3d(Clone)").FindChild("teleport_thick").GetChild(0).GetComponent<MeshRenderer>().material = warp1_turn;
		}else if(hit.transform.tag=="WARP2_1" || hit.transform.tag=="WARP2_2")
		{
			prevMaterial = hit.transform.parent.FindChild("warp_3d(Clone)").FindChild("teleport_thick").GetChild(0).GetComponent<MeshRenderer>().material;
			
			GameObject origin1 = GameObject.FindGameObjectWithTag("WARP_POS2_1");
			GameObject origin2 = GameObject.FindGameObjectWithTag("WARP_POS2_2");
			
			origin1.transform.FindChild("warp_3d(Clone)").FindChild("teleport_thick").GetChild(0).GetComponent<MeshRenderer>().material = warp2_turn;
			origin2.transform.FindChild("warp_3d(Clone)").FindChild("teleport_thick").GetChild(0).GetComponent<MeshRenderer>().material = warp2_turn;
		}else if(hit.transform.tag=="WARP3_1" || hit.transform.tag=="WARP3_2")
		{
			prevMaterial = hit.transform.parent.FindChild("warp_3d(Clone)").FindChild("teleport_thick").GetChild(0).GetComponent<MeshRenderer>().material;
			
			GameObject origin1 = GameObject.FindGameObjectWithTag("WARP_POS3_1");
			GameObject origin2 = GameObject.FindGameObjectWithTag("WARP_POS3_2");
			
			origin1.transform.FindChild("warp_3d(Clone)").FindChild("teleport_thick").GetChild(0).GetComponent<MeshRenderer>().material = warp3_turn;
			origin2.transform.FindChild("warp_3d(Clone)").FindChild("teleport_thick").GetChild(0).GetComponent<MeshRenderer>().material = warp3_turn;
		}
	}

	/// <summary>
	/// Runs only for frames where the ray hit something; marking is redone only when the hit object
	/// differs from the last one.
	/// </summary>
	void LetsChange(RaycastHit hit)
	{
		currObj = hit.transform.gameObject;

		// The build index chooses the highlight: for example, index 10 gives turn1_2 and 50 gives
		// turn1_1. Indexes that match no range, such as 14, 25, 36 or 57, skip MakeMarking
		// entirely.
		if(prevObj != currObj)
		{
			//Stage1-1에서 Stage 4
			if(SceneManager.GetActiveScene().buildIndex >= 4 && SceneManager.GetActiveScene().buildIndex <= 8 ||
			   SceneManager.GetActiveScene().buildIndex >= 47 && SceneManager.GetActiveScene().buildIndex <= 51)
			{
				MakeMarking(hit, currObj,turn1_1);
			}else if(SceneManager.GetActiveScene().buildIndex >= 9 && SceneManager.GetActiveScene().buildIndex <= 13)
			{
				MakeMarking(hit, currObj,turn1_2);
			}
			//Stage1-2 에서 Stage 5
			else if(SceneManager.GetActiveScene().buildIndex >= 15 && SceneManager.GetActiveScene().buildIndex <= 19 ||
			        SceneManager.GetActiveScene().buildIndex >= 52 && SceneManager.GetActiveScene().buildIndex <= 53)
			{
				MakeMarking(hit, currObj,turn2_1);
			}else if(SceneManager.GetActiveScene().buildIndex >= 20 && SceneManager.GetActiveScene().buildIndex <= 24)
			{
				MakeMarking(hit, currObj,turn2_2);
			}
			//Stage2-1에서 Stage 6
			else if(SceneManager.GetActiveScene().buildIndex >= 26 && SceneManager.GetActiveScene().buildIndex <= 30 ||
			        SceneManager.GetActiveScene().buildIndex >= 54 && SceneManager.GetActiveScene().buildIndex <= 55)
			{
				MakeMarking(hit, currObj,turn3_1);
			}else if(SceneManager.GetActiveScene().buildIndex >= 31 && SceneManager.GetActiveScene().buildIndex <= 35)
			{
				MakeMarking(hit, currObj,turn3_2);
			}
			//Stage2-2에서 Stage 7
			else if(SceneManager.GetActiveScene().buildIndex >= 37 && SceneManager.GetActiveScene().buildIndex <= 41 ||
			        SceneManager.GetActiveScene().buildIndex == 56)
			{
				MakeMarking(hit, currObj, turn4_1);
			}else if(SceneManager.GetActiveScene().buildIndex >= 42 && SceneManager.GetActiveScene().buildIndex <= 46)
			{
				MakeMarking(hit, currObj,turn4_2);

			}

		}
		// Updated even when no range matched, so the next hit compares against this object.
		prevObj = currObj;
	}

	/// <summary>
	/// Sets isOK when the line is longer than the threshold for the loaded board size: 0.17 for
	/// size4, 0.12 for size5, and 0.1 for size6 and size7. With size5 and dis 0.15, isOK becomes
	/// true. For any other level value, isOK keeps its previous state.
	/// </summary>
	void CheckingDistance(float dis)
	{
		if (GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size4) {
			if (dis > 0.17f) {
					isOK = true;
			} else {
				isOK = false;
			}
		}else if(GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size5)
		{
			if (dis > 0.12f) {
								isOK = true;
						} else {
								isOK = false;
						}
		}else if(GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size6)
		{
			if (dis > 0.1f) {
				isOK = true;
			} else {
				isOK = false;
			}
		}else if(GameMgr.instance.loadedLevel == GameMgr.LoadedLevel.size7)
		{
			if (dis > 0.1f) {
				isOK = true;
			} else {
				isOK = false;
			}
		}

	}

	// Update is called once per frame
	void Update () {
		// Moves the texture 2 units per second; adding 10 when it passes -10 keeps the value small
		// without a jump, assuming the texture repeats across whole units.
		textureOffset -=  Time.deltaTime * 2;
		if (textureOffset < -10)
		{
			textureOffset 	+= 10;

		}
		// Changes the shared second material, so every renderer using that material scrolls too.
		lr.sharedMaterials [1].SetTextureOffset ("_MainTex", new Vector2 (textureOffset, 0));
		
		RaycastHit hit;
		// Only the first active flag in this order (front, back, right, left, up, down) casts a
		// ray; with no flag set, EndPos stays where it was.
		if(GameMgr.instance.line_front)
		{
			//Raycast 통해 목적지까지 노란색선 만들기
			if (Physics.Raycast( BallCtrl.instance.transform.position, 2*(GameMgr.instance.target_front.transform.position- BallCtrl.instance.transform.position),out hit)) {
				// The ray has no length limit, so the factor of 2 on the direction does not change
				// what it hits; the line ends at the first collider.
				EndPos.transform.position = hit.point; //목적지 설정해주기
				LetsChange(hit);
			} else { //목적지 설정해주기
				// On a miss, LetsChange is skipped, so the last marked object stays highlighted.
				EndPos.transform.position = GameMgr.instance.target_front.transform.position;	//원점에 노란색 선
			}
		
		}else if(GameMgr.instance.line_back)
		{
			//Raycast 통해 목적지까지 노란색선 만들기
			if (Physics.Raycast( BallCtrl.instance.transform.position, 2*(GameMgr.instance.target_back.transform.position- BallCtrl.instance.transform.position),out hit)) {
				EndPos.transform.position = hit.point; //목적지 설정해주기
				LetsChange(hit);
			} else { //목적지 설정해주기
				EndPos.transform.position = GameMgr.instance.target_back.transform.position;	//원점에 노란색 선
			}
		}else if(GameMgr.instance.line_right)
		{
			//Raycast 통해 목적지까지 노란색선 만들기
			if (Physics.Raycast( BallCtrl.instance.transform.position, 2*(GameMgr.instance.target_right.transform.position- BallCtrl.instance.transform.position),out hit)) {
				EndPos.transform.position = hit.point; //목적지 설정해주기
				LetsChange(hit);
			} else { //목적지 설정해주기
				EndPos.transform.position = GameMgr.instance.target_right.transform.position;	//원점에 노란색 선
			}
		}else if(GameMgr.instance.line_left)
		{
			//Raycast 통해 목적지까지 노란색선 만들기
			if (Physics.Raycast( BallCtrl.instance.transform.position, 2*(GameMgr.instance.target_left.transform.position- BallCtrl.instance.transform.position),out hit)) {
				EndPos.transform.position = hit.point; //목적지 설정해주기
				LetsChange(hit);
			} else { //목적지 설정해주기
				EndPos.transform.position = GameMgr.instance.target_left.transform.position;	//원점에 노란색 선
			}
		}else if(GameMgr.instance.line_up)
		{
			//Raycast 통해 목적지까지 노란색선 만들기
			if (Physics.Raycast( BallCtrl.instance.transform.position, 2*(GameMgr.instance.target_up.transform.position- BallCtrl.instance.transform.position),out hit)) {
				EndPos.transform.position = hit.point; //목적지 설정해주기
				LetsChange(hit);
			} else { //목적지 설정해주기
				EndPos.transform.position = GameMgr.instance.target_up.transform.position;	//원점에 노란색 선
			}
		}else if(GameMgr.instance.line_down)
		{
			//Raycast 통해 목적지까지 노란색선 만들기
			if (Physics.Raycast( BallCtrl.instance.transform.position, 2*(GameMgr.instance.target_down.transform.position- BallCtrl.instance.transform.position),out hit)) {
			 

				EndPos.transform.position = hit.point; //목적지 설정해주기
				LetsChange(hit);
			} else { //목적지 설정해주기

				EndPos.transform.position = GameMgr.instance.target_down.transform.position;	//원점에 노란색 선
			}
		}

		
		// Runs after EndPos is set for this frame, so the distance and the drawn line both use the
		// new end point.
		CheckingDirChange ();
		distanceFromStartToEnd = (StartPos.transform.position - EndPos.transform.position).magnitude;
		CheckingDistance (distanceFromStartToEnd);
		// The LineRenderer receives both points as local positions of their transforms.
		lr.SetPosition(0, StartPos.localPosition);
		lr.SetPosition(1, EndPos.localPosition);
	}
	
}
