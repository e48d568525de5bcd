using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes of the Unity project, built as their scene files hold them.
/// </summary>
static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("LoadingScene", LoadingScene);
		Engine.RegisterScene("MainScene", MainScene);
		Engine.RegisterScene("GameScene", GameScene);
		Engine.RegisterScene("StoreScene", StoreScene);
		Engine.RegisterScene("CollectionScene", CollectionScene);
		Engine.RegisterScene("TestScene", TestScene);
	}

	static void LoadingScene()
	{
		GameObject canvas = Build.Canvas("Canvas");
		GameObject splash = Build.UI("Splash", canvas.transform, typeof(Image), typeof(UILoading), typeof(Button));
		splash.GetComponent<Button>().onClick.AddPersistentListener(splash.GetComponent<UILoading>(), "LoadMain");
	}

	static void MainScene()
	{
		GameObject root = Build.RootCanvas();
		UIRootCanvas ui = root.GetComponent<UIRootCanvas>();
		Transform t = root.transform;
		Build.Button("StartButton", t, ui, "OnStartedClicked", "GameScene", "Start");
		Build.Button("StoreButton", t, ui, "OnClickedChangeScene", "StoreScene", "Store");
		Build.Button("CollectionButton", t, ui, "OnClickedChangeScene", "CollectionScene", "Collection");
		foreach (string name in new[] { "FakeCat", "CatContent", "SoundCat", "CreditCat" })
		{
			GameObject cat = Build.UI(name, t, typeof(Image), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(ConstantForce2D), typeof(UITitleCat));
			cat.GetComponent<Image>().sprite = Build.Sprite("title_cat");
		}
		Build.UI("Powder", t, typeof(Image), typeof(BoxCollider2D)).GetComponent<Image>().sprite = Build.Sprite("powder");
		GameObject toggle = Build.UI("SoundToggle", t, typeof(Image), typeof(UISoundToggle));
		Build.Set(toggle.GetComponent<UISoundToggle>(), "status", new Sprite[] { Build.Sprite("sound_off"), Build.Sprite("sound_on") });
		Build.UI("HighStage", t, typeof(Text), typeof(Test));
		GameObject hearts = Build.UI("Hearts", t, typeof(Image), typeof(UIConsumable));
		hearts.GetComponent<Image>().sprite = Build.Sprite("heart");
		Build.Text("Count", hearts.transform, "");

		GameObject credit = Build.Canvas("CreditCanvas", typeof(Animator), typeof(UICredit));
		credit.GetComponent<Animator>().clips.AddRange(new[] { "Show", "Dismiss" });
		GameObject panel = Build.Inactive(Build.UI("CreditPanel", credit.transform, typeof(Image), typeof(Button)));
		Build.Size(panel, Screen.width, Screen.height);
		panel.GetComponent<Image>().sprite = Build.Sprite("panel");
		panel.GetComponent<Button>().onClick.AddPersistentListener(ui, "ToggleCredit");
		Build.Text("Credits", panel.transform, "Credits");
		credit.GetComponent<UICredit>().creditPanel = panel;
	}

	static void GameScene()
	{
		GameObject camera = new GameObject("Main Camera", typeof(Camera));
		camera.tag = "MainCamera";
		GameObject root = Build.RootCanvas(typeof(GameBehaviour));
		Transform t = root.transform;
		UIRootCanvas ui = root.GetComponent<UIRootCanvas>();
		GameBehaviour game = root.GetComponent<GameBehaviour>();
		game.background = Build.Image("Background", t, null);
		Build.Size(game.background.gameObject, Screen.width, Screen.height);
		game.background.transform.SetSiblingIndex(0);
		game.roundLbl = Build.Text("RoundLabel", t, "");

		GameObject staticMode = Build.Inactive(Build.UI("StaticMode", t, typeof(GridLayoutGroup), typeof(UIStaticMode)));
		game.staticGameMode = staticMode.GetComponent<UIStaticMode>();
		game.staticGameMode.gLayout = staticMode.GetComponent<GridLayoutGroup>();

		GameObject motionMode = Build.Inactive(Build.UI("MotionMode", t, typeof(GridLayoutGroup), typeof(BoxCollider2D), typeof(UIMotionMode)));
		game.motionGameMode = motionMode.GetComponent<UIMotionMode>();
		game.motionGameMode.gLayout = motionMode.GetComponent<GridLayoutGroup>();

		GameObject gravityMode = Build.Inactive(Build.UI("GravityMode", t, typeof(UIGravityMode)));
		game.gravityGameMode = gravityMode.GetComponent<UIGravityMode>();
		game.gravityGameMode.spawningPoints = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject point = Build.UI("SpawningPoint" + (i + 1), gravityMode.transform);
			point.transform.localPosition = new Vector3((i - 1) * 300f, 800f, 0f);
			game.gravityGameMode.spawningPoints[i] = point.transform;
		}
		GameObject ground = Build.UI("Ground", gravityMode.transform, typeof(Image), typeof(BoxCollider2D), typeof(UIAutoUpdateCollider));
		Build.Size(ground, Screen.width, 40f);
		ground.transform.localPosition = new Vector3(0f, -900f, 0f);

		game.circleGameMode = Build.Inactive(Build.UI("CircleMode", t, typeof(UICircleMode))).GetComponent<UICircleMode>();

		GameObject spotlightMode = Build.Inactive(Build.UI("SpotlightMode", t, typeof(UISpotlightMode)));
		UISpotlightMode spotlight = spotlightMode.GetComponent<UISpotlightMode>();
		GameObject layout = Build.UI("StaticLayout", spotlightMode.transform, typeof(GridLayoutGroup));
		spotlight.staticLayout = layout.transform;
		spotlight.gLayout = layout.GetComponent<GridLayoutGroup>();
		spotlight.spotlightMask = Build.Inactive(Build.Image("SpotlightMask", spotlightMode.transform, "panel").gameObject);
		spotlight.spotlightMask.GetComponent<Image>().raycastTarget = false;
		GameObject light = Build.UI("Spotlight", spotlight.spotlightMask.transform, typeof(Image), typeof(UISpotlightHandler), typeof(MouseController));
		light.GetComponent<Image>().sprite = Build.Sprite("spotlight");
		light.GetComponent<Image>().raycastTarget = false;
		light.GetComponent<MouseController>().mCanvas = root;
		spotlight.spotlightHandler = light.GetComponent<UISpotlightHandler>();
		game.spotlightGameMode = spotlight;

		GameObject counter = Build.UI("CounterBar", t, typeof(Slider), typeof(UICounterBar));
		Slider slider = counter.GetComponent<Slider>();
		slider.maxValue = 15f;
		slider.value = 15f;
		game.counterBar = counter.GetComponent<UICounterBar>();
		game.counterBar.countLbl = Build.Text("CountLabel", counter.transform, "15");
		game.counterBar.fillImage = Build.Image("Fill", counter.transform, null);

		GameObject heart = Build.Button("HeartButton", t, game.counterBar, "UseHeart").gameObject;
		heart.AddComponent<UIConsumable>();
		Build.Text("Count", heart.transform, "");

		GameObject endGame = Build.Inactive(Build.UI("EndGamePanel", t, typeof(Image), typeof(UIEndGame)));
		game.endGameManager = endGame.GetComponent<UIEndGame>();
		game.endGameManager.scoreLbl = Build.UI("Score", endGame.transform, typeof(Text), typeof(UIScore)).GetComponent<UIScore>();
		game.endGameManager.adsButton = Build.Button("AdsButton", endGame.transform, game.endGameManager, "ShowEndGameRewardVideo", null, "+1");
		Build.Button("BackButton", endGame.transform, ui, "OnEndGameBackClicked", null, "Back");
		Build.Button("RestartButton", endGame.transform, ui, "OnEndGameRestartClicked", null, "Restart");
		Build.Button("ShareButton", endGame.transform, ui, "OnEndGameShareClicked", null, "Share");

		GameObject notify = Build.Inactive(Build.UI("NotifyPanel", t, typeof(Image), typeof(UINotifyPanel)));
		game.notifyManager = notify.GetComponent<UINotifyPanel>();
		game.notifyManager.endGamePanel = game.endGameManager;
		Build.Button("NextButton", notify.transform, game.notifyManager, "ShowEndGame", null, "Next");

		GameObject effects = Build.Canvas("ClickEffectCanvas", typeof(UIClickEffect));
		effects.GetComponent<Canvas>().worldCamera = camera.GetComponent<Camera>();
		root.GetComponent<Canvas>().worldCamera = camera.GetComponent<Camera>();
	}

	static void StoreScene()
	{
		GameObject root = Build.RootCanvas(typeof(UIStore));
		Transform t = root.transform;
		UIRootCanvas ui = root.GetComponent<UIRootCanvas>();
		UIStore store = root.GetComponent<UIStore>();
		new GameObject("IAPManager", typeof(IAPManager));
		store.currentHeart = Build.Text("HeartLabel", t, "");
		store.normalHeartPackButton = Build.Button("NormalPackButton", t, store, "BuyItem", "consumable", "...");
		store.megaHeartPackButton = Build.Button("MegaPackButton", t, store, "BuyItem", "consumable_2", "...");
		store.normalHeartPackButton.interactable = false;
		store.megaHeartPackButton.interactable = false;
		store.rewardVideoButton = Build.Button("RewardVideoButton", t, store, "ShowRewardVideo", null, "+3");
		Build.Button("ShareButton", t, ui, "OnStoreFBShareClicked", null, "Share");
		store.fbEarnedShare = Build.Image("ShareEarned", t, "heart").gameObject;
		store.fbNonEarnedShare = Build.Image("ShareNotEarned", t, "heart").gameObject;
		store.fbArrowObject = Build.Image("ShareArrow", t, "button").gameObject;
		store.fbEarnHeartObject = Build.Image("ShareHearts", t, "heart").gameObject;
		Build.Button("BackButton", t, ui, "OnStoreBackClicked", null, "Back");
	}

	static void CollectionScene()
	{
		GameObject root = Build.RootCanvas();
		Transform t = root.transform;
		UIRootCanvas ui = root.GetComponent<UIRootCanvas>();
		GameObject collection = Build.UI("Collection", t, typeof(GridLayoutGroup), typeof(UICollection));
		GameObject template = Build.Inactive(Build.UI("Template", collection.transform, typeof(Image), typeof(UICollectionCat)));
		collection.GetComponent<UICollection>().collectionTemplate = template;

		GameObject portrait = Build.Inactive(Build.UI("Portrait", t, typeof(Image), typeof(UIPortrait)));
		UIPortrait portraitPanel = portrait.GetComponent<UIPortrait>();
		Build.Set(portraitPanel, "portrait", Build.Image("PortraitImage", portrait.transform, null));
		Build.Button("CloseButton", portrait.transform, portraitPanel, "OnCloseClicked", null, "Close");
		Build.Button("ShareButton", portrait.transform, portraitPanel, "OnShareClicked", null, "Share");
		Build.Button("SaveButton", portrait.transform, portraitPanel, "OnSaveToLocalClicked", null, "Save");
		Build.Set(template.GetComponent<UICollectionCat>(), "rootCanvas", ui);
		Build.Set(template.GetComponent<UICollectionCat>(), "portraitPanel", portraitPanel);
		Build.Button("BackButton", t, ui, "OnCollectionPageBackClicked", null, "Back");
	}

	// The debug screens.
	static void TestScene()
	{
		GameObject root = Build.RootCanvas();
		Transform t = root.transform;
		UIRootCanvas ui = root.GetComponent<UIRootCanvas>();

		GameObject fbPanel = Build.UI("FBTestPanel", t, typeof(TestScript_temp));
		TestScript_temp test = fbPanel.GetComponent<TestScript_temp>();
		Build.Set(test, "fbName", Build.Text("FBName", fbPanel.transform, ""));
		Build.Set(test, "fbAvatar", Build.Image("FBAvatar", fbPanel.transform, null));
		foreach (string method in new[] { "OnClicked", "ConnectWithFacebook", "ConnectFacebookWithReadPermission", "ShareLinkToFB",
			"LogoutFB", "FBAppRequest", "GetFBRequestList", "ActivateRevMob", "ShowBanner", "ShowFullScreen", "ShowVideo", "ScreenCap" })
			Build.Button(method, fbPanel.transform, test, method, null, method);
		Build.Button("RegisterNativeAds", fbPanel.transform, test, "RegisterNativeAds", "FBTestPanel", "RegisterNativeAds");

		GameObject ingame = Build.UI("IngameTestPanel", t, typeof(UIIngameTest));
		UIIngameTest ingameTest = ingame.GetComponent<UIIngameTest>();
		ingameTest.currentStage = Build.Text("CurrentStage", ingame.transform, "Stage: {0}");
		ingameTest.currentCatId = Build.Text("CurrentCatId", ingame.transform, "Cat ID: {0}");
		ingameTest.totalCat = Build.Text("TotalCat", ingame.transform, "Total cats: {0}");
		ingameTest.catType = Build.Text("CatType", ingame.transform, "Cat type: {0}");
		ingameTest.playCount = Build.Text("PlayCount", ingame.transform, "Play count: {0}");
		ingameTest.remindHeart = Build.Text("RemindHeart", ingame.transform, "Hearts: {0}");
		ingameTest.countdownSlider = Build.Slider("Countdown", ingame.transform, 15f);
		ingameTest.sliderFillImage = Build.Image("Fill", ingameTest.countdownSlider.transform, null);
		Build.Button("UsedHeartButton", ingame.transform, ingameTest, "UsedHeart", null, "Heart");
		Build.Button("SimulateLoseButton", ingame.transform, ingameTest, "SimulateLose", null, "Lose");
		GameObject endGame = Build.Inactive(Build.UI("TestEndGamePanel", ingame.transform, typeof(Image), typeof(UIEndGame)));
		ingameTest.endGameManager = endGame.GetComponent<UIEndGame>();
		ingameTest.endGameManager.scoreLbl = Build.UI("Score", endGame.transform, typeof(Text), typeof(UIScore)).GetComponent<UIScore>();
		ingameTest.endGameManager.adsButton = Build.Button("AdsButton", endGame.transform, ingameTest.endGameManager, "ShowEndGameRewardVideo", null, "+1");

		foreach (string method in new[] { "OnSimulateWinClicked", "OnSimulateLoseClicked", "TestDialogOK", "TestDialogFailed", "TestDialogError", "TestDialogUnknown" })
			Build.Button(method, t, ui, method, null, method);

		new GameObject("PayMenu", typeof(Facebook.Unity.Example.Pay));
	}
}
