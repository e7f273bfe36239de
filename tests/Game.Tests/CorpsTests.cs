using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

/// <summary>Corps and items (jobs 10-22): the screens' requests through the game's NetworkManager to the server stand-in.</summary>
public class CorpsTests
{
	/// <summary>The game's NetworkManager, its replies going to a blank handler (the screens' Recv methods need their open screen).</summary>
	static NetworkManager Net()
	{
		NetworkManager net = GameScene.Find<GameUIManager>().networkManager_;
		net.SetHandler(new GameObject("CorpsTests.handler"));
		return net;
	}

	static void Reply() { Commands.Wait(0.5f); }

	/// <summary>A new account with two more grade-1 generals of its nation, outside every team.</summary>
	static Account StartWithMaterials()
	{
		return Play.StartInGame(0, a => { Servers.Game.Accounts.GiveGeneral(a, 270); Servers.Game.Accounts.GiveGeneral(a, 367); });
	}

	/// <summary>The active list place (card) that shows the general.</summary>
	static string CardOf(string prefix, long dbId)
	{
		return Engine.Objects.First(g => g.name.StartsWith(prefix) && g.activeInHierarchy && g.GetComponents<ScrollItemEventHandler>().Any(h => h.generalDbId_ == dbId)).name;
	}

	static string Label(string name) { return Commands.Find(name, 0).GetComponent<UILabel>().text; }

	/// <summary>Corps menu, general build-up list, the general's card: its full info opens.</summary>
	static void OpenGeneral(long dbId)
	{
		Play.Run("click GameUIManager.hudMenuButtons_[1]");
		Commands.Wait(1.5f);
		Play.Run("click MenuCorpsUIManager.slotButtons_[0]");
		Commands.Wait(1f);
		Play.Run("click " + CardOf("CorpsList", dbId));
		Commands.Wait(1f);
	}

	static int Grade(int generalId) { return CorpsTables.Get().General(generalId).grade; }

	[Fact]
	public void Job10_CorpsListFiltersSortsAndOpensTheFullInfo()
	{
		Account account = StartWithMaterials();
		Play.Run("click GameUIManager.hudMenuButtons_[1]");
		Commands.Wait(1.5f);
		Play.Run("click MenuCorpsUIManager.slotButtons_[0]");
		Commands.Wait(1f);
		Assert.Equal("General build-up(5/30)", Label("MenuCorpsUIManager.sideBarNameType2_"));
		// Grade 1 first: the four grade-1 generals; the grade-3 starter under the grade 3 filter.
		Assert.Equal(4, Engine.Objects.Count(g => g.name.StartsWith("CorpsList.card") && g.GetComponent<ScrollItemEventHandler>().generalDbId_ != 0));
		Play.Run("click MenuCorpsUIManager.gradeFilterButtons_[2]");
		Commands.Wait(1f);
		Assert.Equal("[00ff00]Arden", Commands.Find("CorpsList.card[0][0]", 0).GetComponent<CardDeckControl>().cardNameText_.text);
		Play.Run("click MenuCorpsUIManager.gradeFilterButtons_[0]");
		Commands.Wait(1f);
		Play.Run("click MenuCorpsUIManager.orderButton_");
		Assert.Equal("Ascending", Label("MenuCorpsUIManager.orderButtonText_"));
		var names = GlobalManager.Instance.myGeneralUnitList_g.Select(u => u.generalName_).ToList();
		GlobalManager.Instance.SortGeneralListByLevel(true);
		var levels = GlobalManager.Instance.myGeneralUnitList_g.Select(u => u.level_).ToList();
		Assert.Equal(levels.OrderByDescending(l => l), levels);
		Commands.Wait(1f);
		Play.Run("click " + CardOf("CorpsList", account.generals[1].dbId));
		Commands.Wait(1f);
		Assert.True(GameScene.Find<GeneralInfoRemakeControl>().isShow_);
		Assert.Equal(account.generals[1].dbId, GameScene.Find<GeneralInfoRemakeControl>().currentUnitInfo_.dbId_);
	}

