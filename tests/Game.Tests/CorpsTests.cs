using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

/// <summary>Corps and items: the screens' requests through the game's NetworkManager to the server stand-in.</summary>
public class CorpsTests
{
	/// <summary>The game's NetworkManager, its replies going to a blank handler (the screens' Recv methods need their open screen).</summary>
	static NetworkManager Net()
	{
		// Replies go to a blank object, so no screen's Recv method runs; tests read the server's
		// account or the GlobalManager instead.
		NetworkManager net = GameScene.Find<GameUIManager>().networkManager_;
		net.SetHandler(new GameObject("CorpsTests.handler"));
		return net;
	}

	/// <summary>
	/// Every assertion after a request assumes its reply has arrived within half a second.
	/// </summary>
	static void Reply() { Commands.Wait(0.5f); }

	/// <summary>The active list place (card) that shows the general.</summary>
	static string CardOf(string prefix, long dbId)
	{
		// First throws when no active card shows the general, so the list must already be on the
		// general's grade filter. Only the name is returned, so the click goes by that name.
		return Engine.Objects.First(g => g.name.StartsWith(prefix) && g.activeInHierarchy && g.GetComponents<ScrollItemEventHandler>().Any(h => h.generalDbId_ == dbId)).name;
	}

	/// <summary>Those of the generals that an active list place (card) shows.</summary>
	static List<long> Shown(string prefix, IEnumerable<long> dbIds)
	{
		// Keeps the order given and drops generals with no active card. A caller taking N of them
		// gets fewer when fewer are shown.
		return dbIds.Where(d => Engine.Objects.Any(g => g.name.StartsWith(prefix) && g.activeInHierarchy && g.GetComponents<ScrollItemEventHandler>().Any(h => h.generalDbId_ == d))).ToList();
	}

	static string Label(string name) { return Commands.Find(name, 0).GetComponent<UILabel>().text; }

	/// <summary>Corps menu, general build-up list, the general's card: its full info opens.</summary>
	static void OpenGeneral(long dbId)
	{
		// The build-up list opens on the grade 1 filter, so only a grade-1 general is found here.
		// Other grades need their filter clicked first.
		Play.Run("click GameUIManager.hudMenuButtons_[1]");
		Commands.Wait(1.5f);
		Play.Run("click MenuCorpsUIManager.slotButtons_[0]");
		Commands.Wait(1f);
		Play.Run("click " + CardOf("CorpsList", dbId));
		Commands.Wait(1f);
	}

	/// <summary>
	/// Looked up by the table's generalId, not the account's dbId.
	/// </summary>
	static CorpsGeneralRow Row(int generalId) { return CorpsTables.Get().General(generalId); }

	[Fact]
	public void CorpsListFiltersSortsAndOpensTheFullInfo()
	{
		Account account = Play.StartInGame();
		Play.Run("click GameUIManager.hudMenuButtons_[1]");
		Commands.Wait(1.5f);
		Play.Run("click MenuCorpsUIManager.slotButtons_[0]");
		Commands.Wait(1f);
		// A new account's three generals.
		Assert.Equal("General build-up(3/30)", Label("MenuCorpsUIManager.sideBarNameType2_"));
		// Grade 1 first: the two grade-1 generals; the grade-3 starter under the grade 3 filter.
		Assert.Equal(2, Engine.Objects.Count(g => g.name.StartsWith("CorpsList.card") && g.GetComponent<ScrollItemEventHandler>().generalDbId_ != 0));
		// A filter button's index is the grade minus one.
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
		// generals[1] is grade 1, so the grade 1 filter set above shows its card.
		Play.Run("click " + CardOf("CorpsList", account.generals[1].dbId));
		Commands.Wait(1f);
		Assert.True(GameScene.Find<GeneralInfoRemakeControl>().isShow_);
		Assert.Equal(account.generals[1].dbId, GameScene.Find<GeneralInfoRemakeControl>().currentUnitInfo_.dbId_);
	}

