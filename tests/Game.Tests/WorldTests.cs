using System;
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// The world, from the main menu's world button. The castles are the server's, shared by the
/// tests: each test uses its own castles (the castle table gives state 1 castles 1-3 and state 2 castles 4-6;
/// they start with the nation of their state, Wei and Shu).
/// </summary>
public class WorldTests
{
	static Accounts Accounts { get { return Servers.Game.Accounts; } }

	static string Shown(string name, int n = 0)
	{
		return NGUIInput.Shown(Commands.Find(name, n));
	}

	/// <summary>The world hub, as the world button opens it.</summary>
	static void OpenWorld()
	{
		Play.Run("click GameUIManager.hudMenuButtons_[4]");
		Play.Until(() => Commands.Find("WorldMainUIManager.slotButtons_[0]", 0) != null, 5f);
	}

	/// <summary>A castle on its state's map, from the hub's world map.</summary>
	static void OpenCastle(int state, int castleId)
	{
		Play.Run("click WorldMainUIManager.slotButtons_[1]");
		PickCastle(state, castleId);
	}

	/// <summary>A castle on its state's map, from the world map.</summary>
	static void PickCastle(int state, int castleId)
	{
		// State and castle buttons are 0-based. State 1 is stateButton_[0], and castle 4 is
		// castleButtons_[3].
		Play.Until(() => Commands.Find("WorldMapUIControl.stateButton_[" + (state - 1) + "]", 0) != null, 5f);
		Commands.Wait(0.6f);
		Play.Run("click WorldMapUIControl.stateButton_[" + (state - 1) + "]");
		Play.Until(() => Commands.Find("WorldStateMapUIControl.castleButtons_[" + (castleId - 1) + "]", 0) != null, 5f);
		Commands.Wait(0.6f);
		Play.Run("click WorldStateMapUIControl.castleButtons_[" + (castleId - 1) + "]");
		// Waits until the detail info carries this castle's id, so the castle buttons act on the
		// right castle.
		Play.Until(() => GlobalManager.Instance.worldCastleDetailInfo_g.castleId_ == castleId, 5f);
		Commands.Wait(0.6f);
	}

	/// <summary>One of the castle's five buttons: info, rank, defence record, attack or defence, affairs.</summary>
	static void CastleButton(int index)
	{
		Play.Run("click WorldStateMapUIControl.stateSlotButtons_[" + index + "]");
		Commands.Wait(0.6f);
	}

	static void Confirm()
	{
		Play.Until(() => Commands.Find("PopupControl.confirmButton_", 0) != null, 5f);
		Play.Run("click PopupControl.confirmButton_");
		Commands.Wait(1f);
	}

	/// <summary>Runs the battle on the field to its end: a win ends it, a loss is given up on the continue panel.</summary>
	static void FightToTheEnd(Func<bool> ended)
	{
		ContinueUIControl continueUI = GameScene.Find<ContinueUIControl>();
		// Stops on a win or on the continue panel, whichever comes first. ended() is checked again
		// because either may have stopped the wait.
		Play.Until(() => ended() || continueUI.isShowContinue_, 600f);
		if (ended()) return;
		Play.Run("click ContinueUIControl.cancelButton_");
		Play.Until(ended, 5f);
	}

	[Fact]
	public void WorldMapShowsCastlesByNation_CastleInfoAndStipend()
	{
		Account account = Play.StartInGame();
		OpenWorld();
		Play.Run("click WorldMainUIManager.slotButtons_[1]");
		Play.Until(() => Commands.Find("WorldMapUIControl.dayPayButton_", 0) != null, 5f);
		Assert.Equal("NationIconW", Shown("WorldMapUIControl.nationIcon_[0]"));
		Assert.Equal("NationIconO", Shown("WorldMapUIControl.nationIcon_[2]"));
		Assert.Equal("Btn_Castle_WarZone", Shown("WorldMapUIControl.stateButtonBgImage_[0]"));

		int money = account.avatar.money;
		Play.Run("click WorldMapUIControl.dayPayButton_");
		Commands.Wait(1f);
		Assert.Equal(money + Accounts.STIPEND_BASE + Accounts.STIPEND_PER_LEVEL * account.avatar.level, account.avatar.money);
		Assert.Equal(account.avatar.money, GlobalManager.Instance.myAvatarInfo_g.money_);
		Play.Run("click PopupControl.onlyConfirmButton_");

		Play.Run("click WorldMapUIControl.stateButton_[0]");
		Commands.Wait(0.6f);
		Play.Run("click WorldStateMapUIControl.castleButtons_[0]");
		Play.Until(() => Shown("WorldStateMapUIControl.bottomInfoText1_").StartsWith("Ashford"), 5f);
		Commands.Wait(0.6f);
		CastleButton(0);
		// Castle 1 of the shared server is used only by this test, so it starts with 0 guards.
		Assert.Contains(": 0/", Shown("CastleInfoUIControl.defenseCntText_"));
		Assert.Equal("Lv.1", Shown("CastleInfoUIControl.affairsLevelText_[0]"));
	}

