/*
 * Fades an overlay from black to clear and back, then shows the loading screen and loads the Game
 * scene asynchronously with progress on a slider. The Single load mode replaces this scene when
 * the load is done.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class R_LoadMain : MonoBehaviour {

	public GameObject loadingScreen;
	public GameObject black;
	public GameObject bar;


	private void Awake(){
		loadingScreen.SetActive(false);
		black.GetComponent<Image>().color=new Color(0f,0f,0f,1f);
	}

	private void Start(){
		Image		fade=black.GetComponent<Image>();
		StartCoroutine(FadeAndGoMain(fade));
	}

	// 회사 로고 출연 후 페이드 아웃 후 참고할 만한 알고리즘
	IEnumerator FadeAndGoMain(Image fade){
		// At 3.5 per second, each fade lasts about 0.29 seconds.
		float speed=3.5f;
		while(fade.color.a>0f){
			float alpha=fade.color.a;
			alpha-=Time.deltaTime*speed;
			fade.color=new Color(0f,0f,0f,alpha);
			yield return null;
		}

		yield return new WaitForSeconds(0.8f);

		while(fade.color.a<1f){
			float alpha=fade.color.a;
			alpha+=Time.deltaTime*speed;
			fade.color=new Color(0f,0f,0f,alpha);
			yield return null;
		}
		yield return new WaitForSeconds(0.3f);

		// Go to Game Scene using LoadSceneAsync
		// Binding slider
		loadingScreen.SetActive(true);
		Slider slider=bar.GetComponent<Slider>();
		AsyncOperation async=SceneManager.LoadSceneAsync("Game",LoadSceneMode.Single);
		while(!async.isDone){
			// Any progress of 0.8 or more is shown as a full bar.
			if(async.progress>=0.8){
				slider.value=1.0f;	// 최대값 설정
			}
			else{
				slider.value=async.progress;
			}
			yield return null;
		}

	}

}
