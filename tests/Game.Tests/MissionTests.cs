/*
 * Drives the game client the way a player would, clicking named UI objects and waiting between
 * clicks, then checks both the server's Account and the client's GlobalManager copy of it. A test
 * first calls Play.StartInGame (or Play.StartServers alone for server-only rules). After that it
 * goes through the helpers in a fixed order: PickFirstStage, then PickFirstSupportNpc, then the
 * start button, then Play.Until on the field's bStart_. Battle rules are checked by changing the
 * field's own units or buildings and reading the result after a wait, and Play.Until gives each
 * such condition a time limit.
 */
using System;
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

/// <summary>The mission menu, battle ready, the battlefield, the result, the tutorial and achievements.</summary>
public class MissionTests
{
	// MissionResult's codes (CsProtoBufMission.cs; both the game and the server compile it).
	const byte NOT_ENOUGH_STAMINA = 20, QUEST_LOCKED = 21, ALREADY_REWARDED = 23;

	/// <summary>
	/// Looks up the object by name through Commands.Find with 0 and reads its UILabel. An absent
	/// object gives null, so an assert against a label that is not on screen fails on the
	/// comparison instead of throwing.
	/// </summary>
	static string Text(string name)
	{
		GameObject go = Commands.Find(name, 0);
		return go != null ? go.GetComponent<UILabel>().text : null;
	}

	static int Today()
	{
		// Stamina costs are worked out with the server's own day value, so a test and the server
		// price a quest alike.
		return Servers.Game.Today();
	}

	/// <summary>From the main menu: normal missions, the first episode, its first stage (or the stage at the index given).</summary>
	static void PickFirstStage(int stageIndex = 0)
	{
		// The same slotButtons_ list first holds the episodes and then, after the wait, that
		// episode's stages. So stageIndex counts stages within episode 1: PickFirstStage(4) opens
		// the fifth stage. The waits let each menu finish filling before the next click.
		Play.Run("click MenuMainUIManager.menuButtons_[0]");
		Commands.Wait(2f);
		Play.Run("click MenuMissionUIManager.slotButtons_[0]");
		Commands.Wait(1.5f);
		Play.Run("click MenuMissionUIManager.slotButtons_[" + stageIndex + "]");
		Commands.Wait(1.5f);
	}

	/// <summary>The support list of NPCs (the screen opens on the friends when the server recommends any), its first row.</summary>
	static void PickFirstSupportNpc()
	{
		// When bFreeList_ is set the list opened on friends, and the right side button switches it
		// to the NPCs. The row named "00" is then the first entry of whichever list is showing.
		if (GameScene.Find<SupportFriendUIManager>().bFreeList_)
			Play.Run("click SupportFriendUIManager.rightSideButton_");
		Commands.Wait(0.5f);
		Play.Run("click 00");
	}

	/// <summary>The first stage with the first support NPC (a free one), started after a tap on tapFirst if given; returns when the field runs.</summary>
	static GameFieldManager StartFirstStage(string tapFirst = null)
	{
		// Start is clicked only after the battle ready screen has had 1.5 s to take the support
		// pick. Play.Until gives the field 15 s to set bStart_.
		PickFirstStage();
		PickFirstSupportNpc();
		Commands.Wait(1.5f);
		if (tapFirst != null)
			Play.Run("click " + tapFirst);
		Play.Run("click BattleReadyUIManager.battleStartButton_");
		GameFieldManager field = GameScene.Find<GameFieldManager>();
		Play.Until(() => field.bStart_, 15f);
		return field;
	}

	static void UntilResult()
	{
		// Up to 180 s for a whole battle to end and the menu state to become ResultUI, then 1.5 s
		// so the result labels hold their final text.
		Play.Until(() => GameScene.Find<GameUIManager>().menuState_ == GameUIManager.MenuState.ResultUI, 180f);
		Commands.Wait(1.5f);
	}

