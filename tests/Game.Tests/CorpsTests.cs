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
	public void Job11_RemoveTeamSelectAndExpansion()
	{
		Account account = Play.StartInGame(0, a => a.teams[1].generalDbIds[0] = a.generals[1].dbId);
		long third = account.teams[0].generalDbIds[2];
		const string slots = "TeamFormationUIManager.teamFormationSlots_[0].";
		Play.Run("click MenuMainUIManager.teamButton_");
		Commands.Wait(1f);
		Assert.Equal(third, GameScene.Find<TeamFormationUIManager>().teamFormationSlots_[0].slotGeneralDbIds_[2]);
		Play.Run("click " + slots + "disableGeneralButton_[2]");
		Reply();
		Assert.Equal(0, account.teams[0].generalDbIds[2]);
		Assert.Equal(0, GlobalManager.Instance.myAvatarInfo_g.teamFormations_[0].generalDbIds_[2]);
		Assert.Null(Commands.Find(slots + "disableGeneralButton_[2]", 0));
		// The team picker: team 2 has a leader, so the server is asked to switch.
		Play.Run("click TeamFormationUIManager.sideButtonObj_");
		Play.Run("click " + GameScene.Find<TeamSelectControl>().teamSlotButton_[1].name);
		Reply();
		Assert.Equal(1, account.avatar.selectedTeamSlotIndex);
		Assert.Equal(account.generals[1].dbId, GameScene.Find<TeamFormationUIManager>().teamFormationSlots_[0].slotGeneralDbIds_[0]);
		Commands.Wait(1f);
		Play.Run("click " + slots + "expansionButton_");
		Play.Run("click PopupControl.confirmButton_");
		Reply();
		Assert.Equal(4, account.avatar.teamSlotCnt);
		Assert.Equal(4, GlobalManager.Instance.myAvatarInfo_g.teamSlotCnt_);
	}

	/// <summary>The team formation list's card of the general, as `NAME N` (its copies share one name).</summary>
	static string FormationCard(long dbId)
	{
		GameObject card = GameScene.Find<TeamFormationUIManager>().generalListManager_.generalItemList_.First(g => g.GetComponent<ScrollItemEventHandler>().generalDbId_ == dbId);
		return card.name + " " + Engine.Objects.Where(g => g.name == card.name && g.activeInHierarchy).ToList().IndexOf(card);
	}

	[Fact]
	public void Job11_PlaceAGeneralFromTheListAndRefuseOneInTheTeam()
	{
		Account account = StartWithMaterials();
		long general = account.generals[3].dbId;
		const string change = "click TeamFormationUIManager.teamFormationSlots_[0].generalChangeButton_[3]";
		Play.Run("click MenuMainUIManager.teamButton_");
		Commands.Wait(1f);
		Play.Run(change);
		Commands.Wait(1f);
		Play.Run("click " + FormationCard(general));
		Play.Run("click GeneralSimpleInfoConfirmControl.confirmButton_");
		Reply();
		Assert.Equal(general, account.teams[0].generalDbIds[3]);
		Assert.Equal(general, GlobalManager.Instance.myAvatarInfo_g.teamFormations_[0].generalDbIds_[3]);
		Assert.Equal(general, GameScene.Find<TeamFormationUIManager>().teamFormationSlots_[0].slotGeneralDbIds_[3]);
		// The leader, already in the team: the code's popup, the team unchanged.
		Commands.Wait(1f);
		Play.Run(change);
		Commands.Wait(1f);
		Play.Run("click " + FormationCard(account.generals[0].dbId));
		Play.Run("click GeneralSimpleInfoConfirmControl.confirmButton_");
		Reply();
		Assert.Equal(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_USED_GENERAL_DESC), GameScene.Find<PopupControl>().msgText_.text);
		Assert.Equal(general, account.teams[0].generalDbIds[3]);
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
		// Two grade-4 generals at their max grade: the target and its material.
		Account account = Play.StartInGame(0, a => { Servers.Game.Accounts.GiveGeneral(a, 104); Servers.Game.Accounts.GiveGeneral(a, 193); });
		var target = account.generals[3];
		long material = account.generals[4].dbId;
		Play.Run("click GameUIManager.hudMenuButtons_[1]");
		Commands.Wait(1.5f);
		Play.Run("click MenuCorpsUIManager.slotButtons_[0]");
		Commands.Wait(1f);
		Play.Run("click MenuCorpsUIManager.gradeFilterButtons_[3]");
		Commands.Wait(1f);
		Play.Run("click " + CardOf("CorpsList", target.dbId));
		Commands.Wait(1f);
		Play.Run("click GeneralInfoRemakeControl.classChangeButtonObj_");
		Play.Run("click " + GameScene.Find<ClassChangePopupControl>().classChangeButton_[2].name);
		Commands.Wait(1f);
		Play.Run("click " + CardOf("0", material));
		Play.Run("click ClassChangeUIControl.changeConfirmButtonObj_");
		Play.Run("click PopupControl.confirmButton_");
		Commands.Wait(5f);
		Play.Run("click ClassChangeEventControl.backButton_");
		Commands.Wait(1f);
		Assert.Equal(3, target.unitClass);
		Assert.Null(account.General(material));
		Assert.Equal(3, GlobalManager.Instance.GetGeneralUnitInfo(target.dbId).unitClass_);
		Assert.Null(GlobalManager.Instance.GetGeneralUnitInfo(material));
	}

	[Fact]
	public void Job16_AbilityPointsSetAndReset()
	{
		// The grade-3 starter holds the 20 points of its two grades above the first.
		Account account = Play.StartInGame();
		var g = account.generals[0];
		Play.Run("click GameUIManager.hudMenuButtons_[1]");
		Commands.Wait(1.5f);
		Play.Run("click MenuCorpsUIManager.slotButtons_[0]");
		Commands.Wait(1f);
		Play.Run("click MenuCorpsUIManager.gradeFilterButtons_[2]");
		Commands.Wait(1f);
		Play.Run("click " + CardOf("CorpsList", g.dbId));
		Commands.Wait(1f);
		Play.Run("click GeneralInfoRemakeControl.addButtonObj_");
		Commands.Wait(0.5f);
		Play.Run("click GeneralStatAddControl.plusPointButton[0]");
		Commands.Wait(0.6f);
		Play.Run("click GeneralStatAddControl.plusPointButton[1]");
		Commands.Wait(0.6f);
		Assert.Equal(new[] { 1, 1, 0, 0, 0 }, g.levelPoint);
		Assert.Equal(18, g.levelRemainPoint);
		Assert.EndsWith(": 18", Label("GeneralStatAddControl.remainPoint"));
		// The reset button: the points come back.
		Play.Run("click GeneralStatAddControl.confirmButton");
		Commands.Wait(1f);
		Assert.Equal(0, g.levelPoint.Sum());
		Assert.Equal(20, g.levelRemainPoint);
		Assert.Equal(20, GlobalManager.Instance.GetGeneralUnitInfo(g.dbId).levelRemainPoint_);
		Assert.EndsWith(": 20", Label("GeneralStatAddControl.remainPoint"));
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

	/// <summary>Corps menu, then the menu's slot (1 item build-up, 3 item sale): its item list.</summary>
	static void OpenItems(int slot)
	{
		Play.Run("click GameUIManager.hudMenuButtons_[1]");
		Commands.Wait(1.5f);
		Play.Run("click MenuCorpsUIManager.slotButtons_[" + slot + "]");
		Commands.Wait(1f);
	}

	/// <summary>The click on the active item list row that shows the item (rows of several lists share names).</summary>
	static string ItemRow(long dbId)
	{
		var active = Engine.Objects.Where(g => g.activeInHierarchy).ToList();
		GameObject row = active.First(g => g.GetComponents<ItemManageListItemControl>().Any(c => c.itemDbId_ == dbId));
		return "click " + row.name + " " + active.Where(g => g.name == row.name).ToList().IndexOf(row);
	}

	[Fact]
	public void Job20_ItemBuildUpRaisesTheItemForMoney()
	{
		Account account = Play.StartInGame();
		var item = account.items[0];
		OpenItems(1);
		Play.Run(ItemRow(item.dbId));
		Commands.Wait(1f);
		Assert.Equal("+ 0", Label("ItemBuildUpUIControl.currentBuildUpText_"));
		// No stones: refused, nothing changes.
		Play.Run("click ItemBuildUpUIControl.buildUpConfirmButtonObj_");
		Commands.Wait(1.5f);
		Assert.Equal(0, item.buildUp);
		Play.Run("click ItemBuildUpUIControl.allBuyButtonObj_");
		Play.Run("click PopupControl.confirmButton_");
		Commands.Wait(5f);
		Assert.Equal(1, item.buildUp);
		Assert.Equal(10000 - 1000, account.avatar.money);
		Assert.Equal("+ 1", Label("ItemBuildUpUIControl.currentBuildUpText_"));
		Assert.Equal("9,000", Label("MyInfoManager.myMoneyText_"));
	}

	[Fact]
	public void Job21_ItemSaleSellsThePickedItem()
	{
		// A sword built up to +1 (1,000 silver) sells for its table price, as the popup promises.
		Account account = Play.StartInGame();
		var item = account.items[0];
		Net().SendItemBuildUp(item.dbId, 1);
		Reply();
		Assert.Equal(1, item.buildUp);
		OpenItems(3);
		Play.Run(ItemRow(item.dbId));
		Assert.Equal("1/10", Label("ItemSaleUIManager.selectedItemCntText_"));
		Play.Run("click ItemSaleUIManager.saleButtonObj_");
		Assert.Equal("200 silver will be received.", Label("PopupControl.msgText_"));
		Play.Run("click PopupControl.confirmButton_");
		Commands.Wait(1f);
		Assert.Null(account.Item(item.dbId));
		Assert.Equal(10000 - 1000 + 200, account.avatar.money);
		Assert.Equal("9,200", Label("MyInfoManager.myMoneyText_"));
		Assert.Null(GlobalManager.Instance.GetMyItemInfo(item.dbId));
		Assert.Equal("0/10", Label("ItemSaleUIManager.selectedItemCntText_"));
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
