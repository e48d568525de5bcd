/*
 * Opens TestScene from the main menu and presses its buttons to check the Facebook, ad, dialog,
 * payment and in-game helpers. Logged messages are captured with Play.Output and searched for the
 * text each button prints. Some buttons do nothing until an init button has been pressed:
 * OnClicked for Facebook and ActivateRevMob for ads. The tests check the state both before and
 * after that init button.
 */
using System.IO;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TestSceneTests
{
	static string TestScene()
	{
		string folder = Play.ToMenu();
		Play.Do("scene TestScene", "wait 0.1");
		return folder;
	}

	[Fact]
	public void FacebookButtonsWorkAfterTheInitButton()
	{
		TestScene();
		// Before the init button has been pressed, connecting must not log in.
		Play.Do("tap ConnectWithFacebook", "wait 0.1");
		Assert.False(FB.IsLoggedIn);
		Play.Do("tap OnClicked", "tap ConnectWithFacebook", "wait 0.1");
		Assert.Contains("publish_actions", AccessToken.CurrentAccessToken.Permissions);
		// Logging out and then connecting with read permission gives a token holding user_friends,
		// and loads the profile name and a 200-pixel-wide avatar.
		Play.Do("tap LogoutFB", "tap ConnectFacebookWithReadPermission", "wait 0.2");
		Assert.Contains("user_friends", AccessToken.CurrentAccessToken.Permissions);
		Assert.Equal(System.Environment.UserName, Play.Text("FBName"));
		Assert.Equal(200f, Play.Find("FBAvatar").GetComponent<Image>().sprite.rect.width);
		Play.Do("tap ShareLinkToFB", "wait 0.1");
		Assert.Equal("dialog_ok", Play.Find("Status").GetComponent<Image>().overrideSprite.name);
		string printed = Play.Output("tap FBAppRequest", "wait 0.1", "tap GetFBRequestList", "wait 0.1");
		// Takes the text that follows "Request ID: " (12 characters) up to the end of its line.
		// The request list must then print the same id and the current user as the sender.
		string id = printed.Substring(printed.IndexOf("Request ID: ") + 12).Split('\n')[0].Trim();
		Assert.Contains("AppRequest ID: " + id, printed);
		Assert.Contains("AppRequest From Who: " + AccessToken.CurrentAccessToken.UserId, printed);
		Play.Do("tap LogoutFB", "wait 0.1");
		Assert.False(FB.IsLoggedIn);
	}

	[Fact]
	public void AdButtonsWorkAfterActivateRevMob()
	{
		string folder = TestScene();
		Play.Do("tap ShowBanner", "wait 0.1");
		// Without activation, ShowBanner shows nothing.
		Assert.Empty(RevMob.Showing);
		string printed = Play.Output("tap ActivateRevMob", "wait 0.1", "tap ShowBanner", "wait 0.1",
			"tap ShowFullScreen", "wait 0.1", "tap ShowVideo", "wait 0.1", "tap RegisterNativeAds", "wait 0.1");
		Assert.Contains("Banner", RevMob.Showing);
		Assert.Contains("Ad closed.", printed);
		Assert.Contains("VideoFinished.", printed);
		Assert.Contains("link opened", printed);
		Play.Do("tap ScreenCap");
		// ScreenCap writes hihi.png into the save folder.
		Assert.True(File.Exists(Path.Combine(folder, "hihi.png")));
	}

	[Fact]
	public void TheIngamePanelCountsDownTakesHeartsAndLoses()
	{
		Play.ToMenu();
		// Starting a game before switching to TestScene gives the panel a live stage, play count
		// and countdown.
		Play.Do("tap StartButton", "wait 1", "scene TestScene", "wait 0.1");
		Assert.Equal("Stage: 1", Play.Text("CurrentStage"));
		Assert.Equal("Hearts: 3", Play.Text("RemindHeart"));
		Assert.Equal("Play count: 1", Play.Text("PlayCount"));
		Slider slider = Play.Find("Countdown").GetComponent<Slider>();
		// The countdown starts near 15 and should have ticked only a little below it.
		Assert.InRange(slider.value, 14f, 15f);
		Play.Do("tap UsedHeartButton");
		// Spending a heart lowers the count, saves it to player_heart, and raises the countdown's
		// maximum to 18.
		Assert.Equal(18f, slider.maxValue);
		Assert.Equal("2", Play.Text("RemindHeart"));
		Assert.Equal(2, PlayerPrefs.GetInt("player_heart"));
		Play.Do("tap SimulateLoseButton", "wait 0.1");
		Assert.NotNull(Play.Find("TestEndGamePanel"));
		float left = slider.value;
		Play.Do("wait 0.5");
		// Once the lose panel shows, the slider stops moving.
		Assert.Equal(left, slider.value);
	}

	[Fact]
	public void SimulatedWinAndLoseGoOn()
	{
		TestScene();
		// InitStage sets the stage to 1, so a win moves on to stage 2 in GameScene.
		StageInfo.InitStage();
		Play.Do("tap OnSimulateWinClicked", "wait 1");
		Assert.Equal("GameScene", Play.Scene());
		Assert.Equal("2", Play.Text("RoundLabel"));
		Play.Do("scene TestScene", "wait 0.1", "tap OnSimulateLoseClicked", "wait 1");
		Assert.Equal("MainScene", Play.Scene());
		Assert.Equal(1, StageInfo.currentStage);
		// A loss resets the current stage to 1 but keeps the best stage reached, 2, in high_stage.
		Assert.Equal(2, PlayerPrefs.GetInt("high_stage"));
	}

	[Theory]
	[InlineData("TestDialogOK", "dialog_ok")]
	[InlineData("TestDialogFailed", "dialog_failed")]
	[InlineData("TestDialogError", "dialog_error")]
	[InlineData("TestDialogUnknown", "dialog_unknown")]
	public void DialogsShowTheirStatusAndClose(string button, string sprite)
	{
		TestScene();
		Play.Do("tap " + button);
		// Each button opens the dialog with its own status sprite, and OK then removes
		// DialogCanvas.
		Assert.Equal(sprite, Play.Find("Status").GetComponent<Image>().overrideSprite.name);
		Play.Do("tap OKButton", "wait 0.1");
		Assert.Null(Play.Find("DialogCanvas"));
	}

	[Fact]
	public void ThePayMenuAnswersUnpaid()
	{
		TestScene();
		// Fills in the Product field and presses Call Pay; an unpaid purchase logs an error
		// response that names the product.
		string printed = Play.Output("field Product: coins_100", "press Call Pay", "wait 0.1");
		Assert.Contains("Error Response", printed);
		Assert.Contains("coins_100", printed);
	}
}