	/// <summary>
	/// The stamina label must match Accounts.QuestCost for quest 1 on the server's day, so a cost
	/// rule changed on one side shows up here. The fifth stage's slot is expected to list two
	/// battles.
	/// </summary>
	[Fact]
	public void MissionMenuListsStagesWithTheirStaminaCost()
	{
		Play.StartInGame();
		Play.Run("click MenuMainUIManager.menuButtons_[0]");
		Commands.Wait(2f);
		Assert.Equal("EP.1 Border Raid", Text("MenuMissionUIManager.slotBarName_[0]"));
		Play.Run("click MenuMissionUIManager.slotButtons_[0]");
		Commands.Wait(1.5f);

		Assert.Equal("Stage.1 Outpost", Text("MenuMissionUIManager.slotBarName_[0]"));
		var quest = MissionTables.Instance.Quest(1);
		Assert.Equal("Stamina:" + Accounts.QuestCost(quest, 1, Today()), Text("MenuMissionUIManager.slotBarStaminaText_[0]"));
		Assert.Equal("Battles:2", Text("MenuMissionUIManager.slotBarLevelCntText_[4]"));
	}

	[Fact]
	public void SecretMissionsCountDown()
	{
		// The secret mission is written straight into the server account before the menu opens,
		// and the menu's request carries it into secretMissionIds_g. With the end three hours
		// ahead, a few elapsed seconds make the label read 02:59:xx. A different label 2 s later
		// shows the countdown ticks.
		Account account = Play.StartInGame();
		account.secretMissionIds[0] = 21001;
		account.secretMissionEnds[0] = DateTime.UtcNow.AddHours(3);
		Play.Run("click MenuMainUIManager.menuButtons_[2]");
		Commands.Wait(3f);

		Assert.Equal(21001, GlobalManager.Instance.secretMissionIds_g[0]);
		string label = Text("MenuMissionUIManager.slotBarName_[0]");
		Assert.StartsWith("Hidden Cache (02:59:", label);
		Commands.Wait(2f);
		Assert.NotEqual(label, Text("MenuMissionUIManager.slotBarName_[0]"));
	}

	[Fact]
	public void BattleReadyWithASupportNpcStartsTheQuest()
	{
		// Stamina is read before the start so the drop can be compared with QuestCost. The server
		// value and the client's stamina_ must agree afterwards.
		Account account = Play.StartInGame();
		int stamina = account.avatar.stamina;
		// The team's fourth place is empty for a new account: tapping it opens nothing.
		GameFieldManager field = StartFirstStage("BattleReadyUIManager.generalSlotButton_[3]");

		// The first support NPC's general (Dara) leads the fifth place on the field.
		Assert.Equal(358, GameScene.Find<SupportFriendUIManager>().selectedGeneralId_);
		Assert.Equal(358, field.playerList_[4].unitInfo_.id_);
		// Its table row's item is in its slot, where the item effects read it.
		Assert.Equal(10011, field.playerList_[4].unitInfo_.equipItemInfos_[0]?.id_);
		// A sight-up buff scales a non-cavalry unit's whole sight, as it does a cavalry unit's.
		UnitControl foot = field.playerList_.First(u => u != null && u.unitInfo_.unitClass_ != GlobalScript.UNIT_CLASS_CAVALRY && u.unitInfo_.unitClass_ != GlobalScript.UNIT_CLASS_HIGH_CAVALRY);
		// Disabling first gives the unbuffed sight as a base. Enabling with 2f must then give
		// exactly twice range.x, to 4 decimal places.
		foot.DisableSkillBuildUpSightUp();
		float sight = foot.GetComponent<FOWRevealer>().range.x;
		foot.EnableSkillBuildUpSightUp(2f);
		Assert.Equal(2 * sight, foot.GetComponent<FOWRevealer>().range.x, 4);
		// The stage's NPCs must be present on both sides: five living enemies on the field and
		// five NPC entries in the server's playing record.
		Assert.Equal(stamina - Accounts.QuestCost(MissionTables.Instance.Quest(1), 1, Today()), account.avatar.stamina);
		Assert.Equal(account.avatar.stamina, GlobalManager.Instance.myAvatarInfo_g.stamina_);
		Assert.Equal(5, field.enemyList_.Count(u => u != null));
		Assert.Equal(5, account.playing.npcs.Count);
	}

