/*
 * Drives the collection screen through the Play helper and checks what it shows and does. Each
 * test first stores an owned-cat list in PlayerPrefs, then opens the screen from the splash, and
 * drives it by tapping named objects and waiting.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CollectionTests
{
	/// <summary>
	/// The list goes into PlayerPrefs after Play.Start but before the splash is tapped, so the game
	/// loads it as saved data; the returned folder is where Save writes its Gallery file.
	/// </summary>
	static string Collection(params int[] owned)
	{
		string folder = Play.Start();
		PlayerPrefs.SetString("player_collection", string.Join(",", owned));
		Play.Do("tap Splash", "wait 0.1", "tap CollectionButton", "wait 1");
		return folder;
	}

	static string Sprite(string name) { return Play.Find(name).GetComponent<Image>().overrideSprite.name; }

	[Fact]
	public void ThirtyTwoSlotsShowOwnedAndLockedCats()
	{
		Collection(4, 31);
		for (int id = 0; id < 32; id++)
			Assert.Equal("cat" + id + (id == 4 || id == 31 ? "_n" : "_lock"), Sprite(id.ToString()));
		Assert.Contains("Banner", RevMob.Showing);
	}

	[Fact]
	public void AnOwnedSlotOpensItsPortrait()
	{
		Collection(4);
		Play.Do("tap 5", "wait 0.1");
		Assert.Null(Play.Find("Portrait"));
		Play.Do("tap 4", "wait 0.1");
		Assert.Equal("cat4_portrait", Sprite("PortraitImage"));
		UnityEngine.Sprite shown = Play.Find("PortraitImage").GetComponent<Image>().overrideSprite;
		Texture2D texture = shown.texture;
		Play.Do("tap CloseButton", "wait 0.1");
		Assert.Null(Play.Find("Portrait"));
		// The Sprite type is written out in full because this class has a static method named
		// Sprite. After closing, both the sprite and its texture must compare equal to null, so
		// closing has to release the portrait and not just hide it.
		Assert.True(shown == null && texture == null);
	}

	[Fact]
	public void SaveWritesThePortraitToTheGallery()
	{
		string folder = Collection(4);
		Play.Do("tap 4", "wait 0.1", "tap SaveButton");
		// Saving is split by a wait: the loading canvas shows at once, and only after 0.1 s is
		// there exactly one jpg, the canvas gone and the ok status shown.
		Assert.NotNull(Play.Find("LoadingCanvas"));
		Play.Do("wait 0.1");
		Assert.Single(Directory.GetFiles(Path.Combine(folder, "Gallery"), "*.jpg"));
		Assert.Null(Play.Find("LoadingCanvas"));
		Assert.Equal("dialog_ok", Sprite("Status"));
	}

	[Fact]
	public void ShareLogsInThenUploadsThePortrait()
	{
		Collection(4);
		Play.Do("tap 4", "wait 0.1", "tap ShareButton", "wait 0.1");
		Assert.True(Facebook.Unity.FB.IsLoggedIn);
		Assert.Null(Play.Find("DialogCanvas"));
		Play.Do("tap ShareButton", "wait 0.1");
		Assert.Equal("dialog_ok", Sprite("Status"));
	}

	[Fact]
	public void BackReturnsToTheMenu()
	{
		Collection(4);
		StageInfo.currentStage = 9;
		PlayerInfo.heartCount = 5;
		Play.Do("tap BackButton");
		Assert.Empty(RevMob.Showing);
		// Back resets the stage to 1 and stores the heart count right away; the scene itself
		// changes only after the one-second wait.
		Assert.Equal(1, StageInfo.currentStage);
		Assert.Equal(5, PlayerPrefs.GetInt("player_heart"));
		Play.Do("wait 1");
		Assert.Equal("MainScene", Play.Scene());
	}
}
