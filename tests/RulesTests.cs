/*
 * Exercises the static stage and player state directly, without loading any scene. Each test
 * begins with Play.Start, and the defaults asserted here (stage 1, play count 1, three hearts)
 * depend on that call giving fresh static fields and PlayerPrefs. The tests then drive StageInfo
 * and PlayerInfo and check both the in-memory fields and what was written to PlayerPrefs.
 * Persistence is checked by calling Play.Start again with the folder returned by the first call.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests
{
	[Fact]
	public void InitStageStartsAtStageOneCountsAPlayAndCollectsTheCat()
	{
		Play.Start();
		// Stage 7 is set first so the assertion below shows that InitStage resets the stage rather
		// than keeping it.
		StageInfo.currentStage = 7;
		StageInfo.InitStage();
		Assert.Equal(1, StageInfo.currentStage);
		Assert.Equal(1, PlayerInfo.playCount);
		Assert.InRange(StageInfo.catId, 0, 15);
		Assert.Equal(new[] { StageInfo.catId }, PlayerInfo.collectionList);
		Assert.Equal(4, StageInfo.totalCatCount);
		// InitStage counts the play in memory, but the -1 default shows nothing was written to
		// PlayerPrefs yet; the save comes with LevelUp, as the next test checks.
		Assert.Equal(-1, PlayerPrefs.GetInt("player_play_count", -1));
	}

	[Fact]
	public void LevelUpRaisesTheStageCollectsAndSaves()
	{
		Play.Start();
		StageInfo.InitStage();
		StageInfo.LevelUp();
		Assert.Equal(2, StageInfo.currentStage);
		Assert.Contains(StageInfo.catId, PlayerInfo.collectionList);
		// The collection is saved as a comma-joined string, so ids 4 and 9 would be stored as
		// "4,9".
		Assert.Equal(string.Join(",", PlayerInfo.collectionList), PlayerPrefs.GetString("player_collection"));
		Assert.Equal(1, PlayerPrefs.GetInt("player_play_count"));
	}

	[Fact]
	public void CatIdsFollowTheStageAndTheTableKeyStopsAt25()
	{
		Play.Start();
		// Each pair is a stage and the highest cat id allowed on it, and 200 draws per stage cover
		// the random pick. Setting currentStage to one below the stage makes LevelUp land on it.
		foreach (var (stage, max) in new[] { (15, 15), (98, 29), (150, 31) })
			for (int i = 0; i < 200; i++)
			{
				StageInfo.currentStage = stage - 1;
				StageInfo.LevelUp();
				Assert.InRange(StageInfo.catId, 0, max);
			}
		// After stage 150 the total still comes from key 25, so the table key stops there however
		// high the stage goes.
		Assert.Equal(StageInfo.staticTotalCat[25], StageInfo.totalCatCount);
		StageInfo.currentStage = 98;
		StageInfo.LevelUp();
		// LevelUp from 98 reaches 99, where the cat must be exactly 31 rather than a random pick.
		Assert.Equal(31, StageInfo.catId);
		StageInfo.ResetStage();
		Assert.Equal(-1, StageInfo.catId);
		Assert.Equal(1, StageInfo.currentStage);
	}

	[Fact]
	public void EachKeysColumnsTimesRowsGiveItsTotal()
	{
		// Keys run from 1 to 25; key 0 is not checked.
		for (int key = 1; key <= 25; key++)
			Assert.Equal(StageInfo.staticTotalCat[key], StageInfo.staticColumn[key] * StageInfo.staticRow[key]);
	}

	[Fact]
	public void CatImageNames()
	{
		Play.Start();
		Assert.Equal("5/cat5_c", CatConstants.GetImageFileName(CatType.COLOR, 5));
		Assert.Equal("5/cat5_a2", CatConstants.GetImageFileName(CatType.POSE_2, 5));
		Assert.Equal("", CatConstants.GetImageFileName(CatType.ANIMATION_TYPE_1, 5));
		Assert.Equal("7/cat7_lock", CatConstants.GetCatLockedImage(7));
		Assert.Equal(new[] { "3/cat3_an2_1", "3/cat3_an2_2" }, CatConstants.GetAnimatedFileNames(CatType.ANIMATION_TYPE_2, 3));
		Assert.Empty(CatConstants.GetAnimatedFileNames(CatType.NORMAL, 3));
		Assert.NotNull(CatConstants.LoadStaticImageFromResource("5/cat5_c"));
	}

	[Fact]
	public void PlayerInfoIsSavedAndLoaded()
	{
		string folder = Play.Start();
		PlayerInfo.LoadPlayerInfo();
		Assert.Equal(3, PlayerInfo.heartCount);
		Assert.Equal(1, PlayerInfo.soundFx);
		// A player with no saved collection date reads back as DateTime.MinValue.
		Assert.Equal(DateTime.MinValue, PlayerInfo.GetPreviousCollectionDate());
		PlayerInfo.collectionList.AddRange(new[] { 4, 9 });
		PlayerInfo.shareStatus = 1;
		PlayerInfo.heartCount = 7;
		PlayerInfo.SavePlayerInfo();
		PlayerInfo.UpdateCollectHeartDate();

		// Starting again on the same folder keeps the saved prefs, so LoadPlayerInfo must read
		// back what SavePlayerInfo and UpdateCollectHeartDate wrote.
		Play.Start(folder);
		PlayerInfo.LoadPlayerInfo();
		Assert.Equal(new[] { 4, 9 }, PlayerInfo.collectionList);
		Assert.Equal(1, PlayerInfo.GetShareStatus());
		Assert.Equal(7, PlayerInfo.heartCount);
		Assert.True(DateTime.Now - PlayerInfo.GetPreviousCollectionDate() < TimeSpan.FromMinutes(1));
	}
}