	[Fact]
	public void CorpsAndGuardDeploy_Reinforcement_CastleAttackWonTakesTheCastle()
	{
		Account account = Play.StartInGame();
		// Castle 4 starts with nation 1; no other test on the shared server attacks it. The win
		// below turns it to nation 0.
		Assert.Equal(1, Accounts.Castle(4).nation);
		OpenWorld();

		// The world corps: the third place emptied.
		Play.Run("click WorldMainUIManager.sideButtonObj_");
		Play.Until(() => Commands.Find("WorldTeamFormationUIControl.disableGeneralButton_[2]", 0) != null, 5f);
		Commands.Wait(0.6f);
		Play.Run("click WorldTeamFormationUIControl.disableGeneralButton_[2]");
		// Waits on the server's copy of the corps first, then checks the client's copy.
		Play.Until(() => account.worldTeams[0].generalDbIds[2] == 0, 5f);
		Commands.Wait(0.6f);
		Assert.Equal(0, GlobalManager.Instance.myAvatarInfo_g.worldTeamFormations_[0].generalDbIds_[2]);
		Assert.NotEqual(0, account.worldTeams[0].generalDbIds[0]);
		Play.Run("click WorldTeamFormationUIControl.leftSideButton_");
		Commands.Wait(1f);

		// A guard posted at a castle of the nation, and a backup corps called there.
		OpenCastle(1, 2);
		CastleButton(3);
		Play.Run("click CastleAttackUIControl.defenseDepolyButton_");
		Commands.Wait(1f);
		// currentPostCastleIndex holds the castle id (2), not a 0-based index.
		Assert.Equal(2, account.avatar.currentPostCastleIndex);
		Assert.Contains(account, Accounts.Castle(2).guards);
		Assert.Equal(2, GlobalManager.Instance.myAvatarInfo_g.currentPostCastleIndex_);
		Play.Run("click PopupControl.onlyConfirmButton_");
		int backups = Accounts.Castle(2).backups;
		Play.Run("click CastleAttackUIControl.callHelpCorpsButton_");
		Commands.Wait(1f);
		Assert.Equal(backups + 1, Accounts.Castle(2).backups);
		// One reinforcement is used, out of REINFORCEMENTS_A_DAY.
		Assert.Equal(Accounts.REINFORCEMENTS_A_DAY - 1, account.avatar.worldCorpsReinforcementCnt);
		Assert.EndsWith(": " + (Accounts.REINFORCEMENTS_A_DAY - 1), Shown("CastleAttackUIControl.helpCorpsCntText_"));
		Play.Run("click PopupControl.onlyConfirmButton_");
		Play.Run("click CastleAttackUIControl.closeButton_");
		Commands.Wait(0.6f);

		// The attack on another nation's castle, its battle won.
		Play.Run("click WorldStateMapUIControl.backButton_");
		PickCastle(2, 4);
		CastleButton(3);
		Play.Until(() => Commands.Find("BattleReadyUIManager.battleStartButton_", 0) != null, 5f);
		Commands.Wait(0.5f);
		Play.Run("click BattleReadyUIManager.battleStartButton_");
		GameFieldManager field = GameScene.Find<GameFieldManager>();
		Play.Until(() => field.bStart_, 10f);
		Assert.Equal(5, GlobalManager.Instance.worldNetworkUnitList_g.Count);
		Assert.Equal(4, account.attackCastleId);

		// Each of the battle's levels won by the enemy gate's fall: the castle is the attacker's nation's, with the rank point the result shows.
		for (int level = 0; level < field.currentMissionMaxLevel_; level++)
		{
			Play.Until(() => field.bStart_ && field.enemyBuildingList_.Any(b => b.buildingHP_ > 0), 15f);
			field.enemyBuildingList_.Where(b => b.buildingType_ == GlobalScript.BUILDING_TYPE_Gate).ToList().ForEach(b => b.buildingHP_ = 0);
			Play.Until(() => !field.bStart_, 5f);
		}
		Play.Until(() => account.battles.Count == 1, 10f);
		Assert.Equal(1, account.battles.Single().record.result);
		Assert.Equal(0, Accounts.Castle(4).nation);
		// The ?. comparison with true covers the label not being found yet (null).
		Play.Until(() => Shown("ResultUIManager.worldRankPointText_")?.EndsWith(" +1") == true, 10f);
		Assert.Equal(1, account.avatar.worldTotalRankPoint);
		Assert.EndsWith(" +1", Shown("ResultUIManager.worldGetDragonBallText_"));
		Assert.Equal(1, account.avatar.itemCintamaniCnt);
		Assert.Equal(1, GlobalManager.Instance.myAvatarInfo_g.itemCintamaniCnt_);
		// The result names the nation that held the castle in the battle; once it is closed the castle is the winner's.
		Assert.Equal("Kingdom of Shu Ji Province Dunhollow under attack", Shown("ResultUIManager.missionCategoryName_"));
		Assert.StartsWith("Opponent : [Shu]", Shown("ResultUIManager.epAndStageText_"));
		Play.Run("click ResultUIManager.closeButton_");
		// The client's castle table shows the new owner only after the result is closed.
		Play.Until(() => GlobalManager.Instance.castleTable_g[4].ownNation_ == 0, 5f);
		Play.Until(() => Commands.Find("WorldStateMapUIControl.castleButtons_[3]", 0) != null, 5f);
	}

