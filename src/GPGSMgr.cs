/*
 * Persistent singleton for Google Play Games. Awake keeps the first instance across scenes and
 * destroys later copies. Start activates the platform and tries to sign in. The sign-in result
 * goes out through ActivateAheivementBtn so listeners can update the achievement button. Public
 * methods report achievements at 100% and handle the two buttons, raising playUI for a click sound
 * when sound effects are on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GPGSMgr : MonoBehaviour {

	public delegate void ActivateAchievementHdlr (bool success);
	public delegate void PlayUIHandler();

	/// <summary>
	/// Holds the last sign-in result. Start sets it to false, and SignInCallback overwrites it.
	/// </summary>
	public bool bLogin { get; set; }

	public static GPGSMgr instance = null;

	public static event ActivateAchievementHdlr ActivateAheivementBtn;
	public static event PlayUIHandler playUI;

	void Awake () {
		if (instance != null) {
			Destroy (gameObject);
		} else {
			DontDestroyOnLoad (gameObject);
			instance = this;
		}
	}

	// Use this for initialization
	void Start () {

		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder ().Build ();

		// The configuration must be initialized before Activate. Activate makes Play Games the
		// platform behind the Social.localUser calls below.
		PlayGamesPlatform.InitializeInstance (config);

		PlayGamesPlatform.DebugLogEnabled = true;

		bLogin = false;
		PlayGamesPlatform.Activate ();

		SignIn ();
	
	}

	// Callback to know whether authentication succeeded or not
	void SignInCallback (bool result){

		bLogin = result;


		if (bLogin) {
			ActivateAheivementBtn(true);
		} else {
			ActivateAheivementBtn(false);
		}
	}

	// Authentication function (initiate authentication)
	private void SignIn(){
		// When the user is already authenticated, this skips authentication. SignInCallback then
		// never runs, and no button event is raised.
		if (!Social.localUser.authenticated) {
			Social.localUser.Authenticate (SignInCallback);
		}
	}

	///----------------------------------------------------------------------------------

	// Unlock Achievement : I'M FIRST!!! OMG
	public void UnlockAchievement1(){
		// A progress value of 100 unlocks the achievement outright. The callback ignores the
		// result.
		PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_1", 100.0f, 
			(bool success) => { if (success) { } else { }} );
	}

	// Unlock Achievement : SERIAL KILLER
	public void UnlockAchievement2(){
		PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_2", 100.0f, 
			(bool success) => { if (success) { } else { } } );
	}

	// Unlock Achievement : HAM-TARO
	public void UnlockAchievement3(){
		PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_3", 100.0f, 
			(bool success) => { if (success) { } else { } } );
	}

	// Unlock Achievement : THE HARDEST STAGE EVER
	public void UnlockAchievement4(){
		PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_4", 100.0f, 
			(bool success) => { if (success) { } else { } } );
	}

	public void UnlockAchievement5(){
		PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_5", 100.0f, 
			(bool success) => { if (success) { } else { } } );
	}

	// Unlock Achievement : #@$@#$@#$!$#!!
	public void UnlockAchievement6(){
		PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_6", 100.0f, 
			(bool success) => { if (success) { } else { } } );
	}
		
	///----------------------------------------------------------------------------------

	public void OnClickAchievement(){

		if (SoundEffectMgr.instance.soundEffectOnFlag) {
			playUI ();
		}

		// When the user is signed out, the achievements UI opens only after authentication
		// succeeds. A failed attempt shows nothing.
		if (!Social.localUser.authenticated) {
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					Social.ShowAchievementsUI();
				} else {
					return;
				}
			});
		} else {
			Social.ShowAchievementsUI ();
		}
	}

	// logged button click event 
	public void OnClickGooglePlay() {
		
		if (SoundEffectMgr.instance.soundEffectOnFlag) {
			playUI ();
		}

		// Works as a toggle. When signed out, it authenticates and reports the outcome. When
		// signed in, it signs out and reports false.
		if (!Social.localUser.authenticated) {
			Social.localUser.Authenticate ((bool success) => {
				ActivateAheivementBtn(success);
			});
		} else {
			PlayGamesPlatform.Instance.SignOut ();
			ActivateAheivementBtn(false);
		}
	}
}
