using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prefabs that the Unity project keeps under Resources/Prefabs.
/// </summary>
static class Prefabs
{
	public static void Register()
	{
		Engine.RegisterPrefab("Prefabs/IngameCat", IngameCat);
		Engine.RegisterPrefab("Prefabs/DialogCanvas", DialogCanvas);
		Engine.RegisterPrefab("Prefabs/LoadingCanvas", LoadingCanvas);
		Engine.RegisterPrefab("Prefabs/EarnHeartCanvas", EarnHeartCanvas);
		Engine.RegisterPrefab("Prefabs/SFXManager", SFXManager);
		Engine.RegisterPrefab("Prefabs/AdsManager", () => new GameObject("AdsManager", typeof(AdsManager)));
		Engine.RegisterPrefab("Prefabs/FBManager", () => new GameObject("FBManager", typeof(FBManager)));
		Engine.RegisterPrefab("Prefabs/ClickEffectv2", () => new GameObject("ClickEffectv2", typeof(ParticleSystem), typeof(ParticleObject)));
	}

	static GameObject IngameCat()
	{
		GameObject cat = Build.UI("IngameCat", null, typeof(Image), typeof(CatObject), typeof(Rigidbody2D), typeof(CircleCollider2D));
		cat.tag = "IngameCat";
		Build.Size(cat, 200f, 200f);
		Image notify = Build.Image("Notify", cat.transform, "notify");
		notify.gameObject.SetActive(false);
		Build.Set(cat.GetComponent<CatObject>(), "notifyImage", notify);
		return cat;
	}

	static GameObject DialogCanvas()
	{
		GameObject canvas = Build.Canvas("DialogCanvas", typeof(UIDialog));
		UIDialog dialog = canvas.GetComponent<UIDialog>();
		dialog.statusImage = Build.Image("Status", canvas.transform, null);
		dialog.statusTypes = new Sprite[] {
			Build.Sprite("dialog_ok"), Build.Sprite("dialog_failed"), Build.Sprite("dialog_error"), Build.Sprite("dialog_unknown")
		};
		Build.Button("OKButton", canvas.transform, dialog, "DismissDialog", null, "OK");
		return canvas;
	}

	static GameObject LoadingCanvas()
	{
		GameObject canvas = Build.Canvas("LoadingCanvas", typeof(LoadingManager));
		Build.Image("Spinner", canvas.transform, "loading");
		return canvas;
	}

	static GameObject EarnHeartCanvas()
	{
		GameObject canvas = Build.Canvas("EarnHeartCanvas", typeof(EarnHeartEffectManager));
		GameObject heart = Build.UI("Heart", canvas.transform, typeof(Image), typeof(UIAnimHeart));
		heart.GetComponent<Image>().sprite = Build.Sprite("heart");
		heart.SetActive(false);
		canvas.GetComponent<EarnHeartEffectManager>().heartTemplate = heart;
		return canvas;
	}

	static GameObject SFXManager()
	{
		GameObject go = new GameObject("SFXManager", typeof(AudioSource), typeof(SFXManager));
		SFXManager sfx = go.GetComponent<SFXManager>();
		sfx.posSFX = Clip("positive");
		sfx.negSFX = Clip("negative");
		sfx.commonSFX = Clip("common");
		sfx.clips = new AudioClip[] { Clip("select_1"), Clip("select_2"), Clip("select_3") };
		return go;
	}

	static AudioClip Clip(string name)
	{
		return AudioClip.Create(name, 22050, 1, 44100, false);
	}
}