	[Fact]
	public void RemoveFromTheTeamAndExpandTheCorps()
	{
		Account account = Play.StartInGame();
		long third = account.teams[0].generalDbIds[2];
		const string slots = "TeamFormationUIManager.teamFormationSlots_[0].";
		Play.Run("click MenuMainUIManager.teamButton_");
		Commands.Wait(1f);
		Assert.Equal(third, GameScene.Find<TeamFormationUIManager>().teamFormationSlots_[0].slotGeneralDbIds_[2]);
		// Removing the general clears the slot both on the server and in the client's copy, and
		// the slot's remove button goes away.
		Play.Run("click " + slots + "disableGeneralButton_[2]");
		Reply();
		Assert.Equal(0, account.teams[0].generalDbIds[2]);
		Assert.Equal(0, GlobalManager.Instance.myAvatarInfo_g.teamFormations_[0].generalDbIds_[2]);
		Assert.Null(Commands.Find(slots + "disableGeneralButton_[2]", 0));
		Commands.Wait(1f);
		// One expansion takes a new account from three teams to four.
		Play.Run("click " + slots + "expansionButton_");
		Play.Run("click PopupControl.confirmButton_");
		Reply();
		Assert.Equal(4, account.avatar.teamSlotCnt);
		Assert.Equal(4, GlobalManager.Instance.myAvatarInfo_g.teamSlotCnt_);
		// Still in the world corps, the removed general is not offered for sale.
		Play.Run("click GameUIManager.hudMenuButtons_[1]");
		Commands.Wait(1.5f);
		Play.Run("click MenuCorpsUIManager.slotButtons_[2]");
		Commands.Wait(1f);
		// The removed general is still in the world team, which keeps it out of the sale list.
		Play.Run("click MenuCorpsUIManager.gradeFilterButtons_[" + (Row(account.General(third).generalId).grade - 1) + "]");
		Commands.Wait(1f);
		Assert.DoesNotContain(third, GameScene.Find<CorpsGeneralListManager>().generalDbIdList_);
	}

	/// <summary>The team formation list's card of the general, as `NAME N` (its copies share one name).</summary>
	static string FormationCard(long dbId)
	{
		GameObject card = GameScene.Find<TeamFormationUIManager>().generalListManager_.generalItemList_.First(g => g.GetComponent<ScrollItemEventHandler>().generalDbId_ == dbId);
		// The active cards that share the name are counted up to this card, and the click then
		// picks that one.
		return card.name + " " + Engine.Objects.Where(g => g.name == card.name && g.activeInHierarchy).ToList().IndexOf(card);
	}

	[Fact]
	public void SelectTheSecondTeamAndDeployIntoIt()
	{
		Account account = Play.StartInGame();
		long leader = account.generals[0].dbId, general = account.generals[1].dbId;
		// Taken before the team switch: slot control 0 shows whichever team is selected, so it
		// then shows team 2.
		TeamFormationSlotControl shown = GameScene.Find<TeamFormationUIManager>().teamFormationSlots_[0];
		const string change = "click TeamFormationUIManager.teamFormationSlots_[0].generalChangeButton_[3]";
		Play.Run("click MenuMainUIManager.teamButton_");
		Commands.Wait(1f);
		// The team picker: a new account's team 2 has the starter as its leader, so the server is asked to switch.
		Play.Run("click TeamFormationUIManager.sideButtonObj_");
		Play.Run("click " + GameScene.Find<TeamSelectControl>().teamSlotButton_[1].name);
		Reply();
		Assert.Equal(1, account.avatar.selectedTeamSlotIndex);
		// Team 2 starts with only the starter, as its leader.
		Assert.Equal(new long[] { leader, 0, 0, 0 }, shown.slotGeneralDbIds_);
		Commands.Wait(1f);
		Play.Run(change);
		Commands.Wait(1f);
		Play.Run("click " + FormationCard(general));
		Play.Run("click GeneralSimpleInfoConfirmControl.confirmButton_");
		Reply();
		// The general goes to team 2 and keeps its place in team 1.
		Assert.Equal(general, account.teams[1].generalDbIds[3]);
		Assert.Equal(general, account.teams[0].generalDbIds[1]);
		Assert.Equal(general, GlobalManager.Instance.myAvatarInfo_g.teamFormations_[1].generalDbIds_[3]);
		Assert.Equal(general, shown.slotGeneralDbIds_[3]);
		// The leader, already in the team: the code's popup, the team unchanged.
		Commands.Wait(1f);
		Play.Run(change);
		Commands.Wait(1f);
		Play.Run("click " + FormationCard(leader));
		Play.Run("click GeneralSimpleInfoConfirmControl.confirmButton_");
		Reply();
		// A general already in the team is refused. The popup shows the code's message, and slot 3
		// keeps the earlier general.
		Assert.Equal("This general is already in a team.", GameScene.Find<PopupControl>().msgText_.text);
		Assert.Equal(general, account.teams[1].generalDbIds[3]);
	}