	[Fact]
	public void Job11_DeployTeamSelectAndExpansion()
	{
		Account account = Play.StartInGame();
		long third = account.teams[0].generalDbIds[2];
		Net().SendGeneralDepoly(third, 0, 1, 3);
		Reply();
		Assert.Equal(0, account.teams[0].generalDbIds[2]);
		Assert.Equal(0, GlobalManager.Instance.myAvatarInfo_g.teamFormations_[0].generalDbIds_[2]);
		Net().SendGeneralDepoly(0, third, 2, 1);
		Reply();
		Assert.Equal(third, account.teams[1].generalDbIds[0]);
		Net().SendTeamSelect(2);
		Reply();
		Assert.Equal(1, account.avatar.selectedTeamSlotIndex);
		Net().SendCorpsExpansion();
		Reply();
		Assert.Equal(4, account.avatar.teamSlotCnt);
		Assert.Equal(4, GlobalManager.Instance.myAvatarInfo_g.teamSlotCnt_);
	}

	[Fact]
	public void Job12_GrowUpSpendsPickedGeneralsForLevelAndExp()
	{
		Account account = StartWithMaterials();
		long target = account.generals[1].dbId;
		OpenGeneral(target);
		Play.Run("click GeneralInfoRemakeControl.growUpButtonObj_");
		Commands.Wait(1f);
		Play.Run("click " + CardOf("0", account.generals[3].dbId));
		Commands.Wait(0.6f);
		Play.Run("click " + CardOf("0", account.generals[4].dbId));
		Assert.Equal("EXP gained 186", Label("GeneralGrowUpUIControl.getExpText_"));
		Assert.Equal("120 silver needed", Label("GeneralGrowUpUIControl.spendMoneyText_"));
		Play.Run("click GeneralGrowUpUIControl.growUpConfirmButtonObj_");
		Commands.Wait(5f);
		Play.Run("click GeneralGrowUpEventControl.backButton_");
		Commands.Wait(1f);
		Assert.Equal(186, account.General(target).totalExp);
		Assert.Equal(4, account.General(target).level);
		Assert.Equal(3, account.generals.Count);
		Assert.Equal(10000 - 120, account.avatar.money);
		Assert.StartsWith("Lv.4", Label("GeneralGrowUpUIControl.generalLevelInfoText_"));
		Assert.Equal("9,880", Label("MyInfoManager.myMoneyText_"));
	}

	[Fact]
	public void Job13_GradeUpAtTheGradesMaxLevel()
	{
		Account account = StartWithMaterials();
		var g = account.generals[1];
		OpenGeneral(g.dbId);
		Play.Run("click GeneralInfoRemakeControl.gradeUpButtonObj_");
		Commands.Wait(1f);
		Play.Run("click GeneralGradeUpUIControl.gradeUpConfirmButtonObj_");
		Play.Run("click PopupControl.confirmButton_");
		Commands.Wait(1f);
		// Level 1 of 10: the code's popup, nothing sent.
		Assert.Equal(101, g.generalId);
		Play.Run("click PopupControl.onlyConfirmButton_");
		g.level = 10;
		GlobalManager.Instance.GetGeneralUnitInfo(g.dbId).level_ = 10;
		Commands.Wait(1f);
		Play.Run("click GeneralGradeUpUIControl.gradeUpConfirmButtonObj_");
		Play.Run("click PopupControl.confirmButton_");
		Commands.Wait(5f);
		Play.Run("click GeneralGradeUpEventControl.backButton_");
		Commands.Wait(1f);
		Assert.Equal(102, g.generalId);
		Assert.Equal(1, g.level);
		Assert.Equal(10000 - 1000, account.avatar.money);
		Assert.Equal(102, GlobalManager.Instance.GetGeneralUnitInfo(g.dbId).id_);
		Assert.Equal("9,000", Label("MyInfoManager.myMoneyText_"));
	}

