using System;
using GameServerStandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// The game scene as the Player joins it: the main menu and its HUD, the my info bar
/// with its stamina and premium timers, the new-info badge, the review prompt and the premium buy.
/// </summary>
public class MyInfoTests
{
	/// <summary>
	/// When the named object is absent, the null-conditional makes this return null instead of
	/// throwing, so the Assert.Equal that uses it fails with a readable message.
	/// </summary>
	static string Label(string name) { return Commands.Find(name, 0)?.GetComponent<UILabel>().text; }

	static bool Shown(string name) { return Commands.Find(name, 0) != null; }

	/// <summary>
	/// Looked up on each access, so it follows whichever GameUIManager the current scene holds.
	/// </summary>
	static GameUIManager UI { get { return GameScene.Find<GameUIManager>(); } }

	[Fact]
	public void LoginOpensTheMainMenuAndTheMyInfoBar()
	{
		Account account = Play.StartInGame();
		Assert.Equal(GameUIManager.MenuState.MainMenu, UI.menuState_);
		Assert.Equal(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_QUEST_1), Label("MenuMainUIManager.menuTexts_[0]"));
		Assert.Equal("Lv." + account.avatar.level, Label("MyInfoManager.myLevelText_"));
		Assert.Equal(account.avatar.cash.ToString("N0"), Label("MyInfoManager.myCashText_"));
		Assert.Equal(account.avatar.money.ToString("N0"), Label("MyInfoManager.myMoneyText_"));
		Assert.Equal(account.avatar.stamina + "/" + account.avatar.maxStamina, Label("MyInfoManager.myStaminaText_"));
		Assert.False(Shown("PremiumPopupControl.titleText_"));
	}

	[Fact]
	public void StaminaRefreshesFromTheServerAndCountsDown()
	{
		// Ten stamina spent 650 s ago: two points back by the server's clock, 250 s to the next one.
		Account account = Play.StartInGame(setup: a =>
		{
			a.avatar.stamina -= 10;
			a.staminaSince = Accounts.Now().AddSeconds(-650);
		});
		int max = account.avatar.maxStamina;
		// The numbers fit one point per 300 s: 650 = 2 × 300 + 50, and 300 − 50 = 250 s left, so
		// 10 spent becomes 8 missing.
		Assert.Equal(max - 8, account.avatar.stamina);
		Assert.Equal((max - 8) + "/" + max, Label("MyInfoManager.myStaminaText_"));
		int before = Seconds(Label("MyInfoManager.myStaminaTimeText_"));
		// The lower bound is 1, not 250 exactly, because simulated time has already run since the
		// login.
		Assert.InRange(before, 1, 250);
		Commands.Wait(3f);
		// A strict drop over three simulated seconds shows the timer counts down on the client.
		Assert.True(Seconds(Label("MyInfoManager.myStaminaTimeText_")) < before);
	}

	/// <summary>
	/// Parses "mm:ss" exactly, e.g. "04:10" gives 250; any other shape throws FormatException and
	/// fails the test.
	/// </summary>
	static int Seconds(string mmss) { return (int)TimeSpan.ParseExact(mmss, @"mm\:ss", null).TotalSeconds; }

	[Fact]
	public void PremiumTimeRefreshesFromTheServer()
	{
		Account account = Play.StartInGame(setup: a => a.premiumRemainTime = 3 * 24 * 3600);
		// The 60 s slack covers the time that passes between the setup and the client reading the
		// value.
		Assert.InRange(GlobalManager.Instance.premiumRemainTimes_g, 3 * 24 * 3600 - 60, 3 * 24 * 3600);
		Assert.True(UI.myInfoManager_.premiumIcon_.activeSelf);
		int before = GlobalManager.Instance.premiumRemainTimes_g;
		Commands.Wait(2f);
		Assert.True(GlobalManager.Instance.premiumRemainTimes_g < before);
	}

	[Fact]
	public void TheSixHudButtonsOpenTheirScreens()
	{
		Play.StartInGame();
		var states = new[] { GameUIManager.MenuState.CorpsMenu, GameUIManager.MenuState.DrawMenu, GameUIManager.MenuState.ShopMenu,
			GameUIManager.MenuState.WorldMenu, GameUIManager.MenuState.FriendsMenu, GameUIManager.MenuState.MainMenu };
		// Pairs index by index with states: button 1 opens CorpsMenu and so on. Button 0 comes
		// last, so the loop ends back on the main menu, which the check after it relies on.
		int[] buttons = { 1, 2, 3, 4, 5, 0 };
		for (int i = 0; i < buttons.Length; i++)
		{
			// Play.Run fails here if the click answers anything, e.g. when the button is not
			// found.
			Play.Run("click GameUIManager.hudMenuButtons_[" + buttons[i] + "]");
			Commands.Wait(2f);
			Assert.Equal(states[i], UI.menuState_);
		}
		Assert.True(Shown("MenuMainUIManager.menuTexts_[0]"));
	}

	[Fact]
	public void EscapeOnTheMainMenuOffersToQuit()
	{
		Play.StartInGame();
		Play.Run("key escape");
		Commands.Wait(0.5f);
		Assert.Equal(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MSG_QUIT), Label("PopupControl.msgText_"));
		Play.Run("click PopupControl.confirmButton_");
		Assert.True(Application.QuitRequested);
		// The flag is reset because it belongs to the type, and later tests in the same process
		// must start with it false.
		Application.QuitRequested = false;
		// The host's quit closes the connection to the server.
		Engine.Quit();
		Assert.Equal(ServerSocket.DISCONNECT, GameScene.Find<NetworkCore>().GetSocketStatus());
	}

	[Fact]
	public void LevelUpPopupShowsTheNewLevel()
	{
		Play.StartInGame();
		GlobalManager.Instance.networkQuestResultInfo_g.level_ = 2;
		// Sets the result's level by hand and calls the popup directly, with no quest played.
		GameScene.Find<ResultUIManager>().levelUpPopupControl_.SetLevelUpInfo();
		int stamina = GlobalManager.Instance.accountTable_g[2].stamina_;
		Assert.StartsWith("2 ", Label("AccountLevelUpPopupControl.levelDescText_"));
		// The bar must read full at level 2's maximum from the account table, e.g. 30/30 if that
		// row held 30.
		Assert.Equal(stamina + "/" + stamina, Label("MyInfoManager.myStaminaText_"));
		Play.Run("click AccountLevelUpPopupControl.closeButton_");
		Assert.False(Shown("AccountLevelUpPopupControl.titleText_"));
	}

	[Fact]
	public void NewInfoBadgeFollowsTheServer()
	{
		// The daily reward's mail is new until the mailbox shows it.
		Account account = Play.StartInGame();
		var menu = GameScene.Find<MenuMainUIManager>();
		// Called directly so the badge is refreshed now rather than whenever the menu next asks.
		menu.ShowNewMsgInfo();
		Commands.Wait(1f);
		Assert.True(Shown("MenuMainUIManager.newMsgBg_"));
		// Button 5 opens FriendsMenu, as the HUD test pairs them.
		Play.Run("click GameUIManager.hudMenuButtons_[5]");
		Commands.Wait(1.5f);
		Play.Run("click MenuFriendMailUIManager.slotButtons_[2]");
		Commands.Wait(1.5f);
		Play.Run("click GameUIManager.hudMenuButtons_[0]");
		Commands.Wait(1.5f);
		menu.ShowNewMsgInfo();
		Commands.Wait(1f);
		Assert.Equal(0, account.newInfoCount);
		Assert.False(Shown("MenuMainUIManager.newMsgBg_"));
	}

	[Fact]
	public void ReviewPromptSendsTheReviewAndTheCafeLinkOpens()
	{
		// Level 4 is what this test relies on for the first menu button to bring up the review
		// prompt.
		Account account = Play.StartInGame(setup: a => a.avatar.level = 4);
		Play.Run("click MenuMainUIManager.menuButtons_[0]");
		Assert.Equal(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MSG_REVIEW), Label("PopupControl.msgText_"));
		Play.Run("click PopupControl.confirmButton_");
		Commands.Wait(1f);
		Assert.True(account.reviewed);
		// The review is checked on both sides: the server's flag and the client's saved
		// PlayerPrefs.
		Assert.Equal(1, PlayerPrefs.GetInt("ReviewFlag"));
		Assert.Contains("OpenURL https://play.google.com", Play.Log.ToString());
		Play.Run("click MyInfoManager.cafeButton_");
		Assert.Contains("OpenURL https://www.facebook.com", Play.Log.ToString());
	}

	/// <summary>Shop, premium, the 7-day button, confirm.</summary>
	static void BuyPremium7Days()
	{
		// Button 3 opens ShopMenu.
		Play.Run("click GameUIManager.hudMenuButtons_[3]");
		Commands.Wait(1.5f);
		Play.Run("click MenuShopUIManager.slotButtons_[4]");
		Assert.True(Shown("PremiumPopupControl.titleText_"));
		// The second buy button is the 7-day option, priced at PREMIUM_PRICES[1].
		Play.Run("click PremiumPopupControl.buyButtons_[1]");
		Play.Run("click PopupControl.confirmButton_");
		Commands.Wait(1f);
	}

	[Fact]
	public void PremiumBuyTakesItsPriceInCash()
	{
		Account account = Play.StartInGame();
		int cash = account.avatar.cash;
		BuyPremium7Days();
		Assert.Equal(cash - Accounts.PREMIUM_PRICES[1], account.avatar.cash);
		Assert.InRange(account.premiumRemainTime, 7 * 24 * 3600 - 60, 7 * 24 * 3600);
		Assert.Equal(account.avatar.cash.ToString("N0"), Label("MyInfoManager.myCashText_"));
		Assert.True(UI.myInfoManager_.premiumIcon_.activeSelf);
		Assert.False(Shown("PremiumPopupControl.titleText_"));
	}

	[Fact]
	public void PremiumBuyWithoutEnoughCashIsRefused()
	{
		// 20 cash is below the 7-day price, which the next lines assert, so the buy takes the
		// refusal path.
		Account account = Play.StartInGame(setup: a => a.avatar.cash = 20);
		int cash = account.avatar.cash;
		Assert.True(cash < Accounts.PREMIUM_PRICES[1]);
		BuyPremium7Days();
		Assert.Equal(cash, account.avatar.cash);
		Assert.Equal(0, account.premiumRemainTime);
		// Plain ToString matches the "N0" form here only because 20 has no thousands separator.
		Assert.Equal(cash.ToString(), Label("MyInfoManager.myCashText_"));
		Assert.True(Shown("PremiumPopupControl.titleText_"));
	}

	[Fact]
	public void StaminaStopsAtTheLevelsMaximum()
	{
		Account a = NewAccount();
		int max = a.avatar.maxStamina;
		a.avatar.stamina -= 7;
		// At one point per 300 s, 3000 s would return ten points, more than the 7 missing, so
		// stamina stops at the maximum and no timer is left.
		a.staminaSince = Accounts.Now().AddSeconds(-3000);
		Servers.Game.Accounts.SettleStamina(a);
		Assert.Equal(max, a.avatar.stamina);
		Assert.Equal(0, a.avatar.staminaTime);
	}

	[Fact]
	public void PremiumDaysAddToTheTimeLeft()
	{
		Account a = NewAccount();
		a.avatar.cash = 200;
		Assert.Equal(0, Servers.Game.Accounts.BuyPremium(a, 0));
		Assert.Equal(0, Servers.Game.Accounts.BuyPremium(a, 2));
		Assert.InRange(a.premiumRemainTime, 31 * 24 * 3600 - 60, 31 * 24 * 3600);
		// Options 0 and 2 cost 5 and 100 and together give 31 days, leaving 95 cash.
		Assert.Equal(200 - 5 - 100, a.avatar.cash);
		// The fourth option answers 1 where the others answered 0.
		Assert.Equal(1, Servers.Game.Accounts.BuyPremium(a, 3));
	}

	static Account NewAccount()
	{
		Play.StartServers();
		// Make answers 0 on success and passes the new UID out.
		Assert.Equal(0, Servers.Game.Accounts.Make(Play.NewName(), "pass1", 0, out long uid));
		return Servers.Game.Accounts.Get(uid);
	}
}