	[Fact]
	public void GrowUpToTheMaxLevelThenGradeUp()
	{
		// Four generals of a ten draw (grade 3 and up) give a grade-1 general more than the exp of its max level 10.
		Account account = Play.StartInGame();
		Play.TenDraw();
		var g = account.generals[1];
		OpenGeneral(g.dbId);
		Play.Run("click GeneralInfoRemakeControl.growUpButtonObj_");
		Commands.Wait(1f);
		// Starters are skipped so no deployed general is used as material. At least four drawn
		// generals must be shown for the level to reach 10.
		foreach (long material in Shown("0", account.generals.Skip(Accounts.START_GENERAL_COUNT).Select(m => m.dbId)).Take(4))
		{
			Play.Run("click " + CardOf("0", material));
			Commands.Wait(0.6f);
		}
		Assert.Equal("240 silver needed", Label("GeneralGrowUpUIControl.spendMoneyText_"));
		Play.Run("click GeneralGrowUpUIControl.growUpConfirmButtonObj_");
		// A drawn general of max grade 6 or 7 among them: the code asks first.
		if (Commands.Find("PopupControl.confirmButton_", 0) != null) Play.Run("click PopupControl.confirmButton_");
		Commands.Wait(5f);
		Play.Run("click GeneralGrowUpEventControl.backButton_");
		Commands.Wait(1f);
		Assert.Equal(10, g.level);
		// Exp past the max level is not kept: the total equals the table's total for level 10 at
		// grade 1.
		Assert.Equal(CorpsTables.Get().NeedTotalExp(10, 1), g.totalExp);
		// 3 starters + 10 drawn − 4 materials = 9.
		Assert.Equal(3 + 6, account.generals.Count);
		Assert.StartsWith("Lv.10", Label("GeneralGrowUpUIControl.generalLevelInfoText_"));
		Play.Run("click GeneralGrowUpUIControl.backButtonObj_");
		Commands.Wait(1f);
		Play.Run("click GeneralInfoRemakeControl.gradeUpButtonObj_");
		Commands.Wait(1f);
		Play.Run("click GeneralGradeUpUIControl.gradeUpConfirmButtonObj_");
		Play.Run("click PopupControl.confirmButton_");
		Commands.Wait(5f);
		Play.Run("click GeneralGradeUpEventControl.backButton_");
		Commands.Wait(1f);
		// Grading up changes the general's table id and takes its level back to 1.
		Assert.Equal(102, g.generalId);
		Assert.Equal(1, g.level);
		// 10,000 − 240 for the growth − 1,000 for the grade up = 8,760, as the money label shows.
		Assert.Equal(10000 - 240 - 1000, account.avatar.money);
		Assert.Equal(102, GlobalManager.Instance.GetGeneralUnitInfo(g.dbId).id_);
		Assert.Equal("8,760", Label("MyInfoManager.myMoneyText_"));
	}

