using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIRootCanvas : MonoBehaviour {

	private Animator rootAnimator;
	private FBManager fb;
	private AdsManager ads;
	private SFXManager sfx;

	/// <summary>
	/// Manager Init calls run before the Find lookups, which expect those objects to exist by then.
	/// </summary>
	void Awake() {
		AdsManager.Init ();
		FBManager.Init ();
		SFXManager.Init ();

		fb = GameObject.Find ("FBManager").GetComponent<FBManager> ();
		ads = GameObject.Find ("AdsManager").GetComponent<AdsManager> ();
		sfx = GameObject.Find ("SFXManager").GetComponent<SFXManager> ();
	}
	// Use this for initialization
	void Start () {

		// Keeps the screen awake while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		SetupCallback ();

		if (SceneManager.GetActiveScene ().name == "GameScene" || 
			SceneManager.GetActiveScene ().name == "CollectionScene"
		) {
			// Covers the case where the ad SDK was ready before this scene loaded, when the init
			// event has already fired and would not show the banner.
			if (ads.IsRevMobInitialized ()) {
				OnRevMobInitialized ();
			}
		}
		// Player data is loaded only in the main and store scenes.
		if (SceneManager.GetActiveScene ().name == "MainScene" || 
			SceneManager.GetActiveScene ().name == "StoreScene"
		) {
			PlayerInfo.LoadPlayerInfo ();
			sfx.LoadSound ();
		}
	}

	// Update is called once per frame
	void Update () {
		
	}

	// release callback
	void OnDestroy() {
		ReleaseCallback ();
	}

	// main scene page navigator button, (store / collection) to (main)
	public void OnClickedChangeScene(string sceneName) {
		sfx.PlaySFX (SFXType.Common);
		// Save then reload so the next scene starts from what was just stored.
		PlayerInfo.SavePlayerInfo ();
		PlayerInfo.LoadPlayerInfo ();
		StartCoroutine (ChangeScene (sceneName));
	}

	// main scene start game button
	public void OnStartFakeClicked() {
	}

	// store back button, go back to main scene
	public void OnStoreBackClicked() {
		sfx.PlaySFX (SFXType.Common);
		StartCoroutine (ChangeScene ("MainScene"));
	}

	// let user to share the heart collect link to facebook
	public void OnStoreFBShareClicked() {
		sfx.PlaySFX (SFXType.Common);
		FBManager.instance.ShareLinkToFB ();
	}

	// main scene start the game
	public void OnStartedClicked(string sceneName) {
		CatConstants.currentGameStatus = GameStatus.Playing; // mark game playing
		StageInfo.InitStage (); // init stage info needed
		StartCoroutine (ChangeScene (sceneName)); 
	}

	// simulate to shift stage info store easily
	public void OnSimulateWinClicked() {
		StageInfo.LevelUp ();
		StartCoroutine (ChangeScene ("GameScene"));
	}

	// simulate game played win situation
	public void OnWinClicked() {
		StageInfo.LevelUp ();
		StartCoroutine (ChangeScene ("GameScene"));
	}

	// simulate game played lose situation
	public void OnSimulateLoseClicked() {
		CatConstants.currentGameStatus = GameStatus.End; // mark game ended
		// The banner is released before the scene switch so it does not overlap a full-screen ad.
		ads.ReleaseBanner (); // saperate from banner and full screen ad

		/* expirement 1, because full screen ad will slow down canvas operation. so it may called by youself save situation */
		PlayerInfo.SavePlayerInfo ();
		StageInfo.ResetStage ();
		StartCoroutine (ChangeScene ("MainScene"));
	}

	// user game endgame / normal way
	public void OnLoseClicked() {
		CatConstants.currentGameStatus = GameStatus.End; // mark game ended
		ads.ReleaseBanner (); // saperate from banner and full screen ad

		/* expirement 1, because full screen ad will slow down canvas operation. so it may called by youself save situation */
		PlayerInfo.SavePlayerInfo (); // save possiable new player info come from endgame
		StageInfo.ResetStage (); // too fresh, need to confrim
		StartCoroutine (ChangeScene ("MainScene")); // go back to main scene
	}

	// collection scene item image clicked
	public void OnCollectionItemClicked(string itemId) {
		sfx.PlaySFX (SFXType.Common);
		Debug.Log ("Clicked Item ID: " + itemId);
	}

	// collection back button
	public void OnCollectionPageBackClicked() {
		sfx.PlaySFX (SFXType.Common);
		ads.ReleaseBanner ();

		// archivement 1, because full screen ad will slow down canvas operation. so it may called by youself save situation */
		PlayerInfo.SavePlayerInfo ();
		StageInfo.ResetStage ();
		StartCoroutine (ChangeScene ("MainScene"));
	}


	// share from after game ui share button clicked
	public void OnEndGameShareClicked() {
		sfx.PlaySFX (SFXType.Common);
		if (fb != null) {
			fb.ShareLinkToFB (true);
		}
	}

	// back to main scene from after game ui back to main button clicked
	public void OnEndGameBackClicked() {
		sfx.PlaySFX (SFXType.Common);
		LoadingManager.ShowLoading (); // const asset
		// The banner goes away before the full-screen ad; OnUserClosedAds brings it back and then
		// leaves for the main scene.
		ads.ReleaseBanner (); // release banner and prepared for fullscreen ad switching
		ads.ShowFullScreen (OnUserClosedAds); // show fullsreen ad
	}

	// after game ui gift rev mod ad clicked
	public void OnEndGameAdsVideoClicked() {
		sfx.PlaySFX (SFXType.Common);
		LoadingManager.ShowLoading ();
		if (ads != null) {
			ads.ShowRewardVideo ();
		}
	}

	// restart ads
	public void OnEndGameRestartClicked() {
		sfx.PlaySFX (SFXType.Common);
		PlayerInfo.SavePlayerInfo ();

		// Stage info is reset before the ad, so the restart after the ad starts from a fresh
		// stage.
		StageInfo.InitStage ();
		LoadingManager.ShowLoading ();
		ads.ShowFullScreen (OnRestartAdsClosed);
	}

	// native plugin test button press
	public void TestDialogOK() {
		DialogManager.ShowDialog (DialogType.OK);
	}

	// native plugin test button press
	public void TestDialogFailed(){
		DialogManager.ShowDialog (DialogType.Failed);
	}

	// native plugin test button press
	public void TestDialogError() {
		DialogManager.ShowDialog (DialogType.Error);
	}

	// native plugin test button press
	public void TestDialogUnknown() {
		DialogManager.ShowDialog (DialogType.Unknown);

	}

	// toggle sfx each click
	public void ToggleSfx () {
		sfx.ToggleSound ();
	}

	// toggle credit screen
	public void ToggleCredit() {
		if (GameObject.Find ("CreditCanvas") != null) {
			GameObject.Find ("CreditCanvas").GetComponent<UICredit> ().ToggleCredit ();
		} 
	}

	// used for fading scene switching
	IEnumerator ChangeScene(string sceneName) {
		// fading first, the prepared for changing
		float fadeTime = gameObject.GetComponent<UIFading> ().BeginFade (1);
		yield return new WaitForSeconds (fadeTime);

		// release banner, make banner not cross to other scene
		GameObject.Find ("AdsManager").GetComponent<AdsManager>().ReleaseBanner();


		// switch
		SceneManager.LoadScene (sceneName);
	}

	// about adsmanager callback
	void SetupCallback() {
		ads.OnRevMobInitialized += OnRevMobInitialized;
		ads.OnRevMobRewardVideoFinished += OnRevMobRewardVideoFinished;
	}
	// release about adsmanager callback
	void ReleaseCallback() {
		ads.OnRevMobInitialized -= OnRevMobInitialized;
		ads.OnRevMobRewardVideoFinished -= OnRevMobRewardVideoFinished;
	}
	// rev mod init and loaded banner, shed banner after 
	void OnRevMobInitialized () {
		if (SceneManager.GetActiveScene ().name == "GameScene" || 
		    SceneManager.GetActiveScene ().name == "CollectionScene") {
			Debug.Log ("@@@@@RevMod Initilized and going to call ShowBanner");
			ads.ShowBanner ();
		}
	}	
	// (callback from adsmanager), update heart / dismiss loading to enable control of WING
	void OnRevMobRewardVideoFinished() {
		PlayerInfo.UpdateCollectHeartDate ();
		LoadingManager.DismissLoading ();

	}
	// callback after full screen closed
	void OnUserClosedAds() {
		if (ads != null) {
			ads.ResumeBanner (); // resume banner (may cost some overhead)
		}
		// Runs the same end path as a loss: saves, resets the stage and returns to the main scene.
		OnSimulateLoseClicked (); // go back to main scene
	}

	// restart ad close call back
	void OnRestartAdsClosed() {
		OnStartedClicked ("GameScene");
	}
}