	[Fact]
	public void ASupportFriendGivesFriendPoints()
	{
		// A friend of the account (its request accepted), first in the support list: 20 points, as the client adds.
		Account account = Play.StartInGame();
		Accounts server = Servers.Game.Accounts;
		// Make and each friend call return 0 on success. The friend accepts from its own account,
		// using the dbId of the request as the account sees it.
		Assert.Equal(0, server.Make(Play.NewName(), "pass1", 2, out long friendUid));
		Assert.Equal(0, server.AddFriend(account, friendUid));
		Assert.Equal(0, server.AcceptFriend(server.Get(friendUid), account.friends[0].dbId, account.avatar.uid));
		int friendPoint = account.avatar.friendPoint;
		PickFirstStage();
		// With a friend the list opens on friends, so "click 00" picks the friend rather than an
		// NPC, which bSelectedMyFriend_ confirms.
		Assert.True(GameScene.Find<SupportFriendUIManager>().bFreeList_);
		Play.Run("click 00");
		Assert.True(GameScene.Find<SupportFriendUIManager>().bSelectedMyFriend_);
		Commands.Wait(1.5f);
		Play.Run("click BattleReadyUIManager.battleStartButton_");
		GameFieldManager field = GameScene.Find<GameFieldManager>();
		Play.Until(() => field.bStart_, 15f);

		Assert.Equal(friendPoint + 20, account.avatar.friendPoint);
		Assert.Equal(account.avatar.friendPoint, GlobalManager.Instance.myAvatarInfo_g.friendPoint_);
		Assert.NotNull(field.playerList_[4]);
		// Anyone else's support gives 5.
		Assert.Equal(0, server.Make(Play.NewName(), "pass1", 2, out long otherUid));
		// FriendUse with an account that is not a friend adds 5 on top of the earlier 20.
		Assert.Equal(0, server.FriendUse(account, otherUid, new int[3], new int[3]));
		Assert.Equal(friendPoint + 20 + 5, account.avatar.friendPoint);
	}

	[Fact]
	public void TheBattleRunsUntilOneSideWins()
	{
		Play.StartInGame();
		GameFieldManager field = StartFirstStage();
		// Waiting first for the enemy's total troops to drop proves fighting started before the
		// wait for the end. A win means every enemy is at 0 or below and at least one player unit
		// still has troops.
		int enemyTroops = field.enemyList_.Sum(u => u.unitInfo_.troopsPoint_);
		Play.Until(() => field.enemyList_.Sum(u => u.unitInfo_.troopsPoint_) < enemyTroops, 30f);

		Play.Until(() => !field.bStart_, 180f);
		Assert.All(field.enemyList_, u => Assert.True(u.unitInfo_.troopsPoint_ <= 0));
		Assert.Contains(field.playerList_, u => u != null && u.unitInfo_.troopsPoint_ > 0);
	}

	[Fact]
	public void TheResultShowsTheBattlesOwnGainsWhenItAlsoFinishesAnAchievement()
	{
		// Stages 1 to 4 played before: stage 5's clear reaches "Campaigner 1" (id 201, 3,000 silver), and its
		// second fight has the enemy base.
		Account account = Play.StartInGame(0, a => { for (int quest = 1; quest <= 4; quest++) Servers.Game.Accounts.AddClear(a, 0, quest, 1); });
		// The starting money, experience and level are read after the four clears, so they already
		// include whatever those clears gave.
		int money = account.avatar.money, exp = account.avatar.totalExp, level = account.avatar.level;
		PickFirstStage(4);
		PickFirstSupportNpc();
		Commands.Wait(1.5f);
		Play.Run("click BattleReadyUIManager.battleStartButton_");
		UntilResult();

		Assert.Contains(201, account.achievements);
		// Sums the silver rewards of every achievement the account now holds and takes them out of
		// the money gain. For example, a battle worth 500 silver that also reaches Campaigner 1
		// raises money by 3,500, yet the label must show 500.
		int rewards = MissionTables.Instance.Achievements.Where(a => account.achievements.Contains(a.id) && a.rewardType == 2).Sum(a => a.rewardValue);
		Assert.True(account.avatar.totalExp > exp && account.avatar.money - rewards > money && account.avatar.level > level);
		Assert.Equal("EXP gained : " + (account.avatar.totalExp - exp).ToString("N0"), Text("ResultUIManager.getExpText_"));
		Assert.Equal("Silver gained : " + (account.avatar.money - rewards - money).ToString("N0"), Text("ResultUIManager.getMoneyText_"));
		// The level-up popup sits over the result and must be closed first. After both close, the
		// top bar shows the full money, achievement rewards included.
		Play.Run("click AccountLevelUpPopupControl.closeButton_");
		Commands.Wait(1f);
		Play.Run("click ResultUIManager.closeButton_");
		Commands.Wait(1f);
		Assert.Equal(account.avatar.money.ToString("N0"), Text("MyInfoManager.myMoneyText_"));
		Assert.Equal(5, GlobalManager.Instance.myAvatarInfo_g.clearNormalQuestId_);
	}

