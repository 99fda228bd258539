/*
 * Keeps one copy alive across scene loads and destroys any later duplicate. When Escape is pressed
 * while R_GameMgr flags a popup, it closes the popup menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class R_GuidelineMgr : MonoBehaviour {
	public static R_GuidelineMgr instance=null;

	private void Awake(){
		if(instance!=null)
			Destroy(gameObject);
		else{
			GameObject.DontDestroyOnLoad(gameObject);
			instance=this;
		}
	}

	private void Start(){

	}



	private void Update(){

		if(Input.GetKeyDown(KeyCode.Escape)){
			if(R_GameMgr.instance.isPopup){
				R_GameMgr.instance.isPopup=false;
				R_GameMgr.instance.popupMenuUI.SetActive(false);
			}
		}
	}




}
