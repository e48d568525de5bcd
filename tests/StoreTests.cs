/*
 * Drives the store scene with Play's text commands ("tap", "wait"), starting from the main menu,
 * and checks hearts, price labels, dialogs and saved prefs. A purchase is refused unless
 * UnityPurchasing.LetNextPurchasePay is called before the tap, so tests can cover both the error
 * path and the paid path. Outcomes are read from the name of the Status image's override sprite
 * and from how many children EarnHeartCanvas has.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class StoreTests
{
	/// <summary>
	/// Returns the save folder so a test can later reopen the menu on the same prefs with
	/// Play.ToMenu(folder).
	/// </summary>
	static string Store()
	{
		string folder = Play.ToMenu();
		Play.Do("tap StoreButton", "wait 1");
		return folder;
	}

	static string Dialog() { return Play.Find("Status").GetComponent<Image>().overrideSprite.name; }

	/// <summary>
	/// Gives the number of children on EarnHeartCanvas less one, or 0 when no root object has that
	/// name.
	/// </summary>
	static int Hearts() { return Engine.Roots.Count(go => go.name == "EarnHeartCanvas") == 0 ? 0 : Play.Find("EarnHeartCanvas").transform.childCount - 1; }

	[Fact]
	public void HeartsAndPricesShowAndFollow()
	{
		Store();
		Assert.Equal("3", Play.Text("HeartLabel"));
		Assert.Equal("USD 0.99", Play.Text("NormalPackButton"));
		Assert.Equal("USD 4.99", Play.Text("MegaPackButton"));
		Assert.True(Play.Find("MegaPackButton").GetComponent<Button>().interactable);
		PlayerInfo.heartCount = 11;
		// The label follows PlayerInfo while the scene runs, so a short wait is enough to show 11.
		Play.Do("wait 0.1");
		Assert.Equal("11", Play.Text("HeartLabel"));
		// The second visit checks that the prices still show after the store is loaded again.
		Play.Do("tap BackButton", "wait 1", "tap StoreButton", "wait 0.55");
		Assert.Equal("StoreScene", Play.Scene());
		Assert.Equal("USD 0.99", Play.Text("NormalPackButton"));
	}

	[Fact]
	public void APurchaseAnswersUnpaid()
	{
		Store();
		Play.Do("tap NormalPackButton");
		// The loading canvas appears at once and is gone within 0.1 seconds when payment is
		// refused.
		Assert.NotNull(Play.Find("LoadingCanvas"));
		Play.Do("wait 0.1");
		Assert.Null(Play.Find("LoadingCanvas"));
		Assert.Equal("dialog_error", Dialog());
		Assert.Equal(3, PlayerInfo.heartCount);
	}

	[Fact]
	public void PaidPacksAddTheirHearts()
	{
		string folder = Store();
		UnityPurchasing.LetNextPurchasePay();
		Play.Do("tap NormalPackButton", "wait 1.2");
		// The normal pack adds 1000 to the starting 3 hearts; the mega pack below adds 10000,
		// giving 11003.
		Assert.Equal(1003, PlayerInfo.heartCount);
		Assert.Equal(10, Hearts());
		Assert.Equal("dialog_ok", Dialog());
		Play.Do("tap OKButton", "wait 1");
		UnityPurchasing.LetNextPurchasePay();
		Play.Do("tap MegaPackButton", "wait 2.2");
		Assert.Equal(11003, PlayerInfo.heartCount);
		Assert.Equal(20, Hearts());
		Play.ToMenu(folder);
		Assert.Equal("11003", Play.Text("Hearts"));
	}

	[Fact]
	public void AnUnknownProductAddsNothing()
	{
		Store();
		var product = new Product(new ProductDefinition("gems", "gems", ProductType.Consumable), new ProductMetadata("USD", 1m), true);
		// A product id that matches neither pack still returns Complete but adds no hearts.
		Assert.Equal(PurchaseProcessingResult.Complete, Play.Find("IAPManager").GetComponent<IAPManager>().ProcessPurchase(new PurchaseEventArgs(product)));
		Assert.Equal(3, PlayerInfo.heartCount);
	}

	[Fact]
	public void SharingEarnsThreeHeartsOnce()
	{
		string folder = Store();
		Assert.NotNull(Play.Find("ShareNotEarned"));
		Play.Do("tap ShareButton", "wait 0.1");
		Assert.Equal("dialog_ok", Dialog());
		Assert.Equal(6, PlayerInfo.heartCount);
		Assert.NotNull(Play.Find("EarnHeartCanvas"));
		Assert.NotNull(Play.Find("ShareEarned"));
		Assert.Null(Play.Find("ShareNotEarned"));
		Assert.Equal(1, PlayerPrefs.GetInt("player_share_status"));
		// A second share after closing the dialog leaves hearts at 6. Because the share status is
		// saved, sharing again after reopening the menu on the same folder also gives nothing, and
		// the arrow is gone.
		Play.Do("tap OKButton", "tap ShareButton", "wait 1");
		Assert.Equal(6, PlayerInfo.heartCount);
		Play.ToMenu(folder);
		Play.Do("tap StoreButton", "wait 1", "tap ShareButton", "wait 0.1");
		Assert.Equal(6, PlayerInfo.heartCount);
		Assert.Null(Play.Find("ShareArrow"));
	}

	[Fact]
	public void TheRewardVideoGivesThreeHearts()
	{
		Store();
		Play.Do("tap RewardVideoButton", "wait 0.1");
		Assert.Equal("6", Play.Text("HeartLabel"));
		// The reward is written to player_heart at once, not only shown on the label.
		Assert.Equal(6, PlayerPrefs.GetInt("player_heart"));
	}
}