	[Fact]
	public void Job14_BuildUpBuysTheMissingStoneWithCash()
	{
		Account account = StartWithMaterials();
		long target = account.generals[1].dbId;
		OpenGeneral(target);
		Play.Run("click GeneralInfoRemakeControl.reinforceButtonObj_");
		Commands.Wait(1f);
		Play.Run("click GeneralBuildUpUIControl.buildUpConfirmButtonObj_");
		Reply();
		Assert.Equal(0, account.General(target).generalUpCnt);
		Commands.Wait(1f);
		Play.Run("click GeneralBuildUpUIControl.allBuyButtonObj_");
		Play.Run("click PopupControl.confirmButton_");
		Commands.Wait(5f);
		Play.Run("click GeneralBuildUpEventControl.backButton_");
		Commands.Wait(1f);
		Assert.Equal(1, account.General(target).generalUpCnt);
		Assert.Equal(54, account.avatar.cash);
		Assert.Equal(10000 - 1000, account.avatar.money);
		Assert.Equal("+ 1", Label("GeneralBuildUpUIControl.currentBuildUpText_"));
		Assert.Equal("54", Label("MyInfoManager.myCashText_"));
	}

	[Fact]
	public void Job15_ClassChangeSpendsAMaterialOfTheSameGrade()
	{
		Account account = Play.StartInGame();
		account.teams[0].generalDbIds[2] = account.worldTeams[0].generalDbIds[2] = 0;
		var target = account.generals[0];
		var material = account.generals[2];
		bool sameGrade = Grade(target.generalId) == Grade(material.generalId);
		int before = target.unitClass;
		Net().SendChangeClass(target.dbId, 3, material.dbId, 0, 0, 0);
		Reply();
		Assert.Equal(sameGrade ? 3 : before, target.unitClass);
		Assert.Equal(sameGrade, account.General(material.dbId) == null);
	}

	[Fact]
	public void Job16_AbilityPointsSetAndReset()
	{
		Account account = Play.StartInGame();
		var g = account.generals[0];
		g.levelRemainPoint = 10;
		Net().SendAbilitySetting(g.dbId, 3, 2, 0, 0, 0, 5);
		Reply();
		Assert.Equal(new[] { 3, 2, 0, 0, 0 }, g.levelPoint);
		Assert.Equal(5, g.levelRemainPoint);
		Net().SendAbilitySetting(g.dbId, 9, 9, 0, 0, 0, 5);
		Reply();
		Assert.Equal(3, g.levelPoint[0]);
		Net().SendAbilityReset(g.dbId);
		Reply();
		Assert.Equal(10, g.levelRemainPoint);
		Assert.Equal(0, g.levelPoint.Sum());
	}

	[Fact]
	public void Job17_SaleListsOnlyFreeGeneralsAndPaysTheirPrice()
	{
		Account account = StartWithMaterials();
		Play.Run("click GameUIManager.hudMenuButtons_[1]");
		Commands.Wait(1.5f);
		Play.Run("click MenuCorpsUIManager.slotButtons_[2]");
		Commands.Wait(1f);
		// The three deployed generals are not offered.
		Assert.Equal(2, GameScene.Find<CorpsGeneralListManager>().generalDbIdList_.Count);
		long sold = account.generals[3].dbId;
		Play.Run("click " + CardOf("CorpsList", sold));
		Play.Run("click GeneralSaleUIManager.saleButtonObj_");
		Play.Run("click PopupControl.confirmButton_");
		Commands.Wait(1f);
		Assert.Null(account.General(sold));
		Assert.Equal(4, account.generals.Count);
		Assert.Equal(10000 + 501, account.avatar.money);
		Assert.Equal("10,501", Label("MyInfoManager.myMoneyText_"));
		Assert.Null(GlobalManager.Instance.GetGeneralUnitInfo(sold));
	}

