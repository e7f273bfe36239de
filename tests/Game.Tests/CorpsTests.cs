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

	static int Grade(int generalId) { return CorpsTables.Get().General(generalId).grade; }

	[Fact]
	public void Job10_CorpsMenuListsAndSortsTheGenerals()
	{
		Account account = Play.StartInGame();
		Play.Run("click GameUIManager.hudMenuButtons_[1]");
		Commands.Wait(1.5f);
		Assert.Equal(GameUIManager.MenuState.CorpsMenu, GameScene.Find<GameUIManager>().menuState_);
		Assert.Equal(account.generals.Count, GlobalManager.Instance.myGeneralUnitList_g.Count);
		GlobalManager.Instance.SortGeneralListByLevel(true);
		var levels = GlobalManager.Instance.myGeneralUnitList_g.Select(u => u.level_).ToList();
		Assert.Equal(levels.OrderByDescending(l => l), levels);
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
	public void Job12_GrowUpRaisesLevelAndExpForMoney()
	{
		Account account = Play.StartInGame();
		var target = account.generals[0];
		long material = account.generals[2].dbId;
		account.teams[0].generalDbIds[2] = account.worldTeams[0].generalDbIds[2] = 0;
		int money = account.avatar.money;
		Net().SendGeneralGrowUp(target.dbId, material, 0, 0, 0, 0);
		Reply();
		Assert.True(target.totalExp > 0);
		Assert.Equal(target.totalExp, GlobalManager.Instance.networkGeneralGrowUpExp_g);
		Assert.Equal(target.level, GlobalManager.Instance.networkGeneralGrowUpLevel_g);
		Assert.True(account.avatar.money < money);
		Assert.Null(account.General(material));
	}

	[Fact]
	public void Job13_GradeUpNeedsTheGradesMaxLevel()
	{
		Account account = Play.StartInGame();
		var g = account.generals.First(x => Grade(x.generalId) < CorpsTables.Get().General(x.generalId).maxGrade);
		int id = g.generalId;
		account.avatar.money = 1000000;
		Net().SendGeneralGradeUp(g.dbId, 0, 0);
		Reply();
		Assert.Equal(id, g.generalId);
		g.level = Grade(id) * 10;
		Net().SendGeneralGradeUp(g.dbId, 0, 0);
		Reply();
		Assert.Equal(Grade(id) + 1, Grade(g.generalId));
		Assert.Equal(1, g.level);
		Assert.Equal(g.generalId, GlobalManager.Instance.networkGeneralGradeUpInfo_g.generalId_);
	}

	[Fact]
	public void Job14_BuildUpWithCashForTheStone()
	{
		Account account = Play.StartInGame();
		var g = account.generals.First(x => Grade(x.generalId) == 1);
		int cash = account.avatar.cash;
		Net().SendGeneralBuildUp(g.dbId, 0);
		Reply();
		Assert.Equal(0, g.generalUpCnt);
		Net().SendGeneralBuildUp(g.dbId, 1);
		Reply();
		Assert.Equal(1, g.generalUpCnt);
		Assert.Equal(cash - 1, account.avatar.cash);
		Assert.Equal(cash - 1, GlobalManager.Instance.myAvatarInfo_g.cash_);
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
	public void Job17_SaleRefusesADeployedGeneralAndPaysForTheRest()
	{
		Account account = Play.StartInGame();
		long deployed = account.teams[0].generalDbIds[0];
		Net().SendGeneralSell(deployed, 0, 0, 0, 0, 0, 0, 0, 0, 0);
		Reply();
		Assert.NotNull(account.General(deployed));
		account.teams[0].generalDbIds[2] = account.worldTeams[0].generalDbIds[2] = 0;
		long free = account.generals[2].dbId;
		int money = account.avatar.money;
		Net().SendGeneralSell(free, 0, 0, 0, 0, 0, 0, 0, 0, 0);
		Reply();
		Assert.Null(account.General(free));
		Assert.True(account.avatar.money > money);
		Assert.Equal(account.avatar.money, GlobalManager.Instance.myAvatarInfo_g.money_);
	}

	[Fact]
	public void Job19_EquipPutsTheItemInItsSlot()
	{
		Account account = Play.StartInGame();
		var g = account.generals[0];
		var item = account.items[0];
		Net().SendItemEquip(g.dbId, item.dbId);
		Reply();
		Assert.Equal(g.dbId, item.usedGeneralDbId);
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
		Account account = Play.StartInGame();
		var item = account.items[0];
		var g = account.generals[0];
		item.usedGeneralDbId = g.dbId;
		int cash = account.avatar.cash;
		Net().SendItemSlotClear(g.dbId, item.dbId);
		Reply();
		Assert.Equal(0, item.usedGeneralDbId);
		Assert.Equal(cash - 1, account.avatar.cash);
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