	[Fact]
	public void BuildUpBuysTheMissingStoneWithCash()
	{
		Account account = Play.StartInGame();
		long target = account.generals[1].dbId;
		OpenGeneral(target);
		Play.Run("click GeneralInfoRemakeControl.reinforceButtonObj_");
		Commands.Wait(1f);
		Assert.Equal("Cintamani Stone 1 needed (0 owned)", Label("GeneralBuildUpUIControl.spendItemNameText_"));
		Play.Run("click GeneralBuildUpUIControl.buildUpConfirmButtonObj_");
		Reply();
		// With no stone the build-up is refused and the count stays 0.
		Assert.Equal(0, account.General(target).generalUpCnt);
		Commands.Wait(1f);
		Play.Run("click GeneralBuildUpUIControl.allBuyButtonObj_");
		Play.Run("click PopupControl.confirmButton_");
		Commands.Wait(5f);
		Play.Run("click GeneralBuildUpEventControl.backButton_");
		Commands.Wait(1f);
		Assert.Equal(1, account.General(target).generalUpCnt);
		// The missing stone costs 1 cash, and the build-up costs 1,000 silver.
		Assert.Equal(Accounts.START_CASH - 1, account.avatar.cash);
		Assert.Equal(10000 - 1000, account.avatar.money);
		Assert.Equal("+ 1", Label("GeneralBuildUpUIControl.currentBuildUpText_"));
		Assert.Equal((Accounts.START_CASH - 1).ToString(), Label("MyInfoManager.myCashText_"));
	}

	[Fact]
	public void ClassChangeTakesAListedMaterialOfAnotherGradeAndThePriceShown()
	{
		// A ten draw: a target (at its max grade, or of max grade 6 or more, as the starter) and a drawn material
		// of another grade whose max grade is no lower (the list shows no lower one).
		Account account = Play.StartInGame();
		Play.TenDraw();
		var drawn = account.generals.Skip(Accounts.START_GENERAL_COUNT).ToList();
		// The rule for a material the class change list shows: a different grade and a max grade
		// no lower than the target's.
		Func<int, int, bool> fits = (t, m) => Row(m).grade != Row(t).grade && Row(m).maxGrade >= Row(t).maxGrade;
		// First throws when no general of the draw fits, so this test depends on the draw.
		var target = account.generals.First(t => (Row(t.generalId).grade == Row(t.generalId).maxGrade || Row(t.generalId).maxGrade > 5)
			&& drawn.Any(m => m != t && fits(t.generalId, m.generalId)));
		int oldClass = target.unitClass, cash = account.avatar.cash;
		Play.Run("click GameUIManager.hudMenuButtons_[1]");
		Commands.Wait(1.5f);
		Play.Run("click MenuCorpsUIManager.slotButtons_[0]");
		Commands.Wait(1f);
		Play.Run("click MenuCorpsUIManager.gradeFilterButtons_[" + (Row(target.generalId).grade - 1) + "]");
		Commands.Wait(1f);
		Play.Run("click " + CardOf("CorpsList", target.dbId));
		Commands.Wait(1f);
		Play.Run("click GeneralInfoRemakeControl.classChangeButtonObj_");
		string price = Label("ClassChangePopupControl.needCashText_");
		Assert.EndsWith(" gold", price);
		// Button 2 asks for class 3. The class assertion below accepts either 3 or the old class.
		Play.Run("click " + GameScene.Find<ClassChangePopupControl>().classChangeButton_[2].name);
		Commands.Wait(1f);
		// Only a material the list shows can be clicked.
		long material = Shown("0", drawn.Where(m => m != target && fits(target.generalId, m.generalId)).Select(m => m.dbId)).First();
		Play.Run("click " + CardOf("0", material));
		Play.Run("click ClassChangeUIControl.changeConfirmButtonObj_");
		Play.Run("click PopupControl.confirmButton_");
		Commands.Wait(5f);
		Play.Run("click ClassChangeEventControl.backButton_");
		Commands.Wait(1f);
		// The class changes, or the failure event plays and it stays: the material is spent either way.
		Assert.Contains(target.unitClass, new[] { 3, oldClass });
		Assert.Equal(target.unitClass, GlobalManager.Instance.GetGeneralUnitInfo(target.dbId).unitClass_);
		Assert.Null(account.General(material));
		Assert.Null(GlobalManager.Instance.GetGeneralUnitInfo(material));
		// The price label's first word is the cash taken, whether the change succeeds or fails.
		Assert.Equal(cash - int.Parse(price.Split(' ')[0]), account.avatar.cash);
		Assert.Equal(account.avatar.cash.ToString("N0"), Label("MyInfoManager.myCashText_"));
	}

