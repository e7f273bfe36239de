using GameServerStandIn;
using UnityEngine;
using Xunit;

/// <summary>Draw and shop: the draw screen's draws and the shop's purchases, from the main menu.</summary>
public class ShopTests
{
	// ReturnCode.Result's codes (the game and the server stand-in both hold the class).
	const int FAIL = 1, NOT_ENOUGH_CASH = 7;

	static AvatarInfo MyAvatar { get { return GlobalManager.Instance.myAvatarInfo_g; } }

	static void OpenDraw()
	{
		Play.Run("click GameUIManager.hudMenuButtons_[2]");
		Commands.Wait(1.5f);
	}

	static void OpenShop(string button = "hudMenuButtons_[3]")
	{
		Play.Run("click GameUIManager." + button);
		Commands.Wait(2f);
	}

	/// <summary>Clicks a draw button and waits for the card to turn (the layout shows 3.5 s after the reply).</summary>
	static void Draw(string button)
	{
		Play.Run("click DrawUIControl." + button);
		// 4.5 s covers the 3.5 s layout delay plus the server's reply.
		Commands.Wait(4.5f);
	}

	/// <summary>Clicks a shop slot and the confirm button of the popup it opens.</summary>
	static void Buy(int slot)
	{
		Play.Run("click MenuShopUIManager.slotButtons_[" + slot + "]");
		Play.Run("click PopupControl.confirmButton_");
		Commands.Wait(1f);
	}

	static string Text(string name)
	{
		return Commands.Find(name, 0).GetComponent<UILabel>().text;
	}

	[Fact]
	public void FriendPointDrawAddsAGeneralFromTheTableForItsPoints()
	{
		// A new account's friend points pay one friend draw; a second is refused.
		Account account = Play.StartInGame();
		// The start points cover one friend draw: "1 left", then "0 left".
		int generals = account.generals.Count, left = Accounts.START_FRIEND_POINT - Accounts.FRIEND_DRAW_POINT;
		OpenDraw();
		Assert.Equal("1 left", Text("DrawUIControl.drawFriendButtonText2_"));

		Draw("drawFriendButton_");

		Assert.Equal(generals + 1, account.generals.Count);
		Assert.Equal(left, account.avatar.friendPoint);
		var drawn = account.generals[generals];
		Assert.NotNull(GlobalManager.Instance.GetGeneralInfo(drawn.generalId));
		Assert.NotNull(GlobalManager.Instance.GetGeneralUnitInfo(drawn.dbId));
		Assert.Equal(left, MyAvatar.friendPoint_);
		Assert.Equal("0 left", Text("DrawUIControl.drawFriendButtonText2_"));
		Play.Run("click DrawUIControl.drawConfirmButton_");
		Commands.Wait(1f);

		Draw("drawFriendButton_");
		Assert.Equal(generals + 1, account.generals.Count);
		Assert.Equal(left, MyAvatar.friendPoint_);
		// The refusal changes neither the general count nor the points, and no confirm button
		// appears.
		Assert.Contains("General draw refused : " + FAIL, Play.Log.ToString());
		Assert.Null(Commands.Find("DrawUIControl.drawConfirmButton_", 0));
	}

	[Fact]
	public void StaminaChargeRefillsStaminaForGold()
	{
		// Stamina starts at 1 so that a refill to maxStamina can be seen.
		Account account = Play.StartInGame(0, a => a.avatar.stamina = 1);
		int cash = account.avatar.cash;
		OpenShop();

		Buy(1);

		Assert.Equal(account.avatar.maxStamina, account.avatar.stamina);
		Assert.Equal(cash - Accounts.STAMINA_CHARGE_CASH, account.avatar.cash);
		Assert.Equal(account.avatar.maxStamina, MyAvatar.stamina_);
		Assert.Equal(account.avatar.cash, MyAvatar.cash_);
	}

	[Fact]
	public void CashChargeEndsUnpaid()
	{
		Account account = Play.StartInGame();
		int cash = account.avatar.cash;
		OpenShop("cashChargeButtonObj_");
		Assert.Equal("6 gold", Text("MenuShopUIManager.slotBarName_[0]"));

		Buy(0);

		// The unpaid purchase ends as a user cancel, and no payment is tracked.
		Assert.Contains("purchaseFailedEvent: User canceled", Play.Log.ToString());
		Assert.DoesNotContain("Partytrack payment", Play.Log.ToString());
		Assert.Equal(cash, account.avatar.cash);
		Assert.Empty(account.chargedOrderIds);
	}

	[Fact]
	public void PaidCashChargeIsConsumedChargedAndTracked()
	{
		Account account = Play.StartInGame();
		int cash = account.avatar.cash;
		OpenShop("cashChargeButtonObj_");
		GoogleIAB.SetPaidForTest(true);
		// The paid flag is reset in finally so that a failing Buy cannot leave later tests paying.
		try { Buy(2); }
		finally { GoogleIAB.SetPaidForTest(false); }

		Assert.Contains("GoogleIAB consume " + GlobalScript.PRODUCT_ID_3, Play.Log.ToString());
		Assert.Contains("Partytrack payment 30 x1 10000 KRW", Play.Log.ToString());
		// The paid 30-gold product is consumed. Afterwards "Consume3" reads 0 and exactly one
		// order id is recorded.
		Assert.Equal(cash + 30, account.avatar.cash);
		Assert.Single(account.chargedOrderIds);
		Assert.Equal(cash + 30, MyAvatar.cash_);
		Assert.Equal(0, PlayerPrefs.GetInt("Consume3"));
	}

