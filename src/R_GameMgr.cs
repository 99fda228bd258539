/*
 * Persistent menu controller that drives screen changes through the static OnCurrentState event.
 * Each raised state runs StateCtrl, which sets the background and starts a fade, resets and then
 * configures the cameras, and finally switches the UI canvases. FadeScreen can chain a second,
 * opposite fade and raise the next state when it ends; this is how the logo screen moves on to
 * main. isFading keeps fades from overlapping.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class R_GameMgr : MonoBehaviour {
	public static R_GameMgr instance=null;

	public enum GameState{
		logoImage=0,
		main=1,
		levelSelect=2,
		ballSelect=3,
		credit=4,
		inGame=5
	}

	public GameState gameState;
	public bool isPopup;

	public GameObject cameraParent;
	public GameObject cameraMain;
	public GameObject cameraOutline;
	public GameObject cameraLevelSelect;


	public GameObject mainUI;
	public GameObject levelSelectUI;
	public GameObject popupMenuUI;

	public Sprite logo_DF;
	public Sprite mainBackImg;
	public Sprite levelSelectBackImg;

	public bool	isFading;
	int			fadeCount=1;
	float		speed=3.5f;

	public bool	musicOnFlag=true;
	public bool	SoundOnFlag=true;
	public bool VibOnFlag=true;

	private void Awake(){
		GameObject.DontDestroyOnLoad(gameObject);
		instance=this;
		gameState=GameState.logoImage;

		// Caps the width at 1080 and derives a 16:9 portrait height with integer math. For
		// example, a 1440-wide screen becomes 1080x1920 and a 720-wide one 720x1280.
		int resX= (Screen.width>1080) ? 1080:Screen.width;
		Screen.SetResolution(resX,resX*16/9,true);
	}


	private void Start(){
		// Relies on OnEnable, which runs before Start, having already subscribed StateCtrl to the
		// event.
		OnCurrentState(gameState);
		cameraMain.GetComponent<BlurOptimized>().enabled=false;
		cameraLevelSelect.GetComponent<BlurOptimized>().enabled=false;
	}

	public delegate void CurrentState(GameState state);
	public static event CurrentState OnCurrentState;

	void OnEnable(){
		OnCurrentState+=StateCtrl;
	}
	void OnDisable(){
		OnCurrentState-=StateCtrl;
	}

	// 현재 게임 상태에 따른 제어
	public void StateCtrl(GameState state){
		BackgroungImgSettingAndFade(state);
		CameraSetting(state);
		UICtrl(state);
	}
	// 씬 내부의 모든 UI를 찾아서 inactivate하는 함수
	void InactivateAllUI(){
		// Only active objects tagged UI are found, so this turns off whatever is showing before
		// UICtrl enables the canvas for the new state.
		GameObject[] UIGroup=GameObject.FindGameObjectsWithTag("UI");
		if(UIGroup.Length>0){
			for(int i=0;i<UIGroup.Length;i++){
				UIGroup[i].SetActive(false);
			}
		}
	}


	// 상태 변화에 따라 CanvasUI를 activate, inactivate하는 함수
	void UICtrl(GameState state){
		InactivateAllUI();
		
		switch(state){
			case GameState.logoImage:
				break;

			case GameState.main:
				mainUI.SetActive(true);
				break;

			case GameState.levelSelect:
				levelSelectUI.SetActive(true);
				break;


			case GameState.ballSelect:
				popupMenuUI.SetActive(true);
				break;
			
			case GameState.credit:
				break;
			
			case GameState.inGame:
				break;

			default:
				Debug.Log("UICtrl()-Default-R_GameMgr.cs");
				break;

		}



	}
	// FadeImg를 코루틴으로 페이드하고, 왕복 플래그와 상태 전환 플래그를 처리
	public IEnumerator FadeScreen(bool dir,float startDelay,float nextDelay,bool roudTripFlag,bool nextStateFlag,GameState nextState){
		// A call made while another fade is running does nothing, including its state change.
		if(!isFading){
			isFading=true;
			Image fade=GameObject.Find("FadeImg").GetComponent<Image>();
			yield return new WaitForSeconds(startDelay);
			// When dir is false the overlay goes from transparent to opaque black; when true it
			// goes from opaque to transparent. At speed 3.5 either ramp takes about 0.29 seconds,
			// and the last step can overshoot past 0 or 1.
			if(!dir){//Fade In
				
				fade.color=new Color(0f,0f,0f,0f);

				while(fade.color.a<1f){
					float alpha=fade.color.a;
					alpha+=Time.deltaTime*speed;
					fade.color=new Color(0f,0f,0f,alpha);
					yield return null;
				}
			}
			else if(dir)  {	//Fade Out
				fade.color=new Color(0f,0f,0f,1f);
				while(fade.color.a>0f){
					float alpha=fade.color.a;
					alpha-=Time.deltaTime*speed;
					fade.color=new Color(0f,0f,0f,alpha);
					yield return null;
				}
			}
			// Cleared before the chained call, so the reverse fade below is not blocked by the
			// guard.
			isFading=false;

			if(roudTripFlag){
				yield return new WaitForSeconds(nextDelay);
				// The reverse fade always has nextStateFlag set to true, so a round trip raises
				// nextState only after the second fade ends.
				StartCoroutine(FadeScreen(!dir,0f,0f,false,true,nextState));
			}

			if(nextStateFlag){
				gameState=nextState;
				OnCurrentState(gameState);
			}
		}
	}


	void BackgroungImgSettingAndFade(GameState state){
		Image backImg=GameObject.Find("BackgndImg").GetComponent<Image>();
		switch(state){
			case GameState.logoImage:
				backImg.sprite=logo_DF;
				// Reveals the logo, waits 0.8 seconds, fades back to black and then raises main.
				// The main case then fades in after 0.35 seconds.
				StartCoroutine(FadeScreen(true,0f,0.8f,true,false,GameState.main));
				break;

			case GameState.main:
				backImg.sprite=mainBackImg;
				StartCoroutine(FadeScreen(true,0.35f,0f,false,false,gameState));
				break;
			
			case GameState.levelSelect:
				backImg.sprite=levelSelectBackImg;
				StartCoroutine(FadeScreen(true,0f,0f,false,false,gameState));
				break;
			
			case GameState.ballSelect:
				break;
			
			case GameState.credit:
				break;
			
			case GameState.inGame:
				break;
			default:
				Debug.Log("BackgroungImgSetting()-default-R_GameMgr.cs");
				break;

		}
	}

	// 게임 상태에 따라 각 카메라 켜고 끄기
	void CameraDefaultSetting(){

		Vector3		camPos=new Vector3(4.8f,3.50f,-4.8f);
		Vector3		camEulR=new Vector3(28.4f,-45.0f,0.0f);

		cameraMain.transform.LookAt(null);
		cameraMain.GetComponent<Camera>().fieldOfView=25;

		cameraMain.transform.position=camPos;
		cameraMain.transform.eulerAngles=camEulR;

		cameraOutline.SetActive(false);
		cameraMain.GetComponent<TransparentRay>().enabled=false;


		GameObject blurTarget=null;
		
		// Reads the gameState field, not the state argument. Blur settings go to the level-select
		// camera, to the main camera for any other non-game state, and to no camera in game.
		if(gameState==GameState.levelSelect){
			blurTarget=cameraLevelSelect;
		}
		else if(gameState!=GameState.inGame){
			blurTarget=cameraMain;
		}
		
		if(blurTarget!=null){
			blurTarget.GetComponent<BlurOptimized>().blurSize=2f;
			blurTarget.GetComponent<BlurOptimized>().enabled=false;
		}

	}



	void CameraSetting(GameState state){
		CameraDefaultSetting();
		switch(state){
			case GameState.logoImage:
				break;

			case GameState.main:
				cameraLevelSelect.GetComponent<R_LevelSelectInput>().enabled=true;
				break;
			
			case GameState.levelSelect:
				break;
			
			case GameState.ballSelect:
				break;
			

			case GameState.inGame:
				cameraOutline.SetActive(true);
				cameraMain.GetComponent<TransparentRay>().enabled=true;
				break;

			default:
				Debug.Log("CameraSetting()-Default-R_GameMgr.cs");
				break;

		}
	}



}
