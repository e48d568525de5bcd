/*
 * Runs the store screen. Awake makes sure the Facebook, ads and SFX managers exist and caches
 * them, together with IAPManager, by GameObject name. Start loads player data and sounds,
 * subscribes to the share, IAP-ready and reward-video events (OnDestroy removes them), and fills
 * in the prices if IAP is already ready. If IAP is not ready, OnIAPInitialized fills them in
 * later. The heart label follows PlayerInfo.heartCount every frame. Share status 0 or 1 selects
 * which Facebook panel shows, and the first successful share, like each finished reward video,
 * grants three hearts.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIStore : MonoBehaviour {

	private FBManager fb;
	private AdsManager ads;
	private IAPManager iap;
	private SFXManager sfx;

	public GameObject fbEarnedShare;
	public GameObject fbNonEarnedShare;
	public GameObject fbArrowObject;
	public GameObject fbEarnHeartObject;
	public Text currentHeart;

	public Button normalHeartPackButton;
	public Button megaHeartPackButton;
	public Button rewardVideoButton;

	/// <summary>
	/// Every write to the heart label uses this format, so the comparison in Update matches the
	/// label's text.
	/// </summary>
	private string str_currentHeartFormat = "{0}";

	void Awake() {
		FBManager.Init();
		AdsManager.Init();
		SFXManager.Init();
		fb = GameObject.Find("FBManager").GetComponent<FBManager>();
		ads = GameObject.Find("AdsManager").GetComponent<AdsManager>();
		// IAPManager gets no Init call here, so an object with exactly this name must already be
		// in the scene. Otherwise GetComponent is called on null and throws.
		iap = GameObject.Find("IAPManager").GetComponent<IAPManager>();
		sfx = GameObject.Find("SFXManager").GetComponent<SFXManager>();
	}

	// Use this for initialization
	void Start () {
		PlayerInfo.LoadPlayerInfo();
		sfx.LoadSound();
		SetupCallback();

		if (iap.IsIAPInit()) {
			// The label reads the currency code, a space, then the localized price of the
			// "consumable" product.
			normalHeartPackButton.GetComponentInChildren<Text>().text = string.Format("{0} {1}", iap.GetItemLocalizedCurrencyCode("consumable"), iap.GetItemLocalizedPrice("consumable"));
			megaHeartPackButton.GetComponentInChildren<Text>().text = string.Format("{0} {1}", iap.GetItemLocalizedCurrencyCode("consumable_2"), iap.GetItemLocalizedPrice("consumable_2"));
			normalHeartPackButton.interactable = true;
			megaHeartPackButton.interactable = true;
		}

		currentHeart.text = string.Format(str_currentHeartFormat, PlayerInfo.heartCount + string.Empty);
		Debug.Log("Share Status: " + PlayerInfo.shareStatus);
		// A status other than 0 or 1 leaves all four objects as the scene set them.
		switch (PlayerInfo.GetShareStatus()) {
		case 0:
			fbEarnedShare.SetActive(false);
			fbNonEarnedShare.SetActive(true);
			fbArrowObject.SetActive(true);
			fbEarnHeartObject.SetActive(true);
			break;
		case 1:
			fbEarnedShare.SetActive(true);
			fbNonEarnedShare.SetActive(false);
			fbArrowObject.SetActive(false);
			fbEarnHeartObject.SetActive(false);
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The slow way
		if (string.Format(str_currentHeartFormat, PlayerInfo.heartCount + string.Empty) != currentHeart.text) {
			currentHeart.text = string.Format(str_currentHeartFormat, PlayerInfo.heartCount + string.Empty);
		}

		// Only the two share panels switch here. The arrow and earn-heart objects change only in
		// Start and OnFBShareSuccessful.
		if (PlayerInfo.GetShareStatus() == 1) {
			fbEarnedShare.SetActive(true);
			fbNonEarnedShare.SetActive(false);
		}
	}

	void OnDestroy() {
		ReleaseCallback();
	}

	void OnFBShareSuccessful() {
		// The reward is granted only while status is 0. Setting it to 1 and saving afterwards
		// means later shares give no more hearts.
		if (PlayerInfo.GetShareStatus() == 0) {
			fbEarnedShare.SetActive(true);
			fbNonEarnedShare.SetActive(false);
			PlayerInfo.shareStatus = 1;
			PlayerInfo.heartCount += 3;
			EarnHeartEffectManager.ShowEarnHeartEffect(3);
		}
		currentHeart.text = string.Format(str_currentHeartFormat, PlayerInfo.heartCount + string.Empty);
		switch (PlayerInfo.GetShareStatus()) {
		case 0:
			fbEarnedShare.SetActive(false);
			fbNonEarnedShare.SetActive(true);
			fbArrowObject.SetActive(true);
			fbEarnHeartObject.SetActive(true);
			break;
		case 1:
			fbEarnedShare.SetActive(true);
			fbNonEarnedShare.SetActive(false);
			fbArrowObject.SetActive(false);
			fbEarnHeartObject.SetActive(false);
			break;
		}
		PlayerInfo.SavePlayerInfo();
		Debug.Log("Share Status: " + PlayerInfo.shareStatus);
	}

	void OnIAPInitialized() {
		normalHeartPackButton.GetComponentInChildren<Text>().text = string.Format("{0} {1}", iap.GetItemLocalizedCurrencyCode("consumable"), iap.GetItemLocalizedPrice("consumable"));
		megaHeartPackButton.GetComponentInChildren<Text>().text = string.Format("{0} {1}", iap.GetItemLocalizedCurrencyCode("consumable_2"), iap.GetItemLocalizedPrice("consumable_2"));
		normalHeartPackButton.interactable = true;
		megaHeartPackButton.interactable = true;
	}

	void OnRevMobRewardVideoFinished() {
		PlayerInfo.heartCount += 3;
		PlayerInfo.UpdateHeartCount(PlayerInfo.heartCount);
		// The label is refreshed after the reload, so it shows heartCount as LoadHeartCount leaves
		// it.
		PlayerInfo.LoadHeartCount();
		currentHeart.text = string.Format(str_currentHeartFormat, PlayerInfo.heartCount + string.Empty);
	}

	public void BuyItem(string itemId) {
		sfx.PlaySFX(SFXType.Common);
		LoadingManager.ShowLoading();
		iap.BuyItem(itemId);
	}

	public void ShowRewardVideo() {
		if (ads != null) {
			ads.ShowRewardVideo();
		}
	}

	private void SetupCallback() {
		fb.OnFBShareSuccessful += OnFBShareSuccessful;
		iap.OnIAPInitialized += OnIAPInitialized;
		ads.OnRevMobRewardVideoFinished += OnRevMobRewardVideoFinished;
	}

	private void ReleaseCallback() {
		// Removes exactly the three handlers added in SetupCallback, so the managers stop calling
		// into this component after it is destroyed.
		fb.OnFBShareSuccessful -= OnFBShareSuccessful;
		iap.OnIAPInitialized -= OnIAPInitialized;
		ads.OnRevMobRewardVideoFinished -= OnRevMobRewardVideoFinished;
	}
}
