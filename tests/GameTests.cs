/*
 * Builds single rounds of each game mode through the Play helper and checks them against the
 * StageInfo tables: cat count, target sprite, decoy type, labels, timer and each mode's own
 * motion. Expected counts come from the same tables the game reads, indexed by Key(stage). Further
 * tests cover a correct pick, a wrong pick, the timer running out, hearts buying time, drags,
 * high-stage saving and the tap effect.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Indexed by (int)CatType, so the order must match that enum: a POSE_1 target expects a sprite
	/// named cat{id}_a1…
	/// </summary>
	static readonly string[] Suffixes = { "n", "c", "a1", "a2", "an1_", "an2_" };

	/// <summary>
	/// Stages past 100 use the stage-100 entry; otherwise stages come in blocks of four: stage 1
	/// gives 1, stage 9 gives ceil(2.25) = 3, stage 150 gives 25.
	/// </summary>
	static int Key(int stage) { return (int)Math.Ceiling(Math.Min(stage, 100) / 4.0); }

	static int Expected(GameType mode, int stage)
	{
		int key = Key(stage);
		if (mode == GameType.Gravity) return StageInfo.gravityTotalCat[key];
		// Circle mode's count is the sum of its three rings.
		if (mode == GameType.CirclePath) return StageInfo.smallCircleCat[key] + StageInfo.midCircleCat[key] + StageInfo.largeCircleCat[key];
		return StageInfo.staticTotalCat[key];
	}

	[Theory]
	[InlineData(GameType.StaticGrid, CatType.COLOR, 1)]
	[InlineData(GameType.StaticGrid, CatType.ANIMATION_TYPE_1, 100)]
	[InlineData(GameType.MotionGrid, CatType.NORMAL, 9)]
	[InlineData(GameType.MotionGrid, CatType.POSE_2, 150)]
	[InlineData(GameType.Gravity, CatType.POSE_1, 1)]
	[InlineData(GameType.Gravity, CatType.ANIMATION_TYPE_2, 150)]
	[InlineData(GameType.CirclePath, CatType.NORMAL, 1)]
	[InlineData(GameType.CirclePath, CatType.COLOR, 100)]
	[InlineData(GameType.Spotlight, CatType.ANIMATION_TYPE_2, 5)]
	[InlineData(GameType.Spotlight, CatType.POSE_1, 150)]
	public void EachModeBuildsItsStageWithOneTarget(GameType mode, CatType target, int stage)
	{
		Play.Round(mode, target, stage);
		int count = Expected(mode, stage);
		if (mode == GameType.Gravity)
		{
			// Gravity cats drop in over time: right after the build there are between 1 and
			// min(count, 5); after count × 0.05 + 0.1 s (0.6 s for 10 cats) all must be there.
			Assert.InRange(Play.Cats().Length, 1, Math.Min(count, 5));
			Play.Do("wait " + (count * 0.05f + 0.1f));
		}
		Assert.Equal(count, Play.Cats().Length);
		GameObject targetCat = Play.Target();
		string prefix = "cat" + StageInfo.catId + "_" + Suffixes[(int)target];
		Assert.StartsWith(prefix, targetCat.GetComponent<Image>().sprite.name);
		// Single throws unless every decoy shares one type.
		CatType decoy = Play.Cats().Where(c => c != targetCat).Select(c => c.GetComponent<CatObject>().type).Distinct().Single();
		// Relies on the enum order: types from ANIMATION_TYPE_1 up count as animated, and target
		// and decoys must both be animated or both not.
		Assert.Equal(target >= CatType.ANIMATION_TYPE_1, decoy >= CatType.ANIMATION_TYPE_1);
		Assert.Equal("RoundLabel", Play.Find("RoundLabel").name);
		Assert.Equal(stage.ToString(), Play.Text("RoundLabel"));
		// One background per 20 stages, capped at 4: stage 9 gives ingame_bg_1, stage 150 gives
		// 150 / 20 + 1 = 8, so ingame_bg_4.
		Assert.Equal("ingame_bg_" + Math.Min(4, stage / 20 + 1), Play.Find("Background").GetComponent<Image>().overrideSprite.name);
		// A value under 15 shows the round timer has already started.
		Assert.True(Play.Find("CounterBar").GetComponent<Slider>().value < 15f);

		switch (mode)
		{
		case GameType.StaticGrid:
		case GameType.MotionGrid:
			GridLayoutGroup grid = Play.Find(mode == GameType.StaticGrid ? "StaticMode" : "MotionMode").GetComponent<GridLayoutGroup>();
			Assert.Equal(StageInfo.staticColumn[Key(stage)], grid.constraintCount);
			Assert.Equal(StageInfo.staticGridSize[Key(stage)], grid.cellSize.x);
			Assert.Equal(mode == GameType.MotionGrid, targetCat.GetComponent<MovableCat>() != null);
			string pose = string.Join(";", Play.Cats().Select(c => c.transform.localScale + " " + c.transform.localRotation));
			Play.Do("wait 0.5");
			// Scale and rotation are read before and after half a second: motion cats must have
			// changed, static ones must not.
			Assert.Equal(mode == GameType.MotionGrid, pose != string.Join(";", Play.Cats().Select(c => c.transform.localScale + " " + c.transform.localRotation)));
			break;
		case GameType.Gravity:
			Vector2 before = targetCat.GetComponent<Rigidbody2D>().totalForce;
			Play.Do("tilt 1 0 -1", "wait 0.1");
			// Tilting must add more than 900 to the target's x force within 0.1 s.
			Assert.True(targetCat.GetComponent<Rigidbody2D>().totalForce.x > before.x + 900f);
			break;
		case GameType.CirclePath:
			Assert.Equal("TargetCat", targetCat.name);
			// Only the target takes raycasts, so taps on decoys fall through to the cats' own
			// handling.
			Assert.All(Play.Cats(), c => Assert.Equal(c == targetCat, c.GetComponent<Image>().raycastTarget));
			float radius = targetCat.transform.localPosition.magnitude;
			Assert.True(radius > 100f);
			Vector3 place = targetCat.transform.localPosition;
			Play.Do("wait 0.5");
			Assert.NotEqual(place, targetCat.transform.localPosition);
			// When the stage has no middle-ring cats, the target must lie within radius 250.
			if (StageInfo.midCircleCat[Key(stage)] == 0) Assert.True(radius < 250f);
			break;
		case GameType.Spotlight:
			Assert.NotNull(Play.Find("SpotlightMask"));
			GameObject light = Play.Find("Spotlight");
			Assert.Equal(new Vector2(1050f, 700f), ((RectTransform)light.transform).sizeDelta);
			Play.Do("drag #" + targetCat.GetInstanceID(), "wait 0.1");
			// Dragging over the target must bring the spotlight to its x, to one decimal.
			Assert.Equal(targetCat.transform.position.x, light.transform.position.x, 1);
			break;
		}
	}

	[Fact]
	public void AGrowingMotionCatTurnsBackAtItsMaxSize()
	{
		Play.Round(GameType.MotionGrid, CatType.NORMAL, 9);
		MovableCat cat = Play.Target().GetComponent<MovableCat>();
		cat.motionType = MotionType.Scale;
		cat.scaleSpeed = 1.1f;
		cat.scaleDirection = 1;
		bool turned = false;
		// Up to 30 steps of 0.1 s (3 s) at speed 1.1, stopping as soon as the direction flips to
		// -1.
		for (int step = 0; step < 30 && !turned; step++)
		{
			Play.Do("wait 0.1");
			turned = cat.scaleDirection == -1;
		}
		Assert.True(turned);
	}

	[Fact]
	public void PickingTheTargetGoesToTheNextStage()
	{
		Play.Round(GameType.StaticGrid, CatType.POSE_1);
		Play.Tap(Play.Target());
		Assert.StartsWith("select_", Play.Find("SFXManager").GetComponent<AudioSource>().clip.name);
		Assert.Equal(2, StageInfo.currentStage);
		Assert.Contains(StageInfo.catId, PlayerInfo.collectionList);
		Assert.Equal(string.Join(",", PlayerInfo.collectionList), PlayerPrefs.GetString("player_collection"));
		float timer = Play.Find("CounterBar").GetComponent<Slider>().value;
		// The timer must stay frozen between rounds; the next round's label appears only after 0.8
		// s in all.
		Play.Do("wait 0.3");
		Assert.Equal(timer, Play.Find("CounterBar").GetComponent<Slider>().value);
		Play.Do("wait 0.5");
		Assert.Equal("2", Play.Text("RoundLabel"));
	}

	[Fact]
	public void TwoWinsRaiseTheHighStageForGood()
	{
		string folder = Play.ToMenu();
		Play.Do("tap StartButton", "wait 1");
		StageInfo.gameType = GameType.StaticGrid;
		for (int win = 0; win < 2; win++)
		{
			Play.Tap(Play.Target());
			// Set again after each tap, before the wait, so the round built next is a static grid
			// too.
			StageInfo.gameType = GameType.StaticGrid;
			Play.Do("wait 1");
		}
		Assert.Equal(3, PlayerInfo.highStage);
		// ToMenu(folder) starts over on the same saved data, so the 3 must come from storage.
		Play.ToMenu(folder);
		Assert.Equal("3", Play.Text("HighStage"));
	}

	[Fact]
	public void AWrongPickRevealsTheTargetAndEndsTheGame()
	{
		Play.Round(GameType.MotionGrid, CatType.NORMAL, 9);
		Play.Tap(Play.Decoy());
		Assert.Equal("negative", Play.Find("SFXManager").GetComponent<AudioSource>().clip.name);
		Assert.Equal(GameStatus.End, CatConstants.currentGameStatus);
		Assert.NotNull(Play.Find("NotifyPanel"));
		// Child 0 is the marker that points out the target; only the target's is switched on.
		Assert.True(Play.Target().transform.GetChild(0).gameObject.activeSelf);
		Assert.All(Play.Cats().Where(c => c != Play.Target()), c => Assert.False(c.transform.GetChild(0).gameObject.activeSelf));
		float timer = Play.Find("CounterBar").GetComponent<Slider>().value;
		Play.Do("tap NextButton", "wait 0.5");
		Assert.Equal(timer, Play.Find("CounterBar").GetComponent<Slider>().value);
		Assert.Null(Play.Find("NotifyPanel"));
		// The score shown on the end screen is the stage reached, 9.
		Assert.Equal("9", Play.Text("Score"));
	}

	[Fact]
	public void TheTimerRunningOutRevealsTheTarget()
	{
		Play.Round(GameType.Spotlight, CatType.COLOR);
		// 14 s in the round is still on; by 15 s it has ended.
		Play.Do("wait 14");
		Assert.Null(Play.Find("NotifyPanel"));
		Play.Do("wait 1");
		Assert.NotNull(Play.Find("NotifyPanel"));
		Assert.True(Play.Target().transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(GameStatus.End, CatConstants.currentGameStatus);
	}

	[Fact]
	public void AHeartBuysThreeSecondsWhileThereAreHearts()
	{
		Play.Round(GameType.StaticGrid, CatType.NORMAL);
		Slider slider = Play.Find("CounterBar").GetComponent<Slider>();
		Play.Do("tap HeartButton");
		// One heart raises the bar's maximum from 15 to 18 and takes the saved hearts from 3 to 2;
		// with none left, nothing changes.
		Assert.Equal(18f, slider.maxValue);
		Assert.True(slider.value > 15f);
		Assert.Equal(2, PlayerPrefs.GetInt("player_heart"));
		Assert.Equal("2", Play.Text("HeartButton"));
		PlayerInfo.heartCount = 0;
		Play.Do("tap HeartButton");
		Assert.Equal(18f, slider.maxValue);
		Assert.Equal(0, PlayerInfo.heartCount);
	}

	[Fact]
	public void InCircleModeADecoyOrTheBackgroundEndsTheRound()
	{
		Play.Round(GameType.CirclePath, CatType.POSE_2, 20);
		Play.Tap(Play.Decoy());
		Assert.NotNull(Play.Find("NotifyPanel"));
		Assert.True(Play.Target().transform.GetChild(0).gameObject.activeSelf);

		Play.Round(GameType.CirclePath, CatType.POSE_2, 20);
		Play.Do("tap Background");
		Assert.NotNull(Play.Find("NotifyPanel"));
	}

	[Fact]
	public void ADragPicksNothing()
	{
		Play.Round(GameType.StaticGrid, CatType.COLOR);
		// Drags over cats must count as neither a right nor a wrong pick.
		Play.Do("drag #" + Play.Target().GetInstanceID(), "drag #" + Play.Decoy().GetInstanceID(), "wait 0.5");
		Assert.Equal(1, StageInfo.currentStage);
		Assert.Null(Play.Find("NotifyPanel"));
		Assert.Equal(GameStatus.Playing, CatConstants.currentGameStatus);
	}

	[Fact]
	public void ATapLeavesAClickEffectForASecond()
	{
		Play.Round(GameType.StaticGrid, CatType.COLOR);
		Play.Do("tap RoundLabel");
		GameObject effect = Play.Find("ClickParticleEffect");
		Assert.True(effect.GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal("ClickEffectCanvas", effect.transform.parent.name);
		// The effect is placed where the tap fell (matched on y) and is gone after a second.
		Assert.Equal(Play.Find("RoundLabel").transform.position.y, effect.transform.position.y, 1);
		Play.Do("wait 1");
		Assert.Null(Play.Find("ClickParticleEffect"));
	}
}