	[Fact]
	public void Rule_TooLittleStaminaIsRefused()
	{
		Account account = Play.StartInGame();
		PickFirstStage();
		PickFirstSupportNpc();
		Commands.Wait(1.5f);
		// Stamina is cut on the server after the battle ready screen opened, so the client still
		// allows the start and only the server refuses it. The refusal leaves stamina at 1 and
		// opens no quest.
		account.avatar.stamina = 1;
		Play.Run("click BattleReadyUIManager.battleStartButton_");
		Commands.Wait(3f);

		Assert.Contains("Quest start refused : " + NOT_ENOUGH_STAMINA, Play.Log.ToString());
		Assert.Equal(1, account.avatar.stamina);
		Assert.Null(account.playing);
		Assert.False(GameScene.Find<GameFieldManager>().bStart_);
	}

	[Fact]
	public void Rule_AStageOpensOnlyAfterTheOneBefore()
	{
		// Only the servers run here, so QuestStart is called directly. Stage 2 and the secret
		// mission 21001 are both locked for a fresh account, while stage 1 starts and returns 0.
		Play.StartServers();
		Accounts accounts = Servers.Game.Accounts;
		Assert.Equal(0, accounts.Make(Play.NewName(), "pass1", 1, out long uid));
		Account account = accounts.Get(uid);

		Assert.Equal(QUEST_LOCKED, accounts.QuestStart(account, 2, 1, 0, Today()));
		Assert.Equal(QUEST_LOCKED, accounts.QuestStart(account, 21001, 1, 2, Today()));
		Assert.Equal(0, accounts.QuestStart(account, 1, 1, 0, Today()));
	}

	[Fact]
	public void Rule_ALossShowsContinueAndGivingUpGivesNothing()
	{
		Account account = Play.StartInGame();
		int money = account.avatar.money, exp = account.avatar.totalExp;
		GameFieldManager field = StartFirstStage();
		// Zeroing every player unit's troops loses the battle within the 3 s wait. Cancelling the
		// continue must then end the quest with no money, experience or clear recorded.
		foreach (UnitControl unit in field.playerList_.Where(u => u != null))
			unit.unitInfo_.troopsPoint_ = 0;
		Commands.Wait(3f);

		Assert.False(field.bStart_);
		Assert.True(field.fieldUIManager_.continueControl_.isShowContinue_);
		Play.Run("click ContinueUIControl.cancelButton_");
		Commands.Wait(2f);
		Assert.Null(account.playing);
		Assert.Equal(money, account.avatar.money);
		Assert.Equal(exp, account.avatar.totalExp);
		Assert.Empty(account.questClears[0]);
	}

	[Fact]
	public void AFinishedAchievementGivesItsReward()
	{
		Account account = Play.StartInGame();
		int money = account.avatar.money;
		// Five normal missions cleared: "Campaigner 1" (id 201) is reached, its reward 3000 silver.
		for (int quest = 1; quest <= 5; quest++)
			Servers.Game.Accounts.AddClear(account, 0, quest, 1);
		Play.Run("click MenuMainUIManager.menuButtons_[4]");
		Commands.Wait(1.5f);

		Assert.Equal("Campaigner 1", Text("AchievementPopupControl.titleText_"));
		Assert.Equal(money + 3000, account.avatar.money);
		Assert.Equal(account.avatar.money, GlobalManager.Instance.myAvatarInfo_g.money_);
		Play.Run("click AchievementUIManager.tabButtons_[1]");
		Commands.Wait(1f);
		Assert.Equal("Campaigner 1", Text("00.slotInfoText1_"));
		Assert.True(Commands.Find("00", 0).GetComponent<AchievementItemControl>().clearImage_.activeSelf);
		Assert.Equal("10 Gold", Text("01.rewardText_"));
	}

