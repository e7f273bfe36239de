/*
 * Converts general definitions, server roster entries, friend and NPC tables and item data, mostly
 * reached through the GlobalManager singleton, into UnitInfo battle stats. List builders clear a
 * target list and append one new UnitInfo per source entry. The recompute methods look up an
 * existing UnitInfo and overwrite its derived fields in place, so any holder of that object sees
 * the new values. All paths share private helpers that map class, grade and category to base
 * speed, range, attack, defence and critical values. The dungeon and world-war builders write into
 * fieldManager_.missionNpcList_, so fieldManager_ must be set before they run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
/// <summary>
/// Builds the battle statistics of every kind of general the game fields: the player's own,
/// friends', friend NPCs, dungeon NPCs, world-war opponents and tutorial units. Each builder
/// follows the same order: base abilities, then flat ability bonuses, then derived stats, then item
/// effects, then caps. Derived stats read totalAbility_, so every ability bonus must be added
/// before the first derived stat is computed.
/// </summary>
public class UnitStatusManagerScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Unity calls Start once, when this component is first enabled, so the roster is built
		// from networkGeneralUnitList_g as it stands at that moment. If new roster data arrives
		// from the server later, the list stays stale until SetMyGeneralUnitStatus is called
		// again.
		SetMyGeneralUnitStatus();
	}
	
	/// <summary>
	/// Must be non-null before CreateNpcUnitInfo or CreateWorldNpcUnitInfo runs, because both clear
	/// and fill its missionNpcList_ and the world builder also reads gameUIManager_.bFriendlyMacth_
	/// through it. SetMyGeneralWorldUnitStatus reads it only when the unit's nation matches the
	/// player's, since the &amp;&amp; test stops early otherwise.
	/// </summary>
	public GameFieldManager fieldManager_;	
	
	public UILabel debugText2_;
	public UILabel debugText3_;
	/// <summary>
	/// Shared buffer for the PlayerPrefs lock keys. It is emptied before each use, so only one key
	/// is ever held at a time.
	/// </summary>
	public StringBuilder stringBuilder_ = new StringBuilder();
	List<int> npcIdList_;
	/// <summary>
	/// Rebuilds myGeneralUnitList_g from networkGeneralUnitList_g, one new UnitInfo per network
	/// entry and in the same order. Existing UnitInfo objects are discarded, so leader-skill
	/// factors set on them earlier are lost.
	/// </summary>
	public void SetMyGeneralUnitStatus()
	{
		// Reassigned from PlayerPrefs for every general in the loop, so one general's lock value
		// cannot carry over to the next. Declaring it outside the loop changes nothing about the
		// result.
		int bLock = 0;
		// The list is cleared first because every network entry is appended below. Without the
		// clear, calling this twice would list each general twice.
		GlobalManager.Instance.myGeneralUnitList_g.Clear();
		// Walks the server roster by index, and i is reused for every read from
		// networkGeneralUnitList_g inside the body. An empty roster leaves myGeneralUnitList_g
		// empty after the clear above.
		for(int i = 0; i < GlobalManager.Instance.networkGeneralUnitList_g.Count; ++i)
		{
			// A brand-new UnitInfo per entry, so nothing from an earlier build survives into this
			// one. Fields this loop never assigns keep the values a new UnitInfo starts with.
			UnitInfo unitInfo = new UnitInfo();
			// id_ is the general definition id, shared by every copy of the same general. It keys
			// GetGeneralInfo, the base abilities, the skill lookups and the excluded-id tests
			// further down.
			unitInfo.id_ = GlobalManager.Instance.networkGeneralUnitList_g[i].id_;
			
			// dbId_ identifies this particular owned copy, so two copies of one general get
			// separate lock keys in PlayerPrefs and separate entries when the in-place recomputes
			// look units up by db id.
			unitInfo.dbId_ = GlobalManager.Instance.networkGeneralUnitList_g[i].dbId_;
			
			// Empties the shared builder. Otherwise the previous general's key would be prefixed
			// to this one.
			stringBuilder_.Remove(0,stringBuilder_.Length);
			// For db id 42 this produces the key General42. AppendFormat writes into the emptied
			// builder and ToString takes the finished key, so the builder can be emptied again for
			// the next general.
			string stringValue = stringBuilder_.AppendFormat("General{0}",unitInfo.dbId_).ToString();
			// PlayerPrefs.GetInt returns 0 for a key that was never written, so a general with no
			// saved entry reads as unlocked. Only the exact value 1 counts as locked.
			bLock = PlayerPrefs.GetInt(stringValue);
			
			if(bLock == 1)
				unitInfo.bLock_ = true;
			else
				unitInfo.bLock_ = false;
			
			// Level, total and current experience and unspent level points are copied as the
			// server sent them; nothing here checks them against each other. Level feeds troops,
			// attack, the defences and totalGainExp_ further down.
			unitInfo.level_ = GlobalManager.Instance.networkGeneralUnitList_g[i].level_;
			unitInfo.totalExp_ = GlobalManager.Instance.networkGeneralUnitList_g[i].totalExp_;
			unitInfo.currentExp_ = GlobalManager.Instance.networkGeneralUnitList_g[i].currentExp_;
			unitInfo.levelRemainPoint_ = GlobalManager.Instance.networkGeneralUnitList_g[i].levelRemainPoint_;
			// Indices 0 to 4 are the five ability slots used throughout this class. levelPoint_
			// and maxGradeCategoryUpCnt_ must both hold at least five entries.
			for(int k = 0; k < 5; ++k)
			{
				unitInfo.levelPoint_[k] = GlobalManager.Instance.networkGeneralUnitList_g[i].levelPoint_[k];
				unitInfo.maxGradeCategoryUpCnt_[k] = GlobalManager.Instance.networkGeneralUnitList_g[i].maxGradeCategoryUpCnt_[k];
			}
			// Both counts are stored on the unit because the in-place recomputes read them from
			// there. In this loop, the ability, troop and defence steps read them from the network
			// entry instead, while the same-general attack bonus reads the unit's copy; both hold
			// the same values here.
			unitInfo.sameGeneralUpCnt_ = GlobalManager.Instance.networkGeneralUnitList_g[i].sameGeneralUpCnt_;
			unitInfo.maxGradeUpExceptionGeneralCnt_ = GlobalManager.Instance.networkGeneralUnitList_g[i].maxGradeUpExceptionGeneralCnt_;
							
			// No null test follows, unlike the friend builder, so every roster id must exist in
			// the general table or the field reads below throw.
			GeneralInfo  generalInfo = GlobalManager.Instance.GetGeneralInfo(unitInfo.id_);
			unitInfo.cost_ = generalInfo.cost_;
			unitInfo.generalName_ = generalInfo.name_;
			unitInfo.year_ = generalInfo.year_;
			// Class comes from the server entry rather than the definition's class1_, so one
			// general can appear as different classes. Class decides range, move speed, attack
			// interval, flight time and every ranged-only rule below.
			unitInfo.unitClass_ = GlobalManager.Instance.networkGeneralUnitList_g[i].unitClass_;
			// The up count sets both skill levels and adds up count × grade to each of the five
			// abilities, so one extra up on a grade 5 general adds 5 to every ability.
			unitInfo.generalUpCnt_ = GlobalManager.Instance.networkGeneralUnitList_g[i].generalUpCnt_;
			// Grade multiplies the up count in the ability sum and is passed to the attack,
			// defence and critical helpers, where it is also a flat addend in each defence.
			unitInfo.unitGrade_ = generalInfo.grade_;
			// Max grade picks the per-up step of the same-general attack bonus and, at exactly 7,
			// enables the same-general ability bonus together with a dungeon flag of 0.
			unitInfo.unitMaxGrade_ = generalInfo.maxGrade_;
			unitInfo.unitNation_ = generalInfo.nation_;
			// Category picks 300 or 100 troops per slot-0 level point and chooses the multiplier
			// and divisor set inside the attack and defence helpers.
			unitInfo.unitCategory_ = generalInfo.category_;
			unitInfo.price_ = generalInfo.price_;
			unitInfo.gainExp_ = generalInfo.gainExp_;
			// Experience the general is worth at its current level and grade, plus the fixed
			// amount from its definition.
			unitInfo.totalGainExp_ = GlobalManager.Instance.GetGeneralGrowUpGainExp(unitInfo.level_,unitInfo.unitGrade_) + unitInfo.gainExp_;

			// A dungeon flag of 0 together with max grade 7 adds the same-general count to every
			// ability in the loop below; any other flag skips that addition.
			unitInfo.dungeonFlag_ = generalInfo.dungeonFlag_;
			
			// Team and world-team placement come from the server unchanged, and no stat computed
			// below depends on them.
			unitInfo.teamIndex_ = GlobalManager.Instance.networkGeneralUnitList_g[i].teamIndex_;
			unitInfo.teamPositionIndex_ = GlobalManager.Instance.networkGeneralUnitList_g[i].teamPositionIndex_;
			unitInfo.worldTeamIndex_ = GlobalManager.Instance.networkGeneralUnitList_g[i].worldTeamIndex_;
			unitInfo.worldTeamPositionIndex_ = GlobalManager.Instance.networkGeneralUnitList_g[i].worldTeamPositionIndex_;
			// Three equipment slots. A null slot is empty: the item loops skip it and the set
			// lookup receives id 0 for it.
			for(int o = 0; o < 3; ++o)
			{
				unitInfo.equipItemInfos_[o] = GlobalManager.Instance.networkGeneralUnitList_g[i].equipItemInfos_[o];
			}

			// Skill levels come only from the up count. See GetLeaderSkillLevel and
			// GetActiveSkillLevel for the steps.
			unitInfo.leaderSkillLevel_ = GetLeaderSkillLevel(unitInfo.generalUpCnt_);
			unitInfo.activeSkillLevel_ = GetActiveSkillLevel(unitInfo.generalUpCnt_);
			// Keeps the active skill at level 1 or higher, because the mana reduction below
			// subtracts (level - 1).
			if(unitInfo.activeSkillLevel_ < 1)
				unitInfo.activeSkillLevel_ = 1;
			
			// Leader-skill and item factors start at zero for a fresh unit. The leader-skill
			// factors are filled in elsewhere; the item factors are summed further down.
			unitInfo.sightFactor1_ = 0.0f;
			// The factors come in two sets, suffix 1 and suffix 2, which the in-place recomputes
			// clear independently by flag. A fresh unit starts with both sets at zero.
			unitInfo.sightFactor2_ = 0.0f;
			unitInfo.attackFactor1_ = 0.0f;
			unitInfo.attackFactor2_ = 0.0f;
			unitInfo.criticalFactor1_ = 0;
			unitInfo.criticalFactor2_ = 0;
			unitInfo.meleDefenseFactor1_ = 0.0f;
			unitInfo.meleDefenseFactor2_ = 0.0f;
			unitInfo.rangeDefenseFactor1_ = 0.0f;
			unitInfo.rangeDefenseFactor2_ = 0.0f;
			unitInfo.attackSpeedFactor1_ = 0.0f;
			unitInfo.attackSpeedFactor2_ = 0.0f;
			unitInfo.moveFactor1_ = 0.0f;
			unitInfo.moveFactor2_ = 0.0f;
			unitInfo.skillAttackItemFactor_ = 0.0f;
			unitInfo.skillAttackFactor1_ = 0.0f;
			unitInfo.skillAttackFactor2_ = 0.0f;
			unitInfo.skillDefenseFactor1_ = 0.0f;
			unitInfo.meleDefenseItemFactor_ = 0.0f;
			unitInfo.rangeDefenseItemFactor_ = 0.0f;
			
			// Archer, high archer and high siege are the ranged classes. The same three-class test
			// decides every ranged-only rule below: the attack-speed floor and the range and
			// attack item effects.
			if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
			   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
				unitInfo.bRangeUnit_ = true;
			else
				unitInfo.bRangeUnit_ = false;
			
			// Each ability is the base value, plus up count × grade, plus spent level points, plus
			// the max-grade category ups. For example, up count 3 at grade 5 adds 15 to every one
			// of the five abilities.
			for(int k = 0; k < 5; ++k)
			{
				// Slot k follows the order the derived formulas expect: slot 0 scales move speed
				// and weighs 0.3 in the attack interval, slot 1 is the only ability used for
				// attack, slot 4 alone sets critical rate, and GlobalScript.Ability_Leadership
				// picks the slot used for troops.
				unitInfo.totalAbility_[k] = GlobalManager.Instance.GetGeneralUnitAbility(unitInfo.id_, k);
				unitInfo.totalAbility_[k] += (unitInfo.generalUpCnt_ * unitInfo.unitGrade_);
				unitInfo.totalAbility_[k] += (unitInfo.levelPoint_[k]);
				// The ability term here and the troop sum below both read the network copy of the
				// category ups rather than unitInfo's copy. Both hold the same five values because
				// they were copied at the top of the loop.
				unitInfo.totalAbility_[k] += GlobalManager.Instance.networkGeneralUnitList_g[i].maxGradeCategoryUpCnt_[k];

				//초일역세일 0.1
				if(unitInfo.dungeonFlag_ == 0 && unitInfo.unitMaxGrade_ == 7)
					unitInfo.totalAbility_[k] += GlobalManager.Instance.networkGeneralUnitList_g[i].sameGeneralUpCnt_;
				
			}
		
			// Empty item slots are null and skipped, so a general with no items keeps its ability
			// totals unchanged here.
			for(int j = 0; j < 3; ++j)
			{
				if(unitInfo.equipItemInfos_[j] != null)
				{
					List<int> itemSpecList = GlobalManager.Instance.GetItemSpec(unitInfo.equipItemInfos_[j].id_);
					for(int k = 0; k < 5; ++k)
					{
						// GetItemSpec must return at least five entries for any equipped item id.
						unitInfo.totalAbility_[k] += itemSpecList[k];
						
						// The build-up bonus applies only to abilities the item actually raises.
						// An item with specs {10, 0, 5, 0, 0}, build-up 2 and grade 3 adds 16, 0,
						// 11, 0 and 0.
						if(itemSpecList[k] > 0)
							unitInfo.totalAbility_[k] += unitInfo.equipItemInfos_[j].buildUp_ * unitInfo.equipItemInfos_[j].grade_;
					}	
				}				
			}

			// Empty slots are passed as id 0 so that GetSetItemSpec always receives three ids in
			// slot order.
			int[] itemIds = new int[3];
			for(int k = 0; k < 3; ++k)
			{
				if(unitInfo.equipItemInfos_[k] != null)				
					itemIds[k] = unitInfo.equipItemInfos_[k].id_;
				else
					itemIds[k] = 0;
			}
			// Set bonuses depend on the three ids taken together, so the lookup runs once for the
			// whole equipment, after the per-item bonuses have been added.
			List<int> setItemSpecList = GlobalManager.Instance.GetSetItemSpec(itemIds[0],itemIds[1],itemIds[2]);
			// Loops to the returned Count rather than 5, so an empty or shorter set list adds
			// nothing or only touches the first abilities.
			for(int k = 0; k < setItemSpecList.Count; ++k)
			{
				// Index k lines up with ability slots 0 to 4, so the returned list must not hold
				// more than five values.
				unitInfo.totalAbility_[k] += setItemSpecList[k];	
			}

			// Stored on the unit; the in-place recomputes reuse this stored id for the mana cost
			// rather than looking it up again.
			unitInfo.useSkillId_ = generalInfo.activeSkill1_;

			// Base mana cost of the skill before the level discount.
			unitInfo.useSkillSpendMp_ = GlobalManager.Instance.GetActiveSkillUseMp(unitInfo.useSkillId_);

			// Fetched separately from the cost because the discount below depends on its
			// levelEffectType_.
			ActiveSkillInfo activeSkillInfo = GlobalManager.Instance.GetActiveSkillInfo(unitInfo.useSkillId_);
			if(activeSkillInfo != null)
			{
				// Skills with level effect type 3 get cheaper by one mana per active-skill level
				// above 1, never dropping below 1. For example, cost 4 at level 5 gives 4 - 4 = 0,
				// which is raised to 1.
				if(activeSkillInfo.levelEffectType_ == 3)
				{
					// Cost 6 at active level 3 becomes 6 - 2 = 4; at level 1 nothing is
					// subtracted, so the cost stays at its base value.
					unitInfo.useSkillSpendMp_ -= (unitInfo.activeSkillLevel_ - 1);
					if(unitInfo.useSkillSpendMp_ < 1)
						unitInfo.useSkillSpendMp_= 1;
				}
			}
			else
			{
				// Logs the skill id when no skill info was found; the mana cost then keeps its
				// undiscounted value.
				UnityEngine.Debug.Log("unitInfo.useSkillId_ : " + unitInfo.useSkillId_);				
			}
			
			// Move speed is the class default scaled by (1 + ability0 / 1000). A class default of
			// 2.0 with ability 0 at 200 gives 2.0 × 1.2 = 2.4.
			unitInfo.moveVelocity_ = GetDefaultMoveFactorByClass(unitInfo.unitClass_) + GetDefaultMoveFactorByClass(unitInfo.unitClass_) * ((float)unitInfo.totalAbility_[0]/1000.0f);		
			
			// Troops: leadership × 100 + level × 100, plus level points in slot 0 at 300 each for
			// category 0 or 100 each otherwise. Each category up, same-general up and exception up
			// then adds 100. Leadership 50, level 20 and 5 points in category 0 give 5000 + 2000 +
			// 1500 = 8500.
			unitInfo.maxTroopsPoint_ = (unitInfo.totalAbility_[GlobalScript.Ability_Leadership] * 100) + (unitInfo.level_ * 100);
			if(unitInfo.unitCategory_ == 0)
				unitInfo.maxTroopsPoint_ += unitInfo.levelPoint_[0] * 300;
			else
				unitInfo.maxTroopsPoint_ += unitInfo.levelPoint_[0] * 100;
			// Counts 1, 0, 2, 0 and 0 make upCnt 3, which adds 300 troops on the next step.
			int upCnt = 0;
			for(int k = 0; k < 5; ++k)
			{
				upCnt += GlobalManager.Instance.networkGeneralUnitList_g[i].maxGradeCategoryUpCnt_[k];
			}
			unitInfo.maxTroopsPoint_ += upCnt * 100;
			
			// Same-general ups count fully here, at 100 troops each, whereas the defence step
			// further down adds only a tenth of the same count.
			unitInfo.maxTroopsPoint_ += GlobalManager.Instance.networkGeneralUnitList_g[i].sameGeneralUpCnt_ * 100;

			// Exception ups add 100 troops each as well, so 2 of them add 200 before the cap.
			unitInfo.maxTroopsPoint_ += GlobalManager.Instance.networkGeneralUnitList_g[i].maxGradeUpExceptionGeneralCnt_ * 100;
			// The cap is applied only after every troop bonus has been added, so the order of the
			// additions above does not change the result.
			if(unitInfo.maxTroopsPoint_ > GlobalScript.MAX_TROOPS)
				unitInfo.maxTroopsPoint_ = GlobalScript.MAX_TROOPS;
			
			// Sight always starts at the day default; night or leader adjustments are not made
			// here.
			unitInfo.sightRange_ = GlobalScript.Default_Day_Sight_Range;
			// Range is set before the item loop, so the AttackRange effect scales the class value
			// rather than a value left from another build.
			unitInfo.attackRange_ = GetAttackRangeByClass(unitInfo.unitClass_);
			float defaultAttackSpeed = GetDefaultAttackSpeedByClass(unitInfo.unitClass_);
			// Attack interval shrinks with a weighted ability average. The weights are 0.3, 0.4,
			// 0.1, 0.1 and 0.1, which sum to 1. All five abilities at 100 give a weighted value of
			// 100, and 100 / 2000 = 5 %, so a default of 2.0 becomes 1.9. The result is not
			// floored here for melee classes; a weighted value of 2000 reaches zero.
			unitInfo.attackVelocity_ = defaultAttackSpeed - defaultAttackSpeed * (((float)unitInfo.totalAbility_[0] * 3.0f/10.0f 
			                                                  +(float)unitInfo.totalAbility_[1] * 4.0f/10.0f
			                                                  +(float)unitInfo.totalAbility_[2] * 1.0f/10.0f
			                                                  +(float)unitInfo.totalAbility_[3] * 1.0f/10.0f
			                                                  +(float)unitInfo.totalAbility_[4] * 1.0f/10.0f) / 2000.0f);

			if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER
				|| unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER
				|| unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
			{
				// Ranged classes never attack faster than once per 1.0 after ability scaling. This
				// check runs before item effects, which can still lower the value further.
				if(unitInfo.attackVelocity_ <= 1.0f)
					unitInfo.attackVelocity_ = 1.0f;
			}

			// Projectile flight time; melee classes get 0.
			unitInfo.attackFlyVelocity_ = GetFlyTimeByClass(unitInfo.unitClass_);	
			
			// Base attack from grade, category, level and ability 1; see GetAttackPointByClass.
			unitInfo.attackPoint_ = GetAttackPointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_,unitInfo.totalAbility_[0],unitInfo.totalAbility_[1],unitInfo.totalAbility_[2],unitInfo.totalAbility_[3],unitInfo.totalAbility_[4],unitInfo.level_);

			//초일역세일 0.1
			///2015-07-025-12-28
			///2016-01-29 클라이언트에서 처리하지 않도록 처리
			if(unitInfo.id_ != 2182 && unitInfo.id_ != 2183 && unitInfo.id_ != 2184 && unitInfo.id_ != 2185 && unitInfo.id_ != 2186
			   && unitInfo.id_ != 2187 && unitInfo.id_ != 2188 && unitInfo.id_ != 2189 && unitInfo.id_ != 2190 && unitInfo.id_ != 2191
			   && unitInfo.id_ != 2192 && unitInfo.id_ != 2193 && unitInfo.id_ != 2194 && unitInfo.id_ != 2195 && unitInfo.id_ != 2553
			   && unitInfo.id_ != 2554 && unitInfo.id_ != 2555 && unitInfo.id_ != 2556 && unitInfo.id_ != 2557 && unitInfo.id_ != 2558
			   && unitInfo.id_ != 2559 && unitInfo.id_ != 2567 && unitInfo.id_ != 2568 && unitInfo.id_ != 2569 && unitInfo.id_ != 2570
			   && unitInfo.id_ != 2571 && unitInfo.id_ != 2572 && unitInfo.id_ != 2573 && unitInfo.id_ != 2574 && unitInfo.id_ != 2575
			   && unitInfo.id_ != 2576 && unitInfo.id_ != 2577 && unitInfo.id_ != 2578 && unitInfo.id_ != 2579 && unitInfo.id_ != 2580)
			{
				// Attack bonus per same-general up depends on max grade: 30 at grade 7 or above,
				// then 10, 6, 5 and 4 for grades 6 down to 3. Grades below 3 get nothing. Max
				// grade 6 with 4 ups adds 40.
				if(unitInfo.unitMaxGrade_ >= 7)
					unitInfo.attackPoint_ += 30 * unitInfo.sameGeneralUpCnt_;
				else if(unitInfo.unitMaxGrade_ == 6)
					unitInfo.attackPoint_ += 10 * unitInfo.sameGeneralUpCnt_;
				else if(unitInfo.unitMaxGrade_ == 5)
					unitInfo.attackPoint_ += 6 * unitInfo.sameGeneralUpCnt_;
				else if(unitInfo.unitMaxGrade_ == 4)
					unitInfo.attackPoint_ += 5 * unitInfo.sameGeneralUpCnt_;
				else if(unitInfo.unitMaxGrade_ == 3)
					unitInfo.attackPoint_ += 4 * unitInfo.sameGeneralUpCnt_;
			}
			
			// Critical rate uses ability 4 only; see GetCriticalRate.
			unitInfo.criticalRate_ = GetCriticalRate(unitInfo.unitGrade_, unitInfo.totalAbility_[4]);
			
			//세력전투 방어력 증가
			unitInfo.meleDefensePoint_ = GetMeleDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
			// All three defence values are computed from the final ability totals and then
			// truncated to int.
			unitInfo.rangeDefensePoint_ = GetRangeDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
			
			// Skill defence is computed before the item loop because the SkillDefensePoint effect
			// raises this value by a percentage of itself.
			unitInfo.skillDefensePoint_ = GetSkillDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
			
			// Reset before summing so that item percentages are not carried over from an earlier
			// calculation.
			unitInfo.skillAttackItemFactor_ = 0.0f;
			for(int k = 0; k < 3; ++k)
			{
				if(unitInfo.equipItemInfos_[k] != null)
				{
					// Each equipped item contributes at most one effect, chosen by its effect id.
					int itemEffectId = GlobalManager.Instance.GetItemEffectId(unitInfo.equipItemInfos_[k].id_);
					// Effect ids are matched against a fixed chain of constants. An item whose
					// effect id matches none of them still counts in the ability and set sums
					// above but adds no effect here.
					if(itemEffectId == GlobalScript.ITEM_EFFECT_MoveSpeedUp)
					{
						// Item percentages are level × 0.1 %. A level 10 item adds 1 % of move
						// speed.
						unitInfo.moveVelocity_ += unitInfo.moveVelocity_ * ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f;
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_MeleAttackPoint)
					{
						// The melee attack effect does nothing on ranged classes; the empty branch
						// is intended.
						if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
						   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
						{
							;
						}
						else
						{
							// The int cast drops fractions. Attack 150 with a level 5 item is 150
							// × 0.5 % = 0.75, which adds 0. Small attacks or low item levels
							// therefore gain nothing.
							unitInfo.attackPoint_ += (int)((float)unitInfo.attackPoint_*((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
						}
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_RangeAttackPoint)
					{
						// Melee classes fail this test, so a range attack item gives them nothing,
						// just as the melee attack item gives ranged classes nothing.
						if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
						   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
						{
							// Range attack bonus applies only to the three ranged classes, with
							// the same level × 0.1 % rate.
							unitInfo.attackPoint_ += (int)((float)unitInfo.attackPoint_*((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
						}
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_AttackRange)
					{
						if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
						   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
						{
							// Attack range is a float but the bonus is truncated to a whole number
							// before it is added.
							unitInfo.attackRange_ += (int)((float)unitInfo.attackRange_*((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
						}
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_MeleDefensePoint)
					{
						// Defence item effects are stored as factors, level × 0.1 each, summed
						// over slots, and are not added to the defence points here.
						unitInfo.meleDefenseItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_RangeDefensePoint)
					{
						// Two range defence items at level 10 leave this factor at 2.0;
						// rangeDefensePoint_ itself is not touched here.
						unitInfo.rangeDefenseItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_AttackSpeed)
					{
						// Attack speed items lower the interval by level × 0.1 %. This runs after
						// the ranged floor above, so the result can end up below 1.0.
						unitInfo.attackVelocity_ = unitInfo.attackVelocity_ - (unitInfo.attackVelocity_ * ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillCoolDown)
					{	
						// Each item adds level × 0.1 to the cooldown factor, so a level 20 item
						// adds 2.0.
						unitInfo.skillCoolDownFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillAttackPoint)
					{	
						// Summed after the reset before this loop, so only this build's items
						// count; a level 15 item adds 1.5.
						unitInfo.skillAttackItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillDefensePoint)
					{
						// Skill defence is raised by level × 0.1 % of itself and truncated. It is
						// capped at 90 further down.
						unitInfo.skillDefensePoint_ += (int)((float)unitInfo.skillDefensePoint_ * (float)unitInfo.equipItemInfos_[k].level_ * 0.1f *0.01f);
					}
				}
			}
			
			//초일역세일 0.1
			///2015-07-025-12-28		
			///2016-01-29 클라이언트에서 처리하지 않도록 처리
			if(unitInfo.id_ != 2182 && unitInfo.id_ != 2183 && unitInfo.id_ != 2184 && unitInfo.id_ != 2185 && unitInfo.id_ != 2186
			   && unitInfo.id_ != 2187 && unitInfo.id_ != 2188 && unitInfo.id_ != 2189 && unitInfo.id_ != 2190 && unitInfo.id_ != 2191
			   && unitInfo.id_ != 2192 && unitInfo.id_ != 2193 && unitInfo.id_ != 2194 && unitInfo.id_ != 2195 && unitInfo.id_ != 2553
			   && unitInfo.id_ != 2554 && unitInfo.id_ != 2555 && unitInfo.id_ != 2556 && unitInfo.id_ != 2557 && unitInfo.id_ != 2558
			   && unitInfo.id_ != 2559 && unitInfo.id_ != 2567 && unitInfo.id_ != 2568 && unitInfo.id_ != 2569 && unitInfo.id_ != 2570
			   && unitInfo.id_ != 2571 && unitInfo.id_ != 2572 && unitInfo.id_ != 2573 && unitInfo.id_ != 2574 && unitInfo.id_ != 2575
			   && unitInfo.id_ != 2576 && unitInfo.id_ != 2577 && unitInfo.id_ != 2578 && unitInfo.id_ != 2579 && unitInfo.id_ != 2580)
			{
				// Each defence gains a tenth of the same-general up count, truncated. Counts 0 to
				// 9 add 0, 10 to 19 add 1.
				unitInfo.meleDefensePoint_ += (int)(0.1f * GlobalManager.Instance.networkGeneralUnitList_g[i].sameGeneralUpCnt_);
				unitInfo.rangeDefensePoint_ += (int)(0.1f * GlobalManager.Instance.networkGeneralUnitList_g[i].sameGeneralUpCnt_);
				unitInfo.skillDefensePoint_ += (int)(0.1f * GlobalManager.Instance.networkGeneralUnitList_g[i].sameGeneralUpCnt_);
			}

			// All three defences are capped at 90 after every addition in this builder.
			if(unitInfo.meleDefensePoint_ > 90)
				unitInfo.meleDefensePoint_ = 90;
			if(unitInfo.rangeDefensePoint_ > 90)
				unitInfo.rangeDefensePoint_ = 90;
			if(unitInfo.skillDefensePoint_> 90)
				unitInfo.skillDefensePoint_ = 90;

			
			
			// Appended in network order, so list positions match networkGeneralUnitList_g indices.
			GlobalManager.Instance.myGeneralUnitList_g.Add(unitInfo);
		}
	}

	//전투준비 화면에서 친구의 장수를 보여줄때 셋팅하는것
	//장수의 객체를 네트워크로 서버로부터 받아온 후
	public void SetFriendGeneralUnitStatusFromNetwork()
	{
		// Cleared first because this method appends every friend's general.
		GlobalManager.Instance.friendNetworkGeneralUnitList_g.Clear();


		// One pass per friend entry. Each friend yields at most one unit, built only from fields
		// the friend list carries, and its item slots start empty;
		// SetFriendGeneralUnitStatusFromNetworkAddItem can fill them later for the same unit.
		for(int i = 0; i < GlobalManager.Instance.networkFriendList_g.Count; ++i)
		{
			// A general id of 0 marks a friend with no general to lend, and that friend is
			// skipped.
			if(GlobalManager.Instance.networkFriendList_g[i].generalId_ == 0)
				continue;

			// Looked up before any UnitInfo is created, so a skipped friend allocates nothing.
			GeneralInfo generalInfo = GlobalManager.Instance.GetGeneralInfo(GlobalManager.Instance.networkFriendList_g[i].generalId_);
			// Friends whose general is not in the local table are skipped rather than built with
			// missing data.
			if(generalInfo == null)
				continue;

			UnitInfo unitInfo = new UnitInfo();
			unitInfo.id_ = GlobalManager.Instance.networkFriendList_g[i].generalId_;
			// friendUId_ links the unit back to the friend entry it was built from, since dbId_
			// here is only a position.
			unitInfo.friendUId_ = GlobalManager.Instance.networkFriendList_g[i].friendUId_;
			unitInfo.level_ = GlobalManager.Instance.networkFriendList_g[i].level_;
			// The friend list's buildUp_ becomes the general up count, which sets both skill
			// levels and the up count × grade ability term.
			unitInfo.generalUpCnt_ = GlobalManager.Instance.networkFriendList_g[i].buildUp_;
			// dbId_ here is the friend's index + 1, not a server id. It is only unique within this
			// list and shifts if friends are skipped or reordered.
			unitInfo.dbId_ = i + 1;

			// The five level points arrive as separate fields and go into slots 0 to 4 in order,
			// the same slots the ability loop adds them to.
			unitInfo.levelPoint_[0] = GlobalManager.Instance.networkFriendList_g[i].levelPoint1_;
			unitInfo.levelPoint_[1] = GlobalManager.Instance.networkFriendList_g[i].levelPoint2_;
			unitInfo.levelPoint_[2] = GlobalManager.Instance.networkFriendList_g[i].levelPoint3_;
			unitInfo.levelPoint_[3] = GlobalManager.Instance.networkFriendList_g[i].levelPoint4_;
			unitInfo.levelPoint_[4] = GlobalManager.Instance.networkFriendList_g[i].levelPoint5_;
			//초일역세일 0.1
			///2015-07-025-12-28
			unitInfo.sameGeneralUpCnt_ = GlobalManager.Instance.networkFriendList_g[i].sameGeneralUpCnt_;

			unitInfo.cost_ = generalInfo.cost_;
			unitInfo.generalName_ = generalInfo.name_;
			unitInfo.year_ = generalInfo.year_;
			// Class comes from the friend's data, not from the general definition.
			unitInfo.unitClass_ = GlobalManager.Instance.networkFriendList_g[i].class_;
			unitInfo.unitGrade_ = generalInfo.grade_;
			unitInfo.unitMaxGrade_ = generalInfo.maxGrade_;
			unitInfo.unitNation_ = generalInfo.nation_;
			unitInfo.unitCategory_ = generalInfo.category_;
			
			unitInfo.dungeonFlag_ = generalInfo.dungeonFlag_;
			
			unitInfo.leaderSkillLevel_ = GetLeaderSkillLevel(unitInfo.generalUpCnt_);
			unitInfo.activeSkillLevel_ = GetActiveSkillLevel(unitInfo.generalUpCnt_);
			if(unitInfo.activeSkillLevel_ < 1)
				unitInfo.activeSkillLevel_ = 1;
			
			unitInfo.sightFactor1_ = 0.0f;
			unitInfo.sightFactor2_ = 0.0f;
			unitInfo.attackFactor1_ = 0.0f;
			unitInfo.attackFactor2_ = 0.0f;
			unitInfo.criticalFactor1_ = 0;
			unitInfo.criticalFactor2_ = 0;
			unitInfo.meleDefenseFactor1_ = 0.0f;
			unitInfo.meleDefenseFactor2_ = 0.0f;
			unitInfo.rangeDefenseFactor1_ = 0.0f;
			unitInfo.rangeDefenseFactor2_ = 0.0f;
			unitInfo.attackSpeedFactor1_ = 0.0f;
			unitInfo.attackSpeedFactor2_ = 0.0f;
			unitInfo.moveFactor1_ = 0.0f;
			unitInfo.moveFactor2_ = 0.0f;			
			unitInfo.skillAttackItemFactor_ = 0.0f;
			unitInfo.skillAttackFactor1_ = 0.0f;
			unitInfo.skillAttackFactor2_ = 0.0f;
			unitInfo.skillDefenseFactor1_ = 0.0f;
			unitInfo.meleDefenseItemFactor_ = 0.0f;
			unitInfo.rangeDefenseItemFactor_ = 0.0f;
			
			if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
				|| unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
				unitInfo.bRangeUnit_ = true;
			else
				unitInfo.bRangeUnit_ = false;
			
			// With all three slots null, the item loops below add nothing for friends until items
			// are attached.
			unitInfo.equipItemInfos_[0] = null;
			unitInfo.equipItemInfos_[1] = null;
			unitInfo.equipItemInfos_[2] = null;

			// Category ups are stored on the unit inside this loop, which lets
			// SetFriendGeneralUnitStatusFromNetworkAddItem rebuild abilities and troops later from
			// the unit alone.
			for(int k = 0; k < 5; ++k)
			{
				unitInfo.maxGradeCategoryUpCnt_[k] = GlobalManager.Instance.networkFriendList_g[i].maxGradeCategoryUpCnt_[k];
				unitInfo.totalAbility_[k] = GlobalManager.Instance.GetGeneralUnitAbility(unitInfo.id_, k);
				unitInfo.totalAbility_[k] += (unitInfo.generalUpCnt_ * unitInfo.unitGrade_);
				unitInfo.totalAbility_[k] += (unitInfo.levelPoint_[k]);
				unitInfo.totalAbility_[k] += GlobalManager.Instance.networkFriendList_g[i].maxGradeCategoryUpCnt_[k];
				//초일역세일
				if(unitInfo.dungeonFlag_ == 0 && unitInfo.unitMaxGrade_ == 7)
					unitInfo.totalAbility_[k] += GlobalManager.Instance.networkFriendList_g[i].sameGeneralUpCnt_;
			}
			
			for(int j = 0; j < 3; ++j)
			{
				if(unitInfo.equipItemInfos_[j] != null)
				{
					List<int> itemSpecList = GlobalManager.Instance.GetItemSpec(unitInfo.equipItemInfos_[j].id_);
					for(int k = 0; k < 5; ++k)
					{
						unitInfo.totalAbility_[k] += itemSpecList[k];
						
						if(itemSpecList[k] > 0)
							unitInfo.totalAbility_[k] += unitInfo.equipItemInfos_[j].buildUp_ * unitInfo.equipItemInfos_[j].grade_;
					}	
				}				
			}

			int[] itemIds = new int[3];
			for(int k = 0; k < 3; ++k)
			{
				if(unitInfo.equipItemInfos_[k] != null)				
					itemIds[k] = unitInfo.equipItemInfos_[k].id_;
				else
					itemIds[k] = 0;
			}
			List<int> setItemSpecList = GlobalManager.Instance.GetSetItemSpec(itemIds[0],itemIds[1],itemIds[2]);
			for(int k = 0; k < setItemSpecList.Count; ++k)
			{
				unitInfo.totalAbility_[k] += setItemSpecList[k];	
			}

			// Skill id comes from GetGeneralUnitActiveSkill1 here, unlike the own-roster builder,
			// which reads activeSkill1_ from the definition.
			unitInfo.useSkillId_ = GlobalManager.Instance.GetGeneralUnitActiveSkill1(unitInfo.id_);

			unitInfo.useSkillSpendMp_ = GlobalManager.Instance.GetActiveSkillUseMp(unitInfo.useSkillId_);

			// levelEffectType_ is read on the next line without a null test, so every lent
			// general's skill id must resolve to skill info.
			ActiveSkillInfo activeSkillInfo1 = GlobalManager.Instance.GetActiveSkillInfo(unitInfo.useSkillId_);	
			if(activeSkillInfo1.levelEffectType_ == 3)
			{
				unitInfo.useSkillSpendMp_ -= (unitInfo.activeSkillLevel_ - 1);
				if(unitInfo.useSkillSpendMp_ < 1)
					unitInfo.useSkillSpendMp_= 1;
			}
			
			// A class default of 1.5 with ability 0 at 100 gives 1.5 + 1.5 × 0.1 = 1.65.
			unitInfo.moveVelocity_ = GetDefaultMoveFactorByClass(unitInfo.unitClass_) + GetDefaultMoveFactorByClass(unitInfo.unitClass_) * ((float)unitInfo.totalAbility_[0]/1000.0f);		
			
			// Same troop rule as for the player's own generals, using the friend's point and up
			// counts.
			unitInfo.maxTroopsPoint_ = (unitInfo.totalAbility_[GlobalScript.Ability_Leadership] * 100) + (unitInfo.level_ * 100);
			if(unitInfo.unitCategory_ == 0)
				unitInfo.maxTroopsPoint_ += unitInfo.levelPoint_[0] * 300;
			else
				unitInfo.maxTroopsPoint_ += unitInfo.levelPoint_[0] * 100;
			int upCnt = 0;
			for(int k = 0; k < 5; ++k)
			{
				upCnt += GlobalManager.Instance.networkFriendList_g[i].maxGradeCategoryUpCnt_[k];
			}
			unitInfo.maxTroopsPoint_ += upCnt * 100;
			
			unitInfo.maxTroopsPoint_ += GlobalManager.Instance.networkFriendList_g[i].sameGeneralUpCnt_ * 100;

			unitInfo.maxTroopsPoint_ += GlobalManager.Instance.networkFriendList_g[i].maxGradeUpExceptionGeneralCnt_ * 100;
			if(unitInfo.maxTroopsPoint_ > GlobalScript.MAX_TROOPS)
				unitInfo.maxTroopsPoint_ = GlobalScript.MAX_TROOPS;
			

			// Every builder in this class sets sight to the day default.
			unitInfo.sightRange_ = GlobalScript.Default_Day_Sight_Range;
			unitInfo.attackRange_ = GetAttackRangeByClass(unitInfo.unitClass_);
			float defaultAttackSpeed = GetDefaultAttackSpeedByClass(unitInfo.unitClass_);
			unitInfo.attackVelocity_ = defaultAttackSpeed - defaultAttackSpeed * (((float)unitInfo.totalAbility_[0] * 3.0f/10.0f 
			                                                  +(float)unitInfo.totalAbility_[1] * 4.0f/10.0f
			                                                  +(float)unitInfo.totalAbility_[2] * 1.0f/10.0f
			                                                  +(float)unitInfo.totalAbility_[3] * 1.0f/10.0f
			                                                  +(float)unitInfo.totalAbility_[4] * 1.0f/10.0f) / 2000.0f);
			unitInfo.attackFlyVelocity_ = GetFlyTimeByClass(unitInfo.unitClass_);		
			
			// Attack bonuses follow the same id exclusion and grade steps as the own-roster
			// builder.
			unitInfo.attackPoint_ = GetAttackPointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_,unitInfo.totalAbility_[0],unitInfo.totalAbility_[1],unitInfo.totalAbility_[2],unitInfo.totalAbility_[3],unitInfo.totalAbility_[4],unitInfo.level_);
			///2016-01-29 클라이언트에서 처리하지 않도록 처리
			if(unitInfo.id_ != 2182 && unitInfo.id_ != 2183 && unitInfo.id_ != 2184 && unitInfo.id_ != 2185 && unitInfo.id_ != 2186
			   && unitInfo.id_ != 2187 && unitInfo.id_ != 2188 && unitInfo.id_ != 2189 && unitInfo.id_ != 2190 && unitInfo.id_ != 2191
			   && unitInfo.id_ != 2192 && unitInfo.id_ != 2193 && unitInfo.id_ != 2194 && unitInfo.id_ != 2195 && unitInfo.id_ != 2553
			   && unitInfo.id_ != 2554 && unitInfo.id_ != 2555 && unitInfo.id_ != 2556 && unitInfo.id_ != 2557 && unitInfo.id_ != 2558
			   && unitInfo.id_ != 2559 && unitInfo.id_ != 2567 && unitInfo.id_ != 2568 && unitInfo.id_ != 2569 && unitInfo.id_ != 2570
			   && unitInfo.id_ != 2571 && unitInfo.id_ != 2572 && unitInfo.id_ != 2573 && unitInfo.id_ != 2574 && unitInfo.id_ != 2575
			   && unitInfo.id_ != 2576 && unitInfo.id_ != 2577 && unitInfo.id_ != 2578 && unitInfo.id_ != 2579 && unitInfo.id_ != 2580)
			{

				// Max grade 7 with 2 same-general ups adds 60 attack, unless the general's id is
				// in the excluded set above.
				if(unitInfo.unitMaxGrade_ >= 7)
					unitInfo.attackPoint_ += 30 * unitInfo.sameGeneralUpCnt_;
				else if(unitInfo.unitMaxGrade_ == 6)
					unitInfo.attackPoint_ += 10 * unitInfo.sameGeneralUpCnt_;
				else if(unitInfo.unitMaxGrade_ == 5)
					unitInfo.attackPoint_ += 6 * unitInfo.sameGeneralUpCnt_;
				else if(unitInfo.unitMaxGrade_ == 4)
					unitInfo.attackPoint_ += 5 * unitInfo.sameGeneralUpCnt_;
				else if(unitInfo.unitMaxGrade_ == 3)
					unitInfo.attackPoint_ += 4 * unitInfo.sameGeneralUpCnt_;
			}

			// Grade 4 with ability 4 at 70 gives 70 / 7 = 10.
			unitInfo.criticalRate_ = GetCriticalRate(unitInfo.unitGrade_, unitInfo.totalAbility_[4]);
			//세력전투 방어력 증가
			unitInfo.meleDefensePoint_ = GetMeleDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
			unitInfo.rangeDefensePoint_ = GetRangeDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);

			unitInfo.skillDefensePoint_ = GetSkillDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
			
			// Only the skill attack factor is reset here; the melee and range item factors were
			// already zeroed when the unit was created above.
			unitInfo.skillAttackItemFactor_ = 0.0f;
			for(int k = 0; k < 3; ++k)
			{
				if(unitInfo.equipItemInfos_[k] != null)
				{
					int itemEffectId = GlobalManager.Instance.GetItemEffectId(unitInfo.equipItemInfos_[k].id_);
					if(itemEffectId == GlobalScript.ITEM_EFFECT_MoveSpeedUp)
					{
						// Move speed 2.4 with a level 20 item gains 2 %, ending near 2.448.
						unitInfo.moveVelocity_ += unitInfo.moveVelocity_ * ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f;
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_MeleAttackPoint)
					{
						if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
						   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
						{	;	}
						else
						{
							// Attack 1000 with a level 30 item gains 1000 × 3 % = 30, giving 1030.
							unitInfo.attackPoint_ += (int)((float)unitInfo.attackPoint_*((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
						}
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_RangeAttackPoint)
					{
						if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
						   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
						{
							// Later slots scale the attack already raised by earlier ones: two
							// level 10 items on 1000 give 1010, then 1010 + (int)10.1 = 1020.
							unitInfo.attackPoint_ += (int)((float)unitInfo.attackPoint_*((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
						}
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_AttackRange)
					{
						if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
						   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
						{
							// Range 5.0 with a level 50 item gives 5 × 5 % = 0.25, truncated to 0,
							// so a short range gains nothing from low item levels.
							unitInfo.attackRange_ += (int)((float)unitInfo.attackRange_*((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
						}
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_MeleDefensePoint)
					{
						unitInfo.meleDefenseItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_RangeDefensePoint)
					{
						unitInfo.rangeDefenseItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_AttackSpeed)
					{
						// An interval of 1.5 with a level 40 item falls by 4 % to 1.44; further
						// items compound on the lowered value.
						unitInfo.attackVelocity_ = unitInfo.attackVelocity_ - (unitInfo.attackVelocity_ * ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillCoolDown)
					{	
						unitInfo.skillCoolDownFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillAttackPoint)
					{	
						unitInfo.skillAttackItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillDefensePoint)
					{
						// Skill defence 50 with a level 20 item gains 50 × 2 % = 1, giving 51.
						unitInfo.skillDefensePoint_ += (int)((float)unitInfo.skillDefensePoint_ * (float)unitInfo.equipItemInfos_[k].level_ * 0.1f *0.01f);
					}

				}
			}
			///2016-01-29 클라이언트에서 처리하지 않도록 처리
			if(unitInfo.id_ != 2182 && unitInfo.id_ != 2183 && unitInfo.id_ != 2184 && unitInfo.id_ != 2185 && unitInfo.id_ != 2186
			   && unitInfo.id_ != 2187 && unitInfo.id_ != 2188 && unitInfo.id_ != 2189 && unitInfo.id_ != 2190 && unitInfo.id_ != 2191
			   && unitInfo.id_ != 2192 && unitInfo.id_ != 2193 && unitInfo.id_ != 2194 && unitInfo.id_ != 2195 && unitInfo.id_ != 2553
			   && unitInfo.id_ != 2554 && unitInfo.id_ != 2555 && unitInfo.id_ != 2556 && unitInfo.id_ != 2557 && unitInfo.id_ != 2558
			   && unitInfo.id_ != 2559 && unitInfo.id_ != 2567 && unitInfo.id_ != 2568 && unitInfo.id_ != 2569 && unitInfo.id_ != 2570
			   && unitInfo.id_ != 2571 && unitInfo.id_ != 2572 && unitInfo.id_ != 2573 && unitInfo.id_ != 2574 && unitInfo.id_ != 2575
			   && unitInfo.id_ != 2576 && unitInfo.id_ != 2577 && unitInfo.id_ != 2578 && unitInfo.id_ != 2579 && unitInfo.id_ != 2580)
			{
				// Uses the friend entry's count; 25 ups add (int)2.5 = 2 to each of the three
				// defences.
				unitInfo.meleDefensePoint_ += (int)(0.1f * GlobalManager.Instance.networkFriendList_g[i].sameGeneralUpCnt_);
				unitInfo.rangeDefensePoint_ += (int)(0.1f * GlobalManager.Instance.networkFriendList_g[i].sameGeneralUpCnt_);
				unitInfo.skillDefensePoint_ += (int)(0.1f * GlobalManager.Instance.networkFriendList_g[i].sameGeneralUpCnt_);
			}
			

			// Capping after the same-general step means a defence of 89 plus 2 ends at 90.
			if(unitInfo.meleDefensePoint_ > 90)
				unitInfo.meleDefensePoint_ = 90;
			if(unitInfo.rangeDefensePoint_ > 90)
				unitInfo.rangeDefensePoint_ = 90;
			if(unitInfo.skillDefensePoint_> 90)
				unitInfo.skillDefensePoint_ = 90;

			// Friend generals are appended in friend-list order, minus any skipped entries.
			GlobalManager.Instance.friendNetworkGeneralUnitList_g.Add(unitInfo);
		}
	}

	//장비만 바뀔때 보고 있던 수치도 다시 변경해외려면 이 메써드를 불러줘야함
	public void SetFriendGeneralUnitStatusFromNetworkAddItem(UnitInfo unitInfo, int itemId1, int itemId2, int itemId3, int itemBuildUp1, int itemBuildUp2, int itemBuildUp3)
	{
		// A null unit is ignored. Otherwise the three ids replace all item slots, then abilities,
		// mana cost, troops, speeds and combat values are rebuilt from fields already stored on
		// the unit, so it must come from a builder that filled them, such as
		// SetFriendGeneralUnitStatusFromNetwork.
		if(unitInfo == null)
			return;

		// GetItemInfo is looked up by id; a slot whose lookup returns null is treated as empty
		// below.
		unitInfo.equipItemInfos_[0] = GlobalManager.Instance.GetItemInfo(itemId1);
		unitInfo.equipItemInfos_[1] = GlobalManager.Instance.GetItemInfo(itemId2);
		unitInfo.equipItemInfos_[2] = GlobalManager.Instance.GetItemInfo(itemId3);
		// Build-up is written onto the ItemInfo that GetItemInfo returned, only for slots that
		// resolved.
		if(unitInfo.equipItemInfos_[0] != null)
			unitInfo.equipItemInfos_[0].buildUp_ = itemBuildUp1;

		if(unitInfo.equipItemInfos_[1] != null)
			unitInfo.equipItemInfos_[1].buildUp_ = itemBuildUp2;

		if(unitInfo.equipItemInfos_[2] != null)
			unitInfo.equipItemInfos_[2].buildUp_ = itemBuildUp3;


		for(int k = 0; k < 5; ++k)
		{
			// Starts from the base ability again rather than adding to the old totals, so repeated
			// calls do not stack bonuses.
			unitInfo.totalAbility_[k] = GlobalManager.Instance.GetGeneralUnitAbility(unitInfo.id_, k);
			// Up count, level points and category ups are read from the unit itself, so their
			// values are whatever the earlier builder stored.
			unitInfo.totalAbility_[k] += (unitInfo.generalUpCnt_ * unitInfo.unitGrade_);
			unitInfo.totalAbility_[k] += (unitInfo.levelPoint_[k]);
			unitInfo.totalAbility_[k] += (unitInfo.maxGradeCategoryUpCnt_[k]);
			//초일역세일
			if(unitInfo.dungeonFlag_ == 0 && unitInfo.unitMaxGrade_ == 7)
				unitInfo.totalAbility_[k] += unitInfo.sameGeneralUpCnt_;
		}

		for(int j = 0; j < 3; ++j)
		{
			if(unitInfo.equipItemInfos_[j] != null)
			{
				List<int> itemSpecList = GlobalManager.Instance.GetItemSpec(unitInfo.equipItemInfos_[j].id_);
				for(int k = 0; k < 5; ++k)
				{
					unitInfo.totalAbility_[k] += itemSpecList[k];
					
					if(itemSpecList[k] > 0)
						unitInfo.totalAbility_[k] += unitInfo.equipItemInfos_[j].buildUp_ * unitInfo.equipItemInfos_[j].grade_;
				}	
			}				
		}
		
		int[] itemIds = new int[3];
		for(int k = 0; k < 3; ++k)
		{
			if(unitInfo.equipItemInfos_[k] != null)				
				itemIds[k] = unitInfo.equipItemInfos_[k].id_;
			else
				itemIds[k] = 0;
		}
		List<int> setItemSpecList = GlobalManager.Instance.GetSetItemSpec(itemIds[0],itemIds[1],itemIds[2]);
		for(int k = 0; k < setItemSpecList.Count; ++k)
		{
			unitInfo.totalAbility_[k] += setItemSpecList[k];	
		}

		// The skill id is looked up again from the general, so the mana cost is rebuilt as well.
		unitInfo.useSkillId_ = GlobalManager.Instance.GetGeneralUnitActiveSkill1(unitInfo.id_);

		// activeSkillLevel_ is not rederived here, so the level stored by the earlier builder
		// decides the discount below.
		unitInfo.useSkillSpendMp_ = GlobalManager.Instance.GetActiveSkillUseMp(unitInfo.useSkillId_);

		ActiveSkillInfo activeSkillInfo = GlobalManager.Instance.GetActiveSkillInfo(unitInfo.useSkillId_);	
		if(activeSkillInfo.levelEffectType_ == 3)
		{
			unitInfo.useSkillSpendMp_ -= (unitInfo.activeSkillLevel_ - 1);
			if(unitInfo.useSkillSpendMp_ < 1)
				unitInfo.useSkillSpendMp_= 1;
		}

		
		// Move speed restarts from the class default, so a MoveSpeedUp item counted in an earlier
		// call is not applied a second time.
		unitInfo.moveVelocity_ = GetDefaultMoveFactorByClass(unitInfo.unitClass_) + GetDefaultMoveFactorByClass(unitInfo.unitClass_) * ((float)unitInfo.totalAbility_[0]/1000.0f);		
		
		// Uses the counts stored on the unit itself, not the friend list.
		unitInfo.maxTroopsPoint_ = (unitInfo.totalAbility_[GlobalScript.Ability_Leadership] * 100) + (unitInfo.level_ * 100);
		if(unitInfo.unitCategory_ == 0)
			unitInfo.maxTroopsPoint_ += unitInfo.levelPoint_[0] * 300;
		else
			unitInfo.maxTroopsPoint_ += unitInfo.levelPoint_[0] * 100;
		int upCnt = 0;
		for(int k = 0; k < 5; ++k)
		{
			// Summed from the unit's stored category ups; counts 2, 0, 1, 0 and 0 add 300 troops.
			upCnt += unitInfo.maxGradeCategoryUpCnt_[k];
		}
		unitInfo.maxTroopsPoint_ += upCnt * 100;
		
		unitInfo.maxTroopsPoint_ += unitInfo.sameGeneralUpCnt_ * 100;
		
		unitInfo.maxTroopsPoint_ += unitInfo.maxGradeUpExceptionGeneralCnt_ * 100;
		if(unitInfo.maxTroopsPoint_ > GlobalScript.MAX_TROOPS)
			unitInfo.maxTroopsPoint_ = GlobalScript.MAX_TROOPS;
		
		unitInfo.sightRange_ = GlobalScript.Default_Day_Sight_Range;
		// Range and attack interval also restart from class values before the item loop, so
		// repeated calls with the same items give the same results.
		unitInfo.attackRange_ = GetAttackRangeByClass(unitInfo.unitClass_);
		float defaultAttackSpeed = GetDefaultAttackSpeedByClass(unitInfo.unitClass_);
		unitInfo.attackVelocity_ = defaultAttackSpeed - defaultAttackSpeed * (((float)unitInfo.totalAbility_[0] * 3.0f/10.0f 
		                                                  +(float)unitInfo.totalAbility_[1] * 4.0f/10.0f
		                                                  +(float)unitInfo.totalAbility_[2] * 1.0f/10.0f
		                                                  +(float)unitInfo.totalAbility_[3] * 1.0f/10.0f
		                                                  +(float)unitInfo.totalAbility_[4] * 1.0f/10.0f) / 2000.0f);
		unitInfo.attackFlyVelocity_ = GetFlyTimeByClass(unitInfo.unitClass_);	
		
		// Attack is rebuilt from the refreshed abilities first; the same-general and item bonuses
		// are then added on top of this fresh value.
		unitInfo.attackPoint_ = GetAttackPointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_,unitInfo.totalAbility_[0],unitInfo.totalAbility_[1],unitInfo.totalAbility_[2],unitInfo.totalAbility_[3],unitInfo.totalAbility_[4],unitInfo.level_);
		///2016-01-29 클라이언트에서 처리하지 않도록 처리
		if(unitInfo.id_ != 2182 && unitInfo.id_ != 2183 && unitInfo.id_ != 2184 && unitInfo.id_ != 2185 && unitInfo.id_ != 2186
		   && unitInfo.id_ != 2187 && unitInfo.id_ != 2188 && unitInfo.id_ != 2189 && unitInfo.id_ != 2190 && unitInfo.id_ != 2191
		   && unitInfo.id_ != 2192 && unitInfo.id_ != 2193 && unitInfo.id_ != 2194 && unitInfo.id_ != 2195 && unitInfo.id_ != 2553
		   && unitInfo.id_ != 2554 && unitInfo.id_ != 2555 && unitInfo.id_ != 2556 && unitInfo.id_ != 2557 && unitInfo.id_ != 2558
		   && unitInfo.id_ != 2559 && unitInfo.id_ != 2567 && unitInfo.id_ != 2568 && unitInfo.id_ != 2569 && unitInfo.id_ != 2570
		   && unitInfo.id_ != 2571 && unitInfo.id_ != 2572 && unitInfo.id_ != 2573 && unitInfo.id_ != 2574 && unitInfo.id_ != 2575
		   && unitInfo.id_ != 2576 && unitInfo.id_ != 2577 && unitInfo.id_ != 2578 && unitInfo.id_ != 2579 && unitInfo.id_ != 2580)
		{
			if(unitInfo.unitMaxGrade_ >= 7)
				unitInfo.attackPoint_ += 30 * unitInfo.sameGeneralUpCnt_;
			else if(unitInfo.unitMaxGrade_ == 6)
				unitInfo.attackPoint_ += 10 * unitInfo.sameGeneralUpCnt_;
			else if(unitInfo.unitMaxGrade_ == 5)
				unitInfo.attackPoint_ += 6 * unitInfo.sameGeneralUpCnt_;
			else if(unitInfo.unitMaxGrade_ == 4)
				unitInfo.attackPoint_ += 5 * unitInfo.sameGeneralUpCnt_;
			else if(unitInfo.unitMaxGrade_ == 3)
				unitInfo.attackPoint_ += 4 * unitInfo.sameGeneralUpCnt_;
		}
		
		unitInfo.criticalRate_ = GetCriticalRate(unitInfo.unitGrade_, unitInfo.totalAbility_[4]);
		
		//세력전투 방어력 증가
		unitInfo.meleDefensePoint_ = GetMeleDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
		unitInfo.rangeDefensePoint_ = GetRangeDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
		
		unitInfo.skillDefensePoint_ = GetSkillDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
		
		// Item factors are reset before summing, which is what keeps repeated calls from stacking
		// item percentages.
		unitInfo.skillAttackItemFactor_ = 0.0f;
		unitInfo.meleDefenseItemFactor_ = 0.0f;
		unitInfo.rangeDefenseItemFactor_ = 0.0f;
		// The cooldown factor is only ever added to in the item loop, so clearing it here keeps
		// the previous call's sum from carrying over.
		unitInfo.skillCoolDownFactor_ = 0.0f;
		// Effects in this method scale by item level, the same rate the friend builder uses.
		for(int k = 0; k < 3; ++k)
		{
			if(unitInfo.equipItemInfos_[k] != null)
			{
				int itemEffectId = GlobalManager.Instance.GetItemEffectId(unitInfo.equipItemInfos_[k].id_);
				if(itemEffectId == GlobalScript.ITEM_EFFECT_MoveSpeedUp)
				{
					// A level 5 item adds 0.5 % of move speed.
					unitInfo.moveVelocity_ += unitInfo.moveVelocity_ * ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f;
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_MeleAttackPoint)
				{
					if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
					   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
					{
						;
					}
					else
					{
						// Attack 300 with a level 40 item gains 300 × 4 % = 12.
						unitInfo.attackPoint_ += (int)((float)unitInfo.attackPoint_*((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
					}
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_RangeAttackPoint)
				{
					if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
					   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
					{
						// Ranged classes only; a level 10 item on attack 2000 adds 20.
						unitInfo.attackPoint_ += (int)((float)unitInfo.attackPoint_*((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
					}
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_AttackRange)
				{
					if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
					   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
					{
						unitInfo.attackRange_ += (int)((float)unitInfo.attackRange_*((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
					}
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_MeleDefensePoint)
				{
					// The factor restarted from 0 above, so after this loop it is exactly the sum
					// over the current items.
					unitInfo.meleDefenseItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_RangeDefensePoint)
				{
					unitInfo.rangeDefenseItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_AttackSpeed)
				{
					// An interval of 2.0 with a level 10 item falls by 1 % to 1.98.
					unitInfo.attackVelocity_ = unitInfo.attackVelocity_ - (unitInfo.attackVelocity_ * ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillCoolDown)
				{	
					unitInfo.skillCoolDownFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillAttackPoint)
				{	
					unitInfo.skillAttackItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillDefensePoint)
				{
					// Skill defence 30 with a level 10 item gives 30 × 1 % = 0.3, truncated to 0.
					unitInfo.skillDefensePoint_ += (int)((float)unitInfo.skillDefensePoint_ * (float)unitInfo.equipItemInfos_[k].level_ * 0.1f *0.01f);
				}
			}
		}
		
		//초일역세일
		///2016-01-29 클라이언트에서 처리하지 않도록 처리
		if(unitInfo.id_ != 2182 && unitInfo.id_ != 2183 && unitInfo.id_ != 2184 && unitInfo.id_ != 2185 && unitInfo.id_ != 2186
		   && unitInfo.id_ != 2187 && unitInfo.id_ != 2188 && unitInfo.id_ != 2189 && unitInfo.id_ != 2190 && unitInfo.id_ != 2191
		   && unitInfo.id_ != 2192 && unitInfo.id_ != 2193 && unitInfo.id_ != 2194 && unitInfo.id_ != 2195 && unitInfo.id_ != 2553
		   && unitInfo.id_ != 2554 && unitInfo.id_ != 2555 && unitInfo.id_ != 2556 && unitInfo.id_ != 2557 && unitInfo.id_ != 2558
		   && unitInfo.id_ != 2559 && unitInfo.id_ != 2567 && unitInfo.id_ != 2568 && unitInfo.id_ != 2569 && unitInfo.id_ != 2570
		   && unitInfo.id_ != 2571 && unitInfo.id_ != 2572 && unitInfo.id_ != 2573 && unitInfo.id_ != 2574 && unitInfo.id_ != 2575
		   && unitInfo.id_ != 2576 && unitInfo.id_ != 2577 && unitInfo.id_ != 2578 && unitInfo.id_ != 2579 && unitInfo.id_ != 2580)
		{
			// Uses the count stored on the unit; 9 or fewer ups add nothing.
			unitInfo.meleDefensePoint_ += (int)(0.1f * unitInfo.sameGeneralUpCnt_);
			unitInfo.rangeDefensePoint_ += (int)(0.1f * unitInfo.sameGeneralUpCnt_);
			unitInfo.skillDefensePoint_ += (int)(0.1f * unitInfo.sameGeneralUpCnt_);
		}

		// Capped last, so neither the item step nor the same-general step leaves any defence above
		// 90.
		if(unitInfo.meleDefensePoint_ > 90)
			unitInfo.meleDefensePoint_ = 90;
		if(unitInfo.rangeDefensePoint_ > 90)
			unitInfo.rangeDefensePoint_ = 90;
		if(unitInfo.skillDefensePoint_> 90)
			unitInfo.skillDefensePoint_ = 90;
	}

	
	/// <summary>
	/// Builds friendNpcGeneralUnitList_g from friendNpcTable_g. These units have no level points,
	/// category ups or same-general ups, and their troop count comes straight from the table.
	/// </summary>
	public void SetFriendGeneralUnitStatusFromNpc()
	{
		// Cleared first because every table row is appended below; an empty table leaves the list
		// empty.
		GlobalManager.Instance.friendNpcGeneralUnitList_g.Clear();

		// Each table row yields one unit, in table order.
		for(int i = 0; i < GlobalManager.Instance.friendNpcTable_g.Count; ++i)
		{
			UnitInfo unitInfo = new UnitInfo();
			unitInfo.id_ = GlobalManager.Instance.friendNpcTable_g[i].generalId_;
			unitInfo.level_ = GlobalManager.Instance.friendNpcTable_g[i].level_;			
			// The table's buildUp_ acts as the general up count for skill levels and the up count
			// × grade ability term.
			unitInfo.generalUpCnt_ = GlobalManager.Instance.friendNpcTable_g[i].buildUp_;			
			// dbId_ is the table index + 1 and is only unique within this list.
			unitInfo.dbId_ = i+1;
			
			// Not null-checked, so each row's generalId_ must exist in the general table.
			GeneralInfo  generalInfo = GlobalManager.Instance.GetGeneralInfo(unitInfo.id_);

			unitInfo.cost_ = generalInfo.cost_;
			unitInfo.generalName_ = generalInfo.name_;
			unitInfo.year_ = generalInfo.year_;
			
			// NPC friends always use the first class from the general definition.
			unitInfo.unitClass_ = generalInfo.class1_;
			unitInfo.unitGrade_ = generalInfo.grade_;
			unitInfo.unitMaxGrade_ = generalInfo.maxGrade_;
			unitInfo.unitNation_ = generalInfo.nation_;
			unitInfo.unitCategory_ = generalInfo.category_;
			unitInfo.dungeonFlag_ = generalInfo.dungeonFlag_;
			
			unitInfo.leaderSkillLevel_ = GetLeaderSkillLevel(unitInfo.generalUpCnt_);
			unitInfo.activeSkillLevel_ = GetActiveSkillLevel(unitInfo.generalUpCnt_);
			if(unitInfo.activeSkillLevel_ < 1)
				unitInfo.activeSkillLevel_ = 1;
			
			unitInfo.sightFactor1_ = 0.0f;
			unitInfo.sightFactor2_ = 0.0f;
			unitInfo.attackFactor1_ = 0.0f;
			unitInfo.attackFactor2_ = 0.0f;
			unitInfo.criticalFactor1_ = 0;
			unitInfo.criticalFactor2_ = 0;
			unitInfo.meleDefenseFactor1_ = 0.0f;
			unitInfo.meleDefenseFactor2_ = 0.0f;
			unitInfo.rangeDefenseFactor1_ = 0.0f;
			unitInfo.rangeDefenseFactor2_ = 0.0f;
			unitInfo.attackSpeedFactor1_ = 0.0f;
			unitInfo.attackSpeedFactor2_ = 0.0f;
			unitInfo.moveFactor1_ = 0.0f;
			unitInfo.moveFactor2_ = 0.0f;
			unitInfo.skillAttackItemFactor_ = 0.0f;
			unitInfo.skillAttackFactor1_ = 0.0f;
			unitInfo.skillAttackFactor2_ = 0.0f;
			unitInfo.skillDefenseFactor1_ = 0.0f;
			unitInfo.meleDefenseItemFactor_ = 0.0f;
			unitInfo.rangeDefenseItemFactor_ = 0.0f;
			
			if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
				|| unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
				unitInfo.bRangeUnit_ = true;
			else
				unitInfo.bRangeUnit_ = false;

			// Abilities are only the base value plus up count × grade, with no level points.
			for(int k = 0; k < 5; ++k)
			{
				// Base 80 with up count 2 at grade 4 gives 88.
				unitInfo.totalAbility_[k] = GlobalManager.Instance.GetGeneralUnitAbility(unitInfo.id_, k);
				unitInfo.totalAbility_[k] += (unitInfo.generalUpCnt_ * unitInfo.unitGrade_);
			}

			// Item infos are kept in a local list and in the unit's slots, one entry per slot, and
			// null for empty slots so that indices still match slots 0 to 2.
			List<ItemInfo> itemInfoList = new List<ItemInfo>();
			for(int j = 0; j < 3; ++j)
			{
				ItemInfo itemInfo = GlobalManager.Instance.GetItemInfo(GlobalManager.Instance.friendNpcTable_g[i].itemIds_[j]);
				// The table's build-up is written onto the ItemInfo before the bonus loop, so the
				// build-up × grade term below uses the table's value.
				if(itemInfo != null)
					itemInfo.buildUp_ = GlobalManager.Instance.friendNpcTable_g[i].itemBuildUps_[j];
				itemInfoList.Add(itemInfo);	
				unitInfo.equipItemInfos_[j] = itemInfo;
			}
			
			for(int j = 0; j < 3; ++j)
			{
				if(itemInfoList[j] != null)
				{
					List<int> itemSpecList = GlobalManager.Instance.GetItemSpec(itemInfoList[j].id_);
					for(int k = 0; k < 5; ++k)
					{
						unitInfo.totalAbility_[k] += itemSpecList[k];
						
						// Same rule as for player generals: build-up × grade is added only where
						// the item's spec is positive.
						if(itemSpecList[k] > 0)
							unitInfo.totalAbility_[k] += itemInfoList[j].buildUp_ * itemInfoList[j].grade_;
					}	
				}				
			}
			
			int[] itemIds = new int[3];
			for(int k = 0; k < 3; ++k)
			{
				if(itemInfoList[k] != null)				
					itemIds[k] = itemInfoList[k].id_;
				else
					itemIds[k] = 0;
			}
			
			List<int> setItemSpecList = GlobalManager.Instance.GetSetItemSpec(itemIds[0],itemIds[1],itemIds[2]);
			for(int k = 0; k < setItemSpecList.Count; ++k)
			{
				unitInfo.totalAbility_[k] += setItemSpecList[k];	
			}
			
			unitInfo.useSkillId_ = GlobalManager.Instance.GetGeneralUnitActiveSkill1(unitInfo.id_);

			unitInfo.useSkillSpendMp_ = GlobalManager.Instance.GetActiveSkillUseMp(unitInfo.useSkillId_);
			///2016-01-29 스킬 레벨 효과(감소 효과) 가 구현 되어 추가됨 	2016-01-26
			ActiveSkillInfo activeSkillInfo = GlobalManager.Instance.GetActiveSkillInfo(unitInfo.useSkillId_);
			// levelEffectType_ is read without a null test, so every friend NPC's skill id must
			// resolve to skill info.
			if(activeSkillInfo.levelEffectType_ == 3)
			{
				unitInfo.useSkillSpendMp_ -= (unitInfo.activeSkillLevel_ - 1);
				if(unitInfo.useSkillSpendMp_ < 1)
					unitInfo.useSkillSpendMp_= 1;
			}

			unitInfo.moveVelocity_ = GetDefaultMoveFactorByClass(unitInfo.unitClass_) + GetDefaultMoveFactorByClass(unitInfo.unitClass_) * ((float)unitInfo.totalAbility_[0]/1000.0f);		
			
			// Troops are taken from the table and only capped, not derived from leadership.
			unitInfo.maxTroopsPoint_ = GlobalManager.Instance.friendNpcTable_g[i].troops_;
			// A table value above MAX_TROOPS is clamped; smaller values, including 0, pass through
			// unchanged.
			if(unitInfo.maxTroopsPoint_ > GlobalScript.MAX_TROOPS)
				unitInfo.maxTroopsPoint_ = GlobalScript.MAX_TROOPS;
			
			unitInfo.sightRange_ = GlobalScript.Default_Day_Sight_Range;
			unitInfo.attackRange_ = GetAttackRangeByClass(unitInfo.unitClass_);
			float defaultAttackSpeed = GetDefaultAttackSpeedByClass(unitInfo.unitClass_);
			unitInfo.attackVelocity_ = defaultAttackSpeed - defaultAttackSpeed * (((float)unitInfo.totalAbility_[0] * 3.0f/10.0f 
			                                                  +(float)unitInfo.totalAbility_[1] * 4.0f/10.0f
			                                                  +(float)unitInfo.totalAbility_[2] * 1.0f/10.0f
			                                                  +(float)unitInfo.totalAbility_[3] * 1.0f/10.0f
			                                                  +(float)unitInfo.totalAbility_[4] * 1.0f/10.0f) / 2000.0f);
			unitInfo.attackFlyVelocity_ = GetFlyTimeByClass(unitInfo.unitClass_);		
			
			// No same-general attack or defence bonuses run for friend NPCs, and sameGeneralUpCnt_
			// is never set on these units.
			unitInfo.attackPoint_ = GetAttackPointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_,unitInfo.totalAbility_[0],unitInfo.totalAbility_[1],unitInfo.totalAbility_[2],unitInfo.totalAbility_[3],unitInfo.totalAbility_[4],unitInfo.level_);
			unitInfo.criticalRate_ = GetCriticalRate(unitInfo.unitGrade_, unitInfo.totalAbility_[4]);
			
			unitInfo.meleDefensePoint_ = GetMeleDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
			unitInfo.rangeDefensePoint_ = GetRangeDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
			unitInfo.skillDefensePoint_ = GetSkillDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
			
			// Defences are capped here, before the item effect loop.
			if(unitInfo.meleDefensePoint_ > 90)
				unitInfo.meleDefensePoint_ = 90;
			if(unitInfo.rangeDefensePoint_ > 90)
				unitInfo.rangeDefensePoint_ = 90;
			if(unitInfo.skillDefensePoint_> 90)
				unitInfo.skillDefensePoint_ = 90;
			
			unitInfo.skillAttackItemFactor_ = 0.0f;
			// This loop reads the unit's slots, which the table's items filled above.
			for(int k = 0; k < 3; ++k)
			{
				if(unitInfo.equipItemInfos_[k] != null)
				{
					int itemEffectId = GlobalManager.Instance.GetItemEffectId(unitInfo.equipItemInfos_[k].id_);
					if(itemEffectId == GlobalScript.ITEM_EFFECT_MoveSpeedUp)
					{
						// A level 10 item adds 1 % of move speed.
						unitInfo.moveVelocity_ += unitInfo.moveVelocity_ * ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f;
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_MeleAttackPoint)
					{
						if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
						   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
						{
							;
						}
						else
						{
							// Attack 500 with a level 20 item gains 500 × 2 % = 10, giving 510.
							unitInfo.attackPoint_ += (int)((float)unitInfo.attackPoint_*((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
						}
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_RangeAttackPoint)
					{
						if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
						   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
						{
							unitInfo.attackPoint_ += (int)((float)unitInfo.attackPoint_*((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
						}
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_AttackRange)
					{
						if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
						   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
						{
							unitInfo.attackRange_ += (int)((float)unitInfo.attackRange_*((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
						}
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_MeleDefensePoint)
					{
						unitInfo.meleDefenseItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_RangeDefensePoint)
					{
						unitInfo.rangeDefenseItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_AttackSpeed)
					{
						// An interval of 2.0 with a level 20 item falls by 2 % to 1.96.
						unitInfo.attackVelocity_ = unitInfo.attackVelocity_ - (unitInfo.attackVelocity_ * ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillCoolDown)
					{	
						unitInfo.skillCoolDownFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillAttackPoint)
					{	
						unitInfo.skillAttackItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillDefensePoint)
					{
						unitInfo.skillDefensePoint_ += (int)((float)unitInfo.skillDefensePoint_ * (float)unitInfo.equipItemInfos_[k].level_ * 0.1f *0.01f);
					}
				}
			}
			
			// Appended one per row, so list index i matches row i of friendNpcTable_g and dbId_ is
			// i + 1.
			GlobalManager.Instance.friendNpcGeneralUnitList_g.Add(unitInfo);
		}
	}

	/// <summary>
	/// Recomputes an existing general of the player, found by db id, in place. Class, skill id,
	/// level and item slots are kept from the stored unit. The two flags clear the "1" (own leader)
	/// and "2" (friend leader) skill factor sets independently, so a caller can keep one set while
	/// resetting the other. An unknown id does nothing.
	/// </summary>
	public void SetMyGeneralUnitStatus(long generalDbId, bool resetLeaderMySkillFactor, bool resetLeaderFriendSkillFactor)
	{
		// Every write below lands on the UnitInfo this lookup returns, so any list or caller
		// holding that object sees the new stats without a reassignment.
		UnitInfo unitInfo = GlobalManager.Instance.GetGeneralUnitInfo(generalDbId);
		if(unitInfo == null)
			return;
		
		// Definition fields are re-read so that changes to grade or category take effect on
		// recompute.
		GeneralInfo  generalInfo = GlobalManager.Instance.GetGeneralInfo(unitInfo.id_);
		unitInfo.cost_ = generalInfo.cost_;
		unitInfo.generalName_ = generalInfo.name_;
		unitInfo.year_ = generalInfo.year_;
		
		unitInfo.unitGrade_ = generalInfo.grade_;
		unitInfo.unitMaxGrade_ = generalInfo.maxGrade_;
		unitInfo.unitNation_ = generalInfo.nation_;
		unitInfo.unitCategory_ = generalInfo.category_;
		unitInfo.gainExp_ = generalInfo.gainExp_;
		// Recomputed from the current level, so totalGainExp_ follows a level change.
		unitInfo.totalGainExp_ = GlobalManager.Instance.GetGeneralGrowUpGainExp(unitInfo.level_,unitInfo.unitGrade_) + unitInfo.gainExp_;
		
		unitInfo.dungeonFlag_ = generalInfo.dungeonFlag_;		
		
		unitInfo.price_ = generalInfo.price_;

		// Both skill levels are rederived from generalUpCnt_, so a new up count takes effect here,
		// and the mana discount below uses the new active level.
		unitInfo.leaderSkillLevel_ = GetLeaderSkillLevel(unitInfo.generalUpCnt_);
		unitInfo.activeSkillLevel_ = GetActiveSkillLevel(unitInfo.generalUpCnt_);
		if(unitInfo.activeSkillLevel_ < 1)
			unitInfo.activeSkillLevel_ = 1;

		// Item factors are always reset because they are summed again below; leader factors are
		// reset only on request.
		unitInfo.skillAttackItemFactor_ = 0.0f;
		unitInfo.meleDefenseItemFactor_ = 0.0f;
		unitInfo.rangeDefenseItemFactor_ = 0.0f;
		unitInfo.skillCoolDownFactor_ = 0.0f;

		
		if(resetLeaderMySkillFactor)
		{
			unitInfo.moveFactor1_ = 0.0f;
			unitInfo.sightFactor1_ = 0.0f;
			unitInfo.attackSpeedFactor1_ = 0.0f;
			unitInfo.skillAttackFactor1_ = 0.0f;
			unitInfo.skillDefenseFactor1_ = 0.0f;
			unitInfo.meleDefenseFactor1_ = 0.0f;
			unitInfo.rangeDefenseFactor1_ = 0.0f;
			unitInfo.attackFactor1_ = 0.0f;
			unitInfo.criticalFactor1_ = 0;
		}
		
		if(resetLeaderFriendSkillFactor)
		{
			unitInfo.moveFactor2_ = 0.0f;
			unitInfo.sightFactor2_ = 0.0f;
			unitInfo.attackSpeedFactor2_ = 0.0f;
			unitInfo.skillAttackFactor2_ = 0.0f;
			unitInfo.skillDefenseFactor2_ = 0.0f;
			unitInfo.meleDefenseFactor2_ = 0.0f;
			unitInfo.rangeDefenseFactor2_ = 0.0f;
			unitInfo.attackFactor2_ = 0.0f;
			unitInfo.criticalFactor2_ = 0;
		}

		// bRangeUnit_ follows the stored class, which this method never changes.
		if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
			|| unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
			unitInfo.bRangeUnit_ = true;
		else
			unitInfo.bRangeUnit_ = false;
		
		// Abilities are rebuilt from the base value, so repeated calls do not accumulate.
		for(int k = 0; k < 5; ++k)
		{			
			unitInfo.totalAbility_[k] = GlobalManager.Instance.GetGeneralUnitAbility(unitInfo.id_, k);
			unitInfo.totalAbility_[k] += (unitInfo.generalUpCnt_ * unitInfo.unitGrade_);
			unitInfo.totalAbility_[k] += (unitInfo.levelPoint_[k]);
			unitInfo.totalAbility_[k] += (unitInfo.maxGradeCategoryUpCnt_[k]);
			//초일역세일 0.1
			///2015-07-025-12-28
			if(unitInfo.dungeonFlag_ == 0 && unitInfo.unitMaxGrade_ == 7)
				unitInfo.totalAbility_[k] += unitInfo.sameGeneralUpCnt_;
		}
		
		for(int j = 0; j < 3; ++j)
		{
			if(unitInfo.equipItemInfos_[j] != null)
			{
				List<int> itemSpecList = GlobalManager.Instance.GetItemSpec(unitInfo.equipItemInfos_[j].id_);
				for(int k = 0; k < 5; ++k)
				{
					unitInfo.totalAbility_[k] += itemSpecList[k];
					
					if(itemSpecList[k] > 0)
						unitInfo.totalAbility_[k] += unitInfo.equipItemInfos_[j].buildUp_ * unitInfo.equipItemInfos_[j].grade_;
				}	
			}				
		}

		int[] itemIds = new int[3];
		for(int k = 0; k < 3; ++k)
		{
			if(unitInfo.equipItemInfos_[k] != null)				
				itemIds[k] = unitInfo.equipItemInfos_[k].id_;
			else
				itemIds[k] = 0;
		}
		List<int> setItemSpecList = GlobalManager.Instance.GetSetItemSpec(itemIds[0],itemIds[1],itemIds[2]);
		for(int k = 0; k < setItemSpecList.Count; ++k)
		{
			unitInfo.totalAbility_[k] += setItemSpecList[k];	
		}
		
		// Uses the skill id already stored on the unit.
		unitInfo.useSkillSpendMp_ = GlobalManager.Instance.GetActiveSkillUseMp(unitInfo.useSkillId_);

		// The stored skill id must resolve to skill info, since levelEffectType_ is read without a
		// null test.
		ActiveSkillInfo activeSkillInfo = GlobalManager.Instance.GetActiveSkillInfo(unitInfo.useSkillId_);	
		if(activeSkillInfo.levelEffectType_ == 3)
		{
			unitInfo.useSkillSpendMp_ -= (unitInfo.activeSkillLevel_ - 1);
			if(unitInfo.useSkillSpendMp_ < 1)
				unitInfo.useSkillSpendMp_= 1;
		}

		unitInfo.moveVelocity_ = GetDefaultMoveFactorByClass(unitInfo.unitClass_) + GetDefaultMoveFactorByClass(unitInfo.unitClass_) * ((float)unitInfo.totalAbility_[0]/1000.0f);		

		// Leadership 40 at level 30 with category 1 and 10 points in slot 0 gives 4000 + 3000 +
		// 1000 = 8000, before the up counts are added.
		unitInfo.maxTroopsPoint_ = (unitInfo.totalAbility_[GlobalScript.Ability_Leadership] * 100) + (unitInfo.level_ * 100);
		if(unitInfo.unitCategory_ == 0)
			unitInfo.maxTroopsPoint_ += unitInfo.levelPoint_[0] * 300;
		else
			unitInfo.maxTroopsPoint_ += unitInfo.levelPoint_[0] * 100;
		int upCnt = 0;
		for(int k = 0; k < 5; ++k)
		{
			upCnt += unitInfo.maxGradeCategoryUpCnt_[k];
		}
		unitInfo.maxTroopsPoint_ += upCnt * 100;
		
		unitInfo.maxTroopsPoint_ += unitInfo.sameGeneralUpCnt_ * 100;

		unitInfo.maxTroopsPoint_ += unitInfo.maxGradeUpExceptionGeneralCnt_ * 100;
		if(unitInfo.maxTroopsPoint_ > GlobalScript.MAX_TROOPS)
			unitInfo.maxTroopsPoint_ = GlobalScript.MAX_TROOPS;

		unitInfo.sightRange_ = GlobalScript.Default_Day_Sight_Range;
		unitInfo.attackRange_ = GetAttackRangeByClass(unitInfo.unitClass_);
		float defaultAttackSpeed = GetDefaultAttackSpeedByClass(unitInfo.unitClass_);
		unitInfo.attackVelocity_ = defaultAttackSpeed - defaultAttackSpeed * (((float)unitInfo.totalAbility_[0] * 3.0f/10.0f 
		                                                  +(float)unitInfo.totalAbility_[1] * 4.0f/10.0f
		                                                  +(float)unitInfo.totalAbility_[2] * 1.0f/10.0f
		                                                  +(float)unitInfo.totalAbility_[3] * 1.0f/10.0f
		                                                  +(float)unitInfo.totalAbility_[4] * 1.0f/10.0f) / 2000.0f);
		unitInfo.attackFlyVelocity_ = GetFlyTimeByClass(unitInfo.unitClass_);	
		
		unitInfo.attackPoint_ = GetAttackPointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_,unitInfo.totalAbility_[0],unitInfo.totalAbility_[1],unitInfo.totalAbility_[2],unitInfo.totalAbility_[3],unitInfo.totalAbility_[4],unitInfo.level_);

		///2015-07-025-12-28
		///2016-01-29 클라이언트에서 처리하지 않도록 처리
		if(unitInfo.id_ != 2182 && unitInfo.id_ != 2183 && unitInfo.id_ != 2184 && unitInfo.id_ != 2185 && unitInfo.id_ != 2186
		   && unitInfo.id_ != 2187 && unitInfo.id_ != 2188 && unitInfo.id_ != 2189 && unitInfo.id_ != 2190 && unitInfo.id_ != 2191
		   && unitInfo.id_ != 2192 && unitInfo.id_ != 2193 && unitInfo.id_ != 2194 && unitInfo.id_ != 2195 && unitInfo.id_ != 2553
		   && unitInfo.id_ != 2554 && unitInfo.id_ != 2555 && unitInfo.id_ != 2556 && unitInfo.id_ != 2557 && unitInfo.id_ != 2558
		   && unitInfo.id_ != 2559 && unitInfo.id_ != 2567 && unitInfo.id_ != 2568 && unitInfo.id_ != 2569 && unitInfo.id_ != 2570
		   && unitInfo.id_ != 2571 && unitInfo.id_ != 2572 && unitInfo.id_ != 2573 && unitInfo.id_ != 2574 && unitInfo.id_ != 2575
		   && unitInfo.id_ != 2576 && unitInfo.id_ != 2577 && unitInfo.id_ != 2578 && unitInfo.id_ != 2579 && unitInfo.id_ != 2580)
		{
			if(unitInfo.unitMaxGrade_ >= 7)
				unitInfo.attackPoint_ += 30 * unitInfo.sameGeneralUpCnt_;
			else if(unitInfo.unitMaxGrade_ == 6)
				unitInfo.attackPoint_ += 10 * unitInfo.sameGeneralUpCnt_;
			else if(unitInfo.unitMaxGrade_ == 5)
				unitInfo.attackPoint_ += 6 * unitInfo.sameGeneralUpCnt_;
			else if(unitInfo.unitMaxGrade_ == 4)
				unitInfo.attackPoint_ += 5 * unitInfo.sameGeneralUpCnt_;
			else if(unitInfo.unitMaxGrade_ == 3)
				unitInfo.attackPoint_ += 4 * unitInfo.sameGeneralUpCnt_;
		}
		
		unitInfo.criticalRate_ = GetCriticalRate(unitInfo.unitGrade_, unitInfo.totalAbility_[4]);

		unitInfo.meleDefensePoint_ = GetMeleDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
		unitInfo.rangeDefensePoint_ = GetRangeDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
		unitInfo.skillDefensePoint_ = GetSkillDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
		
		unitInfo.skillAttackItemFactor_ = 0.0f;
		for(int k = 0; k < 3; ++k)
		{
			if(unitInfo.equipItemInfos_[k] != null)
			{
				int itemEffectId = GlobalManager.Instance.GetItemEffectId(unitInfo.equipItemInfos_[k].id_);
				// In this method item percentages scale with the item's build-up (build-up × 0.1
				// %), not its level. A build-up of 20 gives 2 %.
				if(itemEffectId == GlobalScript.ITEM_EFFECT_MoveSpeedUp)
				{
					unitInfo.moveVelocity_ += unitInfo.moveVelocity_ * ((float)(unitInfo.equipItemInfos_[k].buildUp_ * 0.1f))*0.01f;
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_MeleAttackPoint)
				{
					if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
					   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
					{
						;
					}
					else
					{
						// Attack 800 with build-up 25 gains 800 × 2.5 % = 20, giving 820.
						unitInfo.attackPoint_ += (int)((float)unitInfo.attackPoint_*((float)(unitInfo.equipItemInfos_[k].buildUp_ * 0.1f))*0.01f);
					}
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_RangeAttackPoint)
				{
					if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
					   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
					{
						unitInfo.attackPoint_ += (int)((float)unitInfo.attackPoint_*((float)(unitInfo.equipItemInfos_[k].buildUp_ * 0.1f))*0.01f);
					}
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_AttackRange)
				{
					if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
					   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
					{
						unitInfo.attackRange_ += (int)((float)unitInfo.attackRange_*((float)(unitInfo.equipItemInfos_[k].buildUp_ * 0.1f))*0.01f);
					}
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_MeleDefensePoint)
				{
					// Build-up 15 adds 1.5 to the melee defence factor.
					unitInfo.meleDefenseItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].buildUp_ * 0.1f));
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_RangeDefensePoint)
				{
					unitInfo.rangeDefenseItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].buildUp_ * 0.1f));
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_AttackSpeed)
				{
					// An interval of 2.0 with build-up 30 falls by 3 % to 1.94.
					unitInfo.attackVelocity_ = unitInfo.attackVelocity_ - (unitInfo.attackVelocity_ * ((float)(unitInfo.equipItemInfos_[k].buildUp_ * 0.1f))*0.01f);
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillCoolDown)
				{	
					unitInfo.skillCoolDownFactor_ += ((float)(unitInfo.equipItemInfos_[k].buildUp_ * 0.1f));
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillAttackPoint)
				{	
					unitInfo.skillAttackItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].buildUp_ * 0.1f));
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillDefensePoint)
				{
					// Skill defence 40 with build-up 30 gives 40 × 3 % = 1.2, truncated to 1, so
					// 41.
					unitInfo.skillDefensePoint_ += (int)((float)unitInfo.skillDefensePoint_ * (float)unitInfo.equipItemInfos_[k].buildUp_ * 0.1f *0.01f);
				}

			}
		}
		///2016-01-29 클라이언트에서 처리하지 않도록 처리
		if(unitInfo.id_ != 2182 && unitInfo.id_ != 2183 && unitInfo.id_ != 2184 && unitInfo.id_ != 2185 && unitInfo.id_ != 2186
		   && unitInfo.id_ != 2187 && unitInfo.id_ != 2188 && unitInfo.id_ != 2189 && unitInfo.id_ != 2190 && unitInfo.id_ != 2191
		   && unitInfo.id_ != 2192 && unitInfo.id_ != 2193 && unitInfo.id_ != 2194 && unitInfo.id_ != 2195 && unitInfo.id_ != 2553
		   && unitInfo.id_ != 2554 && unitInfo.id_ != 2555 && unitInfo.id_ != 2556 && unitInfo.id_ != 2557 && unitInfo.id_ != 2558
		   && unitInfo.id_ != 2559 && unitInfo.id_ != 2567 && unitInfo.id_ != 2568 && unitInfo.id_ != 2569 && unitInfo.id_ != 2570
		   && unitInfo.id_ != 2571 && unitInfo.id_ != 2572 && unitInfo.id_ != 2573 && unitInfo.id_ != 2574 && unitInfo.id_ != 2575
		   && unitInfo.id_ != 2576 && unitInfo.id_ != 2577 && unitInfo.id_ != 2578 && unitInfo.id_ != 2579 && unitInfo.id_ != 2580)
		{
			// Uses the count stored on the unit; 30 ups add 3 to each defence.
			unitInfo.meleDefensePoint_ += (int)(0.1f * unitInfo.sameGeneralUpCnt_);
			unitInfo.rangeDefensePoint_ += (int)(0.1f * unitInfo.sameGeneralUpCnt_);
			unitInfo.skillDefensePoint_ += (int)(0.1f * unitInfo.sameGeneralUpCnt_);
		}
		
		if(unitInfo.meleDefensePoint_ > 90)
			unitInfo.meleDefensePoint_ = 90;
		if(unitInfo.rangeDefensePoint_ > 90)
			unitInfo.rangeDefensePoint_ = 90;
		if(unitInfo.skillDefensePoint_> 90)
			unitInfo.skillDefensePoint_ = 90;	
	}

	/// <summary>
	/// Same recompute as SetMyGeneralUnitStatus, plus world-war rules: a rank ability bonus, and
	/// the nation bonuses applied at the end.
	/// </summary>
	public void SetMyGeneralWorldUnitStatus(long generalDbId, bool resetLeaderMySkillFactor, bool resetLeaderFriendSkillFactor)
	{
		// An unknown db id returns before any field changes, so the unit keeps its earlier stats.
		UnitInfo unitInfo = GlobalManager.Instance.GetGeneralUnitInfo(generalDbId);
		if(unitInfo == null)
			return;
		
		GeneralInfo  generalInfo = GlobalManager.Instance.GetGeneralInfo(unitInfo.id_);
		unitInfo.cost_ = generalInfo.cost_;
		unitInfo.generalName_ = generalInfo.name_;
		unitInfo.year_ = generalInfo.year_;
		
		unitInfo.unitGrade_ = generalInfo.grade_;
		unitInfo.unitMaxGrade_ = generalInfo.maxGrade_;
		unitInfo.unitNation_ = generalInfo.nation_;
		unitInfo.unitCategory_ = generalInfo.category_;
		unitInfo.gainExp_ = generalInfo.gainExp_;

		unitInfo.totalGainExp_ = GlobalManager.Instance.GetGeneralGrowUpGainExp(unitInfo.level_,unitInfo.unitGrade_) + unitInfo.gainExp_;


		unitInfo.dungeonFlag_ = generalInfo.dungeonFlag_;		
		
		unitInfo.price_ = generalInfo.price_;

		unitInfo.leaderSkillLevel_ = GetLeaderSkillLevel(unitInfo.generalUpCnt_);
		unitInfo.activeSkillLevel_ = GetActiveSkillLevel(unitInfo.generalUpCnt_);
		if(unitInfo.activeSkillLevel_ < 1)
			unitInfo.activeSkillLevel_ = 1;

		unitInfo.skillAttackItemFactor_ = 0.0f;
		unitInfo.meleDefenseItemFactor_ = 0.0f;
		unitInfo.rangeDefenseItemFactor_ = 0.0f;
		unitInfo.skillCoolDownFactor_ = 0.0f;

		
		if(resetLeaderMySkillFactor)
		{
			unitInfo.moveFactor1_ = 0.0f;
			unitInfo.sightFactor1_ = 0.0f;
			unitInfo.attackSpeedFactor1_ = 0.0f;
			unitInfo.skillAttackFactor1_ = 0.0f;
			unitInfo.skillDefenseFactor1_ = 0.0f;
			unitInfo.meleDefenseFactor1_ = 0.0f;
			unitInfo.rangeDefenseFactor1_ = 0.0f;
			unitInfo.attackFactor1_ = 0.0f;
			unitInfo.criticalFactor1_ = 0;
		}
		
		if(resetLeaderFriendSkillFactor)
		{
			unitInfo.moveFactor2_ = 0.0f;
			unitInfo.sightFactor2_ = 0.0f;
			unitInfo.attackSpeedFactor2_ = 0.0f;
			unitInfo.skillAttackFactor2_ = 0.0f;
			unitInfo.skillDefenseFactor2_ = 0.0f;
			unitInfo.meleDefenseFactor2_ = 0.0f;
			unitInfo.rangeDefenseFactor2_ = 0.0f;
			unitInfo.attackFactor2_ = 0.0f;
			unitInfo.criticalFactor2_ = 0;
		}
		
		if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
			|| unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
			unitInfo.bRangeUnit_ = true;
		else
			unitInfo.bRangeUnit_ = false;

		// The rank bonus comes from the player's world rank. With no rank info it adds nothing.
		WorldNationRankInfo worldRankInfo = GlobalManager.Instance.GetWorldRankInfo(GlobalManager.Instance.myAvatarInfo_g.worldRankId_);
		
		for(int k = 0; k < 5; ++k)
		{			
			// Rebuilt from the base value each call, so the rank bonus is counted once however
			// often this runs.
			unitInfo.totalAbility_[k] = GlobalManager.Instance.GetGeneralUnitAbility(unitInfo.id_, k);
			unitInfo.totalAbility_[k] += (unitInfo.generalUpCnt_ * unitInfo.unitGrade_);
			unitInfo.totalAbility_[k] += (unitInfo.levelPoint_[k]);
			unitInfo.totalAbility_[k] += (unitInfo.maxGradeCategoryUpCnt_[k]);
			// Rank bonuses are added before item and set bonuses, and before every derived stat
			// reads totalAbility_.
			if(worldRankInfo != null)
				unitInfo.totalAbility_[k] += worldRankInfo.addAbility_[k];
			//초일역세일 0.1
			///2015-07-025-12-28
			if(unitInfo.dungeonFlag_ == 0 && unitInfo.unitMaxGrade_ == 7)
				unitInfo.totalAbility_[k] += unitInfo.sameGeneralUpCnt_;
		}
		
		for(int j = 0; j < 3; ++j)
		{
			if(unitInfo.equipItemInfos_[j] != null)
			{
				List<int> itemSpecList = GlobalManager.Instance.GetItemSpec(unitInfo.equipItemInfos_[j].id_);
				for(int k = 0; k < 5; ++k)
				{
					unitInfo.totalAbility_[k] += itemSpecList[k];
					
					if(itemSpecList[k] > 0)
						unitInfo.totalAbility_[k] += unitInfo.equipItemInfos_[j].buildUp_ * unitInfo.equipItemInfos_[j].grade_;
				}	
			}				
		}

		int[] itemIds = new int[3];
		for(int k = 0; k < 3; ++k)
		{
			if(unitInfo.equipItemInfos_[k] != null)				
				itemIds[k] = unitInfo.equipItemInfos_[k].id_;
			else
				itemIds[k] = 0;
		}
		List<int> setItemSpecList = GlobalManager.Instance.GetSetItemSpec(itemIds[0],itemIds[1],itemIds[2]);
		for(int k = 0; k < setItemSpecList.Count; ++k)
		{
			unitInfo.totalAbility_[k] += setItemSpecList[k];	
		}
		
		// Uses the stored skill id and the active level rederived above.
		unitInfo.useSkillSpendMp_ = GlobalManager.Instance.GetActiveSkillUseMp(unitInfo.useSkillId_);

		ActiveSkillInfo activeSkillInfo = GlobalManager.Instance.GetActiveSkillInfo(unitInfo.useSkillId_);	
		if(activeSkillInfo.levelEffectType_ == 3)
		{
			unitInfo.useSkillSpendMp_ -= (unitInfo.activeSkillLevel_ - 1);
			if(unitInfo.useSkillSpendMp_ < 1)
				unitInfo.useSkillSpendMp_= 1;
		}

		unitInfo.moveVelocity_ = GetDefaultMoveFactorByClass(unitInfo.unitClass_) + GetDefaultMoveFactorByClass(unitInfo.unitClass_) * ((float)unitInfo.totalAbility_[0]/1000.0f);		

		// Troops are computed and capped as usual here; the nation bonus at the end can raise them
		// and caps them again.
		unitInfo.maxTroopsPoint_ = (unitInfo.totalAbility_[GlobalScript.Ability_Leadership] * 100) + (unitInfo.level_ * 100);
		if(unitInfo.unitCategory_ == 0)
			unitInfo.maxTroopsPoint_ += unitInfo.levelPoint_[0] * 300;
		else
			unitInfo.maxTroopsPoint_ += unitInfo.levelPoint_[0] * 100;
		int upCnt = 0;
		for(int k = 0; k < 5; ++k)
		{
			upCnt += unitInfo.maxGradeCategoryUpCnt_[k];
		}
		unitInfo.maxTroopsPoint_ += upCnt * 100;
		
		unitInfo.maxTroopsPoint_ += unitInfo.sameGeneralUpCnt_ * 100;
		
		unitInfo.maxTroopsPoint_ += unitInfo.maxGradeUpExceptionGeneralCnt_ * 100;
		if(unitInfo.maxTroopsPoint_ > GlobalScript.MAX_TROOPS)
			unitInfo.maxTroopsPoint_ = GlobalScript.MAX_TROOPS;
		
		unitInfo.sightRange_ = GlobalScript.Default_Day_Sight_Range;
		unitInfo.attackRange_ = GetAttackRangeByClass(unitInfo.unitClass_);
		float defaultAttackSpeed = GetDefaultAttackSpeedByClass(unitInfo.unitClass_);
		unitInfo.attackVelocity_ = defaultAttackSpeed - defaultAttackSpeed * (((float)unitInfo.totalAbility_[0] * 3.0f/10.0f 
		                                                  +(float)unitInfo.totalAbility_[1] * 4.0f/10.0f
		                                                  +(float)unitInfo.totalAbility_[2] * 1.0f/10.0f
		                                                  +(float)unitInfo.totalAbility_[3] * 1.0f/10.0f
		                                                  +(float)unitInfo.totalAbility_[4] * 1.0f/10.0f) / 2000.0f);
		unitInfo.attackFlyVelocity_ = GetFlyTimeByClass(unitInfo.unitClass_);	
		
		// This attack is before the nation bonus, which scales the final value after item and
		// same-general additions.
		unitInfo.attackPoint_ = GetAttackPointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_,unitInfo.totalAbility_[0],unitInfo.totalAbility_[1],unitInfo.totalAbility_[2],unitInfo.totalAbility_[3],unitInfo.totalAbility_[4],unitInfo.level_);
		///2016-01-29 클라이언트에서 처리하지 않도록 처리
		if(unitInfo.id_ != 2182 && unitInfo.id_ != 2183 && unitInfo.id_ != 2184 && unitInfo.id_ != 2185 && unitInfo.id_ != 2186
		   && unitInfo.id_ != 2187 && unitInfo.id_ != 2188 && unitInfo.id_ != 2189 && unitInfo.id_ != 2190 && unitInfo.id_ != 2191
		   && unitInfo.id_ != 2192 && unitInfo.id_ != 2193 && unitInfo.id_ != 2194 && unitInfo.id_ != 2195 && unitInfo.id_ != 2553
		   && unitInfo.id_ != 2554 && unitInfo.id_ != 2555 && unitInfo.id_ != 2556 && unitInfo.id_ != 2557 && unitInfo.id_ != 2558
		   && unitInfo.id_ != 2559 && unitInfo.id_ != 2567 && unitInfo.id_ != 2568 && unitInfo.id_ != 2569 && unitInfo.id_ != 2570
		   && unitInfo.id_ != 2571 && unitInfo.id_ != 2572 && unitInfo.id_ != 2573 && unitInfo.id_ != 2574 && unitInfo.id_ != 2575
		   && unitInfo.id_ != 2576 && unitInfo.id_ != 2577 && unitInfo.id_ != 2578 && unitInfo.id_ != 2579 && unitInfo.id_ != 2580)
		{
			if(unitInfo.unitMaxGrade_ >= 7)
				unitInfo.attackPoint_ += 30 * unitInfo.sameGeneralUpCnt_;
			else if(unitInfo.unitMaxGrade_ == 6)
				unitInfo.attackPoint_ += 10 * unitInfo.sameGeneralUpCnt_;
			else if(unitInfo.unitMaxGrade_ == 5)
				unitInfo.attackPoint_ += 6 * unitInfo.sameGeneralUpCnt_;
			else if(unitInfo.unitMaxGrade_ == 4)
				unitInfo.attackPoint_ += 5 * unitInfo.sameGeneralUpCnt_;
			else if(unitInfo.unitMaxGrade_ == 3)
				unitInfo.attackPoint_ += 4 * unitInfo.sameGeneralUpCnt_;
		}
		
		unitInfo.criticalRate_ = GetCriticalRate(unitInfo.unitGrade_, unitInfo.totalAbility_[4]);
		
		unitInfo.meleDefensePoint_ = GetMeleDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
		unitInfo.rangeDefensePoint_ = GetRangeDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
		unitInfo.skillDefensePoint_ = GetSkillDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
		
		unitInfo.skillAttackItemFactor_ = 0.0f;
		for(int k = 0; k < 3; ++k)
		{
			if(unitInfo.equipItemInfos_[k] != null)
			{
				int itemEffectId = GlobalManager.Instance.GetItemEffectId(unitInfo.equipItemInfos_[k].id_);
				if(itemEffectId == GlobalScript.ITEM_EFFECT_MoveSpeedUp)
				{
					// Build-up 40 adds 4 % of move speed.
					unitInfo.moveVelocity_ += unitInfo.moveVelocity_ * ((float)(unitInfo.equipItemInfos_[k].buildUp_ * 0.1f))*0.01f;
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_MeleAttackPoint)
				{
					if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
					   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
					{
						;
					}
					else
					{
						unitInfo.attackPoint_ += (int)((float)unitInfo.attackPoint_*((float)(unitInfo.equipItemInfos_[k].buildUp_ * 0.1f))*0.01f);
					}
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_RangeAttackPoint)
				{
					if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
					   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
					{
						unitInfo.attackPoint_ += (int)((float)unitInfo.attackPoint_*((float)(unitInfo.equipItemInfos_[k].buildUp_ * 0.1f))*0.01f);
					}
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_AttackRange)
				{
					if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
					   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
					{
						unitInfo.attackRange_ += (int)((float)unitInfo.attackRange_*((float)(unitInfo.equipItemInfos_[k].buildUp_ * 0.1f))*0.01f);
					}
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_MeleDefensePoint)
				{
					unitInfo.meleDefenseItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].buildUp_ * 0.1f));
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_RangeDefensePoint)
				{
					unitInfo.rangeDefenseItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].buildUp_ * 0.1f));
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_AttackSpeed)
				{
					unitInfo.attackVelocity_ = unitInfo.attackVelocity_ - (unitInfo.attackVelocity_ * ((float)(unitInfo.equipItemInfos_[k].buildUp_ * 0.1f))*0.01f);
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillCoolDown)
				{	
					unitInfo.skillCoolDownFactor_ += ((float)(unitInfo.equipItemInfos_[k].buildUp_ * 0.1f));
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillAttackPoint)
				{	
					unitInfo.skillAttackItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].buildUp_ * 0.1f));
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillDefensePoint)
				{
					unitInfo.skillDefensePoint_ += (int)((float)unitInfo.skillDefensePoint_ * (float)unitInfo.equipItemInfos_[k].buildUp_ * 0.1f *0.01f);
				}

			}
		}

		///2016-01-29 클라이언트에서 처리하지 않도록 처리
		if(unitInfo.id_ != 2182 && unitInfo.id_ != 2183 && unitInfo.id_ != 2184 && unitInfo.id_ != 2185 && unitInfo.id_ != 2186
		   && unitInfo.id_ != 2187 && unitInfo.id_ != 2188 && unitInfo.id_ != 2189 && unitInfo.id_ != 2190 && unitInfo.id_ != 2191
		   && unitInfo.id_ != 2192 && unitInfo.id_ != 2193 && unitInfo.id_ != 2194 && unitInfo.id_ != 2195 && unitInfo.id_ != 2553
		   && unitInfo.id_ != 2554 && unitInfo.id_ != 2555 && unitInfo.id_ != 2556 && unitInfo.id_ != 2557 && unitInfo.id_ != 2558
		   && unitInfo.id_ != 2559 && unitInfo.id_ != 2567 && unitInfo.id_ != 2568 && unitInfo.id_ != 2569 && unitInfo.id_ != 2570
		   && unitInfo.id_ != 2571 && unitInfo.id_ != 2572 && unitInfo.id_ != 2573 && unitInfo.id_ != 2574 && unitInfo.id_ != 2575
		   && unitInfo.id_ != 2576 && unitInfo.id_ != 2577 && unitInfo.id_ != 2578 && unitInfo.id_ != 2579 && unitInfo.id_ != 2580)
		{
			unitInfo.meleDefensePoint_ += (int)(0.1f * unitInfo.sameGeneralUpCnt_);
			unitInfo.rangeDefensePoint_ += (int)(0.1f * unitInfo.sameGeneralUpCnt_);
			unitInfo.skillDefensePoint_ += (int)(0.1f * unitInfo.sameGeneralUpCnt_);
		}

		// First defence cap; the nation bonus below adds a percentage of the capped value and caps
		// again.
		if(unitInfo.meleDefensePoint_ > 90)
			unitInfo.meleDefensePoint_ = 90;
		if(unitInfo.rangeDefensePoint_ > 90)
			unitInfo.rangeDefensePoint_ = 90;
		if(unitInfo.skillDefensePoint_> 90)
			unitInfo.skillDefensePoint_ = 90;	

		// Nation bonuses apply only to generals of the player's own nation and never in a friendly
		// match. fieldManager_ must be assigned for this test.
		if(unitInfo.unitNation_ == GlobalManager.Instance.myAvatarInfo_g.nation_
			&& !fieldManager_.gameUIManager_.bFriendlyMacth_)
		{
			// Attack grows by internal-affairs slot 0 × 0.5 %, truncated. At level 4 that is +2 %,
			// so 500 becomes 510.
			unitInfo.attackPoint_ += (int)((float)unitInfo.attackPoint_ * (float)GlobalManager.Instance.worldInternalAffairsInfo_g.internalAffairs_[0] * 0.005f);

			int occupyCastleCnt = GlobalManager.Instance.GetOccupyCastleCnt(GlobalManager.Instance.myAvatarInfo_g.nation_);
			// Holding at least one castle gives slot 3 × 5 % extra troops plus 200 per castle.
			// Holding none doubles troops instead. At 4000 troops, slot 3 at level 2 and 3
			// castles: 4000 + 400 + 600 = 5000.
			if(occupyCastleCnt > 0)
			{
				// Slot 3 at level 3 adds 15 %: 4000 troops gain (int)(4000 × 3 × 0.05) = 600.
				unitInfo.maxTroopsPoint_ += (int)((float)unitInfo.maxTroopsPoint_ * (float)GlobalManager.Instance.worldInternalAffairsInfo_g.internalAffairs_[3] * 0.05f);
				//성을 점령한 경우에만 추가병력을 지급함.
				unitInfo.maxTroopsPoint_ += occupyCastleCnt * 200;
			}
			else
			{
				// With no castle held, 4000 troops become 8000 before the cap.
				unitInfo.maxTroopsPoint_ = unitInfo.maxTroopsPoint_ * 2;
			}

			// The troop cap is applied again because both branches can exceed it.
			if(unitInfo.maxTroopsPoint_ > GlobalScript.MAX_TROOPS)
				unitInfo.maxTroopsPoint_ = GlobalScript.MAX_TROOPS;
				
			// Each defence grows by slot 4 × 0.5 % of itself and is re-capped at 90 right away,
			// because it may already have been at the cap.
			unitInfo.meleDefensePoint_ += (int)((float)unitInfo.meleDefensePoint_ * (float)GlobalManager.Instance.worldInternalAffairsInfo_g.internalAffairs_[4] * 0.005f);
			if(unitInfo.meleDefensePoint_ > 90)
				unitInfo.meleDefensePoint_ = 90;
			// Range defence 40 with slot 4 at level 5 gains 40 × 2.5 % = 1, giving 41.
			unitInfo.rangeDefensePoint_ += (int)((float)unitInfo.rangeDefensePoint_ * (float)GlobalManager.Instance.worldInternalAffairsInfo_g.internalAffairs_[4] * 0.005f);
			if(unitInfo.rangeDefensePoint_ > 90)
				unitInfo.rangeDefensePoint_ = 90;
			unitInfo.skillDefensePoint_ += (int)((float)unitInfo.skillDefensePoint_ * (float)GlobalManager.Instance.worldInternalAffairsInfo_g.internalAffairs_[4] * 0.005f);
			if(unitInfo.skillDefensePoint_> 90)
				unitInfo.skillDefensePoint_ = 90;
		}
	}

	//장수를 처음 얻을때 보유하지 않은 상태이므로 이걸 먼저 추가해줌
	public UnitInfo AddGettingGeneral(int generalId, long generalDbId, int unitClass, int unitLevel, int exp)
	{
		// Builds and registers a general the player has just obtained, from its definition plus
		// the given class, level and experience. An unknown general id returns null and adds
		// nothing to the roster.
		GeneralInfo  generalInfo = GlobalManager.Instance.GetGeneralInfo(generalId);
		if(generalInfo == null)
			return null;

		UnitInfo unitInfo = new UnitInfo();
		unitInfo.id_ = generalId;
		// The caller's db id becomes this unit's instance key.
		unitInfo.dbId_ = generalDbId;
		
		unitInfo.cost_ = generalInfo.cost_;
		unitInfo.generalName_ = generalInfo.name_;
		unitInfo.year_ = generalInfo.year_;
		unitInfo.unitGrade_ = generalInfo.grade_;
		unitInfo.unitMaxGrade_ = generalInfo.maxGrade_;
		unitInfo.unitNation_ = generalInfo.nation_;
		unitInfo.unitCategory_ = generalInfo.category_;
		
		// The class is the caller's choice, not the definition's class1_.
		unitInfo.unitClass_ = unitClass;

		// Overwritten further down by GetGeneralUnitActiveSkill1, which is the value that sticks.
		unitInfo.useSkillId_ = generalInfo.skill1_;

		unitInfo.level_ = unitLevel;
		// Only totalExp_ comes from the caller; currentExp_ and levelRemainPoint_ are not set in
		// this method.
		unitInfo.totalExp_ = exp;
		
		unitInfo.dungeonFlag_ = generalInfo.dungeonFlag_;
		
		unitInfo.price_ = generalInfo.price_;
		unitInfo.gainExp_ = generalInfo.gainExp_;
		
		// generalUpCnt_ is not assigned in this method, so both skill levels come from the up
		// count a new UnitInfo starts with.
		unitInfo.leaderSkillLevel_ = GetLeaderSkillLevel(unitInfo.generalUpCnt_);
		unitInfo.activeSkillLevel_ = GetActiveSkillLevel(unitInfo.generalUpCnt_);
		if(unitInfo.activeSkillLevel_ < 1)
			unitInfo.activeSkillLevel_ = 1;
		
		unitInfo.sightFactor1_ = 0.0f;
		unitInfo.sightFactor2_ = 0.0f;
		unitInfo.attackFactor1_ = 0.0f;
		unitInfo.attackFactor2_ = 0.0f;
		unitInfo.criticalFactor1_ = 0;
		unitInfo.criticalFactor2_ = 0;
		unitInfo.meleDefenseFactor1_ = 0.0f;
		unitInfo.meleDefenseFactor2_ = 0.0f;
		unitInfo.rangeDefenseFactor1_ = 0.0f;
		unitInfo.rangeDefenseFactor2_ = 0.0f;
		unitInfo.attackSpeedFactor1_ = 0.0f;
		unitInfo.attackSpeedFactor2_ = 0.0f;
		unitInfo.moveFactor1_ = 0.0f;
		unitInfo.moveFactor2_ = 0.0f;			
		unitInfo.skillAttackItemFactor_ = 0.0f;
		unitInfo.skillAttackFactor1_ = 0.0f;
		unitInfo.skillAttackFactor2_ = 0.0f;
		unitInfo.skillDefenseFactor1_ = 0.0f;
		unitInfo.meleDefenseItemFactor_ = 0.0f;
		unitInfo.rangeDefenseItemFactor_ = 0.0f;

		Debug.Log("eeeeeeeeeeeeeeeeeeeeeee");		
		
		if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
			|| unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
			unitInfo.bRangeUnit_ = true;
		else
			unitInfo.bRangeUnit_ = false;
		
		// Only base values plus up count × grade; no level points, category ups, same-general ups
		// or rank bonus enter here.
		for(int k = 0; k < 5; ++k)
		{
			unitInfo.totalAbility_[k] = GlobalManager.Instance.GetGeneralUnitAbility(unitInfo.id_, k);
			unitInfo.totalAbility_[k] += (unitInfo.generalUpCnt_ * unitInfo.unitGrade_);
		}
		
		for(int j = 0; j < 3; ++j)
		{
			if(unitInfo.equipItemInfos_[j] != null)
			{
				List<int> itemSpecList = GlobalManager.Instance.GetItemSpec(unitInfo.equipItemInfos_[j].id_);
				for(int k = 0; k < 5; ++k)
				{
					unitInfo.totalAbility_[k] += itemSpecList[k];
					
					if(itemSpecList[k] > 0)
						unitInfo.totalAbility_[k] += unitInfo.equipItemInfos_[j].buildUp_ * unitInfo.equipItemInfos_[j].grade_;
				}	
			}				
		}
		
		int[] itemIds = new int[3];
		for(int k = 0; k < 3; ++k)
		{
			if(unitInfo.equipItemInfos_[k] != null)				
				itemIds[k] = unitInfo.equipItemInfos_[k].id_;
			else
				itemIds[k] = 0;
		}
		
		List<int> setItemSpecList = GlobalManager.Instance.GetSetItemSpec(itemIds[0],itemIds[1],itemIds[2]);
		for(int k = 0; k < setItemSpecList.Count; ++k)
		{
			unitInfo.totalAbility_[k] += setItemSpecList[k];	
		}
		
		unitInfo.useSkillId_ = GlobalManager.Instance.GetGeneralUnitActiveSkill1(unitInfo.id_);
		
		// The raw cost is kept, because no skill info lookup or level discount runs in this
		// builder.
		unitInfo.useSkillSpendMp_ = GlobalManager.Instance.GetActiveSkillUseMp(unitInfo.useSkillId_);
		
		unitInfo.moveVelocity_ = GetDefaultMoveFactorByClass(unitInfo.unitClass_) + GetDefaultMoveFactorByClass(unitInfo.unitClass_) * ((float)unitInfo.totalAbility_[0]/1000.0f);		
		
		// A new general has no level points or ups, so troops are only leadership × 100 + level ×
		// 100, then capped.
		unitInfo.maxTroopsPoint_ = (unitInfo.totalAbility_[GlobalScript.Ability_Leadership] * 100) + (unitInfo.level_ * 100);
		if(unitInfo.maxTroopsPoint_ > GlobalScript.MAX_TROOPS)
			unitInfo.maxTroopsPoint_ = GlobalScript.MAX_TROOPS;
		
		unitInfo.sightRange_ = GlobalScript.Default_Day_Sight_Range;
		unitInfo.attackRange_ = GetAttackRangeByClass(unitInfo.unitClass_);
		float defaultAttackSpeed = GetDefaultAttackSpeedByClass(unitInfo.unitClass_);
		unitInfo.attackVelocity_ = defaultAttackSpeed - defaultAttackSpeed * (((float)unitInfo.totalAbility_[0] * 3.0f/10.0f 
		                                                  +(float)unitInfo.totalAbility_[1] * 4.0f/10.0f
		                                                  +(float)unitInfo.totalAbility_[2] * 1.0f/10.0f
		                                                  +(float)unitInfo.totalAbility_[3] * 1.0f/10.0f
		                                                  +(float)unitInfo.totalAbility_[4] * 1.0f/10.0f) / 2000.0f);
		unitInfo.attackFlyVelocity_ = GetFlyTimeByClass(unitInfo.unitClass_);		
		
		// No same-general attack or defence bonus is added in this builder.
		unitInfo.attackPoint_ = GetAttackPointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_,unitInfo.totalAbility_[0],unitInfo.totalAbility_[1],unitInfo.totalAbility_[2],unitInfo.totalAbility_[3],unitInfo.totalAbility_[4],unitInfo.level_);
		unitInfo.criticalRate_ = GetCriticalRate(unitInfo.unitGrade_, unitInfo.totalAbility_[4]);
		
		//세력전투 방어력 증가
		unitInfo.meleDefensePoint_ = GetMeleDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
		unitInfo.rangeDefensePoint_ = GetRangeDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
		unitInfo.skillDefensePoint_ = GetSkillDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
		
		// Capping happens before the item effects in this builder.
		if(unitInfo.meleDefensePoint_ > 90)
			unitInfo.meleDefensePoint_ = 90;
		if(unitInfo.rangeDefensePoint_ > 90)
			unitInfo.rangeDefensePoint_ = 90;
		if(unitInfo.skillDefensePoint_> 90)
			unitInfo.skillDefensePoint_ = 90;
		unitInfo.skillAttackItemFactor_ = 0.0f;
		for(int k = 0; k < 3; ++k)
		{
			if(unitInfo.equipItemInfos_[k] != null)
			{
				int itemEffectId = GlobalManager.Instance.GetItemEffectId(unitInfo.equipItemInfos_[k].id_);
				if(itemEffectId == GlobalScript.ITEM_EFFECT_MoveSpeedUp)
				{
					unitInfo.moveVelocity_ += unitInfo.moveVelocity_ * ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f;
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_MeleAttackPoint)
				{
					if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
					   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
					{
						;
					}
					else
					{
						unitInfo.attackPoint_ += (int)((float)unitInfo.attackPoint_*((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
					}
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_RangeAttackPoint)
				{
					if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
					   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
					{
						unitInfo.attackPoint_ += (int)((float)unitInfo.attackPoint_*((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
					}
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_AttackRange)
				{
					if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
					   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
					{
						unitInfo.attackRange_ += (int)((float)unitInfo.attackRange_*((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
					}
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_MeleDefensePoint)
				{
					unitInfo.meleDefenseItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_RangeDefensePoint)
				{
					unitInfo.rangeDefenseItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_AttackSpeed)
				{
					unitInfo.attackVelocity_ = unitInfo.attackVelocity_ - (unitInfo.attackVelocity_ * ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillCoolDown)
				{	
					unitInfo.skillCoolDownFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillAttackPoint)
				{	
					unitInfo.skillAttackItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillDefensePoint)
				{
					unitInfo.skillDefensePoint_ += (int)((float)unitInfo.skillDefensePoint_ * (float)unitInfo.equipItemInfos_[k].level_ * 0.1f *0.01f);
				}
			}
		}

		// Added to the player's list here; calling this twice for one general lists it twice.
		GlobalManager.Instance.myGeneralUnitList_g.Add(unitInfo);
			
		// The same object is stored in myGeneralUnitList_g and returned, so later edits through
		// the returned reference change the listed unit.
		return unitInfo;
	}
	
	/// <summary>
	/// Builds a separate UnitInfo that is not added to any list, for example to preview a general
	/// with different class, up count, level, level points or items. originInfo must not be null:
	/// skill levels, category ups and same-general ups come from it, not from the arguments.
	/// </summary>
	public UnitInfo NewGeneralUnitInfo(int generalId, long generalDbId, int unitClass, int unitUpCnt, int unitLevel, long item1, long item2, long item3, int levelPoint1, int levelPoint2, int levelPoint3, int levelPoint4, int levelPoint5, UnitInfo originInfo)
	{
		// Returns null for an unknown general id, before originInfo is read.
		GeneralInfo  generalInfo = GlobalManager.Instance.GetGeneralInfo(generalId);
		if(generalInfo == null)
			return null;
		
		UnitInfo unitInfo = new UnitInfo();
		unitInfo.id_ = generalId;
		unitInfo.dbId_ = generalDbId;
		
		unitInfo.cost_ = generalInfo.cost_;
		unitInfo.generalName_ = generalInfo.name_;
		unitInfo.year_ = generalInfo.year_;
		unitInfo.unitGrade_ = generalInfo.grade_;
		unitInfo.unitMaxGrade_ = generalInfo.maxGrade_;
		unitInfo.unitNation_ = generalInfo.nation_;
		unitInfo.unitCategory_ = generalInfo.category_;
		
		unitInfo.unitClass_ = unitClass;

		// Set from skill1_ first and replaced by GetGeneralUnitActiveSkill1 further down.
		unitInfo.useSkillId_ = generalInfo.skill1_;

		unitInfo.level_ = unitLevel;
		
		unitInfo.levelPoint_[0] = levelPoint1;
		unitInfo.levelPoint_[1] = levelPoint2;
		unitInfo.levelPoint_[2] = levelPoint3;
		unitInfo.levelPoint_[3] = levelPoint4;
		unitInfo.levelPoint_[4] = levelPoint5;
		unitInfo.dungeonFlag_ = generalInfo.dungeonFlag_;
		// unitUpCnt changes only the up count × grade ability term; skill levels below come from
		// originInfo.
		unitInfo.generalUpCnt_ = unitUpCnt;

		
		unitInfo.price_ = generalInfo.price_;
		unitInfo.gainExp_ = generalInfo.gainExp_;
		
		// Skill levels use originInfo's up count, not unitUpCnt, so a preview with a different up
		// count keeps the original skill levels.
		unitInfo.leaderSkillLevel_ = GetLeaderSkillLevel(originInfo.generalUpCnt_);
		unitInfo.activeSkillLevel_ = GetActiveSkillLevel(originInfo.generalUpCnt_);
		if(unitInfo.activeSkillLevel_ < 1)
			unitInfo.activeSkillLevel_ = 1;
		
		unitInfo.sightFactor1_ = 0.0f;
		unitInfo.sightFactor2_ = 0.0f;
		unitInfo.attackFactor1_ = 0.0f;
		unitInfo.attackFactor2_ = 0.0f;
		unitInfo.criticalFactor1_ = 0;
		unitInfo.criticalFactor2_ = 0;
		unitInfo.meleDefenseFactor1_ = 0.0f;
		unitInfo.meleDefenseFactor2_ = 0.0f;
		unitInfo.rangeDefenseFactor1_ = 0.0f;
		unitInfo.rangeDefenseFactor2_ = 0.0f;
		unitInfo.attackSpeedFactor1_ = 0.0f;
		unitInfo.attackSpeedFactor2_ = 0.0f;
		unitInfo.moveFactor1_ = 0.0f;
		unitInfo.moveFactor2_ = 0.0f;			
		unitInfo.skillAttackItemFactor_ = 0.0f;
		unitInfo.skillAttackFactor1_ = 0.0f;
		unitInfo.skillAttackFactor2_ = 0.0f;
		unitInfo.skillDefenseFactor1_ = 0.0f;
		unitInfo.meleDefenseItemFactor_ = 0.0f;
		unitInfo.rangeDefenseItemFactor_ = 0.0f;

		Debug.Log("eeeeeeeeeeeeeeeeeeeeeee");		
		
		if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER || 
			unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
			unitInfo.bRangeUnit_ = true;
		else
			unitInfo.bRangeUnit_ = false;
		
		for(int k = 0; k < 5; ++k)
		{
			unitInfo.totalAbility_[k] = GlobalManager.Instance.GetGeneralUnitAbility(unitInfo.id_, k);
			unitInfo.totalAbility_[k] += (unitInfo.generalUpCnt_ * unitInfo.unitGrade_);
			unitInfo.totalAbility_[k] += (unitInfo.levelPoint_[k]);
			// Category ups come from originInfo, so the preview keeps originInfo's category ups
			// whatever points are passed.
			unitInfo.totalAbility_[k] += (originInfo.maxGradeCategoryUpCnt_[k]);
			//초일역세일
			///2015-07-25-17-25
			if(unitInfo.dungeonFlag_ == 0 && unitInfo.unitMaxGrade_ == 7)
				unitInfo.totalAbility_[k] += (originInfo.sameGeneralUpCnt_);
		}

		// Items are resolved from the player's own inventory by db id; ids that are not found
		// leave the slot null.
		unitInfo.equipItemInfos_[0] = GlobalManager.Instance.GetMyItemInfo(item1);
		unitInfo.equipItemInfos_[1] = GlobalManager.Instance.GetMyItemInfo(item2);
		unitInfo.equipItemInfos_[2] = GlobalManager.Instance.GetMyItemInfo(item3);

		Debug.Log("item1 : " + item1);
		Debug.Log("item2 : " + item2);
		Debug.Log("item3 : " + item3);
		Debug.Log("unitLevel : " + unitLevel);
		
		
		for(int j = 0; j < 3; ++j)
		{
			if(unitInfo.equipItemInfos_[j] != null)
			{
				List<int> itemSpecList = GlobalManager.Instance.GetItemSpec(unitInfo.equipItemInfos_[j].id_);
				for(int k = 0; k < 5; ++k)
				{
					unitInfo.totalAbility_[k] += itemSpecList[k];
					
					if(itemSpecList[k] > 0)
						unitInfo.totalAbility_[k] += unitInfo.equipItemInfos_[j].buildUp_ * unitInfo.equipItemInfos_[j].grade_;
				}	
			}				
		}
		
		int[] itemIds = new int[3];
		for(int k = 0; k < 3; ++k)
		{
			if(unitInfo.equipItemInfos_[k] != null)				
				itemIds[k] = unitInfo.equipItemInfos_[k].id_;
			else
				itemIds[k] = 0;
		}
		
		List<int> setItemSpecList = GlobalManager.Instance.GetSetItemSpec(itemIds[0],itemIds[1],itemIds[2]);
		for(int k = 0; k < setItemSpecList.Count; ++k)
		{
			unitInfo.totalAbility_[k] += setItemSpecList[k];	
		}
		
		unitInfo.useSkillId_ = GlobalManager.Instance.GetGeneralUnitActiveSkill1(unitInfo.id_);
		
		// The raw skill cost is kept, with no level discount.
		unitInfo.useSkillSpendMp_ = GlobalManager.Instance.GetActiveSkillUseMp(unitInfo.useSkillId_);
		
		unitInfo.moveVelocity_ = GetDefaultMoveFactorByClass(unitInfo.unitClass_) + GetDefaultMoveFactorByClass(unitInfo.unitClass_) * ((float)unitInfo.totalAbility_[0]/1000.0f);		
		
		// Troops here include level points but not category, same-general or exception ups.
		unitInfo.maxTroopsPoint_ = (unitInfo.totalAbility_[GlobalScript.Ability_Leadership] * 100) + (unitInfo.level_ * 100);
		if(unitInfo.unitCategory_ == 0)
			unitInfo.maxTroopsPoint_ += unitInfo.levelPoint_[0] * 300;
		else
			unitInfo.maxTroopsPoint_ += unitInfo.levelPoint_[0] * 100;

		// The cap runs on this partial sum, so a preview with many level points can still reach
		// MAX_TROOPS.
		if(unitInfo.maxTroopsPoint_ > GlobalScript.MAX_TROOPS)
			unitInfo.maxTroopsPoint_ = GlobalScript.MAX_TROOPS;
		
		unitInfo.sightRange_ = GlobalScript.Default_Day_Sight_Range;
		unitInfo.attackRange_ = GetAttackRangeByClass(unitInfo.unitClass_);
		float defaultAttackSpeed = GetDefaultAttackSpeedByClass(unitInfo.unitClass_);
		unitInfo.attackVelocity_ = defaultAttackSpeed - defaultAttackSpeed * (((float)unitInfo.totalAbility_[0] * 3.0f/10.0f 
		                                                  +(float)unitInfo.totalAbility_[1] * 4.0f/10.0f
		                                                  +(float)unitInfo.totalAbility_[2] * 1.0f/10.0f
		                                                  +(float)unitInfo.totalAbility_[3] * 1.0f/10.0f
		                                                  +(float)unitInfo.totalAbility_[4] * 1.0f/10.0f) / 2000.0f);
		unitInfo.attackFlyVelocity_ = GetFlyTimeByClass(unitInfo.unitClass_);		
		
		unitInfo.attackPoint_ = GetAttackPointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_,unitInfo.totalAbility_[0],unitInfo.totalAbility_[1],unitInfo.totalAbility_[2],unitInfo.totalAbility_[3],unitInfo.totalAbility_[4],unitInfo.level_);
		unitInfo.criticalRate_ = GetCriticalRate(unitInfo.unitGrade_, unitInfo.totalAbility_[4]);
		
		//세력전투 방어력 증가
		unitInfo.meleDefensePoint_ = GetMeleDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
		unitInfo.rangeDefensePoint_ = GetRangeDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
		unitInfo.skillDefensePoint_ = GetSkillDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
		
		if(unitInfo.meleDefensePoint_ > 90)
			unitInfo.meleDefensePoint_ = 90;
		if(unitInfo.rangeDefensePoint_ > 90)
			unitInfo.rangeDefensePoint_ = 90;
		if(unitInfo.skillDefensePoint_> 90)
			unitInfo.skillDefensePoint_ = 90;
		unitInfo.skillAttackItemFactor_ = 0.0f;
		for(int k = 0; k < 3; ++k)
		{
			if(unitInfo.equipItemInfos_[k] != null)
			{
				int itemEffectId = GlobalManager.Instance.GetItemEffectId(unitInfo.equipItemInfos_[k].id_);
				if(itemEffectId == GlobalScript.ITEM_EFFECT_MoveSpeedUp)
				{
					unitInfo.moveVelocity_ += unitInfo.moveVelocity_ * ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f;
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_MeleAttackPoint)
				{
					if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
					   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
					{
						;
					}
					else
					{
						unitInfo.attackPoint_ += (int)((float)unitInfo.attackPoint_*((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
					}
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_RangeAttackPoint)
				{
					if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
					   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
					{
						unitInfo.attackPoint_ += (int)((float)unitInfo.attackPoint_*((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
					}
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_AttackRange)
				{
					if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
					   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
					{
						unitInfo.attackRange_ += (int)((float)unitInfo.attackRange_*((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
					}
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_MeleDefensePoint)
				{
					unitInfo.meleDefenseItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_RangeDefensePoint)
				{
					unitInfo.rangeDefenseItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_AttackSpeed)
				{
					unitInfo.attackVelocity_ = unitInfo.attackVelocity_ - (unitInfo.attackVelocity_ * ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillCoolDown)
				{	
					unitInfo.skillCoolDownFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillAttackPoint)
				{	
					unitInfo.skillAttackItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
				}
				else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillDefensePoint)
				{
					unitInfo.skillDefensePoint_ += (int)((float)unitInfo.skillDefensePoint_ * (float)unitInfo.equipItemInfos_[k].level_ * 0.1f *0.01f);
				}
			}
		}
		
		//초일역세일
		///2015-07-025-12-28
		///2016-01-29 클라이언트에서 처리하지 않도록 처리
		if(unitInfo.id_ != 2182 && unitInfo.id_ != 2183 && unitInfo.id_ != 2184 && unitInfo.id_ != 2185 && unitInfo.id_ != 2186
		   && unitInfo.id_ != 2187 && unitInfo.id_ != 2188 && unitInfo.id_ != 2189 && unitInfo.id_ != 2190 && unitInfo.id_ != 2191
		   && unitInfo.id_ != 2192 && unitInfo.id_ != 2193 && unitInfo.id_ != 2194 && unitInfo.id_ != 2195 && unitInfo.id_ != 2553
		   && unitInfo.id_ != 2554 && unitInfo.id_ != 2555 && unitInfo.id_ != 2556 && unitInfo.id_ != 2557 && unitInfo.id_ != 2558
		   && unitInfo.id_ != 2559 && unitInfo.id_ != 2567 && unitInfo.id_ != 2568 && unitInfo.id_ != 2569 && unitInfo.id_ != 2570
		   && unitInfo.id_ != 2571 && unitInfo.id_ != 2572 && unitInfo.id_ != 2573 && unitInfo.id_ != 2574 && unitInfo.id_ != 2575
		   && unitInfo.id_ != 2576 && unitInfo.id_ != 2577 && unitInfo.id_ != 2578 && unitInfo.id_ != 2579 && unitInfo.id_ != 2580)
		{
			// Same-general defence bonus uses originInfo's count, in tenths, truncated.
			unitInfo.meleDefensePoint_ += (int)(0.1f * originInfo.sameGeneralUpCnt_);
			unitInfo.rangeDefensePoint_ += (int)(0.1f * originInfo.sameGeneralUpCnt_);
			unitInfo.skillDefensePoint_ += (int)(0.1f * originInfo.sameGeneralUpCnt_);
		}

		if(unitInfo.meleDefensePoint_ > 90)
			unitInfo.meleDefensePoint_ = 90;
		if(unitInfo.rangeDefensePoint_ > 90)
			unitInfo.rangeDefensePoint_ = 90;
		if(unitInfo.skillDefensePoint_> 90)
			unitInfo.skillDefensePoint_ = 90;
		
		// Nothing in GlobalManager changes, so discarding the result leaves the roster as it was.
		return unitInfo;
	}

	//던전진행에서 사용하는 NPC 정보. 장수객체를 만들어서 NPC에 맞는 스테이터스로 새로 계산

	
	public void CreateNpcUnitInfo(List<int> npcIdList, int difficulty)
	{
		// Rebuilds the mission NPC list for a dungeon stage, one unit per NPC id in list order;
		// clearing first keeps units from an earlier stage out of it.
		fieldManager_.missionNpcList_.Clear();
		for(int i = 0; i < npcIdList.Count; ++i)
		{
			// Neither GetNpcInfo nor GetGeneralInfo is null-checked, so every id in npcIdList must
			// resolve to both records.
			NPCInfo npcInfo = GlobalManager.Instance.GetNpcInfo(npcIdList[i]);

			UnitInfo unitInfo = new UnitInfo();
			unitInfo.id_ = npcInfo.generalId_;
			
			GeneralInfo  generalInfo = GlobalManager.Instance.GetGeneralInfo(unitInfo.id_);

			unitInfo.generalName_ = generalInfo.name_;
			unitInfo.level_ = npcInfo.generalLevel_;			
			unitInfo.generalUpCnt_ = npcInfo.generalUp_;			
			// Dungeon NPCs use the definition's first class, since the NPC record gives none.
			unitInfo.unitClass_ = generalInfo.class1_;
			unitInfo.unitGrade_ = generalInfo.grade_;
			unitInfo.unitMaxGrade_ = generalInfo.maxGrade_;
			unitInfo.unitNation_ = generalInfo.nation_;
			unitInfo.dungeonFlag_ = generalInfo.dungeonFlag_;
			
			if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
				|| unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
				unitInfo.bRangeUnit_ = true;
			else
				unitInfo.bRangeUnit_ = false;
			
			// Abilities gain (level - 1), up count × grade and difficulty. Level 10, up count 2 at
			// grade 3 and difficulty 5 add 9 + 6 + 5 = 20 to each ability.
			for(int k = 0; k < 5; ++k)
			{
				unitInfo.totalAbility_[k] = GlobalManager.Instance.GetGeneralUnitAbility(unitInfo.id_, k);
				unitInfo.totalAbility_[k] += npcInfo.generalLevel_-1;
				unitInfo.totalAbility_[k] += (unitInfo.generalUpCnt_ * unitInfo.unitGrade_);
				unitInfo.totalAbility_[k] += difficulty;
			}

			for(int m = 0; m < 3; ++m)
			{
				// Item id 0 or below means an empty slot.
				if(npcInfo.equipItemIds_[m] > 0)
				{
					List<int> itemSpecList = GlobalManager.Instance.GetItemSpec(npcInfo.equipItemIds_[m]);
					for(int k = 0; k < 5; ++k)
					{
						// Unlike player generals, NPC item build-up adds flat to every ability,
						// whether or not the item raises it.
						unitInfo.totalAbility_[k] += itemSpecList[k] + npcInfo.equipItemBuildUpCnts_[m];
					}	
					// Filled slots record the NPC's item id; no ItemInfo objects are attached.
					unitInfo.equipItemIds_[m] = npcInfo.equipItemIds_[m];
				}				
			}

			// The raw NPC item ids, including 0 for empty slots, go straight to the set lookup.
			List<int> setItemSpecList = GlobalManager.Instance.GetSetItemSpec(npcInfo.equipItemIds_[0],npcInfo.equipItemIds_[1],npcInfo.equipItemIds_[2]);
			for(int k = 0; k < setItemSpecList.Count; ++k)
			{
				unitInfo.totalAbility_[k] += setItemSpecList[k];	
			}

			unitInfo.useSkillId_ = GlobalManager.Instance.GetGeneralUnitActiveSkill1(unitInfo.id_);
			
			// The raw mana cost is kept; no level discount is applied to dungeon NPCs.
			unitInfo.useSkillSpendMp_ = GlobalManager.Instance.GetActiveSkillUseMp(unitInfo.useSkillId_);

			// Derived after the mana cost, so the active level here does not change the cost.
			unitInfo.activeSkillLevel_ = GetActiveSkillLevel(npcInfo.generalUp_);
			if(unitInfo.activeSkillLevel_ < 1)
				unitInfo.activeSkillLevel_ = 1;

			unitInfo.moveVelocity_ = GetDefaultMoveFactorByClass(unitInfo.unitClass_) + GetDefaultMoveFactorByClass(unitInfo.unitClass_) * ((float)unitInfo.totalAbility_[0]/1000.0f);		
			
			// Troops, attack and defences are taken as given from the NPC data. The abilities
			// computed above feed only move speed, attack speed and critical rate.
			unitInfo.maxTroopsPoint_ = npcInfo.generalTroops_;

			unitInfo.sightRange_ = GlobalScript.Default_Day_Sight_Range;
			unitInfo.attackRange_ = GetAttackRangeByClass(unitInfo.unitClass_);
			float defaultAttackSpeed = GetDefaultAttackSpeedByClass(unitInfo.unitClass_);
			unitInfo.attackVelocity_ = defaultAttackSpeed - defaultAttackSpeed * (((float)unitInfo.totalAbility_[0] * 3.0f/10.0f 
			                                                  +(float)unitInfo.totalAbility_[1] * 4.0f/10.0f
			                                                  +(float)unitInfo.totalAbility_[2] * 1.0f/10.0f
			                                                  +(float)unitInfo.totalAbility_[3] * 1.0f/10.0f
			                                                  +(float)unitInfo.totalAbility_[4] * 1.0f/10.0f) / 2000.0f);
			unitInfo.attackFlyVelocity_ = GetFlyTimeByClass(unitInfo.unitClass_);		
			
			unitInfo.attackPoint_ = npcInfo.attackPoint_;
			unitInfo.meleDefensePoint_ = npcInfo.meleDp_;
			unitInfo.rangeDefensePoint_ = npcInfo.rangeDp_;
			unitInfo.skillDefensePoint_ = npcInfo.skillDp_;
			// In this class, skillTime_ is set only here, straight from the NPC record.
			unitInfo.skillTime_ = npcInfo.skillTime_;
			// Critical rate is one of the values derived from the difficulty-raised abilities;
			// grade 5 with ability 4 at 120 gives 120 / 6 = 20.
			unitInfo.criticalRate_ = GetCriticalRate(unitInfo.unitGrade_, unitInfo.totalAbility_[4]);
			
			unitInfo.skillAttackItemFactor_ = 0.0f;
			
			// Appended in npcIdList order, so mission NPC i comes from npcIdList[i].
			fieldManager_.missionNpcList_.Add(unitInfo);
		}
	}

	/// <summary>
	/// Builds the five opponents for the current world mission level from worldNetworkUnitList_g.
	/// Level n reads entries n × 5 to n × 5 + 4, so level 2 reads 10 to 14. A missing entry, an id
	/// of 0 or an unknown general adds null, so the list always has exactly five slots and
	/// positions stay aligned.
	/// </summary>
	public void CreateWorldNpcUnitInfo(int currentMissionLevel)
	{
		// Cleared so the five entries appended below are the only ones in the list.
		fieldManager_.missionNpcList_.Clear();

		for(int i = 0; i < 5; ++i)
		{
			// Bounds check on the flat index. With 12 entries, level 2 needs indices 10 to 14, so
			// slots 0 and 1 are built and slots 2 to 4 become null.
			if(GlobalManager.Instance.worldNetworkUnitList_g.Count <= i + (currentMissionLevel*5))
			{
				fieldManager_.missionNpcList_.Add(null);
				continue;
			}
			if(GlobalManager.Instance.worldNetworkUnitList_g[i+ (currentMissionLevel*5)].generalId_ == 0)
			{
				fieldManager_.missionNpcList_.Add(null);
				continue;
			}

			GeneralInfo generalInfo = GlobalManager.Instance.GetGeneralInfo(GlobalManager.Instance.worldNetworkUnitList_g[i+ (currentMissionLevel*5)].generalId_);
			if(generalInfo == null)
			{
				fieldManager_.missionNpcList_.Add(null);
				continue;
			}

			UnitInfo unitInfo = new UnitInfo();
			// Every field below reads the same flat index, i + currentMissionLevel × 5.
			unitInfo.id_ = GlobalManager.Instance.worldNetworkUnitList_g[i+ (currentMissionLevel*5)].generalId_;
			unitInfo.level_ = GlobalManager.Instance.worldNetworkUnitList_g[i+ (currentMissionLevel*5)].level_;			
			unitInfo.generalUpCnt_ = GlobalManager.Instance.worldNetworkUnitList_g[i+ (currentMissionLevel*5)].buildUp_;			
			// dbId_ is the slot position + 1 within the five.
			unitInfo.dbId_ = i+1;
			// Stored on the unit because the ability, troop and same-general steps below read them
			// from unitInfo.
			unitInfo.sameGeneralUpCnt_ = GlobalManager.Instance.worldNetworkUnitList_g[i+ (currentMissionLevel*5)].sameGeneralUpCnt_;
			unitInfo.maxGradeUpExceptionGeneralCnt_ = GlobalManager.Instance.worldNetworkUnitList_g[i+ (currentMissionLevel*5)].maxGradeUpExceptionGeneralCnt_;

			for(int k = 0; k < 5; ++k)
			{
				unitInfo.levelPoint_[k] = GlobalManager.Instance.worldNetworkUnitList_g[i+ (currentMissionLevel*5)].levelPoint_[k];
				unitInfo.maxGradeCategoryUpCnt_[k] = GlobalManager.Instance.worldNetworkUnitList_g[i+ (currentMissionLevel*5)].maxGradeCategoryUpCnt_[k];
			}

			unitInfo.cost_ = generalInfo.cost_;
			unitInfo.generalName_ = generalInfo.name_;
			unitInfo.year_ = generalInfo.year_;
			// Class comes from the opponent entry, not the definition.
			unitInfo.unitClass_ = GlobalManager.Instance.worldNetworkUnitList_g[i+ (currentMissionLevel*5)].class_;
			unitInfo.unitGrade_ = generalInfo.grade_;
			unitInfo.unitMaxGrade_ = generalInfo.maxGrade_;
			unitInfo.unitNation_ = generalInfo.nation_;
			unitInfo.unitCategory_ = generalInfo.category_;
			unitInfo.dungeonFlag_ = generalInfo.dungeonFlag_;
			
			unitInfo.leaderSkillLevel_ = GetLeaderSkillLevel(unitInfo.generalUpCnt_);
			unitInfo.activeSkillLevel_ = GetActiveSkillLevel(unitInfo.generalUpCnt_);
			if(unitInfo.activeSkillLevel_ < 1)
				unitInfo.activeSkillLevel_ = 1;
			
			unitInfo.sightFactor1_ = 0.0f;
			unitInfo.sightFactor2_ = 0.0f;
			unitInfo.attackFactor1_ = 0.0f;
			unitInfo.attackFactor2_ = 0.0f;
			unitInfo.criticalFactor1_ = 0;
			unitInfo.criticalFactor2_ = 0;
			unitInfo.meleDefenseFactor1_ = 0.0f;
			unitInfo.meleDefenseFactor2_ = 0.0f;
			unitInfo.rangeDefenseFactor1_ = 0.0f;
			unitInfo.rangeDefenseFactor2_ = 0.0f;
			unitInfo.attackSpeedFactor1_ = 0.0f;
			unitInfo.attackSpeedFactor2_ = 0.0f;
			unitInfo.moveFactor1_ = 0.0f;
			unitInfo.moveFactor2_ = 0.0f;
			unitInfo.skillAttackItemFactor_ = 0.0f;
			unitInfo.skillAttackFactor1_ = 0.0f;
			unitInfo.skillAttackFactor2_ = 0.0f;
			unitInfo.skillDefenseFactor1_ = 0.0f;
			unitInfo.meleDefenseItemFactor_ = 0.0f;
			unitInfo.rangeDefenseItemFactor_ = 0.0f;

			if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
				|| unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
				unitInfo.bRangeUnit_ = true;
			else
				unitInfo.bRangeUnit_ = false;
			
			// Opponent items are given as ids, not ItemInfo objects. The slots stay null, so the
			// item effect loop below adds nothing for these units.
			unitInfo.equipItemInfos_[0] = null;
			unitInfo.equipItemInfos_[1] = null;
			unitInfo.equipItemInfos_[2] = null;

			// The rank bonus comes from the enemy user's rank, not the player's.
			WorldNationRankInfo worldRankInfo = GlobalManager.Instance.GetWorldRankInfo(GlobalManager.Instance.worldEnemyUserInfo_g.rankId_);
			
			for(int k = 0; k < 5; ++k)
			{
				unitInfo.totalAbility_[k] = GlobalManager.Instance.GetGeneralUnitAbility(unitInfo.id_, k);
				unitInfo.totalAbility_[k] += (unitInfo.generalUpCnt_ * unitInfo.unitGrade_);
				unitInfo.totalAbility_[k] += unitInfo.levelPoint_[k];
				unitInfo.totalAbility_[k] += unitInfo.maxGradeCategoryUpCnt_[k];
				if(worldRankInfo != null)
					unitInfo.totalAbility_[k] += worldRankInfo.addAbility_[k];
				//초일역세일
				///2015-07-025-12-28
				if(unitInfo.dungeonFlag_ == 0 && unitInfo.unitMaxGrade_ == 7)
					unitInfo.totalAbility_[k] += unitInfo.sameGeneralUpCnt_;

			}

			for(int m = 0; m < 3; ++m)
			{
				// An item id of 0 or below marks an empty opponent slot.
				if(GlobalManager.Instance.worldNetworkUnitList_g[i+ (currentMissionLevel*5)].itemId_[m] > 0)
				{
					List<int> itemSpecList = GlobalManager.Instance.GetItemSpec(GlobalManager.Instance.worldNetworkUnitList_g[i+ (currentMissionLevel*5)].itemId_[m]);
					for(int k = 0; k < 5; ++k)
					{
						// Opponent item build-up adds flat to every ability, as for dungeon NPCs.
						unitInfo.totalAbility_[k] += itemSpecList[k] + GlobalManager.Instance.worldNetworkUnitList_g[i+ (currentMissionLevel*5)].itemBuildUp_[m];
					}	
					// Only filled slots record their id in equipItemIds_.
					unitInfo.equipItemIds_[m] = GlobalManager.Instance.worldNetworkUnitList_g[i+ (currentMissionLevel*5)].itemId_[m];
				}				
			}
			
			List<int> setItemSpecList = GlobalManager.Instance.GetSetItemSpec(GlobalManager.Instance.worldNetworkUnitList_g[i+ (currentMissionLevel*5)].itemId_[0],GlobalManager.Instance.worldNetworkUnitList_g[i+ (currentMissionLevel*5)].itemId_[1],GlobalManager.Instance.worldNetworkUnitList_g[i+ (currentMissionLevel*5)].itemId_[2]);
			for(int k = 0; k < setItemSpecList.Count; ++k)
			{
				unitInfo.totalAbility_[k] += setItemSpecList[k];	
			}
			
			unitInfo.useSkillId_ = GlobalManager.Instance.GetGeneralUnitActiveSkill1(unitInfo.id_);
			
			unitInfo.useSkillSpendMp_ = GlobalManager.Instance.GetActiveSkillUseMp(unitInfo.useSkillId_);

			// Not null-checked, so each opponent's skill id must resolve to skill info.
			ActiveSkillInfo activeSkillInfo = GlobalManager.Instance.GetActiveSkillInfo(unitInfo.useSkillId_);	
			if(activeSkillInfo.levelEffectType_ == 3)
			{
				unitInfo.useSkillSpendMp_ -= (unitInfo.activeSkillLevel_ - 1);
				if(unitInfo.useSkillSpendMp_ < 1)
					unitInfo.useSkillSpendMp_= 1;
			}

			
			unitInfo.moveVelocity_ = GetDefaultMoveFactorByClass(unitInfo.unitClass_) + GetDefaultMoveFactorByClass(unitInfo.unitClass_) * ((float)unitInfo.totalAbility_[0]/1000.0f);		
			
			// Opponent troops use the player formula with the opponent's points and up counts; the
			// castle bonus below can raise them further.
			unitInfo.maxTroopsPoint_ = (unitInfo.totalAbility_[GlobalScript.Ability_Leadership] * 100) + (unitInfo.level_ * 100);
			if(unitInfo.unitCategory_ == 0)
				unitInfo.maxTroopsPoint_ += unitInfo.levelPoint_[0] * 300;
			else
				unitInfo.maxTroopsPoint_ += unitInfo.levelPoint_[0] * 100;
			int upCnt = 0;
			for(int k = 0; k < 5; ++k)
			{
				upCnt += unitInfo.maxGradeCategoryUpCnt_[k];
			}
			unitInfo.maxTroopsPoint_ += upCnt * 100;
			
			unitInfo.maxTroopsPoint_ += unitInfo.sameGeneralUpCnt_ * 100;

			unitInfo.maxTroopsPoint_ += unitInfo.maxGradeUpExceptionGeneralCnt_ * 100;
			if(unitInfo.maxTroopsPoint_ > GlobalScript.MAX_TROOPS)
				unitInfo.maxTroopsPoint_ = GlobalScript.MAX_TROOPS;
			
			unitInfo.sightRange_ = GlobalScript.Default_Day_Sight_Range;
			unitInfo.attackRange_ = GetAttackRangeByClass(unitInfo.unitClass_);
			float defaultAttackSpeed = GetDefaultAttackSpeedByClass(unitInfo.unitClass_);
			unitInfo.attackVelocity_ = defaultAttackSpeed - defaultAttackSpeed * (((float)unitInfo.totalAbility_[0] * 3.0f/10.0f 
			                                                  +(float)unitInfo.totalAbility_[1] * 4.0f/10.0f
			                                                  +(float)unitInfo.totalAbility_[2] * 1.0f/10.0f
			                                                  +(float)unitInfo.totalAbility_[3] * 1.0f/10.0f
			                                                  +(float)unitInfo.totalAbility_[4] * 1.0f/10.0f) / 2000.0f);
			unitInfo.attackFlyVelocity_ = GetFlyTimeByClass(unitInfo.unitClass_);	
			
			unitInfo.attackPoint_ = GetAttackPointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_,unitInfo.totalAbility_[0],unitInfo.totalAbility_[1],unitInfo.totalAbility_[2],unitInfo.totalAbility_[3],unitInfo.totalAbility_[4],unitInfo.level_);
			//초일역세일
			///2015-07-025-12-28
			///	2016-01-29 클라이언트에서 처리하지 않도록 처리
			if(unitInfo.id_ != 2182 && unitInfo.id_ != 2183 && unitInfo.id_ != 2184 && unitInfo.id_ != 2185 && unitInfo.id_ != 2186
			   && unitInfo.id_ != 2187 && unitInfo.id_ != 2188 && unitInfo.id_ != 2189 && unitInfo.id_ != 2190 && unitInfo.id_ != 2191
			   && unitInfo.id_ != 2192 && unitInfo.id_ != 2193 && unitInfo.id_ != 2194 && unitInfo.id_ != 2195 && unitInfo.id_ != 2553
			   && unitInfo.id_ != 2554 && unitInfo.id_ != 2555 && unitInfo.id_ != 2556 && unitInfo.id_ != 2557 && unitInfo.id_ != 2558
			   && unitInfo.id_ != 2559 && unitInfo.id_ != 2567 && unitInfo.id_ != 2568 && unitInfo.id_ != 2569 && unitInfo.id_ != 2570
			   && unitInfo.id_ != 2571 && unitInfo.id_ != 2572 && unitInfo.id_ != 2573 && unitInfo.id_ != 2574 && unitInfo.id_ != 2575
			   && unitInfo.id_ != 2576 && unitInfo.id_ != 2577 && unitInfo.id_ != 2578 && unitInfo.id_ != 2579 && unitInfo.id_ != 2580)
			{
				if(unitInfo.unitMaxGrade_ >= 7)
					unitInfo.attackPoint_ += 30 * unitInfo.sameGeneralUpCnt_;
				else if(unitInfo.unitMaxGrade_ == 6)
					unitInfo.attackPoint_ += 10 * unitInfo.sameGeneralUpCnt_;
				else if(unitInfo.unitMaxGrade_ == 5)
					unitInfo.attackPoint_ += 6 * unitInfo.sameGeneralUpCnt_;
				else if(unitInfo.unitMaxGrade_ == 4)
					unitInfo.attackPoint_ += 5 * unitInfo.sameGeneralUpCnt_;
				else if(unitInfo.unitMaxGrade_ == 3)
					unitInfo.attackPoint_ += 4 * unitInfo.sameGeneralUpCnt_;
			}
			
			unitInfo.criticalRate_ = GetCriticalRate(unitInfo.unitGrade_, unitInfo.totalAbility_[4]);
			
			unitInfo.meleDefensePoint_ = GetMeleDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
			unitInfo.rangeDefensePoint_ = GetRangeDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
			unitInfo.skillDefensePoint_ = GetSkillDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
			
			unitInfo.skillAttackItemFactor_ = 0.0f;
			for(int k = 0; k < 3; ++k)
			{
				if(unitInfo.equipItemInfos_[k] != null)
				{
					int itemEffectId = GlobalManager.Instance.GetItemEffectId(unitInfo.equipItemInfos_[k].id_);
					if(itemEffectId == GlobalScript.ITEM_EFFECT_MoveSpeedUp)
					{
						unitInfo.moveVelocity_ += unitInfo.moveVelocity_ * ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f;
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_MeleAttackPoint)
					{
						if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
						   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
						{
							;
						}
						else
						{
							unitInfo.attackPoint_ += (int)((float)unitInfo.attackPoint_*((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
						}
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_RangeAttackPoint)
					{
						if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
						   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
						{
							unitInfo.attackPoint_ += (int)((float)unitInfo.attackPoint_*((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
						}
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_AttackRange)
					{
						if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
						   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
						{
							unitInfo.attackRange_ += (int)((float)unitInfo.attackRange_*((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
						}
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_MeleDefensePoint)
					{
						unitInfo.meleDefenseItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_RangeDefensePoint)
					{
						unitInfo.rangeDefenseItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_AttackSpeed)
					{
						unitInfo.attackVelocity_ = unitInfo.attackVelocity_ - (unitInfo.attackVelocity_ * ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillCoolDown)
					{	
						unitInfo.skillCoolDownFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillAttackPoint)
					{	
						unitInfo.skillAttackItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillDefensePoint)
					{
						unitInfo.skillDefensePoint_ += (int)((float)unitInfo.skillDefensePoint_ * (float)unitInfo.equipItemInfos_[k].level_ * 0.1f *0.01f);
					}

				}
			}
			///2016-01-29 클라이언트에서 처리하지 않도록 처리
			if(unitInfo.id_ != 2182 && unitInfo.id_ != 2183 && unitInfo.id_ != 2184 && unitInfo.id_ != 2185 && unitInfo.id_ != 2186
			   && unitInfo.id_ != 2187 && unitInfo.id_ != 2188 && unitInfo.id_ != 2189 && unitInfo.id_ != 2190 && unitInfo.id_ != 2191
			   && unitInfo.id_ != 2192 && unitInfo.id_ != 2193 && unitInfo.id_ != 2194 && unitInfo.id_ != 2195 && unitInfo.id_ != 2553
			   && unitInfo.id_ != 2554 && unitInfo.id_ != 2555 && unitInfo.id_ != 2556 && unitInfo.id_ != 2557 && unitInfo.id_ != 2558
			   && unitInfo.id_ != 2559 && unitInfo.id_ != 2567 && unitInfo.id_ != 2568 && unitInfo.id_ != 2569 && unitInfo.id_ != 2570
			   && unitInfo.id_ != 2571 && unitInfo.id_ != 2572 && unitInfo.id_ != 2573 && unitInfo.id_ != 2574 && unitInfo.id_ != 2575
			   && unitInfo.id_ != 2576 && unitInfo.id_ != 2577 && unitInfo.id_ != 2578 && unitInfo.id_ != 2579 && unitInfo.id_ != 2580)
			{
				unitInfo.meleDefensePoint_ += (int)(0.1f * unitInfo.sameGeneralUpCnt_);
				unitInfo.rangeDefensePoint_ += (int)(0.1f * unitInfo.sameGeneralUpCnt_);
				unitInfo.skillDefensePoint_ += (int)(0.1f * unitInfo.sameGeneralUpCnt_);
			}
			
			if(unitInfo.meleDefensePoint_ > 90)
				unitInfo.meleDefensePoint_ = 90;
			if(unitInfo.rangeDefensePoint_ > 90)
				unitInfo.rangeDefensePoint_ = 90;
			if(unitInfo.skillDefensePoint_> 90)
				unitInfo.skillDefensePoint_ = 90;
		
			// Stays false unless a castle record exists and its owner nation matches this unit's
			// nation.
			bool bOccupyEnemy = false;
			CastleInfo castleInfo = null;
			// Castle info is looked up only outside friendly matches and only when the castle id
			// exists in the table; otherwise it stays null.
			if(!fieldManager_.gameUIManager_.bFriendlyMacth_ &&
			   GlobalManager.Instance.castleTable_g.ContainsKey(GlobalManager.Instance.worldCastleDetailInfo_g.castleId_))
				castleInfo = GlobalManager.Instance.castleTable_g[GlobalManager.Instance.worldCastleDetailInfo_g.castleId_];

			// The opponent's general gets the defender bonus only when it belongs to the nation
			// that owns the castle being fought over.
			if(castleInfo != null && unitInfo.unitNation_ == castleInfo.ownNation_)
				bOccupyEnemy = true;

			// Both conditions must hold for the defender bonus; in a friendly match castleInfo
			// stays null, so bOccupyEnemy is false as well.
			if(!fieldManager_.gameUIManager_.bFriendlyMacth_ && bOccupyEnemy)
			{
				// Uses the enemy's internal affairs, at the same rates as the player's own nation
				// bonus.
				unitInfo.attackPoint_ += (int)((float)unitInfo.attackPoint_ * (float)GlobalManager.Instance.worldEnemyInternalAffairsInfo_g.internalAffairs_[0] * 0.005f);

				// Castle size 0, 1 and 2 adds 10 %, 20 % and 30 % troops; any other size keeps 10
				// %.
				float addSizePer = 0.1f;
				// Size 0 repeats the default of 0.1; only sizes 1 and 2 raise it.
				if(castleInfo.castleSize_ == 0)
					addSizePer = 0.1f;
				else if(castleInfo.castleSize_ == 1)
					addSizePer = 0.2f;
				else if(castleInfo.castleSize_ == 2)
					addSizePer = 0.3f;

				// Both troop boosts compound: the size percentage applies to the already raised
				// value. 4000 with slot 3 at level 1 and size 1 gives 4200, then 4200 + 840 =
				// 5040.
				unitInfo.maxTroopsPoint_ += (int)((float)unitInfo.maxTroopsPoint_ * (float)GlobalManager.Instance.worldEnemyInternalAffairsInfo_g.internalAffairs_[3] * 0.05f);
				unitInfo.maxTroopsPoint_ += (int)((float)unitInfo.maxTroopsPoint_ * addSizePer);
				// One cap after both troop boosts, so the compounded total is what gets clamped.
				if(unitInfo.maxTroopsPoint_ > GlobalScript.MAX_TROOPS)
					unitInfo.maxTroopsPoint_ = GlobalScript.MAX_TROOPS;

				// Melee defence 60 with enemy slot 4 at level 4 gains 60 × 2 % = 1.2, truncated to
				// 1.
				unitInfo.meleDefensePoint_ += (int)((float)unitInfo.meleDefensePoint_ * (float)GlobalManager.Instance.worldEnemyInternalAffairsInfo_g.internalAffairs_[4] * 0.005f);
				if(unitInfo.meleDefensePoint_ > 90)
					unitInfo.meleDefensePoint_ = 90;
				unitInfo.rangeDefensePoint_ += (int)((float)unitInfo.rangeDefensePoint_ * (float)GlobalManager.Instance.worldEnemyInternalAffairsInfo_g.internalAffairs_[4] * 0.005f);
				if(unitInfo.rangeDefensePoint_ > 90)
					unitInfo.rangeDefensePoint_ = 90;
				unitInfo.skillDefensePoint_ += (int)((float)unitInfo.skillDefensePoint_ * (float)GlobalManager.Instance.worldEnemyInternalAffairsInfo_g.internalAffairs_[4] * 0.005f);
				if(unitInfo.skillDefensePoint_> 90)
					unitInfo.skillDefensePoint_ = 90;
			}

			// Added even when no bonus applied, so the list keeps five entries.
			fieldManager_.missionNpcList_.Add(unitInfo);
		}
	}

	/// <summary>
	/// Builds tutorialUnitList_g from the given general ids: level 1, no experience, no points, no
	/// items. Every id must resolve to a general definition.
	/// </summary>
	public void SetTutorialGeneralUnitStatus(List<int> tutorialGeneralIdList)
	{
		// Cleared so repeated calls replace the tutorial roster rather than extend it.
		GlobalManager.Instance.tutorialUnitList_g.Clear();

		
		for(int i = 0; i < tutorialGeneralIdList.Count; ++i)
		{
			GeneralInfo  generalInfo = GlobalManager.Instance.GetGeneralInfo(tutorialGeneralIdList[i]);
			UnitInfo unitInfo = new UnitInfo();
			unitInfo.id_ = generalInfo.id_;	
			unitInfo.level_ = 1;					
			unitInfo.totalExp_ = 0;
			
			unitInfo.currentExp_ = 0;
			unitInfo.levelRemainPoint_ = 0;
			// Points are cleared explicitly, so the level-point term in the ability loop adds 0.
			for(int k = 0; k < 5; ++k)
			{
				unitInfo.levelPoint_[k] = 0;
			}

			unitInfo.cost_ = generalInfo.cost_;
			unitInfo.generalName_ = generalInfo.name_;
			unitInfo.year_ = generalInfo.year_;
			unitInfo.unitClass_ = generalInfo.class1_;
			unitInfo.unitGrade_ = generalInfo.grade_;
			unitInfo.unitMaxGrade_ = generalInfo.maxGrade_;
			unitInfo.unitNation_ = generalInfo.nation_;
			unitInfo.unitCategory_ = generalInfo.category_;
			
			Debug.Log("unitInfo.generalName_ : " + unitInfo.generalName_);
			Debug.Log("unitInfo.unitGrade_ : " + unitInfo.unitGrade_);
			Debug.Log("unitInfo.unitMaxGrade_ : " + unitInfo.unitMaxGrade_);
			
			unitInfo.price_ = generalInfo.price_;
			unitInfo.gainExp_ = generalInfo.gainExp_;
			// Every tutorial general is put in team slot 0 as team 1, at position i in the given
			// order.
			unitInfo.teamIndex_[0] = 1;
			unitInfo.teamPositionIndex_[0] = i;
			
			// generalUpCnt_ is never set here, so skill levels use the up count a new UnitInfo
			// starts with.
			unitInfo.leaderSkillLevel_ = GetLeaderSkillLevel(unitInfo.generalUpCnt_);
			unitInfo.activeSkillLevel_ = GetActiveSkillLevel(unitInfo.generalUpCnt_);
			if(unitInfo.activeSkillLevel_ < 1)
				unitInfo.activeSkillLevel_ = 1;
			
			unitInfo.sightFactor1_ = 0.0f;
			unitInfo.sightFactor2_ = 0.0f;
			unitInfo.attackFactor1_ = 0.0f;
			unitInfo.attackFactor2_ = 0.0f;
			unitInfo.criticalFactor1_ = 0;
			unitInfo.criticalFactor2_ = 0;
			unitInfo.meleDefenseFactor1_ = 0.0f;
			unitInfo.meleDefenseFactor2_ = 0.0f;
			unitInfo.rangeDefenseFactor1_ = 0.0f;
			unitInfo.rangeDefenseFactor2_ = 0.0f;
			unitInfo.attackSpeedFactor1_ = 0.0f;
			unitInfo.attackSpeedFactor2_ = 0.0f;
			unitInfo.moveFactor1_ = 0.0f;
			unitInfo.moveFactor2_ = 0.0f;
			unitInfo.skillAttackItemFactor_ = 0.0f;
			unitInfo.skillAttackFactor1_ = 0.0f;
			unitInfo.skillAttackFactor2_ = 0.0f;
			unitInfo.skillDefenseFactor1_ = 0.0f;
			unitInfo.meleDefenseItemFactor_ = 0.0f;
			unitInfo.rangeDefenseItemFactor_ = 0.0f;
			
			if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
				|| unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
				unitInfo.bRangeUnit_ = true;
			else
				unitInfo.bRangeUnit_ = false;
			
			unitInfo.equipItemInfos_[0] = null;
			unitInfo.equipItemInfos_[1] = null;
			unitInfo.equipItemInfos_[2] = null;
			
			for(int k = 0; k < 5; ++k)
			{
				unitInfo.totalAbility_[k] = GlobalManager.Instance.GetGeneralUnitAbility(unitInfo.id_, k);
				unitInfo.totalAbility_[k] += (unitInfo.generalUpCnt_ * unitInfo.unitGrade_);
				unitInfo.totalAbility_[k] += (unitInfo.levelPoint_[k]);
			}
			
			for(int j = 0; j < 3; ++j)
			{
				if(unitInfo.equipItemInfos_[j] != null)
				{
					List<int> itemSpecList = GlobalManager.Instance.GetItemSpec(unitInfo.equipItemInfos_[j].id_);
					for(int k = 0; k < 5; ++k)
					{
						// Tutorial units have no items, so this flat item rule does not run.
						unitInfo.totalAbility_[k] += itemSpecList[k] + unitInfo.equipItemInfos_[j].buildUp_;
	
					}	
				}				
			}
			
			int[] itemIds = new int[3];
			for(int k = 0; k < 3; ++k)
			{
				if(unitInfo.equipItemInfos_[k] != null)				
					itemIds[k] = unitInfo.equipItemInfos_[k].id_;
				else
					itemIds[k] = 0;
			}
			List<int> setItemSpecList = GlobalManager.Instance.GetSetItemSpec(itemIds[0],itemIds[1],itemIds[2]);
			for(int k = 0; k < setItemSpecList.Count; ++k)
			{
				unitInfo.totalAbility_[k] += setItemSpecList[k];	
			}
			
			// Skill id comes from the definition's activeSkill1_, as in the own-roster builder.
			unitInfo.useSkillId_ = generalInfo.activeSkill1_;
			
			// No level discount is applied to the tutorial mana cost.
			unitInfo.useSkillSpendMp_ = GlobalManager.Instance.GetActiveSkillUseMp(unitInfo.useSkillId_);

			ActiveSkillInfo activeSkillInfo = GlobalManager.Instance.GetActiveSkillInfo(unitInfo.useSkillId_);	
			
			unitInfo.moveVelocity_ = GetDefaultMoveFactorByClass(unitInfo.unitClass_) + GetDefaultMoveFactorByClass(unitInfo.unitClass_) * ((float)unitInfo.totalAbility_[0]/1000.0f);		
			
			// Troops are only leadership × 100 + level × 100, capped.
			unitInfo.maxTroopsPoint_ = (unitInfo.totalAbility_[GlobalScript.Ability_Leadership] * 100) + (unitInfo.level_ * 100);
			if(unitInfo.maxTroopsPoint_ > GlobalScript.MAX_TROOPS)
				unitInfo.maxTroopsPoint_ = GlobalScript.MAX_TROOPS;
			
			unitInfo.sightRange_ = GlobalScript.Default_Day_Sight_Range;
			unitInfo.attackRange_ = GetAttackRangeByClass(unitInfo.unitClass_);
			float defaultAttackSpeed = GetDefaultAttackSpeedByClass(unitInfo.unitClass_);
			unitInfo.attackVelocity_ = defaultAttackSpeed - defaultAttackSpeed * (((float)unitInfo.totalAbility_[0] * 3.0f/10.0f 
			                                                  +(float)unitInfo.totalAbility_[1] * 4.0f/10.0f
			                                                  +(float)unitInfo.totalAbility_[2] * 1.0f/10.0f
			                                                  +(float)unitInfo.totalAbility_[3] * 1.0f/10.0f
			                                                  +(float)unitInfo.totalAbility_[4] * 1.0f/10.0f) / 2000.0f);

			// Ranged tutorial units get the same 1.0 floor as the player's own roster.
			if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER
				|| unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER
				|| unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
			{
				if(unitInfo.attackVelocity_ <= 1.0f)
					unitInfo.attackVelocity_ = 1.0f;
			}
			unitInfo.attackFlyVelocity_ = GetFlyTimeByClass(unitInfo.unitClass_);	
			
			unitInfo.attackPoint_ = GetAttackPointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_,unitInfo.totalAbility_[0],unitInfo.totalAbility_[1],unitInfo.totalAbility_[2],unitInfo.totalAbility_[3],unitInfo.totalAbility_[4],unitInfo.level_);
			unitInfo.criticalRate_ = GetCriticalRate(unitInfo.unitGrade_, unitInfo.totalAbility_[4]);

			//세력전투 방어력 증가
			unitInfo.meleDefensePoint_ = GetMeleDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
			unitInfo.rangeDefensePoint_ = GetRangeDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
			unitInfo.skillDefensePoint_ = GetSkillDefensePointByClass(unitInfo.unitGrade_, unitInfo.unitClass_, unitInfo.unitCategory_, unitInfo.totalAbility_[0], unitInfo.totalAbility_[1], unitInfo.totalAbility_[2], unitInfo.totalAbility_[3], unitInfo.totalAbility_[4], unitInfo.level_);
			
			if(unitInfo.meleDefensePoint_ > 90)
				unitInfo.meleDefensePoint_ = 90;
			if(unitInfo.rangeDefensePoint_ > 90)
				unitInfo.rangeDefensePoint_ = 90;
			if(unitInfo.skillDefensePoint_> 90)
				unitInfo.skillDefensePoint_ = 90;
			
			unitInfo.skillAttackItemFactor_ = 0.0f;
			for(int k = 0; k < 3; ++k)
			{
				if(unitInfo.equipItemInfos_[k] != null)
				{
					int itemEffectId = GlobalManager.Instance.GetItemEffectId(unitInfo.equipItemInfos_[k].id_);
					if(itemEffectId == GlobalScript.ITEM_EFFECT_MoveSpeedUp)
					{
						unitInfo.moveVelocity_ += unitInfo.moveVelocity_ * ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f;
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_MeleAttackPoint)
					{
					if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
						   || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
						{
							;
						}
						else
						{
							unitInfo.attackPoint_ += (int)((float)unitInfo.attackPoint_*((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
						}
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_RangeAttackPoint)
					{
						if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
							|| unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
						{
							unitInfo.attackPoint_ += (int)((float)unitInfo.attackPoint_*((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
						}
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_AttackRange)
					{
						if(unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER || unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER 
							|| unitInfo.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
						{
							unitInfo.attackRange_ += (int)((float)unitInfo.attackRange_*((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
						}
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_MeleDefensePoint)
					{
						unitInfo.meleDefenseItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_RangeDefensePoint)
					{
						unitInfo.rangeDefenseItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_AttackSpeed)
					{
						unitInfo.attackVelocity_ = unitInfo.attackVelocity_ - (unitInfo.attackVelocity_ * ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f))*0.01f);
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillCoolDown)
					{	
						unitInfo.skillCoolDownFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillAttackPoint)
					{	
						unitInfo.skillAttackItemFactor_ += ((float)(unitInfo.equipItemInfos_[k].level_ * 0.1f));
					}
					else if(itemEffectId == GlobalScript.ITEM_EFFECT_SkillDefensePoint)
					{
						unitInfo.skillDefensePoint_ += (int)((float)unitInfo.skillDefensePoint_ * (float)unitInfo.equipItemInfos_[k].level_ * 0.1f *0.01f);
					}
				}
			}
			
			// Appended in input order, so list position i matches teamPositionIndex_[0] = i.
			GlobalManager.Instance.tutorialUnitList_g.Add(unitInfo);
		}
	}

	

	/// <summary>
	/// Damage of a critical hit: attack plus grade × 10 %, truncated. Grade 3 with attack 105 gives
	/// 105 + 31 = 136. Grades outside 1 to 7 return the attack unchanged.
	/// </summary>
	public int GetCriticalAddAttackPoint(int attackPoint, int unitGrade)
	{
		int newAttackPoint = attackPoint;
		
		// Only the bonus is truncated: attack 15 at grade 1 gets 1.5, truncated to 1, so 16.
		if(unitGrade == 1)
			newAttackPoint = attackPoint + (int)((float)attackPoint * 0.1f);
		else if(unitGrade == 2)
			newAttackPoint = attackPoint + (int)((float)attackPoint * 0.2f);
		else if(unitGrade == 3)
			newAttackPoint = attackPoint + (int)((float)attackPoint * 0.3f);
		else if(unitGrade == 4)
			newAttackPoint = attackPoint + (int)((float)attackPoint * 0.4f);
		else if(unitGrade == 5)
			newAttackPoint = attackPoint + (int)((float)attackPoint * 0.5f);
		else if(unitGrade == 6)
			newAttackPoint = attackPoint + (int)((float)attackPoint * 0.6f);
		else if(unitGrade == 7)
			newAttackPoint = attackPoint + (int)((float)attackPoint * 0.7f);
		
		return newAttackPoint;
	}

	/// <summary>
	/// Melee defence: grade, plus a level share, plus weighted abilities, truncated. Category 0
	/// counts level / 5 and abilities / 10, 20, 30, 40, 50; the other categories divide by more.
	/// Category 0 at grade 3, level 20, all abilities 60: 3 + 4 + 6 + 3 + 2 + 1.5 + 1.2 = 20.7,
	/// giving 20. Categories outside 0 to 4 give 0. classIndex is not used.
	/// </summary>
	int GetMeleDefensePointByClass(int grade, int classIndex, int category, float a1, float a2, float a3, float a4, float a5, int level)
	{
		float value = 0.0f;
		if(category == 0)
		{
			// level / 5.0f is a float division, so level 7 adds 1.4 rather than 1.
			value = grade + (level/5.0f)+ ((a1/10.0f) + (a2/20.0f) + (a3/30.0f) + (a4/40.0f) + (a5/50.0f));
		}
		else if(category == 1)
		{
			// Category 1 at grade 3, level 20, all abilities 60: 3 + 2 + 2 + 1.71 + 1.5 + 1.2 + 1
			// = 12.41, giving 12.
			value = grade + (level/10.0f)+ ((a1/30.0f) + (a2/35.0f) + (a3/40.0f) + (a4/50.0f) + (a5/60.0f));
		}
		else if(category == 2)
		{
			// Categories 2, 3 and 4 share this exact melee formula.
			value = grade + (level/20.0f)+ ((a1/30.0f) + (a2/35.0f) + (a3/40.0f) + (a4/50.0f) + (a5/60.0f));
		}
		else if(category == 3)
		{
			value = grade + (level/20.0f)+ ((a1/30.0f) + (a2/35.0f) + (a3/40.0f) + (a4/50.0f) + (a5/60.0f));
		}
		else if(category == 4)
		{
			value = grade + (level/20.0f)+ ((a1/30.0f) + (a2/35.0f) + (a3/40.0f) + (a4/50.0f) + (a5/60.0f));
		}
		
		// Truncates toward zero; the cap at 90 is applied by the callers.
		return (int)value;
	}
	
	/// <summary>
	/// Range defence follows the melee pattern with its own divisors. Category 3 uses the same
	/// strong weights as category 0. Category 0 at grade 3, level 20, all abilities 60: 3 + 2 + 6 +
	/// 4 + 3 + 2.4 + 2 = 22.4, giving 22.
	/// </summary>
	int GetRangeDefensePointByClass(int grade, int  classIndex,int category, float a1, float a2, float a3, float a4, float a5, int level)
	{
		float value = 0.0f;
		if(category == 0)
		{
			value = grade + (level/10.0f)+ ((a1/10.0f) + (a2/15.0f) + (a3/20.0f) + (a4/25.0f) + (a5/30.0f));
		}
		else if(category == 1)
		{
			// Categories 1 and 2 differ only in the level divisor, 20 against 30.
			value = grade + (level/20.0f)+ ((a1/35.0f) + (a2/40.0f) + (a3/45.0f) + (a4/50.0f) + (a5/60.0f));
		}
		else if(category == 2)
		{
			value = grade + (level/30.0f)+ ((a1/35.0f) + (a2/40.0f) + (a3/45.0f) + (a4/50.0f) + (a5/60.0f));
		}
		else if(category == 3)
		{
			value = grade + (level/10.0f)+ ((a1/10.0f) + (a2/15.0f) + (a3/20.0f) + (a4/25.0f) + (a5/30.0f));
		}
		else if(category == 4)
		{
			// Category 4 matches category 2 exactly.
			value = grade + (level/30.0f)+ ((a1/35.0f) + (a2/40.0f) + (a3/45.0f) + (a4/50.0f) + (a5/60.0f));
		}
		
		return (int)value;
	}
	
	/// <summary>
	/// Skill defence weighs abilities 2 and 3 most. Category 2, for instance, divides ability 2 by
	/// only 5. Category 2 at grade 3, level 20, all abilities 50: 3 + 2 + 1 + 1 + 10 + 5 + 1 = 23.
	/// </summary>
	int GetSkillDefensePointByClass(int grade, int classIndex, int category, float a1, float a2, float a3, float a4, float a5, int level)
	{
		float value = 0.0f;
		if(category == 0)
		{
			// Categories 0 and 4 share this formula. Grade 1, level 40, all abilities 30: 1 + 1 +
			// 0.6 + 0.6 + 2 + 2 + 0.6 = 7.8, giving 7.
			value = grade + (level/40.0f)+ ((a1/50.0f) + (a2/50.0f) + (a3/15.0f) + (a4/15.0f) + (a5/50.0f));
		}
		else if(category == 1)
		{
			// Grade 2, level 20, all abilities 50: 2 + 1 + 2 + 2 + 2.5 + 2.5 + 1 = 13.
			value = grade + (level/20.0f)+ ((a1/25.0f) + (a2/25.0f) + (a3/20.0f) + (a4/20.0f) + (a5/50.0f));
		}
		else if(category == 2)
		{
			value = grade + (level/10.0f)+ ((a1/50.0f) + (a2/50.0f) + (a3/5.0f) + (a4/10.0f) + (a5/50.0f));
		}
		else if(category == 3)
		{
			value = grade + (level/20.0f)+ ((a1/50.0f) + (a2/50.0f) + (a3/10.0f) + (a4/20.0f) + (a5/50.0f));
		}
		else if(category == 4)
		{
			value = grade + (level/40.0f)+ ((a1/50.0f) + (a2/50.0f) + (a3/15.0f) + (a4/15.0f) + (a5/50.0f));
		}
		
		return (int)value;
	}
	
	/// <summary>
	/// Attack is (1 + grade / 8 + level / 80) × ability 1 × category multiplier: 5, 9, 4, 3 or 2.5
	/// for categories 0 to 4. Grade 4, level 40, category 0 and ability 1 at 100 give 2 × 500 =
	/// 1000. Any other category falls back to a multiplier of 1 times the level term alone.
	/// classIndex is not used.
	/// </summary>
	int GetAttackPointByClass(int grade, int classIndex, int category, float a1, float a2, float a3, float a4, float a5, int level)
	{
		float value = 0.0f;
		float valuePer = 1.0f;
		if(category == 0)	//솔져
		{	
			// Only a2, ability slot 1, enters the formula; the other four abilities passed in do
			// not change attack.
			valuePer = a2 * 5.0f;
		}
		else if(category == 1)
		{
			valuePer = a2 * 9.0f;
		}
		else if(category == 2)	
		{                
			valuePer = a2 * 4.0f;
		}
		else if(category == 3)
		{
			valuePer = a2 * 3.0f;
		}
		else if(category == 4)
		{ 
			valuePer = (a2 * 2.5f) ;
		}
		// grade / 8 and level / 80 are float divisions; grade 7 at level 80 gives 1 + 0.875 + 1 =
		// 2.875.
		value = (1.0f + (grade/8.0f)+ (level/80.0f)) * valuePer;
		return (int)value;
	}
	
	/// <summary>
	/// Per-class lookup of melee attack percentages from GlobalScript; unknown classes give 0.
	/// </summary>
	int GetMeleAttackAddPerByClass(int classIndex)
	{
		if(classIndex == GlobalScript.UNIT_CLASS_SOLDIER)
			return GlobalScript.Mele_AttackAddPer_Soldier;
		else if(classIndex == GlobalScript.UNIT_CLASS_CAVALRY)
			return GlobalScript.Mele_AttackAddPer_Cavalry;
		else if(classIndex == GlobalScript.UNIT_CLASS_ARCHER)
			return GlobalScript.Mele_AttackAddPer_Archer;
		else if(classIndex == GlobalScript.UNIT_CLASS_CHOCO)
			return GlobalScript.Mele_AttackAddPer_Choco;
		else if(classIndex == GlobalScript.UNIT_CLASS_SIEGE)
			return GlobalScript.Mele_AttackAddPer_Siege;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_SOLDIER)
			return GlobalScript.Mele_AttackAddPer_HighSoldier;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_CAVALRY)
			return GlobalScript.Mele_AttackAddPer_HighCavalry;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_ARCHER)
			return GlobalScript.Mele_AttackAddPer_HighArcher;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_CHOCO)
			return GlobalScript.Mele_AttackAddPer_HighChoco;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
			return GlobalScript.Mele_AttackAddPer_HighSiege;
		else
			return 0;
	}
	
	/// <summary>
	/// Per-class lookup of range attack percentages; unknown classes give 0.
	/// </summary>
	int GetRangeAttackAddPerByClass(int classIndex)
	{
		if(classIndex == GlobalScript.UNIT_CLASS_SOLDIER)
			return GlobalScript.Range_AttackAddPer_Soldier;
		else if(classIndex == GlobalScript.UNIT_CLASS_CAVALRY)
			return GlobalScript.Range_AttackAddPer_Cavalry;
		else if(classIndex == GlobalScript.UNIT_CLASS_ARCHER)
			return GlobalScript.Range_AttackAddPer_Archer;
		else if(classIndex == GlobalScript.UNIT_CLASS_CHOCO)
			return GlobalScript.Range_AttackAddPer_Choco;
		else if(classIndex == GlobalScript.UNIT_CLASS_SIEGE)
			return GlobalScript.Range_AttackAddPer_Siege;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_SOLDIER)
			return GlobalScript.Range_AttackAddPer_HighSoldier;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_CAVALRY)
			return GlobalScript.Range_AttackAddPer_HighCavalry;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_ARCHER)
			return GlobalScript.Range_AttackAddPer_HighArcher;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_CHOCO)
			return GlobalScript.Range_AttackAddPer_HighChoco;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
			return GlobalScript.Range_AttackAddPer_HighSiege;
		else
			return 0;
	}
	
	/// <summary>
	/// Per-class lookup of melee defence percentages; unknown classes give 0.
	/// </summary>
	int GetMeleDefenseAddPerByClass(int classIndex)
	{
		if(classIndex == GlobalScript.UNIT_CLASS_SOLDIER)
			return GlobalScript.Mele_DefenseAddPer_Soldier;
		else if(classIndex == GlobalScript.UNIT_CLASS_CAVALRY)
			return GlobalScript.Mele_DefenseAddPer_Cavalry;
		else if(classIndex == GlobalScript.UNIT_CLASS_ARCHER)
			return GlobalScript.Mele_DefenseAddPer_Archer;
		else if(classIndex == GlobalScript.UNIT_CLASS_CHOCO)
			return GlobalScript.Mele_DefenseAddPer_Choco;
		else if(classIndex == GlobalScript.UNIT_CLASS_SIEGE)
			return GlobalScript.Mele_DefenseAddPer_Siege;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_SOLDIER)
			return GlobalScript.Mele_DefenseAddPer_HighSoldier;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_CAVALRY)
			return GlobalScript.Mele_DefenseAddPer_HighCavalry;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_ARCHER)
			return GlobalScript.Mele_DefenseAddPer_HighArcher;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_CHOCO)
			return GlobalScript.Mele_DefenseAddPer_HighChoco;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
			return GlobalScript.Mele_DefenseAddPer_HighSiege;
		else
			return 0;
	}
	
	/// <summary>
	/// Per-class lookup of range defence percentages; unknown classes give 0.
	/// </summary>
	int GetRangeDefenseAddByClass(int classIndex)
	{
		if(classIndex == GlobalScript.UNIT_CLASS_SOLDIER)
			return GlobalScript.Range_DefenseAddPer_Soldier;
		else if(classIndex == GlobalScript.UNIT_CLASS_CAVALRY)
			return GlobalScript.Range_DefenseAddPer_Cavalry;
		else if(classIndex == GlobalScript.UNIT_CLASS_ARCHER)
			return GlobalScript.Range_DefenseAddPer_Archer;
		else if(classIndex == GlobalScript.UNIT_CLASS_CHOCO)
			return GlobalScript.Range_DefenseAddPer_Choco;
		else if(classIndex == GlobalScript.UNIT_CLASS_SIEGE)
			return GlobalScript.Range_DefenseAddPer_Siege;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_SOLDIER)
			return GlobalScript.Range_DefenseAddPer_HighSoldier;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_CAVALRY)
			return GlobalScript.Range_DefenseAddPer_HighCavalry;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_ARCHER)
			return GlobalScript.Range_DefenseAddPer_HighArcher;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_CHOCO)
			return GlobalScript.Range_DefenseAddPer_HighChoco;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
			return GlobalScript.Range_DefenseAddPer_HighSiege;
		else
			return 0;
	}
	
	/// <summary>
	/// Critical rate is ability 4 divided by 11 - grade, using integer division, capped at 75.
	/// Grade 7 with ability 4 at 200 gives 50; grade 1 with 99 gives 9. Grades outside 1 to 7 give
	/// 0.
	/// </summary>
	int GetCriticalRate(int grade, int a5)
	{
		// Integer division runs before the cap; grade 7 needs ability 4 of at least 300 to reach
		// 75.
		int value = 0;
		if(grade == 1)
		{
			value = a5 / 10;
		}
		else if(grade == 2)
		{
			value = a5 / 9;
		}
		else if(grade == 3)
		{
			value = a5 / 8;
		}
		else if(grade == 4)
		{
			value = a5 / 7;
		}
		else if(grade == 5)
		{
			value = a5 / 6;
		}
		else if(grade == 6)
		{
			value = a5 / 5;
		}
		else if(grade == 7)
		{
			value = a5 / 4;
		}
		
		if(value >= 75)
			value = 75;
		
		return value;
	}
	
	/// <summary>
	/// Only archers, high archers and high siege have a projectile flight time; every other class
	/// returns 0.
	/// </summary>
	float GetFlyTimeByClass(int classIndex)
	{
		// Archer and high archer share one flight time, and high siege has its own.
		if(classIndex == GlobalScript.UNIT_CLASS_ARCHER || classIndex == GlobalScript.UNIT_CLASS_HIGH_ARCHER)
			return GlobalScript.Default_Archer_FlyTime_Range;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
			return GlobalScript.Default_HighSiege_FlyTime_Range;
		else
			return 0.0f;
	}
	
	/// <summary>
	/// Unknown classes return 0, which makes the scaled attack interval 0 as well.
	/// </summary>
	float GetDefaultAttackSpeedByClass(int classIndex)
	{
		if(classIndex == GlobalScript.UNIT_CLASS_SOLDIER)
			return GlobalScript.Default_AttackSpped_Soldier;
		else if(classIndex == GlobalScript.UNIT_CLASS_CAVALRY)
			return GlobalScript.Default_AttackSpped_Cavalry;
		else if(classIndex == GlobalScript.UNIT_CLASS_ARCHER)
			return GlobalScript.Default_AttackSpped_Archer;
		else if(classIndex == GlobalScript.UNIT_CLASS_CHOCO)
			return GlobalScript.Default_AttackSpped_Choco;
		else if(classIndex == GlobalScript.UNIT_CLASS_SIEGE)
			return GlobalScript.Default_AttackSpped_Siege;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_SOLDIER)
			return GlobalScript.Default_AttackSpped_HighSoldier;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_CAVALRY)
			return GlobalScript.Default_AttackSpped_HighCavalry;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_ARCHER)
			return GlobalScript.Default_AttackSpped_HighArcher;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_CHOCO)
			return GlobalScript.Default_AttackSpped_HighChoco;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
			return GlobalScript.Default_AttackSpped_HighSiege;
		else
			return 0.0f;
	}
	
	/// <summary>
	/// Unknown and melee classes share the normal range, so this never returns 0.
	/// </summary>
	float GetAttackRangeByClass(int classIndex)
	{
		// Archer and high archer share one range, and high siege has its own.
		if(classIndex == GlobalScript.UNIT_CLASS_ARCHER || classIndex == GlobalScript.UNIT_CLASS_HIGH_ARCHER)
			return GlobalScript.Default_Archer_Attack_Range;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
			return GlobalScript.Default_Siege_Attack_Range;
		else
			return GlobalScript.Default_Normal_Attack_Range;
	}
	
	/// <summary>
	/// Unknown classes return 0, which makes the scaled move speed 0 as well.
	/// </summary>
	float GetDefaultMoveFactorByClass(int classIndex)
	{
		if(classIndex == GlobalScript.UNIT_CLASS_SOLDIER)
			return GlobalScript.Default_MoveSpped_Soldier;
		else if(classIndex == GlobalScript.UNIT_CLASS_CAVALRY)
			return GlobalScript.Default_MoveSpped_Cavalry;
		else if(classIndex == GlobalScript.UNIT_CLASS_ARCHER)
			return GlobalScript.Default_MoveSpped_Archer;
		else if(classIndex == GlobalScript.UNIT_CLASS_CHOCO)
			return GlobalScript.Default_MoveSpped_Choco;
		else if(classIndex == GlobalScript.UNIT_CLASS_SIEGE)
			return GlobalScript.Default_MoveSpped_Siege;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_SOLDIER)
			return GlobalScript.Default_MoveSpped_HighSoldier;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_CAVALRY)
			return GlobalScript.Default_MoveSpped_HighCavalry;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_ARCHER)
			return GlobalScript.Default_MoveSpped_HighArcher;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_CHOCO)
			return GlobalScript.Default_MoveSpped_HighChoco;
		else if(classIndex == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
			return GlobalScript.Default_MoveSpped_HighSiege;
		else
			return 0.0f;
	}

	/// <summary>
	/// Leader skill level rises by one every two ups starting at 3: ups 0 to 2 give 1, 3 to 4 give
	/// 2, 5 to 6 give 3, 7 to 8 give 4, and 9 or more give 5. Negative counts give 1.
	/// </summary>
	int GetLeaderSkillLevel(int generalUpCnt)
	{
		// Bands are tested in rising order and the first match wins; up count 6 returns 3 and 10
		// returns 5.
		if(generalUpCnt < 3)
			return 1;
		else if(generalUpCnt >= 3 && generalUpCnt < 5)
			return 2;
		else if(generalUpCnt >= 5 && generalUpCnt < 7)
			return 3;
		else if(generalUpCnt >= 7 && generalUpCnt < 9)
			return 4;
		else if(generalUpCnt >= 9)
			return 5;
		else
			return 1;
	}

	/// <summary>
	/// Active skill level rises by one every two ups starting at 2: ups 0 to 1 give 1, 2 to 3 give
	/// 2, 4 to 5 give 3, 6 to 7 give 4, and 8 or more give 5. The result is never below 1, so the
	/// callers' floor only guards against changes here.
	/// </summary>
	int GetActiveSkillLevel(int generalUpCnt)
	{
		// Each band starts one up earlier than the leader bands, so up count 8 gives 5 here but 4
		// for the leader skill.
		if(generalUpCnt < 2)
			return 1;
		else if(generalUpCnt >= 2 && generalUpCnt < 4)
			return 2;
		else if(generalUpCnt >= 4 && generalUpCnt < 6)
			return 3;
		else if(generalUpCnt >= 6 && generalUpCnt < 8)
			return 4;
		else if(generalUpCnt >= 8)
			return 5;
		else
			return 1;
	}
}
