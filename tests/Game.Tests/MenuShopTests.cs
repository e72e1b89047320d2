// Tests of the menu jobs of a returning player (daily bonus, rewards, settings, about, exit, shop, gift packs, ads, Tapjoy) and the rules they rest on.
using System;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class MenuShopTests
{
	const string Home = "UICamera/HomeView/";
	const string Shop = Home + "ShopView/List/ShopItem(Clone)#";
	const string Day2 = "UICamera/DailyBonusView/Days/Day2/diamond(Clone)/";
	const string Content = "Content \"";

	// The player started again on the same data folder, against the same server; prints the screen at the menu.
	static string Restart(GameRun run)
	{
		Host.Reset();
		run.Player.Start(Application.persistentDataPath, "LoadingScene");
		return run.Do("wait 8", "screen");
	}

	static GameObject Find(string path) { return GamePlayer.Lookup(path); }

	static UserData User { get { return Constrant.currentInfo; } }

	[Fact]
	public void DailyBonusOpensUntilTodaysCellIsClaimedAndCreditsIt()
	{
		using (var run = new GameRun())
		{
			run.Do("wait 8");
			Assert.Null(Find(Day2 + "Check"));
			run.Do("click " + Day2 + "Bg", "wait 2");
			Assert.Equal(505, User.diamond);
			Assert.Equal("bonus2", User.conLoginPid);
			Assert.NotNull(Find(Day2 + "Check"));
			Assert.Null(Find(Day2 + "Bg").GetComponent<UIStateToggleBtn>().scriptWithMethodToInvoke);
			Assert.DoesNotContain("DailyBonusView", Restart(run));
		}
	}

	[Fact]
	public void RewardsClaimAFinishedTaskAGiftAndAnOtherRewardWhoseRowsGoAway()
	{
		using (var run = new GameRun())
		{
			string printed = run.ToMenu("click " + Home + "Reward", "wait 3", "screen");
			Assert.Contains("Got \"Not done\"", printed);
			printed = run.Do("click UICamera/RewardsView/TaskList/task1/Get", "wait 2", "screen", "click UICamera/ConfirmMenu/Confirm");
			Assert.Contains(Content + "Reward collected.\"", printed);
			Assert.Contains("Got \"Collected\"", printed);
			Assert.Equal(new[] { 20200, 6 }, new[] { User.gold, User.stone1 });
			run.Do("click UICamera/RewardsView/GiftTab", "wait 1", "click UICamera/RewardsView/GiftList/reward1/Get", "wait 2", "click UICamera/ConfirmMenu/Confirm");
			Assert.Null(Find("UICamera/RewardsView/GiftList/reward1"));
			run.Do("click UICamera/RewardsView/OtherTab", "wait 1", "click UICamera/RewardsView/OtherList/reward2/Get", "wait 2", "click UICamera/ConfirmMenu/Confirm");
			Assert.Null(Find("UICamera/RewardsView/OtherList/reward2"));
			Assert.Equal(new[] { 20500, 510, 8 }, new[] { User.gold, User.diamond, User.stone1 });
		}
	}

	[Fact]
	public void SoundMusicAndQualityPersistInSettingDatAcrossARestart()
	{
		using (var run = new GameRun())
		{
			string printed = run.ToMenu("click " + Home + "Setting", "wait 1", "screen");
			Assert.Contains("Uid \"Player ID: player-returning\"", printed);
			run.Do("click UICamera/SettingView/Sound", "click UICamera/SettingView/Music", "click UICamera/SettingView/LowQuality");
			Restart(run);
			Assert.False(Constrant.settingInfo.soundOn || Constrant.settingInfo.musicOn || Constrant.settingInfo.quality);
			printed = run.Do("click UICamera/DailyBonusView/Close", "click " + Home + "Setting", "wait 1", "screen");
			Assert.Contains("Sound [toggle off]", printed);
			Assert.Contains("Music [toggle off]", printed);
			Assert.Contains("LowQuality [radio on]", printed);
			run.Do("click UICamera/SettingView/Music");
			Assert.True(Constrant.settingInfo.musicOn);
		}
	}

	[Fact]
	public void AboutOpensFromSettingsAndClosesThenEscapeAsksAndExits()
	{
		using (var run = new GameRun())
		{
			Assert.Contains("AboutView", run.ToMenu("click " + Home + "Setting", "wait 1", "click UICamera/SettingView/About", "wait 2", "screen"));
			Assert.Null(Find("UICamera/SettingView"));
			run.Do("click UICamera/AboutView", "wait 1");
			Assert.Null(Find("UICamera/AboutView"));
			Assert.Contains(Content + "Quit the game?\"", run.Do("key escape", "wait 1", "screen"));
			Assert.NotNull(AssetsManager.getAssetsManager().getAsset("a01.Asset"));
			run.Do("click UICamera/ConfirmMenu/Cancel", "key escape", "wait 1", "click UICamera/ConfirmMenu/Confirm");
			Assert.True(Host.QuitRequested);
			Assert.Null(AssetsManager.getAssetsManager().getAsset("a01.Asset")); // unloaded on quitting
		}
	}

	[Fact]
	public void ShopBuysWithDiamondsRefusesWhenShortAndAMoneyItemAnswersUnpaid()
	{
		using (var run = new GameRun())
		{
			string printed = run.ToMenu("click " + Home + "ShopTab", "click " + Shop + "1/Buy", "wait 2", "screen", "click UICamera/ConfirmMenu/Confirm");
			Assert.Contains(Content + "Purchase complete.\"", printed);
			Assert.Equal(new[] { 21000, 490 }, new[] { User.gold, User.diamond });
			printed = run.Do("click " + Shop + "2/Buy", "wait 2", "screen", "click UICamera/ConfirmMenu/Confirm");
			Assert.Contains("onPurchaseFaild", printed);
			Assert.Contains(Content + "Purchase failed.\"", printed);
			Assert.Null(Find("UICamera/WaitingView"));
			Assert.Equal(490, User.diamond);
			User.diamond = 44;
			Assert.Contains(Content + "Not enough diamonds.\"", run.Do("click " + Shop + "6/Buy", "wait 2", "screen"));
			Assert.Equal(new[] { 44, 1 }, new[] { User.diamond, User.stone3 });
		}
	}

	[Fact]
	public void GiftPackBoughtWithDiamondsCreditsItsContentsAndIsOwnedAndAMoneyPackAnswersUnpaid()
	{
		using (var run = new GameRun())
		{
			string printed = run.ToMenu("click " + Home + "GiftPack", "wait 3", "screen");
			Assert.DoesNotContain("Exception", printed);
			Assert.Contains("gift2", printed);
			Assert.Contains("Count \"50\"", printed);
			printed = run.Do("click UICamera/GiftPackView/Content/Detail/Buy", "wait 2", "screen", "click UICamera/ConfirmMenu/Confirm");
			Assert.Contains(Content + "Gift pack bought.\"", printed);
			// 2000 gold, 2 + 1 stones and the weapon w02, owned already, so its 500 gold come back.
			Assert.Equal(new[] { 22500, 450, 7, 4 }, new[] { User.gold, User.diamond, User.stone1, User.stone2 });
			Assert.Contains(User.giftPack, g => g.id == "gift1");
			Assert.Null(Find("UICamera/GiftPackView/Content/Detail/Buy"));
			Assert.NotNull(Find("UICamera/GiftPackView/Content/Detail/Owned"));
			printed = run.Do("click UICamera/GiftPackView/Content/Tabs/gift2/Tab", "wait 1", "click UICamera/GiftPackView/Content/Detail/Buy", "wait 2", "screen");
			Assert.Contains(Content + "Purchase failed.\"", printed);
			Assert.Equal(new[] { 22500, 450 }, new[] { User.gold, User.diamond });
			Assert.DoesNotContain(User.giftPack, g => g.id == "gift2");
		}
	}

	[Fact]
	public void AdOpensAtStartOnceTheBonusIsClaimedAndItsClickIsReportedAndOpensTheLink()
	{
		using (var run = new GameRun())
		{
			Assert.DoesNotContain("BigAdsView", run.Do("wait 8", "click " + Day2 + "Bg", "wait 2", "screen"));
			Assert.Contains("BigAdsView", Restart(run));
			var server = new StringWriter();
			TextWriter console = Console.Out;
			Console.SetOut(TextWriter.Synchronized(server));
			string printed;
			try { printed = run.Do("click UICamera/BigAdsView/Bg", "wait 1"); }
			finally { Console.SetOut(console); }
			Assert.Contains("/adclick?id=ad1", server.ToString());
			Assert.Contains("Application.OpenURL: https://example.com/", printed);
			Assert.NotNull(Find("UICamera/BigAdsView"));
			run.Do("click UICamera/BigAdsView/Close", "wait 1");
			Assert.Null(Find("UICamera/BigAdsView"));
			Assert.Contains("AdsItem(Clone)", run.Do("click " + Home + "Setting", "wait 1", "click UICamera/SettingView/More", "wait 2", "screen"));
			Assert.Contains("Application.OpenURL: https://example.com/", run.Do("click UICamera/ListAdsView/List/AdsItem(Clone)/Bg", "wait 1"));
		}
	}

	[Fact]
	public void FreeButtonOpensTheOfferWallWhichShowsNothing()
	{
		using (var run = new GameRun())
		{
			Assert.Contains("Free [button", run.ToMenu("screen"));
			Constrant.CanQuit = true;
			string printed = run.Do("click " + Home + "Free", "wait 1");
			Assert.Contains("no offers to show", printed);
			Assert.Contains("HandleShowOffersFailed", printed);
			Assert.True(Constrant.CanQuit);
			// On the shop tab the flag is false, and the offer wall gives that back.
			run.Do("click " + Home + "ShopTab", "click " + Home + "Free", "wait 1");
			Assert.False(Constrant.CanQuit);
		}
	}

	// Day n of the login streak: days before it are claimed (check, disabled), day n is open, later days are future.
	[Fact]
	public void BonusDayStateFollowsTheLoginStreak()
	{
		using (var run = new GameRun())
		{
			run.ToMenu();
			User.conLogin = 4;
			MenuManager.getMenuManager().showBonusView(User.conLoginPid, User.conLogin);
			run.Do("wait 0.1");
			var states = Enumerable.Range(1, 7).Select(day =>
			{
				Transform cell = Find("UICamera/DailyBonusView/Days/Day" + day).transform.GetChild(0);
				var bg = cell.Find("Bg").GetComponent<UIStateToggleBtn>();
				return (bg.controlIsEnabled ? "open" : "closed") + bg.StateNum + (cell.Find("Check").gameObject.activeSelf ? "+check" : "");
			});
			Assert.Equal(new[] { "closed0+check", "closed0+check", "closed0+check", "open0", "closed1", "closed1", "closed1" }, states);
		}
	}

	// Gold and diamonds are credited to an item whose id contains the word, stones only to the ids stone1..3;
	// a paid money item (the MM store's paid answer sent by the test) is credited the same way, once, also after a failed buy.
	[Fact]
	public void ShopCreditsTheCurrencyItsIdNames()
	{
		using (var run = new GameRun())
		{
			run.ToMenu("click " + Home + "ShopTab");
			foreach (int item in new[] { 4, 5, 6 })
				run.Do("click " + Shop + item + "/Buy", "wait 2", "click UICamera/ConfirmMenu/Confirm");
			Assert.Equal(new[] { 6, 4, 2, 435, 20000 }, new[] { User.stone1, User.stone2, User.stone3, User.diamond, User.gold });
			run.Do("click " + Shop + "3/Buy", "wait 2", "click UICamera/ConfirmMenu/Confirm");
			// The store's answer goes nowhere; the test sends the paid answer itself.
			com.dorrora.mm.MMIAPUnity.setHandlerClass("NoHandler");
			run.Do("click " + Shop + "3/Buy", "wait 1");
			GameObject.Find("MMManager").SendMessage("onPurchaseSucceed", "order1");
			run.Do("wait 2");
			Assert.Equal(735, User.diamond);
		}
	}

	// An ad shows again at start only when more than its frequency (3600 s) has passed since it was last shown.
	[Fact]
	public void AdShowsAgainOnlyAfterItsFrequency()
	{
		using (var run = new GameRun())
		{
			run.Do("wait 8", "click " + Day2 + "Bg", "wait 2");
			Constrant.localData.ads = new System.Collections.Generic.Dictionary<string, DateTime> { { "ad1", DateTime.Now.AddSeconds(-3590) } };
			Utility.saveLocalUserData();
			Assert.DoesNotContain("BigAdsView", Restart(run));
			Constrant.localData.ads["ad1"] = DateTime.Now.AddSeconds(-3610);
			Utility.saveLocalUserData();
			Assert.Contains("BigAdsView", Restart(run));
		}
	}

	// A money item bought on the build's pay channel, unpaid: nothing credited, the waiting view gone. The game asks
	// the Java side for the channel once (GAME_CHANNEL in a player run); in this one test process the test sets
	// the answer itself and puts the default back after.
	static string BuyMoneyItemOn(string channel)
	{
		string before = Constrant.Channel;
		Constrant.Channel = channel;
		try
		{
			using (var run = new GameRun())
			{
				string printed = run.ToMenu("click " + Home + "ShopTab", "click " + Shop + "2/Buy", "wait 2", "screen", "click UICamera/ConfirmMenu/Confirm");
				Assert.Null(Find("UICamera/WaitingView"));
				Assert.Equal(500, User.diamond);
				return printed;
			}
		}
		finally
		{
			Constrant.Channel = before;
		}
	}

	[Fact]
	public void OnTheAndroidChannelAMoneyItemGoesThroughGooglePlayAndAnswersUnpaid()
	{
		string printed = BuyMoneyItemOn("android");
		Assert.Contains("purchaseFailedEvent: purchase of google.diamond1 not paid", printed);
		Assert.Contains(Content + "The Google Play purchase failed.\"", printed);
	}

	[Fact]
	public void OnTheIosChannelAMoneyItemGoesThroughTheAppStoreAndAnswersUnpaid()
	{
		string printed = BuyMoneyItemOn("ios");
		Assert.Contains("purchase of sale.diamond1 not paid", printed);
		Assert.Contains(Content + "The App Store purchase failed.\"", printed);
	}
}