	[Fact]
	public void Rule_ARetryAfterALossCostsCashAndRestartsTheBattle()
	{
		Account account = Play.StartInGame();
		int cash = account.avatar.cash;
		GameFieldManager field = StartFirstStage();
		foreach (UnitControl unit in field.playerList_.Where(u => u != null))
			unit.unitInfo_.troopsPoint_ = 0;
		Commands.Wait(3f);
		// Confirming the continue charges RETRY_CASH and restarts the same quest. The server's
		// playing record stays, and the field runs again with units that have troops.
		Play.Run("click ContinueUIControl.confirmButton_");
		Play.Until(() => field.bStart_, 15f);

		Assert.Equal(cash - Accounts.RETRY_CASH, account.avatar.cash);
		Assert.Equal(account.avatar.cash, GlobalManager.Instance.myAvatarInfo_g.cash_);
		Assert.Contains(field.playerList_, u => u != null && u.unitInfo_.troopsPoint_ > 0);
		Assert.NotNull(account.playing);
	}

	// The battle rules, through the field's own units: damage and defence, a skill's effect, the auto play's
	// return order, the gate and base conditions. No frame runs between two calls of a test, so a hit's
	// effect is the hit's alone.

	/// <summary>The enemy with the most troops of a first-tier class (the class table's same-class rows are 1:1).</summary>
	static UnitControl FirstTierEnemy(GameFieldManager field)
	{
		// Only classes up to UNIT_CLASS_CHOCO are picked, so the same-class hits below stay at a
		// 1:1 rate. The most troops is taken so the tests' several hits do not kill the unit.
		return field.enemyList_.Where(u => u != null && u.unitInfo_.unitClass_ <= GlobalScript.UNIT_CLASS_CHOCO)
			.OrderByDescending(u => u.unitInfo_.troopsPoint_).First();
	}

	static void Hit(UnitControl unit, int attack, int attackerClass, bool noDefence = false)
	{
		// The hit lands at the target's own position, and the attacker's class and the defence
		// switch are passed through unchanged.
		unit.HitMeleDamage(attack, unit.myTransform_.position, false, 0, 1, attackerClass, noDefence);
	}

	[Fact]
	public void Rule_AMeleeHitTakesTheAttackLessTheDefenceAndAtLeastOne()
	{
		Play.StartInGame();
		GameFieldManager field = StartFirstStage();
		UnitControl enemy = FirstTierEnemy(field);
		int unitClass = enemy.unitInfo_.unitClass_, defence = enemy.unitInfo_.meleDefensePoint_, troops = enemy.unitInfo_.troopsPoint_;
		// Needs more than 500 troops so the 401 troops of damage below cannot bring the unit to
		// zero.
		Assert.True(defence > 0 && troops > 500);

		// Traced: an attack of defence+100 takes 100. An attack of defence/2 is below defence, so
		// the minimum of 1 applies (total 101). Class+5 doubles 100 to 200 (total 301). An attack
		// of 100 that ignores defence takes all 100 (total 401).
		Hit(enemy, defence + 100, unitClass);
		Assert.Equal(troops - 100, enemy.unitInfo_.troopsPoint_);
		Hit(enemy, defence / 2, unitClass);
		Assert.Equal(troops - 101, enemy.unitInfo_.troopsPoint_);
		// A second-tier attacker of the same class doubles the damage; a hit that ignores defence takes it all.
		Hit(enemy, defence + 100, unitClass + 5);
		Assert.Equal(troops - 301, enemy.unitInfo_.troopsPoint_);
		Hit(enemy, 100, unitClass, noDefence: true);
		Assert.Equal(troops - 401, enemy.unitInfo_.troopsPoint_);
	}

	[Fact]
	public void Rule_AGeneralsTroopsGrowAHundredALevel()
	{
		Play.StartInGame();
		UnitStatusManagerScript status = GameScene.Find<UnitStatusManagerScript>();
		GlobalManager global = GlobalManager.Instance;
		// The precondition keeps MAX_TROOPS from capping the result, which would hide the growth.
		int troops = global.myGeneralUnitList_g[0].maxTroopsPoint_;
		Assert.True(troops + 1000 <= GlobalScript.MAX_TROOPS);

		// Levels are raised on the network copy, and SetMyGeneralUnitStatus rebuilds
		// myGeneralUnitList_g from it: 10 levels give 1000 more max troops, with the list length
		// unchanged.
		global.networkGeneralUnitList_g[0].level_ += 10;
		status.SetMyGeneralUnitStatus();
		Assert.Equal(troops + 1000, global.myGeneralUnitList_g[0].maxTroopsPoint_);
		Assert.Equal(global.networkGeneralUnitList_g.Count, global.myGeneralUnitList_g.Count);
	}