	[Fact]
	public void InternalAffairsRaiseTheCastle_AndTheRanksShowTheServersOfficers()
	{
		Account account = Play.StartInGame(setup: a =>
		{
			// One million points puts this account first in the nation and total ranks, shown as
			// "1,000,000".
			a.avatar.worldTotalRankPoint = 1000000;
			a.avatar.worldWeekRankPoint = 1000000;
		});
		OpenWorld();
		OpenCastle(1, 3);
		CastleButton(4);
		int money = account.avatar.money;
		Play.Run("click CastleAffairsUIControl.normalConfirmButton_");
		Confirm();
		Assert.Equal(2, Accounts.Castle(3).affairs[0]);
		// Raising affairs to level 2 costs 2 × AFFAIRS_MONEY.
		Assert.Equal(money - 2 * Accounts.AFFAIRS_MONEY, account.avatar.money);
		Assert.Equal("Lv.2", Shown("CastleAffairsUIControl.affairsLevelButtonText_[0]"));
		Play.Run("click PopupControl.onlyConfirmButton_");
		Play.Run("click CastleAffairsUIControl.closeButton_");
		Commands.Wait(0.6f);

		// The castle's rank list: its guards, the account posted there first.
		Accounts.DeployGuard(account, 3, 1, DateTime.UtcNow);
		CastleButton(1);
		Play.Until(() => Shown("CastleRankUIControl.rankItem_(Clone).idText_") == account.avatar.nickName, 5f);
		Play.Run("click CastleRankUIControl.closeButton_");
		Commands.Wait(0.6f);

		// The world rank: the nation's officers, the account first with its points.
		Play.Run("click WorldStateMapUIControl.backButton_");
		Commands.Wait(1f);
		Play.Run("click WorldMapUIControl.sideButtonObj_");
		Play.Until(() => GlobalManager.Instance.worldNationRankList_g.Count > 0, 5f);
		WorldRankListInfo first = GlobalManager.Instance.worldNationRankList_g[0];
		Assert.Equal(account.avatar.nickName, first.name_);
		Assert.Equal(1, first.rankId_);
		Assert.Equal(1, GlobalManager.Instance.myAvatarInfo_g.worldRankId_);
		Assert.Contains(Commands.Show().Split('\n'), line => line.EndsWith(": " + account.avatar.nickName));
		// The total tab, then help and back: the rows stay the total ranking's.
		Play.Run("click WorldRankUIControl.rankTabButton_");
		Play.Until(() => GlobalManager.Instance.worldNationRankList_g.Count > 0, 5f);
		Commands.Wait(0.6f);
		Play.Run("click WorldRankUIControl.helpButton_");
		Commands.Wait(0.6f);
		Play.Run("click WorldRankUIControl.helpButton_");
		Assert.Equal("1 " + GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_RANK_POSITION), Shown("WorldRankUIControl.rankItem_(Clone).rankTitleText_"));

