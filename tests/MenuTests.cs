/*
 * Checks the splash and main menu through the Play helper: managers and saved player data, the
 * sound toggle, credits, the title cats, the Store and Collection scenes and starting a run. Saved
 * values are put in PlayerPrefs before the splash is tapped so the game reads them on loading, and
 * ToMenu(folder) starts over on earlier saved data to show what persists.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void SplashOpensTheMenuWithTheManagersAndTheSavedPlayer()
	{
		Play.Start();
		// Set before the splash is tapped, so the player loads with 5 hearts.
		PlayerPrefs.SetInt("player_heart", 5);
		Assert.Equal("LoadingScene", Play.Scene());
		Play.Do("tap Splash", "wait 0.1");
		Assert.Equal("MainScene", Play.Scene());
		Assert.Equal("5", Play.Text("Hearts"));
		Play.Do("tap StoreButton", "wait 1", "tap BackButton", "wait 1");
		Assert.Equal("MainScene", Play.Scene());
		foreach (string manager in new[] { "AdsManager", "FBManager", "SFXManager" })
			Assert.Single(Engine.Roots, go => go.name == manager);
	}

	[Fact]
	public void SoundCatMutesAndUnmutes()
	{
		Play.Start();
		Play.Do("tap Splash");
		AudioSource audio = Play.Find("SFXManager").GetComponent<AudioSource>();
		// Output returns what the commands print; the first tap must not print an exception.
		Assert.DoesNotContain("Exception", Play.Output("tap SoundCat"));
		Assert.Equal(0f, audio.volume);
		Assert.Equal("sound_off", Play.Find("SoundToggle").GetComponent<Image>().overrideSprite.name);
		// The default of -1 keeps a missing key from passing; 0 means muted.
		Assert.Equal(0, PlayerPrefs.GetInt("player_sound_toggle", -1));
		Play.Do("tap SoundCat");
		Assert.Equal(1f, audio.volume);
		Assert.Equal("sound_on", Play.Find("SoundToggle").GetComponent<Image>().overrideSprite.name);
	}

	[Fact]
	public void AGameMutedBeforeQuittingStartsMuted()
	{
		string folder = Play.ToMenu();
		Play.Do("tap SoundCat");
		Play.ToMenu(folder);
		AudioSource audio = Play.Find("SFXManager").GetComponent<AudioSource>();
		Assert.Equal(0f, audio.volume);
		Assert.Equal("sound_off", Play.Find("SoundToggle").GetComponent<Image>().overrideSprite.name);
		Play.Do("tap SoundCat");
		Assert.Equal(1f, audio.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("player_sound_toggle", -1));
	}

	[Fact]
	public void CreditsShowAndTitleTapsWaitTillTheyAreDismissed()
	{
		Play.ToMenu();
		AudioSource audio = Play.Find("SFXManager").GetComponent<AudioSource>();
		Play.Do("tap CreditCat", "wait 1");
		Assert.True(Play.Find("CreditCanvas").GetComponent<UICredit>().CreditIsShow());
		Assert.NotNull(Play.Find("CreditPanel"));
		Play.Do("tap FakeCat", "tap SoundCat");
		// While credits are open, title taps do nothing: no clip plays and the volume stays 1.
		Assert.Null(audio.clip);
		Assert.Equal(1f, audio.volume);
		Play.Do("tap CreditPanel", "wait 1");
		Assert.Null(Play.Find("CreditPanel"));
		Play.Do("tap FakeCat");
		Assert.Equal("negative", audio.clip.name);
	}

	[Fact]
	public void TitleCatsSoundDriftAndKnockPowderAway()
	{
		Play.ToMenu();
		AudioSource audio = Play.Find("SFXManager").GetComponent<AudioSource>();
		Play.Do("tap CatContent");
		Assert.StartsWith("select_", audio.clip.name);
		Play.Do("tap FakeCat");
		Assert.Equal("negative", audio.clip.name);
		Assert.True(audio.isPlaying);
		ConstantForce2D force = Play.Find("FakeCat").GetComponent<ConstantForce2D>();
		// CatContent must already be drifting under a nonzero force.
		Assert.NotEqual(Vector2.zero, Play.Find("CatContent").GetComponent<ConstantForce2D>().force);
		Play.Do("collide FakeCat Powder");
		// Hitting Powder zeroes FakeCat's force and removes the Powder.
		Assert.Equal(Vector2.zero, force.force);
		Assert.Null(Play.Find("Powder"));
	}

	[Fact]
	public void HighStageShowsTheSavedHighStage()
	{
		Play.Start();
		PlayerPrefs.SetInt("high_stage", 12);
		Play.Do("tap Splash", "wait 0.1");
		Assert.Equal("12", Play.Text("HighStage"));
	}

	[Fact]
	public void StoreAndCollectionOpenAfterTheFadeAndGoBack()
	{
		Play.ToMenu();
		PlayerInfo.heartCount = 8;
		Play.Do("tap CollectionButton");
		// The heart count is stored as soon as the button is tapped, before the fade.
		Assert.Equal(8, PlayerPrefs.GetInt("player_heart"));
		Play.Do("wait 0.2");
		Assert.Equal("MainScene", Play.Scene());
		// 0.2 s in the fade is partway, so the alpha lies between 0.1 and 0.9; 0.7 s in, the
		// Collection scene is loaded.
		Assert.InRange(Play.Find("Fade").GetComponent<Image>().color.a, 0.1f, 0.9f);
		Play.Do("wait 0.5");
		Assert.Equal("CollectionScene", Play.Scene());
		Play.Do("tap BackButton", "wait 1", "tap StoreButton", "wait 1");
		Assert.Equal("StoreScene", Play.Scene());
		Assert.Equal("8", Play.Text("HeartLabel"));
		Play.Do("tap BackButton", "wait 1");
		Assert.Equal("MainScene", Play.Scene());
	}

	[Fact]
	public void StartButtonBeginsARunInGameScene()
	{
		Play.ToMenu();
		Play.Do("tap StartButton");
		Assert.Equal(1, PlayerInfo.playCount);
		Assert.Contains(StageInfo.catId, PlayerInfo.collectionList);
		Play.Do("wait 1");
		Assert.Equal("GameScene", Play.Scene());
		Assert.Equal("1", Play.Text("RoundLabel"));
		string[] modes = { "StaticMode", "MotionMode", "GravityMode", "CircleMode", "SpotlightMode" };
		// Exactly one of the five mode containers exists in a new round.
		Assert.Single(modes, mode => Play.Find(mode) != null);
	}

	[Fact]
	public void AStartedAgainPlayerKeepsWhatWasSaved()
	{
		string folder = Play.ToMenu();
		Play.Do("tap SoundCat", "tap StartButton", "wait 1");
		// Saved explicitly, so the restart below loads what this run changed.
		PlayerInfo.SavePlayerInfo();
		int cat = StageInfo.catId;
		Play.ToMenu(folder);
		Assert.Equal(1, PlayerInfo.playCount);
		Assert.Equal(0, PlayerInfo.soundFx);
		Assert.Equal(new[] { cat }, PlayerInfo.collectionList);
		// Hearts not spent stay at the starting 3.
		Assert.Equal("3", Play.Text("Hearts"));
	}

	[Fact]
	public void TappingWhatIsNotOnTheScreenSaysSo()
	{
		Play.ToMenu();
		// A missing name is reported and skipped; the commands after it still run.
		Assert.Contains("There is no 'Nothing' on the screen.", Play.Output("tap Nothing", "tap StoreButton"));
		Play.Do("wait 1");
		Assert.Equal("StoreScene", Play.Scene());
	}
}
