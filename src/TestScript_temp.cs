/*
 * A button-driven test panel for Facebook and ads. OnClicked must run first: it initializes and
 * finds the FBManager and subscribes to its login, name and avatar events, and until then every
 * Facebook button does nothing because fb is null. ActivateRevMob does the same for ads, which the
 * ad buttons need. After a successful login, OnFBLoginOK requests the profile, and the name and
 * avatar callbacks write into the serialized Text and Image.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class TestScript_temp : MonoBehaviour {

	private FBManager fb;
	private AdsManager ads;

	[SerializeField]
	private Text fbName;
	[SerializeField]
	private Image fbAvatar;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnClicked(){
		FBManager.Init();
		fb = GameObject.Find("FBManager").GetComponent<FBManager>();
		// Each call to OnClicked adds these handlers again, so after two clicks each event runs
		// every handler twice.
		fb.OnFBLoginSuccessful += OnFBLoginOK;
		fb.OnFBGetName += OnFBGetName;
		fb.OnFBGetAvatar += OnFBGetAvatar;
	}

	public void ConnectWithFacebook() {
		if (fb != null) {
			fb.LoginFBRequestPublishPermission();
		}

	}

	public void ConnectFacebookWithReadPermission() {
		if (fb != null) {
			fb.LoginFBWithReadPermission();
		}
	}

	public void ShareLinkToFB() {
		if (fb != null) {
			fb.ShareLinkToFB();
		}
	}

	public void LogoutFB() {
		if (fb != null) {
			fb.Logout();
		}
	}

	public void FBAppRequest() {
		if (fb != null) {
			fb.AppRequest();
		}
	}

	public void GetFBRequestList() {
		if (fb != null) {
			fb.LoadUserRequestList();
		}
	}

	public void ActivateRevMob() {
		AdsManager.Init();
		ads = GameObject.Find("AdsManager").GetComponent<AdsManager>();
	}

	public void ShowBanner() {
		if (ads != null) {
			ads.ShowBanner();
		}
	}

	public void ShowFullScreen() {
		if (ads != null) {
			ads.ShowFullScreen();
		}
	}

	public void ShowVideo() {
		if (ads != null) {
			ads.ShowVideo();
		}
	}

	public void RegisterNativeAds(string gameObjectName) {
		if (ads != null) {
			ads.CreateLink(gameObjectName);
		}
	}

	public void ScreenCap() {
		Application.CaptureScreenshot("hihi.png");
	}

	void OnFBLoginOK() {
		// Only reached after login, so the profile request runs with a logged-in session; its
		// results arrive through OnFBGetName and OnFBGetAvatar.
		fb.GetFBProfile();
	}

	void OnFBGetName(string fbName) {
		this.fbName.text = fbName;
	}

	void OnFBGetAvatar(Sprite fbAvatar) {
		this.fbAvatar.sprite = fbAvatar;
	}
}