		// The nation mission rank, from the missions' nation tab: the nation's best, the account first.
		Play.Run("click GameUIManager.hudMenuButtons_[0]");
		Commands.Wait(1.5f);
		Play.Run("click MenuMainUIManager.menuButtons_[3]");
		Play.Until(() => Commands.Find("MenuMissionUIManager.sideButtonObj_", 0) != null, 5f);
		Commands.Wait(1f);
		Play.Run("click MenuMissionUIManager.sideButtonObj_");
		Play.Until(() => Shown("NationRankUIControl.bottomText_") == "[00FF00]1,000,000", 5f);
		Assert.EndsWith(" 1,000,000", Shown("NationRankUIControl.rankSlotTexts_[0]"));
	}

	[Fact]
	public void BoardPostAppears_AndTheHistoryListsTheBattles()
	{
		Account account = Play.StartInGame(setup: a =>
		{
			// A lost attack on castle 5 in setup gives the castle's history one battle with the
			// enemy's units.
			Assert.Equal(0, Accounts.StartAttack(a, 5, 1, DateTime.UtcNow));
			Assert.Equal(0, Accounts.EndAttack(a, false, DateTime.UtcNow, out WorldCastle castle, out int gain));
		});
		OpenWorld();
		Play.Run("click WorldMainUIManager.slotButtons_[0]");
		Commands.Wait(1f);
		// The write screen opens only on the cost popup's confirm; its cancel leaves the board.
		Play.Run("click WorldBoardUIControl.writeButton_");
		Commands.Wait(0.6f);
		Play.Run("click PopupControl.cancelButton_");
		Commands.Wait(0.6f);
		Assert.Null(Commands.Find("WorldBoardWriteUIControl.confirmButton_", 0));
		Play.Run("click WorldBoardUIControl.writeButton_");
		Commands.Wait(0.6f);
		Play.Run("click PopupControl.confirmButton_");
		string post = "Hold Ashford " + account.avatar.uid;
		int money = account.avatar.money;
		// The text is typed with underscores for spaces, and the board is expected to show the
		// underscores.
		Play.Run("type WorldBoardWriteUIControl.inputText_ " + post.Replace(" ", "_"));
		Play.Run("click WorldBoardWriteUIControl.confirmButton_");
		Play.Until(() => Shown("WorldBoardUIControl.memoMsgText_[0]") == post.Replace(" ", "_"), 5f);
		Assert.Equal(money - Accounts.BOARD_MONEY, account.avatar.money);
		Play.Run("click WorldBoardUIControl.closeButton_");
		Commands.Wait(0.6f);

		OpenCastle(2, 5);
		CastleButton(2);
		Play.Until(() => Commands.Find("CastleHistoryUIControl.battleRecordItem_(Clone)", 0) != null, 5f);
		Assert.Equal("Elmreach", Shown("CastleHistoryUIControl.battleRecordItem_(Clone).idText_"));
		Play.Run("click CastleHistoryUIControl.battleRecordItem_(Clone)");
		// The record list hides when the battle's corps arrives (an earlier battle may have left five units in the list).
		Play.Until(() => !GameScene.Find<CastleHistoryUIControl>().rankListPanel_.gameObject.activeSelf, 5f);
		Assert.Equal(5, GlobalManager.Instance.worldNetworkUnitList_g.Count);
		Assert.Equal(account.battles[0].enemy.units[0].generalId, GlobalManager.Instance.worldNetworkUnitList_g[0].generalId_);
	}

	[Fact]
	public void NationChoice()
	{
		Account account = Play.StartInGame();
		OpenWorld();
		int cash = account.avatar.cash;
		Play.Run("click WorldMainUIManager.nationChangeButton_");
		Commands.Wait(0.6f);
		Play.Run("click NationSelectPopupUIControl.nationSelectButtons_[1]");
		Play.Until(() => Shown("PopupControl.msgText_") == "Change your nation for 30 gold? You will leave any guard post you hold.", 5f);
		Confirm();
		Assert.Equal(1, account.avatar.nation);
		Assert.Equal(cash - Accounts.NATION_CHANGE_CASH, account.avatar.cash);
		Play.Until(() => Shown("WorldMainUIManager.sideBarNameType2_") == "World (Kingdom of Shu Alliance)", 5f);
	}

	[Fact]
	public void FriendlyMatchWithAFriendRunsToItsEnd()
	{
		Play.StartServers();
		// The friend has nation 1 and is made before the player's account.
		Account friend = NewAccount(Accounts, 1);
		Account account = Play.StartInGame(setup: a =>
		{
			Assert.Equal(SUCCESS, Accounts.AddFriend(a, friend.avatar.uid));
			// The friend accepts using the dbId of its single friend entry.
			Assert.Equal(SUCCESS, Accounts.AcceptFriend(friend, friend.friends.Single().dbId, a.avatar.uid));
		});
		OpenWorld();
		Play.Run("click WorldMainUIManager.slotButtons_[4]");
		Play.Until(() => Commands.Find("SupportFriendListManager.supportItem_(Clone)", 0) != null, 5f);
		Commands.Wait(0.2f);
		Play.Run("click SupportFriendListManager.supportItem_(Clone)");
		Play.Until(() => Commands.Find("BattleReadyUIManager.battleStartButton_", 0) != null, 5f);
		Commands.Wait(0.5f);
		Play.Run("click BattleReadyUIManager.battleStartButton_");
		GameFieldManager field = GameScene.Find<GameFieldManager>();
		Play.Until(() => field.bStart_, 10f);
		Assert.Equal(friend.avatar.uid, account.friendlyUid);
		Assert.Equal(friend.avatar.nickName, GlobalManager.Instance.worldEnemyUserInfo_g.userName_);
		Assert.Equal(friend.generals[0].generalId, GlobalManager.Instance.worldNetworkUnitList_g[0].generalId_);

		// The match has ended when the server clears friendlyUid.
		FightToTheEnd(() => account.friendlyUid == 0);
	}

	// ---- The rules the jobs rest on, on a world of their own ----------------------------------------
	const byte SUCCESS = 0, FAIL = 1, INVALID_NAME = 6, NOT_ENOUGH_CASH = 7, NOT_ENOUGH_MONEY = 8;
	const byte NOT_YET = 3, TIME_OVER = 4, IN_TRUCE = 10;

	static int accountCount_;

	/// <summary>An account of its own name ("Ally" and a number: the game's test accounts are named "Hero...").</summary>
	static Account NewAccount(Accounts accounts, int nation = 0)
	{
		// The static counter gives Ally1, Ally2 and so on, which stay distinct even on the shared
		// server.
		Assert.Equal(SUCCESS, accounts.Make("Ally" + (++accountCount_), "pass1", nation, out long uid));
		return accounts.Get(uid);
	}

	/// <summary>
	/// Each call loads fresh tables into its own Accounts, so the rules tests never touch the
	/// shared castles.
	/// </summary>
	static Accounts NewWorld() { return new Accounts(Tables.Load(Tables.FindResources())); }

	[Fact]
	public void StipendOncePerPeriod_GuardPostFreeOncePerPeriodThenForCash()
	{
		Accounts world = NewWorld();
		Account a = NewAccount(world);
		DateTime now = new DateTime(2026, 1, 1);
		Assert.Equal(SUCCESS, world.GainStipend(a, now, out int gain));
		// The stipend period is 24 h: 23 h later is NOT_YET, 24 h later succeeds.
		Assert.Equal(NOT_YET, world.GainStipend(a, now.AddHours(23), out gain));
		Assert.Equal(SUCCESS, world.GainStipend(a, now.AddHours(24), out gain));

		// Castle 4 belongs to nation 1, and this account is nation 0.
		Assert.Equal(FAIL, world.DeployGuard(a, 4, 0, now));
		Assert.Equal(SUCCESS, world.DeployGuard(a, 1, 0, now));
		// A second free post within the period is TIME_OVER. Paying moves the guard from castle 1
		// to castle 2, so castle 1 is left empty.
		Assert.Equal(TIME_OVER, world.DeployGuard(a, 2, 0, now.AddHours(1)));
		int cash = a.avatar.cash;
		Assert.Equal(SUCCESS, world.DeployGuard(a, 2, 1, now.AddHours(1)));
		Assert.Equal(cash - Accounts.GUARD_CASH, a.avatar.cash);
		Assert.Empty(world.Castle(1).guards);
		Assert.Equal(2, a.avatar.currentPostCastleIndex);
	}

	[Fact]
	public void CastleAttack_OnlyOtherNations_CostsMoney_GuardsFightFirst_TruceAfterTheWin()
	{
		Accounts world = NewWorld();
		Account attacker = NewAccount(world, 1), guard = NewAccount(world, 0);
		DateTime now = new DateTime(2026, 1, 1);
		// Castle 4 is the attacker's own nation's castle.
		Assert.Equal(FAIL, world.StartAttack(attacker, 4, 1, now));
		Assert.Equal(SUCCESS, world.DeployGuard(guard, 1, 0, now));
		int money = attacker.avatar.money;
		Assert.Equal(SUCCESS, world.StartAttack(attacker, 1, 1, now));
		Assert.Equal(money - Accounts.ATTACK_MONEY, attacker.avatar.money);
		Assert.Equal(guard.avatar.nickName, attacker.enemy.userName);
		Assert.Equal(guard.generals[0].generalId, attacker.enemy.units[0].generalId);

		// The win gives the castle to the attacker's nation, unposts the guard and records a
		// result 0 for the guard. A second end fails because no attack is running.
		Assert.Equal(SUCCESS, world.EndAttack(attacker, true, now, out WorldCastle castle, out int gain));
		Assert.Equal(1, castle.nation);
		Assert.Equal(0, guard.avatar.currentPostCastleIndex);
		Assert.Equal(0, guard.battles.Single().record.result);
		Assert.Equal(FAIL, world.EndAttack(attacker, true, now, out castle, out gain));

		Account retaker = NewAccount(world, 0);
		// The truce lasts TRUCE_SECONDS: one second before, the attack is IN_TRUCE. At exactly
		// TRUCE_SECONDS the truce check passes and the money check, one short, refuses it.
		Assert.Equal(IN_TRUCE, world.StartAttack(retaker, 1, 1, now.AddSeconds(Accounts.TRUCE_SECONDS - 1)));
		retaker.avatar.money = Accounts.ATTACK_MONEY - 1;
		Assert.Equal(NOT_ENOUGH_MONEY, world.StartAttack(retaker, 1, 1, now.AddSeconds(Accounts.TRUCE_SECONDS)));
	}

	[Fact]
	public void Affairs_OneLevelAtATimeUpToTheCastlesSize_ForMoneyOrCash()
	{
		Accounts world = NewWorld();
		Account a = NewAccount(world);
		a.avatar.money = 1000000;
		// A level may rise only by one from the current level, and castle 4 belongs to another
		// nation. AffairsMax is the cap.
		Assert.Equal(FAIL, world.InternalAffairs(a, 3, 3, 1, false));
		Assert.Equal(FAIL, world.InternalAffairs(a, 4, 2, 1, false));
		for (int level = 2; level <= world.Castle(3).AffairsMax; level++)
			Assert.Equal(SUCCESS, world.InternalAffairs(a, 3, level, 1, false));
		Assert.Equal(FAIL, world.InternalAffairs(a, 3, world.Castle(3).AffairsMax + 1, 1, false));
		a.avatar.cash = Accounts.AFFAIRS_CASH + 1;
		// Here level 2 by cash needs AFFAIRS_CASH + 2: one less is refused, and the exact amount
		// leaves 0.
		Assert.Equal(NOT_ENOUGH_CASH, world.InternalAffairs(a, 3, 2, 2, true));
		a.avatar.cash = Accounts.AFFAIRS_CASH + 2;
		Assert.Equal(SUCCESS, world.InternalAffairs(a, 3, 2, 2, true));
		Assert.Equal(0, a.avatar.cash);
	}

	[Fact]
	public void Board_RefusesEmptyPostsBlockedWordsAndOtherNations_NationChangeCostsCash()
	{
		Accounts world = NewWorld();
		Account a = NewAccount(world);
		DateTime now = new DateTime(2026, 1, 1);
		// The first non-empty block word from the same tables.
		string blocked = Tables.Load(Tables.FindResources()).BlockWords.First(w => w.Length > 0);
		Assert.Equal(INVALID_NAME, world.WriteBoard(a, 0, "  ", now));
		Assert.Equal(INVALID_NAME, world.WriteBoard(a, 0, "you " + blocked, now));
		Assert.Equal(FAIL, world.WriteBoard(a, 1, "hello", now));
		int cash = a.avatar.cash;
		Assert.Equal(SUCCESS, world.WriteBoard(a, GlobalScript.NATION, "hello all", now));
		Assert.Equal(cash - Accounts.BOARD_CASH, a.avatar.cash);
		Assert.Equal("hello all", world.Board(GlobalScript.NATION, 0, out int total).Single().msg);
		Assert.Empty(world.Board(0, 0, out total));

		// Choosing the current nation fails. One cash short is refused, and the nation stays 0.
		Assert.Equal(FAIL, world.ChooseNation(a, 0));
		a.avatar.cash = Accounts.NATION_CHANGE_CASH - 1;
		Assert.Equal(NOT_ENOUGH_CASH, world.ChooseNation(a, 2));
		Assert.Equal(0, a.avatar.nation);
	}
}