	[Fact]
	public void AbilityPointsSetAndReset()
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
		// Two points placed out of the 20: 20 − 2 = 18.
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
	public void SaleListsOnlyFreeGeneralsAndPaysTheirPrice()
	{
		Account account = Play.StartInGame();
		Play.TenDraw();
		Play.Run("click GameUIManager.hudMenuButtons_[1]");
		Commands.Wait(1.5f);
		Play.Run("click MenuCorpsUIManager.slotButtons_[2]");
		Commands.Wait(1f);
		var sold = account.generals[Accounts.START_GENERAL_COUNT];
		int grade = Row(sold.generalId).grade;
		Play.Run("click MenuCorpsUIManager.gradeFilterButtons_[" + (grade - 1) + "]");
		Commands.Wait(1f);
		// The three deployed generals are not offered, the drawn ones of the grade are.
		Assert.Equal(account.generals.Skip(Accounts.START_GENERAL_COUNT).Count(g => Row(g.generalId).grade == grade), GameScene.Find<CorpsGeneralListManager>().generalDbIdList_.Count);
		Play.Run("click " + CardOf("CorpsList", sold.dbId));
		Play.Run("click GeneralSaleUIManager.saleButtonObj_");
		// Of max grade 6 or 7, the code warns first; then it shows the price.
		if (Row(sold.generalId).maxGrade > 5) Play.Run("click PopupControl.confirmButton_");
		// NumberStyles.Number lets a price like "1,234" with a group separator parse.
		int price = int.Parse(Label("PopupControl.msgText_").Split(' ')[0], System.Globalization.NumberStyles.Number);
		Play.Run("click PopupControl.confirmButton_");
		Commands.Wait(1f);
		Assert.Null(account.General(sold.dbId));
		// 3 starters + 10 drawn − 1 sold = 12.
		Assert.Equal(3 + 9, account.generals.Count);
		Assert.Equal(10000 + price, account.avatar.money);
		Assert.Equal(account.avatar.money.ToString("N0"), Label("MyInfoManager.myMoneyText_"));
		Assert.Null(GlobalManager.Instance.GetGeneralUnitInfo(sold.dbId));
	}

	[Fact]
	public void EquipFromTheFullInfoPutsTheItemInItsSlot()
	{
		Account account = Play.StartInGame();
		var g = account.generals[1];
		var item = account.items[0];
		OpenGeneral(g.dbId);
		Play.Run("click GeneralInfoRemakeControl.equipItemButtonObj_[0]");
		Commands.Wait(1f);
		// First throws unless the item's row is active in the equip list.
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
		// Rows of several lists share names, so the index counts only active rows of that name.
		return "click " + row.name + " " + active.Where(g => g.name == row.name).ToList().IndexOf(row);
	}

