/*
 * Checks the screen shown after a lost round: the score count-up, the reward video, sharing, and
 * the Back and Restart paths with their ads. A helper loses a round on purpose by tapping a decoy
 * and then opens the end screen, optionally fixing the random seed first. Two further tests cover
 * the round timer's label and where circle-mode targets sit.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndGameTests
{
	// A lost round on its end screen; withAdsButton draws the one-in-five chance its way.
	static void EndScreen(int stage = 1, bool withAdsButton = false)
	{
		Play.Round(GameType.StaticGrid, CatType.COLOR, stage);
		Play.Tap(Play.Decoy());
		if (withAdsButton)
		{
			// Tries seeds 0 to 999 and keeps the first whose first Range(1, 101) draw is 80 or
			// more; reseeding with it makes the next such draw repeat that value when NextButton
			// opens the end screen.
			int seed = Enumerable.Range(0, 1000).First(s => { UnityEngine.Random.InitState(s); return UnityEngine.Random.Range(1, 101) >= 80; });
			UnityEngine.Random.InitState(seed);
		}
		Play.Do("tap NextButton");
	}

	[Fact]
	public void TheScoreCountsUpAndStopsOnTheStage()
	{
		EndScreen(37);
		int shown = int.Parse(Play.Text("Score"));
		// Read at once, the score is still counting up, so for stage 37 it lies between 1 and 36;
		// after a second it has stopped on 37.
		Assert.InRange(shown, 1, 36);
		Play.Do("wait 1");
		Assert.Equal("37", Play.Text("Score"));
	}

	[Fact]
	public void TheRewardVideoGivesAHeart()
	{
		EndScreen(1, true);
		Play.Do("tap AdsButton");
		Assert.NotNull(Play.Find("LoadingCanvas"));
		Play.Do("wait 0.2");
		// The player starts with three hearts, so one reward gives 4, both in memory and in
		// PlayerPrefs.
		Assert.Equal(4, PlayerInfo.heartCount);
		Assert.Equal(4, PlayerPrefs.GetInt("player_heart"));
		Assert.NotNull(Play.Find("EarnHeartCanvas"));
		Assert.Null(Play.Find("LoadingCanvas"));
		Assert.Null(Play.Find("AdsButton"));
	}

	[Fact]
	public void BackShowsAnAdThenTheMenu()
	{
		EndScreen(5);
		Assert.Contains("Banner", RevMob.Showing);
		Play.Do("tap BackButton");
		Assert.NotNull(Play.Find("LoadingCanvas"));
		Play.Do("wait 0.01");
		Assert.Contains("Fullscreen", RevMob.Showing);
		Play.Do("wait 1");
		Assert.Equal("MainScene", Play.Scene());
		Assert.Empty(RevMob.Showing);
		Assert.Equal(1, StageInfo.currentStage);
		// Leaving also clears the chosen cat (-1) and stores a play count of 1.
		Assert.Equal(-1, StageInfo.catId);
		Assert.Equal(1, PlayerPrefs.GetInt("player_play_count"));
	}

	[Fact]
	public void RestartShowsAnAdThenANewRun()
	{
		EndScreen(5);
		Play.Do("tap RestartButton");
		// Restart counts a new play at once, before the ad and the scene load.
		Assert.Equal(2, PlayerInfo.playCount);
		Play.Do("wait 0.01");
		Assert.Contains("Fullscreen", RevMob.Showing);
		Play.Do("wait 1");
		Assert.Equal("GameScene", Play.Scene());
		Assert.Equal("1", Play.Text("RoundLabel"));
	}

	[Fact]
	public void ShareLogsInFirstThenUploadsTheBanner()
	{
		EndScreen();
		Play.Do("tap ShareButton", "wait 0.1");
		Assert.True(Facebook.Unity.FB.IsLoggedIn);
		Assert.Null(Play.Find("DialogCanvas"));
		Play.Do("tap ShareButton", "wait 0.1");
		Assert.Equal("dialog_ok", Play.Find("Status").GetComponent<Image>().overrideSprite.name);
		Play.Do("tap OKButton", "wait 0.1");
		Assert.Null(Play.Find("DialogCanvas"));
		Assert.Null(Play.Find("LoadingCanvas"));
	}

	[Fact]
	public void TheCounterShowsHundredthsInItsLastFiveSeconds()
	{
		Play.Round(GameType.StaticGrid, CatType.NORMAL);
		Play.Do("wait 8");
		// On a 15-second round, 8 s in shows whole seconds (6 or 7 left); 12 s in, under five
		// seconds remain and the label switches to seconds, a colon, digits and a closing quote.
		Assert.Matches("^[6-7]$", Play.Text("CountLabel"));
		Play.Do("wait 4");
		Assert.Matches("^[0-5]:[0-9]{2,3}(\\.[0-9]+)?\"$", Play.Text("CountLabel"));
	}

	[Fact]
	public void CircleTargetsSitOnlyOnRingsThatHaveCats()
	{
		// Placement is random, so the stage-13 round is built 15 times; the target's ring width
		// must never be 450 in any of them.
		for (int round = 0; round < 15; round++)
		{
			Play.Round(GameType.CirclePath, CatType.NORMAL, 13);
			Assert.NotEqual(450f, Play.Target().GetComponent<RotatableCat>().width);
		}
	}
}