	[Fact]
	public void Rule_AnAegisSkillBlocksAllDamageUntilItEnds()
	{
		Play.StartInGame();
		GameFieldManager field = StartFirstStage();
		UnitControl enemy = FirstTierEnemy(field);
		int unitClass = enemy.unitInfo_.unitClass_, defence = enemy.unitInfo_.meleDefensePoint_;
		ActiveSkillInfo aegis = GlobalManager.Instance.GetActiveSkillInfo(GlobalScript.Active_Skill_Defense_8_Small);
		// The aegis is cast on the enemy alone, so it blocks both a normal hit and one that
		// ignores defence.
		field.activeSkillManager_.CreateActiveSkillDefenseType(aegis, enemy.unitInfo_, new System.Collections.Generic.List<UnitControl> { enemy });
		int troops = enemy.unitInfo_.troopsPoint_;

		Hit(enemy, defence + 100, unitClass);
		Hit(enemy, 100, unitClass, noDefence: true);
		Assert.Equal(troops, enemy.unitInfo_.troopsPoint_);
		Assert.True(enemy.bSkillDefenseAllNoDemage_);
		// Up to 10 s for the skill's flag to clear. Troops are read again after that, and one more
		// normal hit must take the usual 100.
		Play.Until(() => !enemy.bSkillDefenseAllNoDemage_, 10f);
		troops = enemy.unitInfo_.troopsPoint_;
		Hit(enemy, defence + 100, unitClass);
		Assert.Equal(troops - 100, enemy.unitInfo_.troopsPoint_);
	}

	[Fact]
	public void Rule_AutoPlaySendsAUnitUnderHalfItsTroopsBackToItsBase()
	{
		Play.StartInGame();
		GameFieldManager field = StartFirstStage();
		// Command button 0 turns on auto play, which is what returns weak units to base.
		Play.Run("click CommandUIControl.commandButton_[0]");
		Assert.True(field.unitManager_.isAutoPlay_);
		// Two units behind their base, out of its supply range and of the enemy's: one under half its troops, one over.
		UnitControl weak = field.playerList_[0], strong = field.playerList_[1];
		BuildingControl home = field.playerBuildingList_.First(b => b.buildingType_ == GlobalScript.BUILDING_TYPE_Base);
		// The spot is the base's position moved back along z by its supply range plus 3.
		Vector3 behind = home.myTransform_.position - new Vector3(0f, 0f, home.supplyRange_ + 3f);
		foreach (UnitControl unit in new[] { weak, strong })
		{
			unit.myTransform_.position = behind;
			// Units are stopped after the move so no earlier order carries them away before auto
			// play decides.
			unit.StopMove();
		}
		// 2/5 and 3/5 sit either side of half: with 1000 max troops, 400 and 600. Integer division
		// rounds down, which keeps 2/5 under half.
		weak.unitInfo_.troopsPoint_ = weak.unitInfo_.maxTroopsPoint_ * 2 / 5;
		strong.unitInfo_.troopsPoint_ = strong.unitInfo_.maxTroopsPoint_ * 3 / 5;
		Commands.Wait(1f);

		Assert.Equal(UnitControl.STATE_BACK, weak.unitBehaviourState_);
		Assert.NotEqual(UnitControl.STATE_BACK, strong.unitBehaviourState_);
	}

	/// <summary>The buildings of a side of the given type, at least one, brought down on a running battle.</summary>
	static void BringDown(GameFieldManager field, System.Collections.Generic.List<BuildingControl> buildings, int type)
	{
		// While the buildings stand, the battle goes on.
		Commands.Wait(0.5f);
		// The battle must still run before the fall, so the stop seen afterwards comes from the
		// buildings. Each matching building has its HP set to 0.
		Assert.True(field.bStart_);
		var fallen = buildings.Where(b => b.buildingType_ == type).ToList();
		Assert.NotEmpty(fallen);
		fallen.ForEach(b => b.buildingHP_ = 0);
	}

	[Fact]
	public void Rule_TheEnemyGateFallingWinsTheBattle()
	{
		Account account = Play.StartInGame();
		GameFieldManager field = StartFirstStage();
		BringDown(field, field.enemyBuildingList_, GlobalScript.BUILDING_TYPE_Gate);
		Commands.Wait(0.5f);

		// The win comes from the gate alone, since enemy units still have troops, and the server
		// records the clear within 10 s.
		Assert.False(field.bStart_);
		Assert.True(field.fieldUIManager_.battleWinImageTween_.gameObject.activeSelf);
		Assert.Contains(field.enemyList_, u => u != null && u.unitInfo_.troopsPoint_ > 0);
		Play.Until(() => account.questClears[0].Count == 1, 10f);
	}