	[Fact]
	public void Job19_EquipFromTheFullInfoPutsTheItemInItsSlot()
	{
		Account account = Play.StartInGame();
		var g = account.generals[1];
		var item = account.items[0];
		OpenGeneral(g.dbId);
		Play.Run("click GeneralInfoRemakeControl.equipItemButtonObj_[0]");
		Commands.Wait(1f);
		Play.Run("click " + Engine.Objects.First(o => o.activeInHierarchy && o.GetComponents<ItemFormationListItemControl>().Any(h => h.itemDbId_ == item.dbId)).name);
		Commands.Wait(1f);
		Play.Run("click ItemEquipPopupControl.confirmButton_");
		Commands.Wait(2f);
		Assert.Equal(g.dbId, item.usedGeneralDbId);
		Assert.Equal(item.dbId, GlobalManager.Instance.GetGeneralUnitInfo(g.dbId).equipItemInfos_[0].dbId_);
		Assert.Equal("Short Sword", Label("GeneralInfoRemakeControl.equipItemNameText_[0]"));
	}

	[Fact]
	public void Job20_ItemBuildUpRaisesTheItemForMoney()
	{
		Account account = Play.StartInGame();
		var item = account.items[0];
		int money = account.avatar.money;
		Net().SendItemBuildUp(item.dbId, 1);
		Reply();
		Assert.Equal(1, item.buildUp);
		Assert.Equal(money - 1000, account.avatar.money);
	}

	[Fact]
	public void Job21_ItemSaleRefusesAnEquippedItem()
	{
		Account account = Play.StartInGame();
		account.items[0].usedGeneralDbId = account.generals[0].dbId;
		Net().SendItemSell(account.items[0].dbId, 0, 0, 0, 0, 0, 0, 0, 0, 0);
		Reply();
		Assert.Equal(3, account.items.Count);
		long sold = account.items[1].dbId;
		int money = account.avatar.money;
		Net().SendItemSell(sold, 0, 0, 0, 0, 0, 0, 0, 0, 0);
		Reply();
		Assert.Null(account.Item(sold));
		Assert.True(account.avatar.money > money);
	}

	[Fact]
	public void Job22_SlotClearTakesTheItemOffForCash()
	{
		Account account = Play.StartInGame(0, a => a.items[0].usedGeneralDbId = a.generals[1].dbId);
		var item = account.items[0];
		OpenGeneral(account.generals[1].dbId);
		Assert.Equal("Short Sword", Label("GeneralInfoRemakeControl.equipItemNameText_[0]"));
		Play.Run("click GeneralInfoRemakeControl.equipItemOffButtonObj_[0]");
		Play.Run("click PopupControl.confirmButton_");
		Commands.Wait(1f);
		Assert.Equal(0, item.usedGeneralDbId);
		Assert.Equal(54, account.avatar.cash);
		Assert.Null(GlobalManager.Instance.GetGeneralUnitInfo(account.generals[1].dbId).equipItemInfos_[0]);
		Assert.Equal("54", Label("MyInfoManager.myCashText_"));
	}

	[Fact]
	public void Rules_GrowUpRefusedWithoutMaterialOrMoney()
	{
		Account account = Play.StartInGame();
		account.teams[0].generalDbIds[2] = account.worldTeams[0].generalDbIds[2] = 0;
		var target = account.generals[0];
		Net().SendGeneralGrowUp(target.dbId, 0, 0, 0, 0, 0);
		Reply();
		account.avatar.money = 0;
		Net().SendGeneralGrowUp(target.dbId, account.generals[2].dbId, 0, 0, 0, 0);
		Reply();
		Assert.Equal(0, target.totalExp);
		Assert.Equal(3, account.generals.Count);
	}

	[Fact]
	public void Rules_CorpsExpansionStopsAtFiveTeams()
	{
		Account account = Play.StartInGame();
		account.avatar.cash = 100;
		for (int i = 0; i < 4; i++)
		{
			Net().SendCorpsExpansion();
			Reply();
		}
		Assert.Equal(5, account.avatar.teamSlotCnt);
		Assert.Equal(100 - 2 * 10, account.avatar.cash);
	}
}