	[Fact]
	public void ItemBuildUpRaisesTheItemForMoney()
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
		// The build-up costs 1,000 silver: 10,000 − 1,000 = 9,000.
		Assert.Equal(10000 - 1000, account.avatar.money);
		Assert.Equal("+ 1", Label("ItemBuildUpUIControl.currentBuildUpText_"));
		Assert.Equal("9,000", Label("MyInfoManager.myMoneyText_"));
	}

	[Fact]
	public void ItemSaleSellsThePickedItem()
	{
		// A sword built up to +1 (1,000 silver) sells for its table price, as the popup promises.
		Account account = Play.StartInGame();
		var item = account.items[0];
		// Built up by a direct request, not through the screen, for the same 1,000 silver.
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
		// 10,000 − 1,000 for the build-up + 200 from the sale = 9,200.
		Assert.Equal(10000 - 1000 + 200, account.avatar.money);
		Assert.Equal("9,200", Label("MyInfoManager.myMoneyText_"));
		Assert.Null(GlobalManager.Instance.GetMyItemInfo(item.dbId));
		// After the sale no item is picked.
		Assert.Equal("0/10", Label("ItemSaleUIManager.selectedItemCntText_"));
	}

	[Fact]
	public void SlotClearTakesTheItemOffForCash()
	{
		// The item is equipped on the server before the game scene loads.
		Account account = Play.StartInGame(0, a => a.items[0].usedGeneralDbId = a.generals[1].dbId);
		var item = account.items[0];
		OpenGeneral(account.generals[1].dbId);
		Assert.Equal("Short Sword", Label("GeneralInfoRemakeControl.equipItemNameText_[0]"));
		Play.Run("click GeneralInfoRemakeControl.equipItemOffButtonObj_[0]");
		Play.Run("click PopupControl.confirmButton_");
		Commands.Wait(1f);
		Assert.Equal(0, item.usedGeneralDbId);
		// Taking the item off costs 1 cash.
		Assert.Equal(Accounts.START_CASH - 1, account.avatar.cash);
		Assert.Null(GlobalManager.Instance.GetGeneralUnitInfo(account.generals[1].dbId).equipItemInfos_[0]);
		Assert.Equal((Accounts.START_CASH - 1).ToString(), Label("MyInfoManager.myCashText_"));
	}

	[Fact]
	public void Rules_GrowUpRefusedWithoutMaterialOrMoney()
	{
		Account account = Play.StartInGame();
		// The general leaves both its team and the world team, so it can serve as material.
		account.teams[0].generalDbIds[2] = account.worldTeams[0].generalDbIds[2] = 0;
		var target = account.generals[0];
		// All zero materials: refused.
		Net().SendGeneralGrowUp(target.dbId, 0, 0, 0, 0, 0);
		Reply();
		account.avatar.money = 0;
		// A material but no money: refused, and the material is kept.
		Net().SendGeneralGrowUp(target.dbId, account.generals[2].dbId, 0, 0, 0, 0);
		Reply();
		Assert.Equal(0, target.totalExp);
		Assert.Equal(3, account.generals.Count);
	}

	[Fact]
	public void Rules_ClassChangeRefusedWithoutThePrice()
	{
		Account account = Play.StartInGame();
		var target = account.generals[0];
		// A second general of the same table id, to serve as the material.
		var material = Servers.Game.Accounts.GiveGeneral(account, target.generalId);
		int oldClass = target.unitClass;
		account.avatar.cash = 0;
		// oldClass % 5 + 1 asks for a class other than the current one within 1..5: 5 gives 1, 3
		// gives 4.
		Net().SendChangeClass(target.dbId, oldClass % 5 + 1, material.dbId, 0, 0, 0);
		Reply();
		Assert.NotNull(account.General(material.dbId));
		Assert.Equal(oldClass, target.unitClass);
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
		// From three teams only two of the four requests succeed. Refused ones take no cash: 100 −
		// 2 × 10 = 80.
		Assert.Equal(5, account.avatar.teamSlotCnt);
		Assert.Equal(100 - 2 * 10, account.avatar.cash);
	}
}