	[Fact]
	public void Rule_ThePlayerBaseFallingLosesTheBattle()
	{
		Play.StartInGame();
		GameFieldManager field = StartFirstStage();
		BringDown(field, field.playerBuildingList_, GlobalScript.BUILDING_TYPE_Base);
		Commands.Wait(3f);

		// The loss comes from the base alone, since player units still have troops, and the
		// continue offer appears as it does when all units fall.
		Assert.False(field.bStart_);
		Assert.True(field.fieldUIManager_.battleLoseImageTween_.gameObject.activeSelf);
		Assert.Contains(field.playerList_, u => u != null && u.unitInfo_.troopsPoint_ > 0);
		Assert.True(field.fieldUIManager_.continueControl_.isShowContinue_);
	}

	[Fact]
	public void ANewInstallPlaysTheTutorialToItsReward()
	{
		// No account is made here: the fresh install reaches SceneGame, and the tutorial waits
		// with dontControl_ set until its yes button is clicked.
		Play.StartServers();
		Play.Start();
		Play.Until(() => Engine.LoadedScene == "SceneGame");
		TutorialManager tutorial = GameScene.Find<TutorialManager>();
		Play.Until(() => tutorial.dontControl_, 10f);
		Play.Run("click TutorialUIControl.yesButton_");
		GameFieldManager field = GameScene.Find<GameFieldManager>();
		Play.Until(() => field.bStart_ && Text("TutorialUIControl.tutorialTitleText_") == "Tutorial 1/4", 20f);
		// Step 1: the first unit dragged ahead (a field place is x * 480 pixels right of the screen's middle, z * 0.707 * 480 up).
		Vector3 unit = field.playerList_[0].myTransform_.position;
		// Traced: a unit at x 0.5 and z 1 gives a screen point of 560, 819.4. The drag then moves
		// 150 pixels up from it. Invariant formatting keeps the decimal point a dot in the command
		// text.
		float x = 320 + unit.x * 480, y = 480 + unit.z * 0.707f * 480;
		Play.Run(FormattableString.Invariant($"drag {x} {y} {x} {y + 150}"));
		Play.Run("click GameFieldUIManager.myUnitSlotButtons_[2]");
		Play.Run("click GameFieldUIManager.myUnitSkillButton_");
		Play.Run("click CommandUIControl.commandButton_[0]");
		// The drag, the slot, the skill and auto play bring the tutorial to step 4. The battle is
		// then left to finish on its own within 90 s.
		Assert.Equal(4, tutorial.currentStep_);
		Play.Until(() => !field.bStart_, 90f);
		Commands.Wait(3f);
		Assert.Equal("Tutorial reward", Text("TutorialUIControl.rewardTitleText_"));
		Play.Run("click TutorialUIControl.confirmButton_");
		Play.Until(() => Engine.LoadedScene == "SceneTitle");
		// Both prefs are set to 1 once the tutorial returns to the title.
		Assert.Equal(1, PlayerPrefs.GetInt("IsPlayedTutorial"));
		Assert.Equal(1, PlayerPrefs.GetInt("IsTutorialReward"));
	}

	[Fact]
	public void TheTutorialRewardComesOnTheNextGameVisit()
	{
		// The extra pref marks the reward as due. The game visit claims it on the server and moves
		// the pref to 2.
		Account account = Play.StartInGame(morePrefs: "IsTutorialReward\t1\n");
		Assert.True(account.tutorialRewarded);
		Assert.Equal(2, PlayerPrefs.GetInt("IsTutorialReward"));
		// Its gold comes as a mail (read in FriendMailTests' get-all).
		Assert.Contains(account.mails, m => m.msg == "Tutorial" && m.gainValue == Accounts.TUTORIAL_REWARD_CASH);
		// The client's cash stays at START_CASH because the gold waits in the mail, and a second
		// claim returns ALREADY_REWARDED.
		Assert.Equal(Accounts.START_CASH, GlobalManager.Instance.myAvatarInfo_g.cash_);
		Assert.Equal(ALREADY_REWARDED, Servers.Game.Accounts.TutorialReward(account));
	}
}