	[Fact]
	public void BattleContinueChargeEndsUnpaid()
	{
		// A new account's gold spent on a ten draw and four gold draws: the continue asks for a charge.
		Account account = Play.StartInGame();
		// The ten draw plus four gold draws must spend all the starting gold exactly, which ties
		// this test to those prices.
		Play.TenDraw();
		for (int i = 0; i < 4; i++)
		{
			Play.Run("click DrawUIControl.drawConfirmButton_");
			Commands.Wait(1f);
			Draw("drawCashButton_");
		}
		Assert.Equal(0, MyAvatar.cash_);
		Play.Run("click ContinueUIControl.confirmButton_");
		Play.Run("click PopupControl.confirmButton_");
		Assert.Equal("12 gold", Text("CashChargePopupControl.chargeButtonText_[1]"));

		Play.Run("click CashChargePopupControl.chargeButton_[1]");
		Commands.Wait(0.5f);

		Assert.Contains("GoogleIAB purchase " + GlobalScript.PRODUCT_ID_2 + " (unpaid)", Play.Log.ToString());
		Assert.Contains("purchaseFailedEvent: User canceled", Play.Log.ToString());
		Assert.Equal(0, account.avatar.cash);
		Assert.Empty(account.chargedOrderIds);
	}

	[Fact]
	public void FreeAndHighDrawsUseTheirTickets()
	{
		Account account = Play.StartInGame();
		int generals = account.generals.Count;
		OpenDraw();

		Draw("drawFreeButton_");
		Play.Run("click DrawUIControl.drawConfirmButton_");
		Commands.Wait(1f);
		Draw("highDrawButton_");

		Assert.Equal(generals + 2, account.generals.Count);
		Assert.Equal(0, account.avatar.generalBoost);
		Assert.Equal(0, account.avatar.highGeneralBoost);
		Assert.Equal(0, MyAvatar.generalBoost_);
		Assert.Equal(0, MyAvatar.highGeneralBoost_);
		// The high draw's general, the second one added, has a grade from 4 to 7.
		Assert.InRange(GlobalManager.Instance.GetGeneralInfo(account.generals[generals + 1].generalId).grade_, 4, 7);

		// Without a high draw ticket, the high draw offers the gold charge instead of asking the server.
		Play.Run("click DrawUIControl.drawConfirmButton_");
		Commands.Wait(1f);
		Play.Run("click DrawUIControl.highDrawButton_");
		Assert.Equal("Use gold for a high draw?", Text("PopupControl.msgText_"));
		Commands.Wait(0.5f);
		Assert.Equal(generals + 2, account.generals.Count);
	}

	[Fact]
	public void TenDrawAddsTenGeneralsForItsGold()
	{
		Account account = Play.StartInGame();
		// useGold counts the gold the ten draw spent.
		int generals = account.generals.Count, left = Accounts.START_CASH - Accounts.TEN_DRAW_CASH;

		Play.TenDraw();

		Assert.Equal(generals + 10, account.generals.Count);
		Assert.Equal(left, account.avatar.cash);
		Assert.Equal(Accounts.TEN_DRAW_CASH, account.avatar.useGold);
		Assert.Equal(left, MyAvatar.cash_);
		DrawGeneralSlotControl last = GameScene.Find<DrawUIControl>().drawGeneralSlotControl_[9];
		Assert.True(last.gameObject.activeSelf);
		Assert.StartsWith(GlobalManager.Instance.GetGeneralInfo(account.generals[generals + 9].generalId).name_, last.generalName_.text);

		// The gold left is short of a second ten draw: refused.
		Play.Run("click DrawUIControl.drawConfirmButton_");
		Commands.Wait(1f);
		Play.Run("click DrawUIControl.draw10Button_");
		Play.Run("click PopupControl.confirmButton_");
		Commands.Wait(2f);
		Assert.Equal(generals + 10, account.generals.Count);
		Assert.Equal(left, account.avatar.cash);
		Assert.Contains("Ten general draw refused : " + NOT_ENOUGH_CASH, Play.Log.ToString());
	}

	[Fact]
	public void ExpansionsRaiseTheirLimitsForGoldAndNeedIt()
	{
		// Cash is set to exactly the two expansion prices. After both, only the day's login reward
		// remains, which is short of a stamina refill.
		Account account = Play.StartInGame(0, a => { a.avatar.cash = Accounts.FRIEND_EXPANSION_CASH + Accounts.GENERAL_SLOT_EXPANSION_CASH; a.avatar.stamina = 1; });
		int friendSlots = account.avatar.friendSlotCnt, generalSlots = account.avatar.generalSlotCnt, cash = account.avatar.cash;
		OpenShop();

		Buy(3);
		Buy(2);

		Assert.Equal(friendSlots + 1, account.avatar.friendSlotCnt);
		Assert.Equal(generalSlots + Accounts.GENERAL_SLOT_STEP, account.avatar.generalSlotCnt);
		Assert.Equal(cash - Accounts.FRIEND_EXPANSION_CASH - Accounts.GENERAL_SLOT_EXPANSION_CASH, account.avatar.cash);
		// The label is built with +5, so this assert holds only while GENERAL_SLOT_STEP is 5.
		Assert.StartsWith("General slots (" + (generalSlots + 5) + " ", Text("MenuShopUIManager.slotBarName_[2]"));
		Assert.StartsWith("Friend slots (" + (friendSlots + 1) + " ", Text("MenuShopUIManager.slotBarName_[3]"));

		// With too little gold left (the day's login reward only), a stamina refill is refused and nothing changes.
		Buy(1);
		Assert.Equal(cash - Accounts.FRIEND_EXPANSION_CASH - Accounts.GENERAL_SLOT_EXPANSION_CASH, account.avatar.cash);
		Assert.Equal(1, account.avatar.stamina);
		Assert.Contains("refused : " + NOT_ENOUGH_CASH, Play.Log.ToString());
	}
}
