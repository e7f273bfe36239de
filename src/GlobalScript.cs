/*
 * Gathers the game's shared numbers in one class of constants, plus a few static lookups that turn
 * those numbers into years, text ids, sprite names and colour tags. Callers read the constants
 * directly. The lookups are pure functions over them, except activeSkillTable_g, which forwards to
 * GlobalManager.Instance. Several text blocks are read as a first id plus an offset taken from
 * another constant here (class, nation, sort, year, difficulty), so a block and the numbering it
 * is indexed by have to keep the same order and stay gap-free. The lookups do not throw on
 * out-of-range input: an unknown year maps to index 0, an unknown class to the soldier name or the
 * lock icon, an unknown nation to a plain sprite, and a grade outside 1..7 is clamped.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 전역 상수 모음: the game's shared constants (ids, class numbers, battle defaults, costs and the
/// local text ids) and a few small lookups built on them. The data tables in Resources must agree
/// with the ids here (unit classes, skill ids, building types, item effects, nations, years).
/// </summary>
public class GlobalScript
{
    //-------------------------------------------------------------------------------------------
    // Version and billing
    //-------------------------------------------------------------------------------------------
    // Shown on the title screen as "E_V." + CURRENT_VERSION.
    public const string CURRENT_VERSION = "1.0.0";

    // Google Play product ids of the five cash packs, in shop slot order (TEXT_SHOP_CASH_PRICE_1..5).
    public const string PRODUCT_ID_1 = "rts_cash_01";
    /// <summary>
    /// The five ids differ only in their two final digits, 01 to 05, and these follow the slot
    /// order. Slot 0 pairs rts_cash_01 with price text TEXT_SHOP_CASH_PRICE_1 = 1030, and slot 4
    /// pairs rts_cash_05 with 1034, so a new pack needs a new id and a new price text at the same
    /// position.
    /// </summary>
    public const string PRODUCT_ID_2 = "rts_cash_02";
    public const string PRODUCT_ID_3 = "rts_cash_03";
    public const string PRODUCT_ID_4 = "rts_cash_04";
    public const string PRODUCT_ID_5 = "rts_cash_05";

    //-------------------------------------------------------------------------------------------
    // Nations (avatar nation_, general nation, castle ownNation_). Slot order of the title screen.
    // NATION is the count of nations and also the "all nations" board tab sent to the server;
    // tab i+1 is nation i (tab 0 is all).
    //-------------------------------------------------------------------------------------------
    public const int Nation_W = 0;
    /// <summary>
    /// Nation numbers run 0 to 4 without a gap. NationLetter maps them in this order to the letters
    /// W, C, O, H and G, and any other value gets no letter.
    /// </summary>
    public const int Nation_C = 1;
    public const int Nation_O = 2;
    public const int Nation_H = 3;
    public const int Nation_G = 4;
    /// <summary>
    /// NATION is one past the last nation, so it works as a loop bound over every nation. It also
    /// falls outside NationLetter's range: GetUnitNationIcon(NATION) returns "None" and
    /// GetUnitClassBgIcon(NATION) returns the plain "ClassBg".
    /// </summary>
    public const int NATION = 5;

    //-------------------------------------------------------------------------------------------
    // Abilities: index into originAbility_ / totalAbility_ (five in a row from Ability_Leadership;
    // their names are TEXT_SORT_TONG + index).
    //-------------------------------------------------------------------------------------------
    public const int Ability_Leadership = 0;
    /// <summary>
    /// The five ability indexes are 0 to 4 with no gap, so an array of five holds one slot for
    /// each. Ability_Intellect (2) names its text as TEXT_SORT_TONG + 2 = 502.
    /// </summary>
    public const int Ability_Force = 1;
    public const int Ability_Intellect = 2;
    public const int Ability_Politics = 3;
    public const int Ability_Attraction = 4;

    //-------------------------------------------------------------------------------------------
    // Unit classes (general table class, unitClass_). They count from 1; the high class of a base
    // class is base + 5. Class names are TEXT_CLASS_SOLDIER + class - 1.
    //-------------------------------------------------------------------------------------------
    public const int UNIT_CLASS_SOLDIER = 1;
    /// <summary>
    /// Class 0 is not a class. GetClassName turns 0, and anything above 10, into the soldier name,
    /// while GetClassIconString turns the same values into the lock icon.
    /// </summary>
    public const int UNIT_CLASS_CAVALRY = 2;
    public const int UNIT_CLASS_ARCHER = 3;
    public const int UNIT_CLASS_CHOCO = 4;
    public const int UNIT_CLASS_SIEGE = 5;
    /// <summary>
    /// The high classes repeat the five base classes in the same order. Base + 5 gives the high
    /// class (cavalry 2 becomes 7), and (class - 1) % 5 + 1 gives the base back (7 becomes 6 % 5 +
    /// 1 = 2).
    /// </summary>
    public const int UNIT_CLASS_HIGH_SOLDIER = 6;
    public const int UNIT_CLASS_HIGH_CAVALRY = 7;
    public const int UNIT_CLASS_HIGH_ARCHER = 8;
    public const int UNIT_CLASS_HIGH_CHOCO = 9;
    public const int UNIT_CLASS_HIGH_SIEGE = 10;

    //-------------------------------------------------------------------------------------------
    // General list sorts. Also the row of the sort popup and the offset from TEXT_NEW_SORT_1; the
    // same order as the SORT_ constants of the formation, grow-up and class-change screens.
    //-------------------------------------------------------------------------------------------
    public const int SortByGrade = 0;
    /// <summary>
    /// There are eleven sorts, 0 to 10, one per popup row. The name of sort s is text 560 + s, so
    /// SortByNation (3) reads 563 and SortByName (10) reads 570.
    /// </summary>
    public const int SortByMaxGrade = 1;
    public const int SortByLast = 2;
    public const int SortByNation = 3;
    public const int SortByClass = 4;
    public const int SortByLevel = 5;
    public const int SortByLeadership = 6;
    public const int SortByForce = 7;
    public const int SortByIntellect = 8;
    public const int SortByGainExp = 9;
    public const int SortByName = 10;

    //-------------------------------------------------------------------------------------------
    // Missions. MENU_MISSION_TYPE_* is the mission table missionType (and the menu category).
    // YEAR_* are the mission table year values; normal missions list the first ten years (index
    // 0..9, text TEXT_MISSION_YEAR_184 + index). Episodes count from 1. Difficulty counts from 0
    // (sent to the server as difficulty + 1).
    //-------------------------------------------------------------------------------------------
    public const int MENU_MISSION_TYPE_NORMAL = 0;
    /// <summary>
    /// These four values equal GlobalData.MissionType one for one (NORMAL 0, BOSS 1, SECRET 2,
    /// QUARTERS 3), so a cast between the two keeps the category. A category's title is
    /// TEXT_MISSION_NORMAL + type, for example 1120 + 2 = 1122 for secret.
    /// </summary>
    public const int MENU_MISSION_TYPE_SPECIAL = 1;
    public const int MENU_MISSION_TYPE_SECRET = 2;
    public const int MENU_MISSION_TYPE_NATION = 3;

    /// <summary>
    /// Year constants hold the year numbers themselves, not list positions. normalMissionYears_
    /// holds all fifteen in rising order, and GetYearFromIndex and GetIndexFromYear convert between
    /// a year and its position.
    /// </summary>
    public const int YEAR_184 = 184;
    public const int YEAR_190 = 190;
    public const int YEAR_194 = 194;
    public const int YEAR_200 = 200;
    public const int YEAR_205 = 205;
    public const int YEAR_207 = 207;
    public const int YEAR_208 = 208;
    /// <summary>
    /// A year's position is its place in normalMissionYears_: 184 is 0, 208 is 6 and 258 is 14. The
    /// year's title is 1140 + position, so 208 reads 1146.
    /// </summary>
    public const int YEAR_211 = 211;
    public const int YEAR_218 = 218;
    public const int YEAR_223 = 223;
    public const int YEAR_227 = 227;
    public const int YEAR_229 = 229;
    public const int YEAR_231 = 231;
    public const int YEAR_249 = 249;
    public const int YEAR_258 = 258;

    /// <summary>
    /// Episodes start at 1 while difficulties start at 0. A loop over the five episodes therefore
    /// runs 1..5, and a loop over difficulties runs 0..2.
    /// </summary>
    public const int EPISODE_1 = 1;
    public const int EPISODE_2 = 2;
    public const int EPISODE_3 = 3;
    public const int EPISODE_4 = 4;
    public const int EPISODE_5 = 5;

    public const int Difficulty_1 = 0;
    /// <summary>
    /// Difficulty d reads title TEXT_DIFFICULTY_1 + d, from 1130 to 1132. Difficulty_3 (2) goes to
    /// the server as 3.
    /// </summary>
    public const int Difficulty_2 = 1;
    public const int Difficulty_3 = 2;

    // Normal quest ids run 1..370 (year 184: 1..20, then 25 per year up to year 258 episode 5 =
    // 370). A cleared normal quest below this id moves the clear counter on; the last one does not.
    public const int MAX_NORMAL_QUEST_ID = 370;

    //-------------------------------------------------------------------------------------------
    // Costs (money) shown on the grow screens.
    // GRADE_UP_COST_TO_n: grade-up of a general to grade n.
    // BUILD_UP_COST_TO_n: build-up (general or item) to +n.
    //-------------------------------------------------------------------------------------------
    public const int GRADE_UP_COST_TO_2 = 1000;
    /// <summary>
    /// Each grade-up step costs more than the one before. The six steps to grades 2 through 7 add
    /// up to 376000, and the last step alone (200000) is more than half of that total.
    /// </summary>
    public const int GRADE_UP_COST_TO_3 = 5000;
    public const int GRADE_UP_COST_TO_4 = 20000;
    public const int GRADE_UP_COST_TO_5 = 50000;
    public const int GRADE_UP_COST_TO_6 = 100000;
    public const int GRADE_UP_COST_TO_7 = 200000;

    /// <summary>
    /// The nine build-up steps, +1 to +9, add up to 310000. The amount doubles over the first four
    /// steps (1000, 2000, 4000, 8000), then grows by smaller factors up to 120000 for +9.
    /// </summary>
    public const int BUILD_UP_COST_TO_1 = 1000;
    public const int BUILD_UP_COST_TO_2 = 2000;
    public const int BUILD_UP_COST_TO_3 = 4000;
    public const int BUILD_UP_COST_TO_4 = 8000;
    public const int BUILD_UP_COST_TO_5 = 15000;
    public const int BUILD_UP_COST_TO_6 = 30000;
    public const int BUILD_UP_COST_TO_7 = 50000;
    public const int BUILD_UP_COST_TO_8 = 80000;
    public const int BUILD_UP_COST_TO_9 = 120000;

    //-------------------------------------------------------------------------------------------
    // Formation and troops
    //-------------------------------------------------------------------------------------------
    // Generals in one team (world team formation positions).
    public const int MAX_TEAM_COUNT = 5;
    // Troops cap: leadership * 100 + level * 100 never goes above this.
    public const int MAX_TROOPS = 15000;

    //-------------------------------------------------------------------------------------------
    // Battlefield: buildings. BUILDING_* is the building table type (1-based: prefab
    // buildingObject_[type - 1]); BUILDING_TYPE_* is the role a building plays on the field.
    // There is no player gate.
    //-------------------------------------------------------------------------------------------
    public const int BUILDING_My_Base_Tree = 1;
    /// <summary>
    /// Each building comes as a tree and stone pair, with tree on odd numbers and stone on even.
    /// Because the prefab index is type - 1, the two buildings of a pair sit next to each other:
    /// My_Base_Stone (2) uses buildingObject_[1] and Enemy_Gate_Stone (10) uses buildingObject_[9].
    /// </summary>
    public const int BUILDING_My_Base_Stone = 2;
    public const int BUILDING_My_Tower_Tree = 3;
    public const int BUILDING_My_Tower_Stone = 4;
    public const int BUILDING_Enemy_Base_Tree = 5;
    public const int BUILDING_Enemy_Base_Stone = 6;
    public const int BUILDING_Enemy_Tower_Tree = 7;
    public const int BUILDING_Enemy_Tower_Stone = 8;
    public const int BUILDING_Enemy_Gate_Tree = 9;
    public const int BUILDING_Enemy_Gate_Stone = 10;

    /// <summary>
    /// Roles are a separate numbering from table types, and both start at 1. The value 2 means
    /// My_Base_Stone as a type but Tower as a role, so a type and a role must not be compared or
    /// stored in the same field.
    /// </summary>
    public const int BUILDING_TYPE_Base = 1;
    public const int BUILDING_TYPE_Tower = 2;
    public const int BUILDING_TYPE_Gate = 3;

    //-------------------------------------------------------------------------------------------
    // Battlefield: AI
    //-------------------------------------------------------------------------------------------
    public const int AI_Offense = 0;
    /// <summary>
    /// The two behaviours, 0 and 1, overlap the AI_STATE_ numbers below, which reuse 0 and 1 for
    /// Wander and Move. A stored 1 therefore means Defense or Move only by the field it lives in.
    /// </summary>
    public const int AI_Defense = 1;

    /// <summary>
    /// There are seven states, 0 to 6, without a gap, and Die has the highest value.
    /// </summary>
    public const int AI_STATE_Wander = 0;
    public const int AI_STATE_Move = 1;
    public const int AI_STATE_Pursuit = 2;
    public const int AI_STATE_Battle = 3;
    public const int AI_STATE_SupplyMove = 4;
    public const int AI_STATE_Home = 5;
    public const int AI_STATE_Die = 6;

    // Field weather (GameFieldManager.weatherState_).
    public const int Weather_Sunny = 0;
    public const int Weather_Rain = 1;

    //-------------------------------------------------------------------------------------------
    // Battlefield: unit defaults. Distances are field units (skill ranges are 0.05 to 0.4, a
    // cavalry sight 0.38); speeds are field units per second; times are seconds.
    //-------------------------------------------------------------------------------------------
    public const float MAX_MOVE_SPEED = 0.3f;

    /// <summary>
    /// The fastest base move speed listed below is 0.16, for high cavalry, just over half of
    /// MAX_MOVE_SPEED (0.3). At 0.16 a unit crosses a day sight radius of 0.35 in about 2.2
    /// seconds.
    /// </summary>
    public const float Default_Day_Sight_Range = 0.35f;
    /// <summary>
    /// Night sight (0.25) is shorter than the archer's attack range (0.3) and the siege range
    /// (0.35). Day sight (0.35) reaches both.
    /// </summary>
    public const float Default_Night_Sight_Range = 0.25f;

    /// <summary>
    /// Melee range 0.06 is a fifth of the archer's 0.3. Siege reach 0.35 equals day sight, so by
    /// day a siege unit can hit the farthest point it sees, while by night (0.25) it sees less far
    /// than it shoots.
    /// </summary>
    public const float Default_Normal_Attack_Range = 0.06f;
    public const float Default_Archer_Attack_Range = 0.3f;
    public const float Default_Siege_Attack_Range = 0.35f;

    // Projectile flight time (seconds) of archers and cannons.
    public const float Default_Archer_FlyTime_Range = 0.5f;
    /// <summary>
    /// Together with Siege_Attack_Timeing, a high siege hit lands 0.4 + 0.7 = 1.1 seconds after its
    /// attack animation begins. An archer's hit lands 0.5 seconds after the shot.
    /// </summary>
    public const float Default_HighSiege_FlyTime_Range = 0.7f;
    // Delay between a cannon's attack animation and its shot.
    public const float Siege_Attack_Timeing = 0.4f;

    // Seconds between two attacks before abilities shorten it.
    public const float Default_AttackSpped_Soldier = 2.0f;
    /// <summary>
    /// A smaller number means faster attacks: 2.0 s is 30 attacks a minute and siege's 3.0 s is 20.
    /// Every high class attacks faster than its base (soldier 2.0 to 1.8, archer 2.5 to 2.2, Choco
    /// 1.8 to 1.6) except high siege, which slows from 3.0 to 3.5.
    /// </summary>
    public const float Default_AttackSpped_Cavalry = 2.0f;
    public const float Default_AttackSpped_Archer = 2.5f;
    public const float Default_AttackSpped_Choco = 1.8f;
    public const float Default_AttackSpped_Siege = 3.0f;
    public const float Default_AttackSpped_HighSoldier = 1.8f;
    public const float Default_AttackSpped_HighCavalry = 1.8f;
    public const float Default_AttackSpped_HighArcher = 2.2f;
    public const float Default_AttackSpped_HighChoco = 1.6f;
    public const float Default_AttackSpped_HighSiege = 3.5f;

    // Base move speed before abilities and land.
    public const float Default_MoveSpped_Soldier = 0.08f;
    /// <summary>
    /// Cavalry at 0.14 moves at almost twice the speed of soldier or archer (0.08). Each high class
    /// gains 0.01, or 0.02 for high cavalry (0.16), except siege, which stays at 0.06 in both
    /// forms.
    /// </summary>
    public const float Default_MoveSpped_Cavalry = 0.14f;
    public const float Default_MoveSpped_Archer = 0.08f;
    public const float Default_MoveSpped_Choco = 0.07f;
    public const float Default_MoveSpped_Siege = 0.06f;
    public const float Default_MoveSpped_HighSoldier = 0.09f;
    /// <summary>
    /// GetLandFactor adds to these values. Cavalry on mountain (land 2) drops from 0.14 by 0.03 to
    /// 0.11, and high cavalry on desert (land 3) rises from 0.16 by 0.01 to 0.17, before abilities
    /// are applied.
    /// </summary>
    public const float Default_MoveSpped_HighCavalry = 0.16f;
    public const float Default_MoveSpped_HighArcher = 0.09f;
    public const float Default_MoveSpped_HighChoco = 0.08f;
    public const float Default_MoveSpped_HighSiege = 0.06f;

    // Per-class attack and defence bonus percentages.
    public const int Mele_AttackAddPer_Soldier = 10;
    /// <summary>
    /// In four of the five pairs the high class is its base plus 5: soldier 10 to 15, cavalry 20 to
    /// 25, archer 0 to 5 and Choco 10 to 15. Siege differs: its melee bonus of 30 drops to 0 in the
    /// high class, which takes 30 in the ranged table instead.
    /// </summary>
    public const int Mele_AttackAddPer_Cavalry = 20;
    public const int Mele_AttackAddPer_Archer = 0;
    public const int Mele_AttackAddPer_Choco = 10;
    public const int Mele_AttackAddPer_Siege = 30;
    public const int Mele_AttackAddPer_HighSoldier = 15;
    public const int Mele_AttackAddPer_HighCavalry = 25;
    public const int Mele_AttackAddPer_HighArcher = 5;
    public const int Mele_AttackAddPer_HighChoco = 15;
    public const int Mele_AttackAddPer_HighSiege = 0;

    /// <summary>
    /// Only three values in this table are non-zero: the archer pair (20 and 25) and high siege
    /// (30).
    /// </summary>
    public const int Range_AttackAddPer_Soldier = 0;
    public const int Range_AttackAddPer_Cavalry = 0;
    public const int Range_AttackAddPer_Archer = 20;
    public const int Range_AttackAddPer_Choco = 0;
    public const int Range_AttackAddPer_Siege = 0;
    public const int Range_AttackAddPer_HighSoldier = 0;
    public const int Range_AttackAddPer_HighCavalry = 0;
    public const int Range_AttackAddPer_HighArcher = 25;
    public const int Range_AttackAddPer_HighChoco = 0;
    public const int Range_AttackAddPer_HighSiege = 30;

    /// <summary>
    /// Choco has the largest melee defence bonus (30, and 35 for its high class), and both siege
    /// classes have none. Each high class adds 5 to its base, except siege, which stays at 0.
    /// </summary>
    public const int Mele_DefenseAddPer_Soldier = 20;
    public const int Mele_DefenseAddPer_Cavalry = 10;
    public const int Mele_DefenseAddPer_Archer = 0;
    public const int Mele_DefenseAddPer_Choco = 30;
    public const int Mele_DefenseAddPer_Siege = 0;
    public const int Mele_DefenseAddPer_HighSoldier = 25;
    public const int Mele_DefenseAddPer_HighCavalry = 15;
    public const int Mele_DefenseAddPer_HighArcher = 5;
    public const int Mele_DefenseAddPer_HighChoco = 35;
    public const int Mele_DefenseAddPer_HighSiege = 0;

    /// <summary>
    /// Choco again leads against ranged attacks (30 and 35). Cavalry has 0 and its high class 5.
    /// Siege keeps 20 in both forms, the one table where base and high siege share a non-zero
    /// value.
    /// </summary>
    public const int Range_DefenseAddPer_Soldier = 10;
    public const int Range_DefenseAddPer_Cavalry = 0;
    public const int Range_DefenseAddPer_Archer = 10;
    public const int Range_DefenseAddPer_Choco = 30;
    public const int Range_DefenseAddPer_Siege = 20;
    public const int Range_DefenseAddPer_HighSoldier = 15;
    public const int Range_DefenseAddPer_HighCavalry = 5;
    public const int Range_DefenseAddPer_HighArcher = 15;
    public const int Range_DefenseAddPer_HighChoco = 35;
    public const int Range_DefenseAddPer_HighSiege = 20;

    //-------------------------------------------------------------------------------------------
    // Item effects (item table itemEffect; 0 = none). An equipped item adds level * 0.1 % of the
    // named value.
    //-------------------------------------------------------------------------------------------
    public const int ITEM_EFFECT_NONE = 0;
    /// <summary>
    /// There are ten effects, 1 to 10, and 0 means none, so a zero itemEffect in the table is
    /// valid. By the level * 0.1 % rule an item of level 20 adds 2 %; on a 0.08 move speed that is
    /// 0.0016.
    /// </summary>
    public const int ITEM_EFFECT_MoveSpeedUp = 1;
    public const int ITEM_EFFECT_MeleAttackPoint = 2;
    public const int ITEM_EFFECT_RangeAttackPoint = 3;
    public const int ITEM_EFFECT_AttackRange = 4;
    public const int ITEM_EFFECT_MeleDefensePoint = 5;
    public const int ITEM_EFFECT_RangeDefensePoint = 6;
    public const int ITEM_EFFECT_AttackSpeed = 7;
    public const int ITEM_EFFECT_SkillCoolDown = 8;
    public const int ITEM_EFFECT_SkillAttackPoint = 9;
    public const int ITEM_EFFECT_SkillDefensePoint = 10;

    //-------------------------------------------------------------------------------------------
    // Active skills: shared values
    //-------------------------------------------------------------------------------------------
    // A lasting attack skill (quake, poison, repeated hits) ticks once per this many seconds.
    public const float Active_Skill_Hit_Time = 0.5f;
    // Damage that goes through a damage-down build-up is multiplied by this.
    public const float Active_Skill_BuildUp_DemageDownFactor = 0.5f;

    // The active skill table as loaded by AllTableLoader (GlobalManager.activeSkillTable_g).
    public static List<ActiveSkillInfo> activeSkillTable_g
    {
        // Goes through GlobalManager.Instance on every read and holds no field of its own, so it
        // returns whatever list that instance holds when called. It can only be used once
        // GlobalManager.Instance is available.
        get { return GlobalManager.Instance.activeSkillTable_g; }
    }

    //-------------------------------------------------------------------------------------------
    // Active skills: effect states held by the skill effect objects (stateType_). Distinct over
    // all kinds so that two kinds never share a value.
    //-------------------------------------------------------------------------------------------
    // ASkillMoveControl
    public const int Active_Skill_Move_Cloaking = 101;
    /// <summary>
    /// The hundreds digit of an effect state gives its group: 1 move, 2 defence, 3 build-up, 4
    /// state and 5 environment. Within a group the values count up from x01, so a new state takes
    /// the next number after its group's last one (103, 210, 312, 410 or 501 here).
    /// </summary>
    public const int Active_Skill_Move_SpeedUp = 102;
    public const int Active_Skill_Move_Teleport = 103;

    // ASkillDefenseControl
    public const int Active_Skill_Defense_SoldierTypeNoDemage = 201;
    /// <summary>
    /// The five class-type no-damage states, 201 to 205, follow the unit class order, so 200 + base
    /// class picks one of them. Cavalry (2) gives 202 and siege (5) gives 205.
    /// </summary>
    public const int Active_Skill_Defense_CavalryTypeNoDemage = 202;
    public const int Active_Skill_Defense_ArcherTypeNoDemage = 203;
    public const int Active_Skill_Defense_ChocoTypeNoDemage = 204;
    public const int Active_Skill_Defense_SiegeTypeNoDemage = 205;
    public const int Active_Skill_Defense_MeleNoDemage = 206;
    public const int Active_Skill_Defense_RangeNoDemage = 207;
    public const int Active_Skill_Defense_AllNoDemage = 208;
    public const int Active_Skill_Defense_BlockSkill = 209;
    public const int Active_Skill_Defense_BlockSkillLongTime = 210;

    // ASkillBuildUpControl
    public const int Active_Skill_BuildUp_AttackSpeedUp = 301;
    /// <summary>
    /// There are twelve build-up states, 301 to 312. BuildUp AllNoDemage (310) and Defense
    /// AllNoDemage (208) end in the same words but are different values, so a test has to use the
    /// full constant and not the name.
    /// </summary>
    public const int Active_Skill_BuildUp_AttackPointUp = 302;
    public const int Active_Skill_BuildUp_AttackMelePointUp = 303;
    public const int Active_Skill_BuildUp_AttackRangePointUp = 304;
    public const int Active_Skill_BuildUp_MeleDefensePointUp = 305;
    public const int Active_Skill_BuildUp_RangeDefensePointUp = 306;
    public const int Active_Skill_BuildUp_SightUp = 307;
    public const int Active_Skill_BuildUp_MeleNoDefensePoint = 308;
    public const int Active_Skill_BuildUp_RangeNoDefensePoint = 309;
    public const int Active_Skill_BuildUp_AllNoDemage = 310;
    public const int Active_Skill_BuildUp_AllCritical = 311;
    public const int Active_Skill_BuildUp_HpSteal = 312;

    // ASkillStateControl
    public const int Active_Skill_State_Dont_Move = 401;
    /// <summary>
    /// There are ten states, 401 to 410. DefenseAndOffense_Down (408) is a value of its own, not
    /// 403 and 404 combined, so a test against 403 alone does not match it.
    /// </summary>
    public const int Active_Skill_State_Slow_Move = 402;
    public const int Active_Skill_State_Offense_Down = 403;
    public const int Active_Skill_State_Defense_Down = 404;
    public const int Active_Skill_State_Confused = 405;
    public const int Active_Skill_State_Slow_Attack = 406;
    public const int Active_Skill_State_Dont_Attack_Building = 407;
    public const int Active_Skill_State_DefenseAndOffense_Down = 408;
    public const int Active_Skill_State_Dont_Skill_Defense = 409;
    public const int Active_Skill_State_Attack_Only_One = 410;

    // ASkillEnvironmentControl
    public const int Active_Skill_Environment_Building_NoDemage = 501;

    //-------------------------------------------------------------------------------------------
    // Active skill ids (active skill table id). Every skill comes in four scales, the table's
    // skillScale: Small 0, Medium 1, Big 2, Special 3. id = (skillType + 1) * 1000 + family * 10 +
    // scale, with skillType as in GameFieldUIManager (Attack 0, State 1, BuildUp 2, Recover 3,
    // Defense 4, Environment 5, Move 6).
    //-------------------------------------------------------------------------------------------

    // Attack (skillType 0): id = 1000 + family * 10 + scale
    public const int Active_Skill_Attack_Quake_Small = 1010;
    /// <summary>
    /// To split an id, run the formula backwards. For 1012: 1012 / 1000 - 1 = 0 gives Attack, (1012
    /// % 1000) / 10 = 1 gives family 1 (Quake), and 1012 % 10 = 2 gives scale Big, whose title is
    /// TEXT_GUIDE_ACTIVE_SCALE_1 + 2 = 692.
    /// </summary>
    public const int Active_Skill_Attack_Quake_Medium = 1011;
    public const int Active_Skill_Attack_Quake_Big = 1012;
    public const int Active_Skill_Attack_Quake_Special = 1013;
    /// <summary>
    /// Each family fills a run of ten ids, and only the last digits 0 to 3 are named. Rush, the
    /// second family, takes 1020 to 1023, and 1024 to 1029 have no constant.
    /// </summary>
    public const int Active_Skill_Attack_Rush_Small = 1020;
    public const int Active_Skill_Attack_Rush_Medium = 1021;
    public const int Active_Skill_Attack_Rush_Big = 1022;
    public const int Active_Skill_Attack_Rush_Special = 1023;
    public const int Active_Skill_Attack_Suicide_Small = 1030;
    public const int Active_Skill_Attack_Suicide_Medium = 1031;
    public const int Active_Skill_Attack_Suicide_Big = 1032;
    public const int Active_Skill_Attack_Suicide_Special = 1033;
    public const int Active_Skill_Attack_Trap_Small = 1040;
    public const int Active_Skill_Attack_Trap_Medium = 1041;
    public const int Active_Skill_Attack_Trap_Big = 1042;
    public const int Active_Skill_Attack_Trap_Special = 1043;
    public const int Active_Skill_Attack_PoisonTrap_Small = 1050;
    public const int Active_Skill_Attack_PoisonTrap_Medium = 1051;
    public const int Active_Skill_Attack_PoisonTrap_Big = 1052;
    public const int Active_Skill_Attack_PoisonTrap_Special = 1053;
    public const int Active_Skill_Attack_Assassination_Small = 1060;
    public const int Active_Skill_Attack_Assassination_Medium = 1061;
    public const int Active_Skill_Attack_Assassination_Big = 1062;
    public const int Active_Skill_Attack_Assassination_Special = 1063;
    public const int Active_Skill_Attack_Epidemic_Small = 1070;
    public const int Active_Skill_Attack_Epidemic_Medium = 1071;
    public const int Active_Skill_Attack_Epidemic_Big = 1072;
    public const int Active_Skill_Attack_Epidemic_Special = 1073;
    public const int Active_Skill_Attack_Fear_Small = 1080;
    public const int Active_Skill_Attack_Fear_Medium = 1081;
    public const int Active_Skill_Attack_Fear_Big = 1082;
    public const int Active_Skill_Attack_Fear_Special = 1083;
    public const int Active_Skill_Attack_Gravity_Range_Small = 1090;
    public const int Active_Skill_Attack_Gravity_Range_Medium = 1091;
    public const int Active_Skill_Attack_Gravity_Range_Big = 1092;
    public const int Active_Skill_Attack_Gravity_Range_Special = 1093;
    /// <summary>
    /// From family 10 on, the family number takes two digits. For Gravity_All_Special 1103, (1103 %
    /// 1000) / 10 = 10 and 1103 % 10 = 3, and the id stays under 2000, so the skill type is still
    /// read as Attack.
    /// </summary>
    public const int Active_Skill_Attack_Gravity_All_Small = 1100;
    public const int Active_Skill_Attack_Gravity_All_Medium = 1101;
    public const int Active_Skill_Attack_Gravity_All_Big = 1102;
    public const int Active_Skill_Attack_Gravity_All_Special = 1103;

    // State (skillType 1): id = 2000 + family * 10 + scale
    public const int Active_Skill_State_1_Small = 2010;
    /// <summary>
    /// State skills use skillType 1, which gives the 2000 base (1 + 1 = 2). Their type title is
    /// TEXT_ACTIVE_AKILLTYPE_1 + 1 = 681.
    /// </summary>
    public const int Active_Skill_State_1_Medium = 2011;
    public const int Active_Skill_State_1_Big = 2012;
    public const int Active_Skill_State_1_Special = 2013;
    public const int Active_Skill_State_2_Small = 2020;
    public const int Active_Skill_State_2_Medium = 2021;
    public const int Active_Skill_State_2_Big = 2022;
    public const int Active_Skill_State_2_Special = 2023;
    public const int Active_Skill_State_3_Small = 2030;
    public const int Active_Skill_State_3_Medium = 2031;
    public const int Active_Skill_State_3_Big = 2032;
    public const int Active_Skill_State_3_Special = 2033;
    public const int Active_Skill_State_4_Small = 2040;
    public const int Active_Skill_State_4_Medium = 2041;
    public const int Active_Skill_State_4_Big = 2042;
    public const int Active_Skill_State_4_Special = 2043;
    public const int Active_Skill_State_5_Small = 2050;
    public const int Active_Skill_State_5_Medium = 2051;
    public const int Active_Skill_State_5_Big = 2052;
    public const int Active_Skill_State_5_Special = 2053;
    public const int Active_Skill_State_6_Small = 2060;
    public const int Active_Skill_State_6_Medium = 2061;
    public const int Active_Skill_State_6_Big = 2062;
    public const int Active_Skill_State_6_Special = 2063;
    public const int Active_Skill_State_7_Small = 2070;
    public const int Active_Skill_State_7_Medium = 2071;
    public const int Active_Skill_State_7_Big = 2072;
    public const int Active_Skill_State_7_Special = 2073;
    public const int Active_Skill_State_8_Small = 2080;
    public const int Active_Skill_State_8_Medium = 2081;
    public const int Active_Skill_State_8_Big = 2082;
    public const int Active_Skill_State_8_Special = 2083;
    public const int Active_Skill_State_9_Small = 2090;
    public const int Active_Skill_State_9_Medium = 2091;
    public const int Active_Skill_State_9_Big = 2092;
    public const int Active_Skill_State_9_Special = 2093;
    public const int Active_Skill_State_10_Small = 2100;
    public const int Active_Skill_State_10_Medium = 2101;
    public const int Active_Skill_State_10_Big = 2102;
    public const int Active_Skill_State_10_Special = 2103;
    public const int Active_Skill_State_11_Small = 2110;
    public const int Active_Skill_State_11_Medium = 2111;
    public const int Active_Skill_State_11_Big = 2112;
    public const int Active_Skill_State_11_Special = 2113;
    public const int Active_Skill_State_12_Small = 2120;
    public const int Active_Skill_State_12_Medium = 2121;
    public const int Active_Skill_State_12_Big = 2122;
    public const int Active_Skill_State_12_Special = 2123;
    public const int Active_Skill_State_13_Small = 2130;
    public const int Active_Skill_State_13_Medium = 2131;
    public const int Active_Skill_State_13_Big = 2132;
    public const int Active_Skill_State_13_Special = 2133;
    public const int Active_Skill_State_14_Small = 2140;
    public const int Active_Skill_State_14_Medium = 2141;
    public const int Active_Skill_State_14_Big = 2142;
    public const int Active_Skill_State_14_Special = 2143;
    public const int Active_Skill_State_15_Small = 2150;
    public const int Active_Skill_State_15_Medium = 2151;
    public const int Active_Skill_State_15_Big = 2152;
    public const int Active_Skill_State_15_Special = 2153;
    public const int Active_Skill_State_16_Small = 2160;
    public const int Active_Skill_State_16_Medium = 2161;
    public const int Active_Skill_State_16_Big = 2162;
    public const int Active_Skill_State_16_Special = 2163;
    public const int Active_Skill_State_17_Small = 2170;
    public const int Active_Skill_State_17_Medium = 2171;
    public const int Active_Skill_State_17_Big = 2172;
    public const int Active_Skill_State_17_Special = 2173;
    public const int Active_Skill_State_18_Small = 2180;
    public const int Active_Skill_State_18_Medium = 2181;
    public const int Active_Skill_State_18_Big = 2182;
    public const int Active_Skill_State_18_Special = 2183;
    public const int Active_Skill_State_19_Small = 2190;
    public const int Active_Skill_State_19_Medium = 2191;
    public const int Active_Skill_State_19_Big = 2192;
    public const int Active_Skill_State_19_Special = 2193;
    /// <summary>
    /// Conflict is family 20 of the state skills: 2200 = 2000 + 20 * 10 + 0. Skill ids start at
    /// 1010 and effect states end at 501, so an effect state can never be mistaken for a skill id.
    /// </summary>
    public const int Active_Skill_State_Conflict_Small = 2200;
    public const int Active_Skill_State_Conflict_Medium = 2201;
    public const int Active_Skill_State_Conflict_Big = 2202;
    public const int Active_Skill_State_Conflict_Special = 2203;

    // BuildUp (Up) (skillType 2): id = 3000 + family * 10 + scale
    public const int Active_Skill_Up_1_Small = 3010;
    /// <summary>
    /// Build-up skills use skillType 2, which gives the 3000 base; their fifteen families span 3010
    /// to 3153. State 301 and skill 3010 share their first digits but belong to different number
    /// spaces.
    /// </summary>
    public const int Active_Skill_Up_1_Medium = 3011;
    public const int Active_Skill_Up_1_Big = 3012;
    public const int Active_Skill_Up_1_Special = 3013;
    public const int Active_Skill_Up_2_Small = 3020;
    public const int Active_Skill_Up_2_Medium = 3021;
    public const int Active_Skill_Up_2_Big = 3022;
    public const int Active_Skill_Up_2_Special = 3023;
    public const int Active_Skill_Up_3_Small = 3030;
    public const int Active_Skill_Up_3_Medium = 3031;
    public const int Active_Skill_Up_3_Big = 3032;
    public const int Active_Skill_Up_3_Special = 3033;
    public const int Active_Skill_Up_4_Small = 3040;
    public const int Active_Skill_Up_4_Medium = 3041;
    public const int Active_Skill_Up_4_Big = 3042;
    public const int Active_Skill_Up_4_Special = 3043;
    public const int Active_Skill_Up_5_Small = 3050;
    public const int Active_Skill_Up_5_Medium = 3051;
    public const int Active_Skill_Up_5_Big = 3052;
    public const int Active_Skill_Up_5_Special = 3053;
    public const int Active_Skill_Up_6_Small = 3060;
    public const int Active_Skill_Up_6_Medium = 3061;
    public const int Active_Skill_Up_6_Big = 3062;
    public const int Active_Skill_Up_6_Special = 3063;
    public const int Active_Skill_Up_7_Small = 3070;
    public const int Active_Skill_Up_7_Medium = 3071;
    public const int Active_Skill_Up_7_Big = 3072;
    public const int Active_Skill_Up_7_Special = 3073;
    public const int Active_Skill_Up_8_Small = 3080;
    public const int Active_Skill_Up_8_Medium = 3081;
    public const int Active_Skill_Up_8_Big = 3082;
    public const int Active_Skill_Up_8_Special = 3083;
    public const int Active_Skill_Up_9_Small = 3090;
    public const int Active_Skill_Up_9_Medium = 3091;
    public const int Active_Skill_Up_9_Big = 3092;
    public const int Active_Skill_Up_9_Special = 3093;
    public const int Active_Skill_Up_10_Small = 3100;
    public const int Active_Skill_Up_10_Medium = 3101;
    public const int Active_Skill_Up_10_Big = 3102;
    public const int Active_Skill_Up_10_Special = 3103;
    public const int Active_Skill_Up_11_Small = 3110;
    public const int Active_Skill_Up_11_Medium = 3111;
    public const int Active_Skill_Up_11_Big = 3112;
    public const int Active_Skill_Up_11_Special = 3113;
    public const int Active_Skill_Up_12_Small = 3120;
    public const int Active_Skill_Up_12_Medium = 3121;
    public const int Active_Skill_Up_12_Big = 3122;
    public const int Active_Skill_Up_12_Special = 3123;
    public const int Active_Skill_Up_13_Small = 3130;
    public const int Active_Skill_Up_13_Medium = 3131;
    public const int Active_Skill_Up_13_Big = 3132;
    public const int Active_Skill_Up_13_Special = 3133;
    public const int Active_Skill_Up_14_Small = 3140;
    public const int Active_Skill_Up_14_Medium = 3141;
    public const int Active_Skill_Up_14_Big = 3142;
    public const int Active_Skill_Up_14_Special = 3143;
    public const int Active_Skill_Up_15_Small = 3150;
    public const int Active_Skill_Up_15_Medium = 3151;
    public const int Active_Skill_Up_15_Big = 3152;
    public const int Active_Skill_Up_15_Special = 3153;

    // Recover (skillType 3): id = 4000 + family * 10 + scale
    public const int Active_Skill_Recover_1_Small = 4010;
    /// <summary>
    /// Recover is skillType 3, so its base is 4000 and its title is TEXT_ACTIVE_AKILLTYPE_1 + 3 =
    /// 683. Its eleven families end at 4113 = 4000 + 11 * 10 + 3.
    /// </summary>
    public const int Active_Skill_Recover_1_Medium = 4011;
    public const int Active_Skill_Recover_1_Big = 4012;
    public const int Active_Skill_Recover_1_Special = 4013;
    public const int Active_Skill_Recover_2_Small = 4020;
    public const int Active_Skill_Recover_2_Medium = 4021;
    public const int Active_Skill_Recover_2_Big = 4022;
    public const int Active_Skill_Recover_2_Special = 4023;
    public const int Active_Skill_Recover_3_Small = 4030;
    public const int Active_Skill_Recover_3_Medium = 4031;
    public const int Active_Skill_Recover_3_Big = 4032;
    public const int Active_Skill_Recover_3_Special = 4033;
    public const int Active_Skill_Recover_4_Small = 4040;
    public const int Active_Skill_Recover_4_Medium = 4041;
    public const int Active_Skill_Recover_4_Big = 4042;
    public const int Active_Skill_Recover_4_Special = 4043;
    public const int Active_Skill_Recover_5_Small = 4050;
    public const int Active_Skill_Recover_5_Medium = 4051;
    public const int Active_Skill_Recover_5_Big = 4052;
    public const int Active_Skill_Recover_5_Special = 4053;
    public const int Active_Skill_Recover_6_Small = 4060;
    public const int Active_Skill_Recover_6_Medium = 4061;
    public const int Active_Skill_Recover_6_Big = 4062;
    public const int Active_Skill_Recover_6_Special = 4063;
    public const int Active_Skill_Recover_7_Small = 4070;
    public const int Active_Skill_Recover_7_Medium = 4071;
    public const int Active_Skill_Recover_7_Big = 4072;
    public const int Active_Skill_Recover_7_Special = 4073;
    public const int Active_Skill_Recover_8_Small = 4080;
    public const int Active_Skill_Recover_8_Medium = 4081;
    public const int Active_Skill_Recover_8_Big = 4082;
    public const int Active_Skill_Recover_8_Special = 4083;
    public const int Active_Skill_Recover_9_Small = 4090;
    public const int Active_Skill_Recover_9_Medium = 4091;
    public const int Active_Skill_Recover_9_Big = 4092;
    public const int Active_Skill_Recover_9_Special = 4093;
    public const int Active_Skill_Recover_10_Small = 4100;
    public const int Active_Skill_Recover_10_Medium = 4101;
    public const int Active_Skill_Recover_10_Big = 4102;
    public const int Active_Skill_Recover_10_Special = 4103;
    public const int Active_Skill_Recover_11_Small = 4110;
    public const int Active_Skill_Recover_11_Medium = 4111;
    public const int Active_Skill_Recover_11_Big = 4112;
    public const int Active_Skill_Recover_11_Special = 4113;

    // Defense (skillType 4): id = 5000 + family * 10 + scale
    public const int Active_Skill_Defense_1_Small = 5010;
    /// <summary>
    /// Defense is skillType 4, with base 5000. Its twelve families cover 5010 to 5123, and the
    /// last, Defense_12_Special, is 5000 + 120 + 3.
    /// </summary>
    public const int Active_Skill_Defense_1_Medium = 5011;
    public const int Active_Skill_Defense_1_Big = 5012;
    public const int Active_Skill_Defense_1_Special = 5013;
    public const int Active_Skill_Defense_2_Small = 5020;
    public const int Active_Skill_Defense_2_Medium = 5021;
    public const int Active_Skill_Defense_2_Big = 5022;
    public const int Active_Skill_Defense_2_Special = 5023;
    public const int Active_Skill_Defense_3_Small = 5030;
    public const int Active_Skill_Defense_3_Medium = 5031;
    public const int Active_Skill_Defense_3_Big = 5032;
    public const int Active_Skill_Defense_3_Special = 5033;
    public const int Active_Skill_Defense_4_Small = 5040;
    public const int Active_Skill_Defense_4_Medium = 5041;
    public const int Active_Skill_Defense_4_Big = 5042;
    public const int Active_Skill_Defense_4_Special = 5043;
    public const int Active_Skill_Defense_5_Small = 5050;
    public const int Active_Skill_Defense_5_Medium = 5051;
    public const int Active_Skill_Defense_5_Big = 5052;
    public const int Active_Skill_Defense_5_Special = 5053;
    public const int Active_Skill_Defense_6_Small = 5060;
    public const int Active_Skill_Defense_6_Medium = 5061;
    public const int Active_Skill_Defense_6_Big = 5062;
    public const int Active_Skill_Defense_6_Special = 5063;
    public const int Active_Skill_Defense_7_Small = 5070;
    public const int Active_Skill_Defense_7_Medium = 5071;
    public const int Active_Skill_Defense_7_Big = 5072;
    public const int Active_Skill_Defense_7_Special = 5073;
    public const int Active_Skill_Defense_8_Small = 5080;
    public const int Active_Skill_Defense_8_Medium = 5081;
    public const int Active_Skill_Defense_8_Big = 5082;
    public const int Active_Skill_Defense_8_Special = 5083;
    public const int Active_Skill_Defense_9_Small = 5090;
    public const int Active_Skill_Defense_9_Medium = 5091;
    public const int Active_Skill_Defense_9_Big = 5092;
    public const int Active_Skill_Defense_9_Special = 5093;
    public const int Active_Skill_Defense_10_Small = 5100;
    public const int Active_Skill_Defense_10_Medium = 5101;
    public const int Active_Skill_Defense_10_Big = 5102;
    public const int Active_Skill_Defense_10_Special = 5103;
    public const int Active_Skill_Defense_11_Small = 5110;
    public const int Active_Skill_Defense_11_Medium = 5111;
    public const int Active_Skill_Defense_11_Big = 5112;
    public const int Active_Skill_Defense_11_Special = 5113;
    public const int Active_Skill_Defense_12_Small = 5120;
    public const int Active_Skill_Defense_12_Medium = 5121;
    public const int Active_Skill_Defense_12_Big = 5122;
    public const int Active_Skill_Defense_12_Special = 5123;

    // Environment (skillType 5): id = 6000 + family * 10 + scale
    public const int Active_Skill_Environment_1_Small = 6010;
    /// <summary>
    /// Environment is skillType 5 and has four families, 6010 to 6043.
    /// </summary>
    public const int Active_Skill_Environment_1_Medium = 6011;
    public const int Active_Skill_Environment_1_Big = 6012;
    public const int Active_Skill_Environment_1_Special = 6013;
    public const int Active_Skill_Environment_2_Small = 6020;
    public const int Active_Skill_Environment_2_Medium = 6021;
    public const int Active_Skill_Environment_2_Big = 6022;
    public const int Active_Skill_Environment_2_Special = 6023;
    public const int Active_Skill_Environment_3_Small = 6030;
    public const int Active_Skill_Environment_3_Medium = 6031;
    public const int Active_Skill_Environment_3_Big = 6032;
    public const int Active_Skill_Environment_3_Special = 6033;
    public const int Active_Skill_Environment_4_Small = 6040;
    public const int Active_Skill_Environment_4_Medium = 6041;
    public const int Active_Skill_Environment_4_Big = 6042;
    public const int Active_Skill_Environment_4_Special = 6043;

    // Move (skillType 6): id = 7000 + family * 10 + scale
    public const int Active_Skill_Move_1_Small = 7010;
    /// <summary>
    /// Move is skillType 6 and has three families, 7010 to 7033, the highest skill ids in this
    /// class. Its type title is TEXT_ACTIVE_AKILLTYPE_1 + 6 = 686.
    /// </summary>
    public const int Active_Skill_Move_1_Medium = 7011;
    public const int Active_Skill_Move_1_Big = 7012;
    public const int Active_Skill_Move_1_Special = 7013;
    public const int Active_Skill_Move_2_Small = 7020;
    public const int Active_Skill_Move_2_Medium = 7021;
    public const int Active_Skill_Move_2_Big = 7022;
    public const int Active_Skill_Move_2_Special = 7023;
    public const int Active_Skill_Move_3_Small = 7030;
    public const int Active_Skill_Move_3_Medium = 7031;
    public const int Active_Skill_Move_3_Big = 7032;
    public const int Active_Skill_Move_3_Special = 7033;

    //-------------------------------------------------------------------------------------------
    // Lookups
    //-------------------------------------------------------------------------------------------
    // Normal mission years in list order (index 0..9 are the ten listed years).
    static readonly int[] normalMissionYears_ = new int[] { YEAR_184, YEAR_190, YEAR_194, YEAR_200, YEAR_205,
        YEAR_207, YEAR_208, YEAR_211, YEAR_218, YEAR_223, YEAR_227, YEAR_229, YEAR_231, YEAR_249, YEAR_258 };

    /// <summary>
    /// Year of a year-list index; an index outside the list gives YEAR_184.
    /// </summary>
    public static int GetYearFromIndex(int index)
    {
        // Both bounds are checked, so a negative index and one at or past the end (15 or more)
        // return the fallback instead of throwing IndexOutOfRangeException. GetYearFromIndex(-1)
        // and GetYearFromIndex(15) both give 184.
        if(index < 0 || index >= normalMissionYears_.Length)
        {
            return YEAR_184;
        }
        // Inside the range the year is read straight from the array: index 6 gives 208 and index
        // 14 gives 258.
        return normalMissionYears_[index];
    }

    /// <summary>
    /// Year-list index of a year; an unknown year gives 0.
    /// </summary>
    public static int GetIndexFromYear(int year)
    {
        // A linear scan over fifteen entries. The array has no duplicate years, so the first match
        // is the only one.
        for(int i = 0; i < normalMissionYears_.Length; i++)
        {
            if(normalMissionYears_[i] == year)
            {
                // Returns at the first match. GetIndexFromYear(208) is 6 and GetYearFromIndex(6)
                // is 208, so every listed year survives the round trip.
                return i;
            }
        }
        // An unknown year such as 185 gives 0, the same index as 184, so the return value alone
        // cannot tell a miss from the first year. A round trip turns 185 into 184.
        return 0;
    }

    /// <summary>
    /// Move speed added on a land type (mission landType 0..4: plain, forest, mountain, desert,
    /// river). Horses are slowed on rough land, siege engines more so; foot soldiers are not.
    /// </summary>
    public static float GetLandFactor(int landType, int unitClass)
    {
        // Each flag includes the high class along with its base, so cavalry and high cavalry get
        // the same factor. A class number outside 1..10 sets neither flag and is treated like the
        // other classes.
        bool bCavalry = (unitClass == UNIT_CLASS_CAVALRY || unitClass == UNIT_CLASS_HIGH_CAVALRY);
        bool bSiege = (unitClass == UNIT_CLASS_SIEGE || unitClass == UNIT_CLASS_HIGH_SIEGE);

        // Forest (1) and river (4) share one branch: cavalry loses 0.02 and siege 0.01. Every
        // other class falls through to the final return and gets 0.
        if(landType == 1 || landType == 4)
        {
            // Cavalry is tested before siege, but no class can set both flags, so the order
            // changes no result.
            if(bCavalry) return -0.02f;
            if(bSiege) return -0.01f;
        }
        else if(landType == 2)
        {
            // Mountain (2) is the only land that slows every class: cavalry by 0.03, siege by 0.02
            // and all others by 0.01. A soldier at 0.08 therefore moves at 0.07 there.
            if(bCavalry) return -0.03f;
            if(bSiege) return -0.02f;
            return -0.01f;
        }
        else if(landType == 3)
        {
            // Desert (3) is the one case with a positive factor: cavalry gains 0.01 (0.14 to
            // 0.15), siege loses 0.01, and the other classes are unaffected.
            if(bCavalry) return 0.01f;
            if(bSiege) return -0.01f;
        }
        // Plain (0), any land value outside 0..4, and the classes the forest, river and desert
        // branches do not handle all end here with no change.
        return 0.0f;
    }

    /// <summary>
    /// Text id of a class name (class 1 is TEXT_CLASS_SOLDIER).
    /// </summary>
    public static int GetClassName(int unitClass)
    {
        // Out-of-range classes, 0 or anything above 10, become soldier, so the result always falls
        // inside the ten class names 520..529.
        if(unitClass < UNIT_CLASS_SOLDIER || unitClass > UNIT_CLASS_HIGH_SIEGE)
        {
            unitClass = UNIT_CLASS_SOLDIER;
        }
        // Classes start at 1 and the text block at offset 0, hence the - 1. Archer (3) gives 520 +
        // 3 - 1 = 522, and high siege (10) gives 529.
        return TEXT_CLASS_SOLDIER + unitClass - 1;
    }

    /// <summary>
    /// Class icon sprite; a high class shows its base class icon.
    /// </summary>
    public static string GetClassIconString(int unitClass)
    {
        // An invalid class gets the lock sprite rather than a class icon, whereas GetClassName
        // falls back to the soldier name for the same input.
        if(unitClass < UNIT_CLASS_SOLDIER || unitClass > UNIT_CLASS_HIGH_SIEGE)
        {
            return "ClassIcon_Lock";
        }
        // (class - 1) % 5 + 1 folds each high class onto its base. Soldier 1 gives ClassIcon_1,
        // and high archer 8 gives 7 % 5 + 1 = 3, ClassIcon_3, the same as archer, so only five
        // icon sprites are needed.
        return "ClassIcon_" + ((unitClass - 1) % 5 + 1);
    }

    /// <summary>
    /// Shared by the two nation sprite lookups below so that the nation-to-letter order is written
    /// once. For anything outside 0..4 it returns an empty string, never null.
    /// </summary>
    static string NationLetter(int nation)
    {
        // The letters follow nation order 0..4. The nation numbers are distinct, so at most one
        // branch can match.
        if(nation == Nation_W) return "W";
        else if(nation == Nation_C) return "C";
        else if(nation == Nation_O) return "O";
        else if(nation == Nation_H) return "H";
        else if(nation == Nation_G) return "G";
        // The empty string is the miss signal that both callers test with Length == 0.
        return string.Empty;
    }

    /// <summary>
    /// Nation icon sprite (NationIconW ... NationIconG); "None" for no nation.
    /// </summary>
    public static string GetUnitNationIcon(int nation)
    {
        string letter = NationLetter(nation);
        // A Length test is enough here because NationLetter never returns null.
        if(letter.Length == 0)
        {
            // NATION (5), negative numbers and any other value outside 0..4 take this branch.
            return "None";
        }
        // Nation 2 gives "NationIconO" and nation 4 gives "NationIconG".
        return "NationIcon" + letter;
    }

    /// <summary>
    /// Class background of a card, coloured by nation.
    /// </summary>
    public static string GetUnitClassBgIcon(int nation)
    {
        string letter = NationLetter(nation);
        if(letter.Length == 0)
        {
            // Without a nation the background falls back to the base name with no letter, while
            // the icon lookup above returns a separate "None" sprite; the two fallbacks differ.
            return "ClassBg";
        }
        // The letter is appended to the same base, so nation 0 gives "ClassBgW".
        return "ClassBg" + letter;
    }

    /// <summary>
    /// Every grade lookup below passes its input through this method, so a grade of 0 or less
    /// behaves as 1 and one above 7 behaves as 7. This matches the GRADE range GRADE_WHITE to
    /// GRADE_GOLD.
    /// </summary>
    static int ClampGrade(int grade)
    {
        // Below 1 the grade becomes 1, so grade 0 and grade -3 both read as white.
        if(grade < 1) return 1;
        // Above 7 the grade becomes 7, so no sprite name such as GradeStar8 is ever built.
        if(grade > 7) return 7;
        return grade;
    }

    /// <summary>
    /// NGUI colour tag of a grade, put in front of a name: white, green, blue, purple, orange,
    /// red, gold for grades 1 to 7.
    /// </summary>
    public static string GetGradeColorStr(int grade)
    {
        // Because of the clamp the switch only ever sees 1..7. Grade 0 gets the white tag and
        // grade 9 the gold one.
        switch(ClampGrade(grade))
        {
        case 1: return "[ffffff]";
        case 2: return "[00ff00]";
        case 3: return "[0096ff]";
        case 4: return "[c800ff]";
        case 5: return "[ff9600]";
        case 6: return "[ff0000]";
        // default stands for grade 7 only, since the clamp leaves no other value.
        default: return "[ffd700]";
        }
    }

    // Grade sprites: one per grade 1..7.
    public static string GetGradeStarString(int grade)
    {
        // Each sprite name is the base name followed by the clamped grade: grade 3 gives
        // "GradeStar3" and grade 12 gives "GradeStar7". Each of these name families needs one
        // sprite for every grade from 1 to 7.
        return "GradeStar" + ClampGrade(grade);
    }

    /// <summary>
    /// Uses the same clamp-and-append scheme as the star lookup. Grade 5 gives "GradeSlot5", and
    /// item slots use the separate ItemGradeSlot names below.
    /// </summary>
    public static string GetGradeSlotLayoutString(int grade)
    {
        return "GradeSlot" + ClampGrade(grade);
    }

    public static string GetItemGradeSlotLayoutString(int grade)
    {
        return "ItemGradeSlot" + ClampGrade(grade);
    }

    /// <summary>
    /// The two edge lookups share the scheme with a differently named parameter: maxGrade 5 gives
    /// "FaceSlotOutEdge5" here and "CardOutEdge5" below.
    /// </summary>
    public static string GetUnitFaceSlotOutEdgeString(int maxGrade)
    {
        return "FaceSlotOutEdge" + ClampGrade(maxGrade);
    }

    public static string GetUnitSlotOutEdgeString(int maxGrade)
    {
        return "CardOutEdge" + ClampGrade(maxGrade);
    }

    /// <summary>
    /// Grade 0 gives "NameEdge1", the same as grade 1.
    /// </summary>
    public static string GetGeneralNameEdgeString(int grade)
    {
        return "NameEdge" + ClampGrade(grade);
    }

    //-------------------------------------------------------------------------------------------
    // Local text ids (RTS_LocalizeTextTable). A block read as "first id + offset" must stay
    // consecutive; its rows without a name of their own are listed in comments.
    //-------------------------------------------------------------------------------------------

    // Common words and buttons
    public const int TEXT_CONFIRM = 1;
    /// <summary>
    /// The common words take ids 1 to 32. The blocks below start at round numbers (100, 120, 140,
    /// 160, 200) and leave gaps, so a new text can join a block without shifting the next one.
    /// </summary>
    public const int TEXT_CANCEL = 2;
    public const int TEXT_CLOSE = 3;
    public const int TEXT_NAME = 4;
    public const int TEXT_COST = 5;
    public const int TEXT_COUNT = 6;
    public const int TEXT_POINT = 7;
    public const int TEXT_STAR = 8;
    public const int TEXT_EXP = 9;
    public const int TEXT_STAMINA = 10;
    public const int TEXT_DAY = 11;
    public const int TEXT_DAY_COUNT = 12;
    public const int TEXT_TIME = 13;
    public const int TEXT_MINUTE = 14;
    public const int TEXT_AGO = 15;
    public const int TEXT_TIME_REMAIN = 16;
    public const int TEXT_NOTHING = 17;
    public const int TEXT_RIGHT_ARROW = 18;
    public const int TEXT_AND_1 = 19;
    public const int TEXT_AND_2 = 20;
    public const int TEXT_ETC = 21;
    public const int TEXT_ETC_OPEN = 22;
    public const int TEXT_ETC_CLOSE = 23;
    public const int TEXT_NUMBER_CNT = 24;
    public const int TEXT_ENEMY = 25;
    public const int TEXT_BATTLE = 26;
    public const int TEXT_SKILLED = 27;
    public const int TEXT_DETAIL_INFO = 28;
    public const int TEXT_SELECTED_CANCEL = 29;
    public const int TEXT_BUY_ALL = 30;
    public const int TEXT_SALE = 31;
    public const int TEXT_TOUCH_TO_SCREEN = 32;

    // Currencies and rewards
    public const int TEXT_CASH_GOLD = 100;
    /// <summary>
    /// The currency texts sit at 100..109, ahead of the mail reward block at 120. In that block,
    /// reward type t reads 120 + t - 1, so type 1 is 120 and type 10 is 129.
    /// </summary>
    public const int TEXT_MONEY_SILVER = 101;
    public const int TEXT_FRIEND_POINT = 102;
    public const int TEXT_DRAW = 103;
    public const int TEXT_FOOD_TICKET = 104;
    public const int TEXT_NEED_MONEY = 105;
    public const int TEXT_FREE_GENERAL_DRAW = 106;
    public const int TEXT_FREE_ITME_DRAW = 107;
    public const int TEXT_TEAM_GENERAL = 108;
    public const int TEXT_TEAM_ITEM = 109;

    // Mail reward kinds, in reward type order from type 1 (TEXT_MAIL_REWARD_GOLD + type - 1)
    public const int TEXT_MAIL_REWARD_GOLD = 120;
    //   TEXT_MAIL_REWARD_GOLD + 1 = 121: Silver
    //   TEXT_MAIL_REWARD_GOLD + 2 = 122: Friend points
    //   TEXT_MAIL_REWARD_GOLD + 3 = 123: Draw tickets
    //   TEXT_MAIL_REWARD_GOLD + 4 = 124: High draw tickets
    //   TEXT_MAIL_REWARD_GOLD + 5 = 125: Item
    //   TEXT_MAIL_REWARD_GOLD + 6 = 126: General
    //   TEXT_MAIL_REWARD_GOLD + 7 = 127: Stamina
    //   TEXT_MAIL_REWARD_GOLD + 8 = 128: Account EXP
    //   TEXT_MAIL_REWARD_GOLD + 9 = 129: Premium item

    // Main menu bar (TEXT_MAIN + button: main, corps, draw, shop, world, friends)
    public const int TEXT_MAIN = 140;
    //   TEXT_MAIN + 1 = 141: Corps
    //   TEXT_MAIN + 2 = 142: Draw
    //   TEXT_MAIN + 3 = 143: Shop
    //   TEXT_MAIN + 4 = 144: World
    //   TEXT_MAIN + 5 = 145: Friends
    public const int TEXT_MAIN_CAFE = 146;
    /// <summary>
    /// These two follow the six menu bar texts 140..145 directly. The menu block cannot grow past
    /// 145 unless these two ids move.
    /// </summary>
    public const int TEXT_YEAR_HOMEPAGE = 147;

    // Main menu buttons (TEXT_QUEST_1 + i)
    public const int TEXT_QUEST_1 = 160;
    /// <summary>
    /// The four named quest buttons, 160..163, are followed by unnamed rows 164 and 165. That makes
    /// six buttons reachable as 160 + i for i from 0 to 5.
    /// </summary>
    public const int TEXT_QUEST_2 = 161;
    public const int TEXT_QUEST_3 = 162;
    public const int TEXT_QUEST_4 = 163;
    //   TEXT_QUEST_4 + 1 = 164: Achievements
    //   TEXT_QUEST_4 + 2 = 165: Guide book

    // Title: server, account, nickname and password
    public const int TEXT_SERVER_SELECT_TITLE = 200;
    /// <summary>
    /// Server, account and title texts run from 200 to 236 without a gap.
    /// </summary>
    public const int TEXT_SERVER_NAME_1 = 201;
    public const int TEXT_SERVER_NAME_2 = 202;
    public const int TEXT_SERVER_AFTER_OPEN_DESC = 203;
    public const int TEXT_USER_MAKE_TEXT = 204;
    public const int TEXT_USER_RECOVERY_TEXT = 205;
    public const int TEXT_TITLE_GENERATE = 206;
    public const int TEXT_NICK_NAME_CREATE_TITLE = 207;
    public const int TEXT_TITLE_ID_INPUT = 208;
    public const int TEXT_TITLE_ID_INPUT_PLEASE = 209;
    public const int TEXT_TITLE_ID_INPUT_OVER_TEXT = 210;
    public const int TEXT_TITLE_ID_CHANGE = 211;
    public const int TEXT_TITLE_PW_INPUT = 212;
    public const int TEXT_TITLE_PW_INPUT_PLEASE = 213;
    public const int TEXT_TITLE_PW_CHANGE = 214;
    public const int TEXT_PASSWORD_CREATE_TITLE = 215;
    public const int TEXT_PASSWORD_CREATE_DESC = 216;
    public const int TEXT_NOTICE_TITLE_GENERATE_ID = 217;
    public const int TEXT_NOTICE_MSG_ALREADY_USE_ID = 218;
    public const int TEXT_NOTICE_MSG_DONT_USE_ID = 219;
    public const int TEXT_NOTICE_USER_RECOVERY = 220;
    public const int TEXT_NOTICE_TITLE_NO_CLEAR = 221;
    public const int TEXT_TITLE_SIDE_NAME_NATION = 222;
    public const int TEXT_TITLE_NATION_SELECT_NOTICE_TOP_1 = 223;
    public const int TEXT_TITLE_NATION_SELECT_NOTICE_TOP_2 = 224;
    public const int TEXT_TITLE_NATION_SELECT_NOTICE_FLOW = 225;
    public const int TEXT_TITLE_GENERAL_SELECT_1 = 226;
    public const int TEXT_TITLE_GENERAL_SELECT_2 = 227;
    public const int TEXT_TITLE_GENERAL_SELECT_3 = 228;
    public const int TEXT_TITLE_GENERAL_SELECT_4 = 229;
    public const int TEXT_TITLE_GENERAL_SELECT_5 = 230;
    public const int TEXT_TITLE_GENERAL_SELECT_6 = 231;
    public const int TEXT_TITLE_GENERAL_SELECT_7 = 232;
    public const int TEXT_TITLE_GENERAL_TYPE_1 = 233;
    public const int TEXT_TITLE_GENERAL_TYPE_2 = 234;
    /// <summary>
    /// The suffix of these names does not follow the id order: TYPE_5 is 235, directly after TYPE_2
    /// at 234, so they cannot be read as TYPE_1 + n by suffix.
    /// </summary>
    public const int TEXT_TITLE_GENERAL_TYPE_5 = 235;
    public const int TEXT_TITLE_GENERAL_SKILL_2 = 236;

    // Nation names, in nation order (TEXT_TITLE_NATION_NAME_1 + nation)
    public const int TEXT_TITLE_NATION_NAME_1 = 260;
    /// <summary>
    /// Nation name n is 260 + n, so Nation_H (3) reads 263. 265 is the first row after the five
    /// nations.
    /// </summary>
    public const int TEXT_TITLE_NATION_NAME_2 = 261;
    public const int TEXT_TITLE_NATION_NAME_3 = 262;
    public const int TEXT_TITLE_NATION_NAME_4 = 263;
    public const int TEXT_TITLE_NATION_NAME_5 = 264;
    //   TEXT_TITLE_NATION_NAME_5 + 1 = 265: Neutral

    // Short nation names, in nation order (TEXT_SHORT_NATION_W + nation)
    public const int TEXT_SHORT_NATION_W = 270;
    //   TEXT_SHORT_NATION_W + 1 = 271: Shu
    //   TEXT_SHORT_NATION_W + 2 = 272: Wu
    //   TEXT_SHORT_NATION_W + 3 = 273: Han
    //   TEXT_SHORT_NATION_W + 4 = 274: Gongsun
    //   TEXT_SHORT_NATION_W + 5 = 275: Neutral

    // Notices and popups
    public const int TEXT_NOTICE_TITLE_NETWORK_ERROR = 300;
    /// <summary>
    /// The notice texts run from 300 to 319 and are used by name, not by offset.
    /// </summary>
    public const int TEXT_NOTICE_MSG_NETWORK_ERROR = 301;
    public const int TEXT_NOTICE_TITLE_SYSTEM_ERROR = 302;
    public const int TEXT_NOTICE_MSG_CHANGEPASSWORD = 303;
    public const int TEXT_NOTICE_TITLE_QUIT = 304;
    public const int TEXT_NOTICE_MSG_QUIT = 305;
    public const int TEXT_NOTICE_TITLE_REVIEW = 306;
    public const int TEXT_NOTICE_MSG_REVIEW = 307;
    public const int TEXT_NOTICE_TITLE_NOW = 308;
    public const int TEXT_NOTICE_TITLE_AFTER = 309;
    public const int TEXT_NOTICE_TITLE_USE_GOLD = 310;
    public const int TEXT_NOTICE_MSG_USE_GOLD = 311;
    public const int TEXT_NOTICE_POPUP_DESC = 312;
    public const int TEXT_NOTICE_MAX_SLOT = 313;
    public const int TEXT_NOTICE_INCLUDE_RARE = 314;
    public const int TEXT_NOTICE_NO_SPEND = 315;
    public const int TEXT_NOTICE_CHARGE_STAMINA = 316;
    public const int TEXT_ID_CHANGE = 317;
    public const int TEXT_ID_CHANGE_DESC = 318;
    public const int TEXT_NOTICE_MSG_CHANGEPASSWORD_DONE = 319;

    // Daily check, tutorial and events
    public const int TEXT_DAILY_TITLE_POPUP = 400;
    /// <summary>
    /// The daily, tutorial and event texts run from 400 to 415. The tutorial reward names start
    /// separately at 430 and are read as 430 + i.
    /// </summary>
    public const int TEXT_DAILY_REWARD_EVENT_TITLE = 401;
    public const int TEXT_SUPPORT_FRIEND_IMPOSSIBLE_POINT = 402;
    public const int TEXT_TUTORIAL = 403;
    public const int TEXT_TUTORIAL_START_NOTICE = 404;
    public const int TEXT_TUTORIAL_START_DESC = 405;
    public const int TEXT_TUTORIAL_START_YES_BUTTON = 406;
    public const int TEXT_TUTORIAL_START_NO_BUTTON = 407;
    public const int TEXT_TUTORIAL_GO_TITLE_DESC = 408;
    public const int TEXT_TUTORIAL_REWARD_TITLE = 409;
    public const int TEXT_TUTORIAL_REWARD_LIST = 410;
    public const int TEXT_TUTORIAL_REWARD_NOTICE = 411;
    public const int TEXT_TUTORIAL_STEP_1 = 412;
    public const int TEXT_TUTORIAL_STEP_2 = 413;
    public const int TEXT_TUTORIAL_STEP_3 = 414;
    public const int TEXT_TUTORIAL_STEP_4 = 415;

    // Tutorial reward names (TEXT_TUTORIAL_REWARD_NAME_1 + i)
    public const int TEXT_TUTORIAL_REWARD_NAME_1 = 430;
    //   TEXT_TUTORIAL_REWARD_NAME_1 + 1 = 431: Silver
    //   TEXT_TUTORIAL_REWARD_NAME_1 + 2 = 432: General
    //   TEXT_TUTORIAL_REWARD_NAME_1 + 3 = 433: Item

    // Achievements (TEXT_ACHIEVEMENT_CATEGORY_1 + category - 1)
    public const int TEXT_ACHIEVEMENT = 450;
    /// <summary>
    /// Category c reads 451 + c - 1, so category 1 is 451 and category 4 is 454. 450 is the screen
    /// title, not category 0.
    /// </summary>
    public const int TEXT_ACHIEVEMENT_CATEGORY_1 = 451;
    //   TEXT_ACHIEVEMENT_CATEGORY_1 + 1 = 452: Battle
    //   TEXT_ACHIEVEMENT_CATEGORY_1 + 2 = 453: Collection
    //   TEXT_ACHIEVEMENT_CATEGORY_1 + 3 = 454: World

    // Account level
    public const int TEXT_ACCOUNT_UP_POPUP_TITLE = 470;
    /// <summary>
    /// The account level popup texts are 470 to 473.
    /// </summary>
    public const int TEXT_ACCOUNT_UP_LEVEL = 471;
    public const int TEXT_ACCOUNT_UP_COST = 472;
    public const int TEXT_ACCOUNT_UP_RESTORE_STAMINA = 473;

    // Abilities, full names (TEXT_SORT_TONG + ability)
    public const int TEXT_SORT_TONG = 500;
    //   TEXT_SORT_TONG + 1 = 501: Force
    //   TEXT_SORT_TONG + 2 = 502: Intellect
    //   TEXT_SORT_TONG + 3 = 503: Politics
    //   TEXT_SORT_TONG + 4 = 504: Charm

    // Abilities, short names
    public const int TEXT_SHORT_TONG = 510;
    /// <summary>
    /// The five short ability names, 510..514, are consecutive like the full names at 500..504, and
    /// each sits ten above the full name in the same position.
    /// </summary>
    public const int TEXT_SHORT_MU = 511;
    public const int TEXT_SHORT_JI = 512;
    public const int TEXT_SHORT_JUNG = 513;
    public const int TEXT_SHORT_MA = 514;

    // Unit classes (TEXT_CLASS_SOLDIER + class - 1)
    public const int TEXT_CLASS_SOLDIER = 520;
    //   TEXT_CLASS_SOLDIER + 1 = 521: Cavalry
    //   TEXT_CLASS_SOLDIER + 2 = 522: Archer
    //   TEXT_CLASS_SOLDIER + 3 = 523: Shield
    //   TEXT_CLASS_SOLDIER + 4 = 524: Siege
    //   TEXT_CLASS_SOLDIER + 5 = 525: Elite infantry
    //   TEXT_CLASS_SOLDIER + 6 = 526: Elite cavalry
    //   TEXT_CLASS_SOLDIER + 7 = 527: Elite archer
    //   TEXT_CLASS_SOLDIER + 8 = 528: Elite shield
    //   TEXT_CLASS_SOLDIER + 9 = 529: Cannon

    // Short class names
    public const int TEXT_SHORT_CLASS_SOLDIER = 535;
    /// <summary>
    /// Only the five base classes have short names (535..539). The offset from 535 is class - 1, so
    /// archer (3) reads 537.
    /// </summary>
    public const int TEXT_SHORT_CLASS_CAVALRY = 536;
    public const int TEXT_SHORT_CLASS_ARCHER = 537;
    public const int TEXT_SHORT_CLASS_CHOCO = 538;
    public const int TEXT_SHORT_CLASS_SIEGE = 539;

    // Classes a leader skill works on (TEXT_UNIT_CLASS_1 + useClass, 0 = every class)
    public const int TEXT_UNIT_CLASS_1 = 540;
    //   TEXT_UNIT_CLASS_1 + 1 = 541: Infantry
    //   TEXT_UNIT_CLASS_1 + 2 = 542: Cavalry
    //   TEXT_UNIT_CLASS_1 + 3 = 543: Archer
    //   TEXT_UNIT_CLASS_1 + 4 = 544: Shield
    //   TEXT_UNIT_CLASS_1 + 5 = 545: Siege
    //   TEXT_UNIT_CLASS_1 + 6 = 546: Elite infantry
    //   TEXT_UNIT_CLASS_1 + 7 = 547: Elite cavalry
    //   TEXT_UNIT_CLASS_1 + 8 = 548: Elite archer
    //   TEXT_UNIT_CLASS_1 + 9 = 549: Elite shield
    //   TEXT_UNIT_CLASS_1 + 10 = 550: Cannon

    // General list sorts (TEXT_NEW_SORT_1 + GlobalScript.SortBy*)
    public const int TEXT_NEW_SORT_1 = 560;
    //   TEXT_NEW_SORT_1 + 1 = 561: Max grade
    public const int TEXT_NEW_SORT_3 = 562;
    //   TEXT_NEW_SORT_3 + 1 = 563: Nation
    //   TEXT_NEW_SORT_3 + 2 = 564: Class
    //   TEXT_NEW_SORT_3 + 3 = 565: Level
    //   TEXT_NEW_SORT_3 + 4 = 566: Leadership
    //   TEXT_NEW_SORT_3 + 5 = 567: Force
    //   TEXT_NEW_SORT_3 + 6 = 568: Intellect
    //   TEXT_NEW_SORT_3 + 7 = 569: EXP given
    //   TEXT_NEW_SORT_3 + 8 = 570: Name
    public const int TEXT_SORT_TITLE = 571;
    /// <summary>
    /// The sort popup texts follow the sort names directly, at 571..576, so the sort name block
    /// ends at 570 (SortByName).
    /// </summary>
    public const int TEXT_SORT_UP = 572;
    public const int TEXT_SORT_DOWN = 573;
    public const int TEXT_SORT_GRADE = 574;
    public const int TEXT_SORT_LEVEL = 575;
    public const int TEXT_SORT_BUILD_UP = 576;

    // Unit status
    public const int TEXT_UNIT_ATTACK_POINT = 600;
    /// <summary>
    /// The unit status texts run from 600 to 620 without a gap.
    /// </summary>
    public const int TEXT_UNIT_MELEE_DEFENSE = 601;
    public const int TEXT_UNIT_RANGE_DEFENSE = 602;
    public const int TEXT_UNIT_SKILL_DEFENSE = 603;
    public const int TEXT_UNIT_MELE_DEFENSE_POINT = 604;
    public const int TEXT_UNIT_RANGE_DEFENSE_POINT = 605;
    public const int TEXT_UNIT_SKILL_DEFENSE_POINT = 606;
    public const int TEXT_TROOPS_POWER = 607;
    public const int TEXT_GENERAL_COST = 608;
    public const int TEXT_GENERAL_ABILITY_POINT = 609;
    public const int TEXT_REMAIN_POINT = 610;
    public const int TEXT_ABILITY_ADD_TITLE = 611;
    public const int TEXT_ABILITY_RESET_POINT = 612;
    public const int TEXT_RESET_GROW_POINT = 613;
    public const int TEXT_INFO_GENERAL_ABILITY = 614;
    public const int TEXT_INFO_GENERAL_COST = 615;
    public const int TEXT_INFO_ACTIVE_SKILL = 616;
    public const int TEXT_INFO_LEADER_SKILL = 617;
    public const int TEXT_NO_SPECIAL_SKILL = 618;
    public const int TEXT_FIELD_TITLE_GENERAL_INFO = 619;
    public const int TEXT_FIELD_GENERAL_INFO = 620;

    // Skills
    public const int TEXT_ACTIVE_SKILL = 650;
    /// <summary>
    /// The skill texts run from 650 to 664. The type, scale and range titles each start a block of
    /// their own at 680, 690 and 695.
    /// </summary>
    public const int TEXT_ACTIVE_SKILL_INFO = 651;
    public const int TEXT_ACTIVE_SKILL_TEXT = 652;
    public const int TEXT_LEADER_SKILL = 653;
    public const int TEXT_LEADER_SKILL_INFO = 654;
    public const int TEXT_LEADER_SKILL_TEXT = 655;
    public const int TEXT_ACTIVE_COMMENT_1 = 656;
    public const int TEXT_ACTIVE_COMMENT_2 = 657;
    public const int TEXT_ACTIVE_COMMENT_3 = 658;
    public const int TEXT_ACTIVE_COMMENT_4 = 659;
    public const int TEXT_GUIDE_LEADER_COMMENT_1 = 660;
    public const int TEXT_USE_SKILL = 661;
    public const int TEXT_NO_LEADER_SKILL = 662;
    public const int TEXT_NO_CONDITION_LEADER_SKILL = 663;
    public const int TEXT_DRAW_CLASS = 664;

    // Skill types (TEXT_ACTIVE_AKILLTYPE_1 + skillType)
    public const int TEXT_ACTIVE_AKILLTYPE_1 = 680;
    //   TEXT_ACTIVE_AKILLTYPE_1 + 1 = 681: State
    //   TEXT_ACTIVE_AKILLTYPE_1 + 2 = 682: Build-up
    //   TEXT_ACTIVE_AKILLTYPE_1 + 3 = 683: Recover
    //   TEXT_ACTIVE_AKILLTYPE_1 + 4 = 684: Defence
    //   TEXT_ACTIVE_AKILLTYPE_1 + 5 = 685: Environment
    //   TEXT_ACTIVE_AKILLTYPE_1 + 6 = 686: Move

    // Skill scales (TEXT_GUIDE_ACTIVE_SCALE_1 + skillScale)
    public const int TEXT_GUIDE_ACTIVE_SCALE_1 = 690;
    //   TEXT_GUIDE_ACTIVE_SCALE_1 + 1 = 691: Medium
    //   TEXT_GUIDE_ACTIVE_SCALE_1 + 2 = 692: Large
    //   TEXT_GUIDE_ACTIVE_SCALE_1 + 3 = 693: Special

    // Skill ranges (TEXT_RANGE_COMMENT_1 + rangeType)
    public const int TEXT_RANGE_COMMENT_1 = 695;
    //   TEXT_RANGE_COMMENT_1 + 1 = 696: Short
    //   TEXT_RANGE_COMMENT_1 + 2 = 697: Middle
    //   TEXT_RANGE_COMMENT_1 + 3 = 698: Long
    //   TEXT_RANGE_COMMENT_1 + 4 = 699: Whole field

    // Corps (general management)
    public const int TEXT_CORPS = 700;
    /// <summary>
    /// The corps texts run from 700 to 725 without a gap.
    /// </summary>
    public const int TEXT_CORP_GENERAL_MANAGEMENT = 701;
    public const int TEXT_CORP_GENERAL_BUILD_UP = 702;
    public const int TEXT_CORP_EQUIP_BUILD_UP = 703;
    public const int TEXT_CORP_CLASS_CHANGE = 704;
    public const int TEXT_CORP_SALE_GENERAL = 705;
    public const int TEXT_CORP_SALE_ITEM = 706;
    public const int TEXT_CORP_SELECTED_GENERAL = 707;
    public const int TEXT_CORP_LEVEL_INFO = 708;
    public const int TEXT_CORP_GRADE_INFO = 709;
    public const int TEXT_CORP_BUILD_UP_INFO = 710;
    public const int TEXT_CORP_GENERAL_LOCK = 711;
    public const int TEXT_CORP_GENERAL_UNLOCK = 712;
    public const int TEXT_CORP_ON_EQUIP = 713;
    public const int TEXT_CORP_ITEM_OFF_CONFIRM = 714;
    public const int TEXT_GENERAL_COMPOSE = 715;
    public const int TEXT_DONT_GENERAL_DESC = 716;
    public const int TEXT_SPEND_GENERAL = 717;
    public const int TEXT_NEED_SPEND_GENERAL_DESC = 718;
    public const int TEXT_NEED_SPEND_GENERAL_SELECT_DESC = 719;
    public const int TEXT_MAX_GRADE_BUILD_UP_TEXT = 720;
    public const int TEXT_SAME_GENERAL_BUILD_UP_TEXT = 721;
    public const int TEXT_GET_MAX_GRADE_GENERAL_EFFECT = 722;
    public const int TEXT_GET_SAME_GENERAL_EFFECT = 723;
    public const int TEXT_SALE_POPUP_TITLE = 724;
    public const int TEXT_SALE_POPUP_GET_MENT = 725;

    // Grow-up
    public const int TEXT_GROW_UP = 750;
    /// <summary>
    /// Grow-up texts are 750 to 754. The success levels start at 760 and are read as 760 + level,
    /// so the top level 2 is 762.
    /// </summary>
    public const int TEXT_GROW_UP_TITLE = 751;
    public const int TEXT_GROW_UP_CONFIRM = 752;
    public const int TEXT_GROW_SPEND_MONEY = 753;
    public const int TEXT_RESULT_GET_EXP = 754;

    // Grow-up results (TEXT_GROW_UP_SUCCESS + success level)
    public const int TEXT_GROW_UP_SUCCESS = 760;
    //   TEXT_GROW_UP_SUCCESS + 1 = 761: Great success
    //   TEXT_GROW_UP_SUCCESS + 2 = 762: Super success

    // Grade-up
    public const int TEXT_GRADE_UP = 770;
    /// <summary>
    /// Grade-up texts are 770 to 779.
    /// </summary>
    public const int TEXT_GRADE_UP_TITLE = 771;
    public const int TEXT_GRADE_UP_CONFIRM = 772;
    public const int TEXT_GRADE_UP_SUCCESS = 773;
    public const int TEXT_GRADE_UP_WARNING = 774;
    public const int TEXT_GRADE_UP_NO_MAX_LEVEL = 775;
    public const int TEXT_GRADE_UP_NO_MORE = 776;
    public const int TEXT_GRADE_UP_USE_CASH = 777;
    public const int TEXT_GRADE_UP_NO_USE_CASH = 778;
    public const int TEXT_NO_NEED_SPEND_EQUIP = 779;

    // Build-up
    public const int TEXT_BUILD_UP_TITLE = 800;
    /// <summary>
    /// Build-up texts are 800 to 810. The per-step material rows start at 820 and are read as 820 +
    /// step - 1, so step +9 is 828.
    /// </summary>
    public const int TEXT_BUILD_UP_CONFIRM = 801;
    public const int TEXT_BUILD_UP_SUCCESS = 802;
    public const int TEXT_BUILD_UP_FAIL = 803;
    public const int TEXT_BUILD_UP_SUCCESS_RATE = 804;
    public const int TEXT_BUILD_UP_HAVE_CNT = 805;
    public const int TEXT_BUILD_UP_NEED_CNT = 806;
    public const int TEXT_BUILD_UP_SPEND_INFO = 807;
    public const int TEXT_BUILD_UP_NO_MORE = 808;
    public const int TEXT_BUILD_UP_NEED_ITEM_CNT_TITLE = 809;
    public const int TEXT_ITEM_BUILD_UP_USE_CASH = 810;

    // Materials needed for each build-up step (TEXT_BUILD_UP_NEED_ITEM_CNT_1 + step - 1)
    public const int TEXT_BUILD_UP_NEED_ITEM_CNT_1 = 820;
    //   TEXT_BUILD_UP_NEED_ITEM_CNT_1 + 1 = 821: +2: 1 material
    //   TEXT_BUILD_UP_NEED_ITEM_CNT_1 + 2 = 822: +3: 2 materials
    //   TEXT_BUILD_UP_NEED_ITEM_CNT_1 + 3 = 823: +4: 2 materials
    //   TEXT_BUILD_UP_NEED_ITEM_CNT_1 + 4 = 824: +5: 3 materials
    //   TEXT_BUILD_UP_NEED_ITEM_CNT_1 + 5 = 825: +6: 3 materials
    //   TEXT_BUILD_UP_NEED_ITEM_CNT_1 + 6 = 826: +7: 4 materials
    //   TEXT_BUILD_UP_NEED_ITEM_CNT_1 + 7 = 827: +8: 4 materials
    //   TEXT_BUILD_UP_NEED_ITEM_CNT_1 + 8 = 828: +9: 5 materials

    // Class change
    public const int TEXT_CLASS_CHANGE_CONFIRM = 840;
    /// <summary>
    /// Class change texts are 840 to 850.
    /// </summary>
    public const int TEXT_CLASS_CHANGE_SUCCESS = 841;
    public const int TEXT_CLASS_CHANGE_FAIL = 842;
    public const int TEXT_CLASS_CHANGE_RATE = 843;
    public const int TEXT_CLASS_CHANGE_TRY = 844;
    public const int TEXT_CLASS_CHANGE_NO_GENERAL = 845;
    public const int TEXT_CLASS_CHANGE_NEED_SAME_GRADE = 846;
    public const int TEXT_CLASS_CHANGE_NO_MAX_GRADE_DESC = 847;
    public const int TEXT_CLASS_CHANGE_NO_NPC_DESC = 848;
    public const int TEXT_CLASS_CHANGE_POPUP_DESC_1 = 849;
    public const int TEXT_CLASS_CHANGE_POPUP_DESC_2 = 850;

    // Items: filter names (TEXT_ITEM_ALL + filter) and slot names (TEXT_ITEM_WEAPON + itemType)
    public const int TEXT_ITEM_ALL = 870;
    /// <summary>
    /// Filter f reads 870 + f, with 0 meaning all. Slot names start at 871 with the weapon, and
    /// TEXT_ITEM_WEAR at 875 follows the unnamed row 874.
    /// </summary>
    public const int TEXT_ITEM_WEAPON = 871;
    public const int TEXT_ITEM_SHIELD = 872;
    public const int TEXT_ITEM_VEHICLE = 873;
    //   TEXT_ITEM_VEHICLE + 1 = 874: Material
    public const int TEXT_ITEM_WEAR = 875;
    public const int TEXT_ITEM_WEAR_CONFIRM = 876;
    public const int TEXT_ITEM_WEAR_NOTICE = 877;
    public const int TEXT_ITEM_CHANGE = 878;
    public const int TEXT_ITEM_USED_EQUIP = 879;
    public const int TEXT_SUPPORT_FRIEND_START = 880;

    // Guide book item buttons (TEXT_ITEM_GUIDE_1 + i)
    public const int TEXT_ITEM_GUIDE_1 = 890;
    //   TEXT_ITEM_GUIDE_1 + 1 = 891: Armor
    //   TEXT_ITEM_GUIDE_1 + 2 = 892: Vehicles
    //   TEXT_ITEM_GUIDE_1 + 3 = 893: Materials
    //   TEXT_ITEM_GUIDE_1 + 4 = 894: Sets

    // Team formation
    public const int TEXT_TEAM_FORMATION = 900;
    /// <summary>
    /// Team formation texts are 900 to 915. The team position block at 930 is read as 930 +
    /// position, and its last row, the leader, is TEXT_TEAM_UNIT_5 = 934.
    /// </summary>
    public const int TEXT_TEAM_CHANGE = 901;
    public const int TEXT_TEAM_UNIT_COST = 902;
    public const int TEXT_TEAM_COST_OVER_DESC = 903;
    public const int TEXT_TEAM_USED_GENERAL = 904;
    public const int TEXT_TEAM_USED_GENERAL_DESC = 905;
    public const int TEXT_TEAM_SELECT_CHANGE = 906;
    public const int TEXT_TEAM_SELECT_CHANGE_DESC = 907;
    public const int TEXT_TEAM_SELECT_CHANGE_NOTICE = 908;
    public const int TEXT_TEAM_SELECT_CORPS = 909;
    public const int TEXT_TEAM_SELECT_NEW_CORPS = 910;
    public const int TEXT_FORMATION_COST_OK = 911;
    public const int TEXT_FORMATION_COST_NO = 912;
    public const int TEXT_FORMATION_COST_OVER = 913;
    public const int TEXT_MSG_CORP_EX_TITLE = 914;
    public const int TEXT_MSG_CORP_EX_DESC = 915;

    // Team positions (TEXT_TEAM_UNIT_1 + position; the fifth is the leader)
    public const int TEXT_TEAM_UNIT_1 = 930;
    //   TEXT_TEAM_UNIT_1 + 1 = 931: 2nd general
    //   TEXT_TEAM_UNIT_1 + 2 = 932: 3rd general
    //   TEXT_TEAM_UNIT_1 + 3 = 933: 4th general
    public const int TEXT_TEAM_UNIT_5 = 934;

    // Draw
    public const int TEXT_DRAW_GENERAL = 950;
    /// <summary>
    /// Draw texts are 950 to 968. The friend, free, cash and high buttons each use two consecutive
    /// ids.
    /// </summary>
    public const int TEXT_DRAW_10 = 951;
    public const int TEXT_DRAW_10_CONFIRM_DESC = 952;
    public const int TEXT_DRAW_FRIEND_BUTTON_1 = 953;
    public const int TEXT_DRAW_FRIEND_BUTTON_2 = 954;
    public const int TEXT_DRAW_FREE_BUTTON_1 = 955;
    public const int TEXT_DRAW_FREE_BUTTON_2 = 956;
    public const int TEXT_DRAW_CASH_BUTTON_1 = 957;
    public const int TEXT_DRAW_CASH_BUTTON_2 = 958;
    public const int TEXT_DRAW_HIGH_BUTTON_1 = 959;
    public const int TEXT_DRAW_HIGH_BUTTON_2 = 960;
    public const int TEXT_DRAW_HIGH_CONFIRM_DESC = 961;
    public const int TEXT_DRAW_HIGH_GRADE_GENERAL = 962;
    public const int TEXT_DRAW_HAVE_POINT = 963;
    public const int TEXT_DRAW_HAVE_POINT_CNT = 964;
    public const int TEXT_DRAW_CONTINUE = 965;
    public const int TEXT_DRAW_CONTINUE_PRICE = 966;
    public const int TEXT_DRAW_GET_GENERAL_LIST = 967;
    public const int TEXT_DRAW_IF_TOUCH_SHOW_DETAIL_INFO = 968;

    // Shop
    public const int TEXT_SHOP = 1000;
    /// <summary>
    /// Shop texts are 1000 to 1020. The pack prices start at 1030 and the premium benefit lines at
    /// 1040.
    /// </summary>
    public const int TEXT_SHOP_CASH_CHARGE = 1001;
    public const int TEXT_SHOP_CHARGE = 1002;
    public const int TEXT_SHOP_STAMINA = 1003;
    public const int TEXT_SHOP_CHARGE_STAMINA = 1004;
    public const int TEXT_SHOP_CHARGE_STAMINA_BY_FREE = 1005;
    public const int TEXT_SHOP_CHARGE_STAMINA_BY_FRIEND = 1006;
    public const int TEXT_SHOP_SLOT = 1007;
    public const int TEXT_SHOP_EXPANTION = 1008;
    public const int TEXT_SHOP_FRIEND_SLOT = 1009;
    public const int TEXT_SHOP_FRIEND_EXPANTION_TEXT = 1010;
    public const int TEXT_SHOP_FRIEND_EXPANTION_DESC = 1011;
    public const int TEXT_SHOP_PREMIUM = 1012;
    public const int TEXT_SHOP_PREMIUM_1 = 1013;
    public const int TEXT_SHOP_PREMIUM_BUY = 1014;
    public const int TEXT_SHOP_PREMIUM_BUY_CONFIRM_1 = 1015;
    public const int TEXT_SHOP_PREMIUM_BUY_CONFIRM_2 = 1016;
    public const int TEXT_SHOP_PREMIUM_BUY_CONFIRM_3 = 1017;
    public const int TEXT_SHOP_PREMIUM_ITEM = 1018;
    public const int TEXT_SHOP_PREMIUM_NOTICE = 1019;
    public const int TEXT_SHOP_PREMIUM_USED = 1020;

    // Gold pack prices, in shop slot order (TEXT_SHOP_CASH_PRICE_1 + slot)
    public const int TEXT_SHOP_CASH_PRICE_1 = 1030;
    /// <summary>
    /// Slot s, from 0 to 4, reads 1030 + s, so slot 2 is 1032, paired with PRODUCT_ID_3.
    /// </summary>
    public const int TEXT_SHOP_CASH_PRICE_2 = 1031;
    public const int TEXT_SHOP_CASH_PRICE_3 = 1032;
    public const int TEXT_SHOP_CASH_PRICE_4 = 1033;
    public const int TEXT_SHOP_CASH_PRICE_5 = 1034;

    // Premium benefits (TEXT_SHOP_PREMIUM_INFO_TEXT_1 + i)
    public const int TEXT_SHOP_PREMIUM_INFO_TEXT_1 = 1040;
    //   TEXT_SHOP_PREMIUM_INFO_TEXT_1 + 1 = 1041: More EXP from battles
    //   TEXT_SHOP_PREMIUM_INFO_TEXT_1 + 2 = 1042: Faster stamina recovery
    //   TEXT_SHOP_PREMIUM_INFO_TEXT_1 + 3 = 1043: One more free draw a day

    // Gold-use rewards
    public const int TEXT_CASH_REWARD_TITLE = 1050;
    /// <summary>
    /// Nine gold-use reward texts, 1052..1060, follow the title at 1050 and the next-reward line at
    /// 1051.
    /// </summary>
    public const int TEXT_NEXT_CASH_REWARD = 1051;
    public const int TEXT_CASH_REWARD_1 = 1052;
    public const int TEXT_CASH_REWARD_2 = 1053;
    public const int TEXT_CASH_REWARD_3 = 1054;
    public const int TEXT_CASH_REWARD_4 = 1055;
    public const int TEXT_CASH_REWARD_5 = 1056;
    public const int TEXT_CASH_REWARD_6 = 1057;
    public const int TEXT_CASH_REWARD_7 = 1058;
    public const int TEXT_CASH_REWARD_8 = 1059;
    public const int TEXT_CASH_REWARD_9 = 1060;

    // Missions
    public const int TEXT_MISSION_YEAR_SELECT = 1100;
    /// <summary>
    /// Mission texts are 1100 to 1109. The categories start at 1120, difficulties at 1130 and years
    /// at 1140, each in its own block of ten or more.
    /// </summary>
    public const int TEXT_MISSION_DIFFICULTY_SELECT = 1101;
    public const int TEXT_YEAR_CHANGE = 1102;
    public const int TEXT_MISSION_NORMAL_WEEK = 1103;
    public const int TEXT_MISSION_END_WEEK = 1104;
    public const int TEXT_MISSION_REWARD = 1105;
    public const int TEXT_RESULT_REWARD_CLEAR_TITLE = 1106;
    public const int TEXT_RESULT_REWARD_CLEAR_DESC = 1107;
    public const int TEXT_NATION_RANK = 1108;
    public const int TEXT_NATION_RANK_REWARD = 1109;

    // Mission categories (TEXT_MISSION_NORMAL + GlobalScript.MENU_MISSION_TYPE_*)
    public const int TEXT_MISSION_NORMAL = 1120;
    //   TEXT_MISSION_NORMAL + 1 = 1121: Special
    //   TEXT_MISSION_NORMAL + 2 = 1122: Secret
    //   TEXT_MISSION_NORMAL + 3 = 1123: Nation

    // Difficulties (TEXT_DIFFICULTY_1 + difficulty)
    public const int TEXT_DIFFICULTY_1 = 1130;
    //   TEXT_DIFFICULTY_1 + 1 = 1131: Normal
    //   TEXT_DIFFICULTY_1 + 2 = 1132: Hard

    // Year names, in year list order (TEXT_MISSION_YEAR_184 + index)
    public const int TEXT_MISSION_YEAR_184 = 1140;
    //   TEXT_MISSION_YEAR_184 + 1 = 1141: 190 Coalition against Dong Zhuo
    //   TEXT_MISSION_YEAR_184 + 2 = 1142: 194 Struggle for Xu Province
    //   TEXT_MISSION_YEAR_184 + 3 = 1143: 200 Battle of Guandu
    //   TEXT_MISSION_YEAR_184 + 4 = 1144: 205 Unification of the north
    //   TEXT_MISSION_YEAR_184 + 5 = 1145: 207 Three visits
    //   TEXT_MISSION_YEAR_184 + 6 = 1146: 208 Battle of Red Cliffs
    //   TEXT_MISSION_YEAR_184 + 7 = 1147: 211 Western campaign
    //   TEXT_MISSION_YEAR_184 + 8 = 1148: 218 Battle of Hanzhong
    //   TEXT_MISSION_YEAR_184 + 9 = 1149: 223 Three kingdoms
    //   TEXT_MISSION_YEAR_184 + 10 = 1150: 227 Northern expeditions
    //   TEXT_MISSION_YEAR_184 + 11 = 1151: 229 Wu's emperor
    //   TEXT_MISSION_YEAR_184 + 12 = 1152: 231 Qishan
    //   TEXT_MISSION_YEAR_184 + 13 = 1153: 249 Incident at Gaoping
    //   TEXT_MISSION_YEAR_184 + 14 = 1154: 258 Fall of Shu

    // Battle ready
    public const int TEXT_BATTLE_READY_TITLE = 1200;
    /// <summary>
    /// Battle-ready texts are 1200 to 1207. The retreat settings start at 1220 and end at
    /// TEXT_UNIT_RETURN_SETTING_5 = 1224, that is 1220 + 4.
    /// </summary>
    public const int TEXT_BATTLE_READY_START = 1201;
    public const int TEXT_BATTLE_READY_NO_BOSS = 1202;
    public const int TEXT_BATTLE_READY_NO_FRIEND_LEADER_SKILL = 1203;
    public const int TEXT_REPEAT_START = 1204;
    public const int TEXT_REPEAT_START_DESC = 1205;
    public const int TEXT_UNIT_RETURN = 1206;
    public const int TEXT_UNIT_RETURN_SETTING_TITLE = 1207;

    // Retreat settings (TEXT_UNIT_RETURN_SETTING_1 + i)
    public const int TEXT_UNIT_RETURN_SETTING_1 = 1220;
    //   TEXT_UNIT_RETURN_SETTING_1 + 1 = 1221: Retreat at 60% troops
    //   TEXT_UNIT_RETURN_SETTING_1 + 2 = 1222: Retreat at 40% troops
    //   TEXT_UNIT_RETURN_SETTING_1 + 3 = 1223: Retreat at 20% troops
    public const int TEXT_UNIT_RETURN_SETTING_5 = 1224;

    // Support friends
    public const int TEXT_SUPPORTER_LIST = 1240;
    /// <summary>
    /// Support friend texts are 1240 to 1249.
    /// </summary>
    public const int TEXT_FREE_SUPPORT_FRIEND = 1241;
    public const int TEXT_PAY_SUPPORT_FRIEND = 1242;
    public const int TEXT_PAY_SUPPORT_DESC = 1243;
    public const int TEXT_PAY_SUPPORT_FREE = 1244;
    public const int TEXT_SUPPORT_FRIEND_POINT = 1245;
    public const int TEXT_PAY_FRIEND_TITLE = 1246;
    public const int TEXT_PAY_FRIEND_CONFIRM = 1247;
    public const int TEXT_PAY_FRIEND_NONE_CASH = 1248;
    public const int TEXT_PAY_FRIEND_NONE_MONEY = 1249;

    // Battlefield
    public const int TEXT_FIELD_BATTLE_START = 1300;
    /// <summary>
    /// Battlefield texts run from 1300 to 1328 without a gap.
    /// </summary>
    public const int TEXT_FIELD_BATTLE_END = 1301;
    public const int TEXT_FIELD_BATTLE_STOP = 1302;
    public const int TEXT_FIELD_BATTLE_STOP_DESC = 1303;
    public const int TEXT_FIELD_STAGE_CLEAR = 1304;
    public const int TEXT_FIELD_STAGE_CLEAR_END_MENT = 1305;
    public const int TEXT_FIELD_DIE = 1306;
    public const int TEXT_FIELD_PLAYER_WIN = 1307;
    public const int TEXT_FIELD_SKILL_ACTIVATED = 1308;
    public const int TEXT_FIELD_SKILL_NO_REMAIN_CNT = 1309;
    public const int TEXT_FIELD_SKILL_NO_TARGET = 1310;
    public const int TEXT_FIELD_SKILL_TARGET_IN_SIGHT = 1311;
    public const int TEXT_FIELD_SKILL_TARGET_POSITION = 1312;
    public const int TEXT_FIELD_CONTINUE_TITLE = 1313;
    public const int TEXT_FIELD_CONTINUE_DESC = 1314;
    public const int TEXT_FIELD_CONTINUE_DESC_CHARGE_CASH = 1315;
    public const int TEXT_FIELD_CONTINUE_RETRY_BUTTON = 1316;
    public const int TEXT_COMMAND_AUTO = 1317;
    public const int TEXT_BATTLE_MESSAGE_TOTAL_AUTO = 1318;
    public const int TEXT_BATTLE_MESSAGE_TOTAL_MANUEL = 1319;
    public const int TEXT_BATTLE_MESSAGE_LEADER_ENABLE = 1320;
    public const int TEXT_BATTLE_MESSAGE_LEADER_DISABLE = 1321;
    public const int TEXT_BATTLE_MESSAGE_SKILL_ACTIVATE_1 = 1322;
    public const int TEXT_BATTLE_MESSAGE_SKILL_ACTIVATE_2 = 1323;
    public const int TEXT_BATTLE_MESSAGE_ENEMY_SKILL_USE_READY = 1324;
    public const int TEXT_BATTLE_MSG_UNIT_DIE = 1325;
    public const int TEXT_BATTLE_INFO_FIRST = 1326;
    public const int TEXT_BATTLE_INFO_BATTLE_INCOMING = 1327;
    public const int TEXT_BATTLE_INFO_BOSS_APPEAR = 1328;

    // Result
    public const int TEXT_RESULT_GET_MONEY = 1350;
    /// <summary>
    /// Result texts are 1350 to 1353.
    /// </summary>
    public const int TEXT_ADD_FRIEND_TITLE = 1351;
    public const int TEXT_ADD_FRIEND_DESC_1 = 1352;
    public const int TEXT_ADD_FRIEND_DESC_2 = 1353;

    // Friends and mail
    public const int TEXT_FRIEND = 1400;
    /// <summary>
    /// Friend and mail texts run from 1400 to 1428. The eight all-get reward lines occupy
    /// 1421..1428.
    /// </summary>
    public const int TEXT_FRIEND_MANAGE = 1401;
    public const int TEXT_FRIEND_ACCEPT = 1402;
    public const int TEXT_FRIEND_DENY = 1403;
    public const int TEXT_FRIEND_DEL = 1404;
    public const int TEXT_FRIEND_CANCEL = 1405;
    public const int TEXT_FRIEND_ACCEPT_CONFIRM = 1406;
    public const int TEXT_FRIEND_DESC_ACCEPT = 1407;
    public const int TEXT_FRIEND_DESC_CANCEL = 1408;
    public const int TEXT_FRIEND_DESC_DEL = 1409;
    public const int TEXT_FIND_ID_SEARCH = 1410;
    public const int TEXT_FIND_INPUT_ID = 1411;
    public const int TEXT_FIND_DESC_1 = 1412;
    public const int TEXT_FIND_ADD_FRIEND = 1413;
    public const int TEXT_FIND_ADD_OK = 1414;
    public const int TEXT_FIND_ADD_NONE = 1415;
    public const int TEXT_FIND_ADD_SUCCESS = 1416;
    public const int TEXT_MAIL_REWARD_NOTICE = 1417;
    public const int TEXT_MAIL_ALL_GET = 1418;
    public const int TEXT_MAIL_ALL_GET_CONFIRM_DESC = 1419;
    public const int TEXT_MAIL_ALL_GET_DESC_EX = 1420;
    public const int TEXT_MAIL_ALL_GET_REWARD_1 = 1421;
    public const int TEXT_MAIL_ALL_GET_REWARD_2 = 1422;
    public const int TEXT_MAIL_ALL_GET_REWARD_3 = 1423;
    public const int TEXT_MAIL_ALL_GET_REWARD_4 = 1424;
    public const int TEXT_MAIL_ALL_GET_REWARD_5 = 1425;
    public const int TEXT_MAIL_ALL_GET_REWARD_6 = 1426;
    public const int TEXT_MAIL_ALL_GET_REWARD_7 = 1427;
    public const int TEXT_MAIL_ALL_GET_REWARD_8 = 1428;

    // Friend menu slots (friend list, find, mail list in a row)
    public const int TEXT_FRIEND_LIST = 1440;
    /// <summary>
    /// Friend menu slot s reads 1440 + s: 0 is the list, 1 is find and 2 is mail.
    /// </summary>
    public const int TEXT_FRIEND_FIND = 1441;
    public const int TEXT_MAIL_LIST = 1442;

    // Mail types (TEXT_MAIL_TYPE_EVENT_REWARD + mailType - 1)
    public const int TEXT_MAIL_TYPE_EVENT_REWARD = 1450;
    //   TEXT_MAIL_TYPE_EVENT_REWARD + 1 = 1451: Friend
    //   TEXT_MAIL_TYPE_EVENT_REWARD + 2 = 1452: Achievement reward
    //   TEXT_MAIL_TYPE_EVENT_REWARD + 3 = 1453: Nation rank reward
    //   TEXT_MAIL_TYPE_EVENT_REWARD + 4 = 1454: World reward
    //   TEXT_MAIL_TYPE_EVENT_REWARD + 5 = 1455: Notice

    // Guide book
    public const int TEXT_GUIDE_BOOK = 1500;
    /// <summary>
    /// Guide book texts are 1500 to 1504.
    /// </summary>
    public const int TEXT_GUIDE_GENERAL = 1501;
    public const int TEXT_GUIDE_EQUIP = 1502;
    public const int TEXT_GUIDE_STRATAGY = 1503;
    public const int TEXT_GUIDE_LEADER = 1504;

    // Options
    public const int TEXT_OPTION = 1550;
    /// <summary>
    /// Seven option slots, 1551..1557, follow the 1550 title, so slot i (counting from 1) is 1550 +
    /// i.
    /// </summary>
    public const int TEXT_OPTION_SLOT_1 = 1551;
    public const int TEXT_OPTION_SLOT_2 = 1552;
    public const int TEXT_OPTION_SLOT_3 = 1553;
    public const int TEXT_OPTION_SLOT_4 = 1554;
    public const int TEXT_OPTION_SLOT_5 = 1555;
    public const int TEXT_OPTION_SLOT_6 = 1556;
    public const int TEXT_OPTION_SLOT_7 = 1557;

    // Help menu (TEXT_HELP_SLOT_1 + i)
    public const int TEXT_HELP_SLOT_1 = 1570;
    /// <summary>
    /// The three help slots are 1570 to 1572, read as 1570 + i.
    /// </summary>
    public const int TEXT_HELP_SLOT_2 = 1571;
    public const int TEXT_HELP_SLOT_3 = 1572;

    // Help pages (TEXT_OPTION_HELP_NAME_1 + i, TEXT_OPTION_HELP_TEXT_1 + i; 35 are listed)
    public const int TEXT_OPTION_HELP_NAME_1 = 1600;
    /// <summary>
    /// Help page i, counting from 0, uses name 1600 + i and text 1650 + i. The two blocks are fifty
    /// apart, so a page's name and text always differ by 50: page 9 is 1609 and 1659.
    /// </summary>
    public const int TEXT_OPTION_HELP_NAME_2 = 1601;
    public const int TEXT_OPTION_HELP_NAME_3 = 1602;
    public const int TEXT_OPTION_HELP_NAME_4 = 1603;
    public const int TEXT_OPTION_HELP_NAME_5 = 1604;
    public const int TEXT_OPTION_HELP_NAME_6 = 1605;
    public const int TEXT_OPTION_HELP_NAME_7 = 1606;
    public const int TEXT_OPTION_HELP_NAME_8 = 1607;
    public const int TEXT_OPTION_HELP_NAME_9 = 1608;
    public const int TEXT_OPTION_HELP_NAME_10 = 1609;
    public const int TEXT_OPTION_HELP_NAME_11 = 1610;
    public const int TEXT_OPTION_HELP_NAME_12 = 1611;
    public const int TEXT_OPTION_HELP_NAME_13 = 1612;
    public const int TEXT_OPTION_HELP_NAME_14 = 1613;
    public const int TEXT_OPTION_HELP_NAME_15 = 1614;
    public const int TEXT_OPTION_HELP_NAME_16 = 1615;
    public const int TEXT_OPTION_HELP_NAME_17 = 1616;
    public const int TEXT_OPTION_HELP_NAME_18 = 1617;
    public const int TEXT_OPTION_HELP_NAME_19 = 1618;
    public const int TEXT_OPTION_HELP_NAME_20 = 1619;
    public const int TEXT_OPTION_HELP_NAME_21 = 1620;
    public const int TEXT_OPTION_HELP_NAME_22 = 1621;
    public const int TEXT_OPTION_HELP_NAME_23 = 1622;
    public const int TEXT_OPTION_HELP_NAME_24 = 1623;
    public const int TEXT_OPTION_HELP_NAME_25 = 1624;
    public const int TEXT_OPTION_HELP_NAME_26 = 1625;
    public const int TEXT_OPTION_HELP_NAME_27 = 1626;
    public const int TEXT_OPTION_HELP_NAME_28 = 1627;
    public const int TEXT_OPTION_HELP_NAME_29 = 1628;
    public const int TEXT_OPTION_HELP_NAME_30 = 1629;
    public const int TEXT_OPTION_HELP_NAME_31 = 1630;
    public const int TEXT_OPTION_HELP_NAME_32 = 1631;
    public const int TEXT_OPTION_HELP_NAME_33 = 1632;
    public const int TEXT_OPTION_HELP_NAME_34 = 1633;
    public const int TEXT_OPTION_HELP_NAME_35 = 1634;
    public const int TEXT_OPTION_HELP_NAME_36 = 1635;
    /// <summary>
    /// The help texts start at 1650 and use the same page index as the names above.
    /// </summary>
    public const int TEXT_OPTION_HELP_TEXT_1 = 1650;
    public const int TEXT_OPTION_HELP_TEXT_2 = 1651;
    public const int TEXT_OPTION_HELP_TEXT_3 = 1652;
    public const int TEXT_OPTION_HELP_TEXT_4 = 1653;
    public const int TEXT_OPTION_HELP_TEXT_5 = 1654;
    public const int TEXT_OPTION_HELP_TEXT_6 = 1655;
    public const int TEXT_OPTION_HELP_TEXT_7 = 1656;
    public const int TEXT_OPTION_HELP_TEXT_8 = 1657;
    public const int TEXT_OPTION_HELP_TEXT_9 = 1658;
    public const int TEXT_OPTION_HELP_TEXT_10 = 1659;
    public const int TEXT_OPTION_HELP_TEXT_11 = 1660;
    public const int TEXT_OPTION_HELP_TEXT_12 = 1661;
    public const int TEXT_OPTION_HELP_TEXT_13 = 1662;
    public const int TEXT_OPTION_HELP_TEXT_14 = 1663;
    public const int TEXT_OPTION_HELP_TEXT_15 = 1664;
    public const int TEXT_OPTION_HELP_TEXT_16 = 1665;
    public const int TEXT_OPTION_HELP_TEXT_17 = 1666;
    public const int TEXT_OPTION_HELP_TEXT_18 = 1667;
    public const int TEXT_OPTION_HELP_TEXT_19 = 1668;
    public const int TEXT_OPTION_HELP_TEXT_20 = 1669;
    public const int TEXT_OPTION_HELP_TEXT_21 = 1670;
    public const int TEXT_OPTION_HELP_TEXT_22 = 1671;
    public const int TEXT_OPTION_HELP_TEXT_23 = 1672;
    public const int TEXT_OPTION_HELP_TEXT_24 = 1673;
    public const int TEXT_OPTION_HELP_TEXT_25 = 1674;
    public const int TEXT_OPTION_HELP_TEXT_26 = 1675;
    public const int TEXT_OPTION_HELP_TEXT_27 = 1676;
    public const int TEXT_OPTION_HELP_TEXT_28 = 1677;
    public const int TEXT_OPTION_HELP_TEXT_29 = 1678;
    public const int TEXT_OPTION_HELP_TEXT_30 = 1679;
    public const int TEXT_OPTION_HELP_TEXT_31 = 1680;
    public const int TEXT_OPTION_HELP_TEXT_32 = 1681;
    public const int TEXT_OPTION_HELP_TEXT_33 = 1682;
    public const int TEXT_OPTION_HELP_TEXT_34 = 1683;
    public const int TEXT_OPTION_HELP_TEXT_35 = 1684;
    /// <summary>
    /// The last help text, 1685, pairs with name 1635.
    /// </summary>
    public const int TEXT_OPTION_HELP_TEXT_36 = 1685;

    // Game rule pages (TEXT_OPTION_GAME_RULE_NAME_1 + i, TEXT_OPTION_GAME_RULE_TEXT_1 + i)
    public const int TEXT_OPTION_GAME_RULE_NAME_1 = 1700;
    //   TEXT_OPTION_GAME_RULE_NAME_1 + 1 = 1701: Castles
    //   TEXT_OPTION_GAME_RULE_NAME_1 + 2 = 1702: Attack
    //   TEXT_OPTION_GAME_RULE_NAME_1 + 3 = 1703: Defence
    //   TEXT_OPTION_GAME_RULE_NAME_1 + 4 = 1704: Reinforcement
    //   TEXT_OPTION_GAME_RULE_NAME_1 + 5 = 1705: Internal affairs
    //   TEXT_OPTION_GAME_RULE_NAME_1 + 6 = 1706: Officers
    //   TEXT_OPTION_GAME_RULE_NAME_1 + 7 = 1707: Rank points
    //   TEXT_OPTION_GAME_RULE_NAME_1 + 8 = 1708: Stipend
    //   TEXT_OPTION_GAME_RULE_NAME_1 + 9 = 1709: Nation change
    //   TEXT_OPTION_GAME_RULE_NAME_1 + 10 = 1710: Board
    //   TEXT_OPTION_GAME_RULE_NAME_1 + 11 = 1711: Friendly match
    public const int TEXT_OPTION_GAME_RULE_TEXT_1 = 1720;
    //   TEXT_OPTION_GAME_RULE_TEXT_1 + 1 = 1721: Each castle belongs to a nation or is neutral.
    //   TEXT_OPTION_GAME_RULE_TEXT_1 + 2 = 1722: Send your corps to attack an enemy castle next to your nation.
    //   TEXT_OPTION_GAME_RULE_TEXT_1 + 3 = 1723: Post corps in your castles to defend them.
    //   TEXT_OPTION_GAME_RULE_TEXT_1 + 4 = 1724: Ask for help; friends of your nation can send corps.
    //   TEXT_OPTION_GAME_RULE_TEXT_1 + 5 = 1725: Develop your castles with internal affairs.
    //   TEXT_OPTION_GAME_RULE_TEXT_1 + 6 = 1726: The nation's officers are chosen by rank.
    //   TEXT_OPTION_GAME_RULE_TEXT_1 + 7 = 1727: Battles in the world war give rank points.
    //   TEXT_OPTION_GAME_RULE_TEXT_1 + 8 = 1728: Collect a daily stipend from your nation.
    //   TEXT_OPTION_GAME_RULE_TEXT_1 + 9 = 1729: You can change nation, but your rank is reset.
    //   TEXT_OPTION_GAME_RULE_TEXT_1 + 10 = 1730: Talk with the players of your nation on the board.
    //   TEXT_OPTION_GAME_RULE_TEXT_1 + 11 = 1731: Practise against another player without losing anything.

    // Information pages (TEXT_OPTION_INFO_NAME_1 + i, TEXT_OPTION_INFO_TEXT_1 + i)
    public const int TEXT_OPTION_INFO_NAME_1 = 1740;
    //   TEXT_OPTION_INFO_NAME_1 + 1 = 1741: Privacy
    //   TEXT_OPTION_INFO_NAME_1 + 2 = 1742: Payments
    //   TEXT_OPTION_INFO_NAME_1 + 3 = 1743: Account
    //   TEXT_OPTION_INFO_NAME_1 + 4 = 1744: Version
    //   TEXT_OPTION_INFO_NAME_1 + 5 = 1745: Credits
    //   TEXT_OPTION_INFO_NAME_1 + 6 = 1746: Contact
    public const int TEXT_OPTION_INFO_TEXT_1 = 1750;
    //   TEXT_OPTION_INFO_TEXT_1 + 1 = 1751: Only your nickname and game records are kept.
    //   TEXT_OPTION_INFO_TEXT_1 + 2 = 1752: Gold bought in the shop cannot be refunded once used.
    //   TEXT_OPTION_INFO_TEXT_1 + 3 = 1753: Set a password to recover your account on another device.
    //   TEXT_OPTION_INFO_TEXT_1 + 4 = 1754: Game client version information.
    //   TEXT_OPTION_INFO_TEXT_1 + 5 = 1755: Made by the development team.
    //   TEXT_OPTION_INFO_TEXT_1 + 6 = 1756: Use Contact support in the options to reach us.

    // Nation rank (mission menu)
    public const int TEXT_NATION_RANK_NOTICE = 1800;
    /// <summary>
    /// Nation rank texts are 1800 to 1805. The row heads start at 1810 and are read as 1810 + i, so
    /// the tenth row is 1819.
    /// </summary>
    public const int TEXT_NATION_CURRENT = 1801;
    public const int TEXT_NATION_RANK_POINT = 1802;
    public const int TEXT_NATION_TITLE_RANK = 1803;
    public const int TEXT_NATION_TITLE_RANK_REWARD = 1804;
    public const int TEXT_NATION_WILL_GET_INFO = 1805;

    // Rank row heads (TEXT_NATION_RANK_HEAD_1 + i)
    public const int TEXT_NATION_RANK_HEAD_1 = 1810;
    //   TEXT_NATION_RANK_HEAD_1 + 1 = 1811: 2nd
    //   TEXT_NATION_RANK_HEAD_1 + 2 = 1812: 3rd
    //   TEXT_NATION_RANK_HEAD_1 + 3 = 1813: 4th
    //   TEXT_NATION_RANK_HEAD_1 + 4 = 1814: 5th
    //   TEXT_NATION_RANK_HEAD_1 + 5 = 1815: 6th
    //   TEXT_NATION_RANK_HEAD_1 + 6 = 1816: 7th
    //   TEXT_NATION_RANK_HEAD_1 + 7 = 1817: 8th
    //   TEXT_NATION_RANK_HEAD_1 + 8 = 1818: 9th
    //   TEXT_NATION_RANK_HEAD_1 + 9 = 1819: 10th

    // World: hub slots, in slot order (TEXT_WORLD_BOARD + slot)
    public const int TEXT_WORLD_BOARD = 1900;
    /// <summary>
    /// World hub slot s reads 1900 + s: board 0, map 1, ranks 2, record 3 and friendly battle 4.
    /// </summary>
    public const int TEXT_WORLD_MAP = 1901;
    public const int TEXT_WORLD_RANK_LIST = 1902;
    public const int TEXT_WORLD_BATTLE_RECORD = 1903;
    public const int TEXT_WORLD_FRIEND_BATTLE = 1904;

    // World: general
    public const int TEXT_WORLD = 1910;
    /// <summary>
    /// General world texts run from 1910 to 1928 without a gap.
    /// </summary>
    public const int TEXT_WORLD_UNION = 1911;
    public const int TEXT_WORLD_HELP = 1912;
    public const int TEXT_WORLD_DETAIL = 1913;
    public const int TEXT_WORLD_WIN = 1914;
    public const int TEXT_WORLD_LOSE = 1915;
    public const int TEXT_WORLD_ATTACK = 1916;
    public const int TEXT_WORLD_DEFENSE = 1917;
    public const int TEXT_WORLD_WRITE = 1918;
    public const int TEXT_WORLD_MATCH_USER = 1919;
    public const int TEXT_WORLD_YELLOW_CAP_ENEMY = 1920;
    public const int TEXT_WORLD_BATTLE_RESULT = 1921;
    public const int TEXT_WORLD_FRIENDLY_BATTLE_RESULT = 1922;
    public const int TEXT_WORLD_NETWORK_DEFENSE_TIME_OVER = 1923;
    public const int TEXT_WORLD_AI_SET_1 = 1924;
    public const int TEXT_WORLD_GAIN_STIPEND_SUCCESS = 1925;
    public const int TEXT_WORLD_GET_DAY_PAY = 1926;
    public const int TEXT_WORLD_OCUPPY_INFO_1 = 1927;
    public const int TEXT_WORLD_OCUPPY_INFO_2 = 1928;

    // World: nation choice and change
    public const int TEXT_WORLD_NATION_SELECT = 1940;
    /// <summary>
    /// Nation choice and change texts are 1940 to 1946.
    /// </summary>
    public const int TEXT_WORLD_NATION_SELECT_DESC = 1941;
    public const int TEXT_WORLD_NATION_SELECT_NOTICE_1 = 1942;
    public const int TEXT_WORLD_NATION_SELECT_NOTICE_2 = 1943;
    public const int TEXT_WORLD_NATION_CHANGE = 1944;
    public const int TEXT_WORLD_NATION_CHANGE_CONFIRM_DESC = 1945;
    public const int TEXT_WORLD_NATION_BY = 1946;

    // World: board
    public const int TEXT_WORLD_BOARD_WRITE = 1960;
    /// <summary>
    /// World board texts are 1960 to 1965.
    /// </summary>
    public const int TEXT_WORLD_BOARD_SHORT = 1961;
    public const int TEXT_WORLD_BOARD_MAX_INPUT_CNT = 1962;
    public const int TEXT_WORLD_BOARD_USE_GOLD = 1963;
    public const int TEXT_WORLD_BOARD_USE_SILVER = 1964;
    public const int TEXT_WORLD_BOARD_DONT_OTHER_NATION = 1965;

    // World: states (regions), in region order (TEXT_WORLD_STATE_1 + region - 1)
    public const int TEXT_WORLD_STATE_1 = 1980;
    /// <summary>
    /// Region r, counting from 1, reads 1980 + r - 1, so region 1 is 1980 and region 14 is 1993.
    /// </summary>
    public const int TEXT_WORLD_STATE_2 = 1981;
    public const int TEXT_WORLD_STATE_3 = 1982;
    public const int TEXT_WORLD_STATE_4 = 1983;
    public const int TEXT_WORLD_STATE_5 = 1984;
    public const int TEXT_WORLD_STATE_6 = 1985;
    public const int TEXT_WORLD_STATE_7 = 1986;
    public const int TEXT_WORLD_STATE_8 = 1987;
    public const int TEXT_WORLD_STATE_9 = 1988;
    public const int TEXT_WORLD_STATE_10 = 1989;
    public const int TEXT_WORLD_STATE_11 = 1990;
    public const int TEXT_WORLD_STATE_12 = 1991;
    public const int TEXT_WORLD_STATE_13 = 1992;
    public const int TEXT_WORLD_STATE_14 = 1993;

    // World: state map and castles
    public const int TEXT_WORLD_STATE_OCCUPY_INFO = 2000;
    /// <summary>
    /// State map and castle texts run from 2000 to 2030 without a gap.
    /// </summary>
    public const int TEXT_WORLD_STATE_RECORD = 2001;
    public const int TEXT_WORLD_CURRENT_STATE = 2002;
    public const int TEXT_WORLD_CAPITAL_CASTLE = 2003;
    public const int TEXT_WORLD_OUR_CASTLE = 2004;
    public const int TEXT_WORLD_ENEMY_CASTLE = 2005;
    public const int TEXT_WORLD_OCCUPYING = 2006;
    public const int TEXT_WORLD_CASTLE_INFO = 2007;
    public const int TEXT_WORLD_CASTLE_DETAIL_INFO_TITLE = 2008;
    public const int TEXT_WORLD_CASTLE_DETAIL_INFO_POST = 2009;
    public const int TEXT_WORLD_CASTLE_ATTACKER_NAME = 2010;
    public const int TEXT_WORLD_CASTLE_ATTACKING = 2011;
    public const int TEXT_WORLD_CASTLE_DEFENDING = 2012;
    public const int TEXT_WORLD_CASTLE_BATTLE = 2013;
    public const int TEXT_WORLD_CASTLE_BATTLE_READY_TIME = 2014;
    public const int TEXT_WORLD_CASTLE_DEFENSE_CNT = 2015;
    public const int TEXT_WORLD_CASTLE_SUB_DEFENSE_CNT = 2016;
    public const int TEXT_WORLD_CASTLE_DEFENSE_CORPS = 2017;
    public const int TEXT_WORLD_MY_DEFENSE_UNIT_POSITION = 2018;
    public const int TEXT_WORLD_POST_MY_CORPS = 2019;
    public const int TEXT_WORLD_CALL_HELP_CORPS = 2020;
    public const int TEXT_WORLD_MY_RECALL_CORPS_CNT = 2021;
    public const int TEXT_WORLD_DEFENSE_POST_SUCCESS = 2022;
    public const int TEXT_WORLD_DEFENSE_POST_HELP_CORPS_SUCCESS = 2023;
    public const int TEXT_WORLD_DEFENSE_RECORD = 2024;
    public const int TEXT_WORLD_DEFENSE_GAIN_RANK_POINT = 2025;
    public const int TEXT_WORLD_DEFENSE_GAIN_RANK_POINT_DESC = 2026;
    public const int TEXT_WORLD_TEAM_FORMATION = 2027;
    public const int TEXT_WORLD_TEAM_FORMATION_ERROR = 2028;
    public const int TEXT_WORLD_TEAM_FORMATION_ERROR_DESC = 2029;
    public const int TEXT_WORLD_TEAM_FORMATION_NEED_SAME_NATION = 2030;

    // World: ranks
    public const int TEXT_WORLD_RANK = 2050;
    /// <summary>
    /// World rank texts are 2050 to 2061.
    /// </summary>
    public const int TEXT_WORLD_RANK_DESC = 2051;
    public const int TEXT_WORLD_RANK_INFO = 2052;
    public const int TEXT_WORLD_RANK_STATE = 2053;
    public const int TEXT_WORLD_RANK_TOTAL = 2054;
    public const int TEXT_WORLD_RANK_WEEK = 2055;
    public const int TEXT_WORLD_RANK_POINT = 2056;
    public const int TEXT_WORLD_RANK_POSITION = 2057;
    public const int TEXT_WORLD_RANK_MY_POSITION = 2058;
    public const int TEXT_WORLD_MY_RANK = 2059;
    public const int TEXT_WORLD_MY_RANK_NAME = 2060;
    public const int TEXT_WORLD_MY_RANK_POINT_STATE = 2061;

    // World: internal affairs
    public const int TEXT_WORLD_AFFAIRS = 2070;
    /// <summary>
    /// Affairs texts are 2070 to 2078. The per-affair blocks below start ten apart (2080, 2090,
    /// 2100, 2110) and are each read as the block's first id plus an offset.
    /// </summary>
    public const int TEXT_WORLD_AFFARIS_START = 2071;
    public const int TEXT_WORLD_CASH_AFFARIS_START = 2072;
    public const int TEXT_WORLD_CASTLE_AFFAIRS_TITLE = 2073;
    public const int TEXT_WORLD_AFFAIRS_SUCCESS = 2074;
    public const int TEXT_WORLD_AFFAIRS_MAX_LEVEL_DESC = 2075;
    public const int TEXT_WORLD_AFFAIRS_CONFIRM_DESC_1 = 2076;
    public const int TEXT_WORLD_AFFAIRS_CONFIRM_DESC_2 = 2077;
    public const int TEXT_WORLD_AFFAIRS_CONFIRM_DESC_3 = 2078;

    // Affairs (TEXT_WORLD_CASTLE_AFFAIRS_1 + affair)
    public const int TEXT_WORLD_CASTLE_AFFAIRS_1 = 2080;
    //   TEXT_WORLD_CASTLE_AFFAIRS_1 + 1 = 2081: Commerce
    //   TEXT_WORLD_CASTLE_AFFAIRS_1 + 2 = 2082: Walls
    //   TEXT_WORLD_CASTLE_AFFAIRS_1 + 3 = 2083: Order
    //   TEXT_WORLD_CASTLE_AFFAIRS_1 + 4 = 2084: Training

    // Affair descriptions (TEXT_WORLD_AFFARIS_DESC_1 + affair)
    public const int TEXT_WORLD_AFFARIS_DESC_1 = 2090;
    //   TEXT_WORLD_AFFARIS_DESC_1 + 1 = 2091: Commerce raises the castle's silver.
    //   TEXT_WORLD_AFFARIS_DESC_1 + 2 = 2092: Walls raise the castle's defence.
    //   TEXT_WORLD_AFFARIS_DESC_1 + 3 = 2093: Order keeps the castle calm.
    //   TEXT_WORLD_AFFARIS_DESC_1 + 4 = 2094: Training raises the garrison's strength.

    // Material item of each affair (TEXT_WORLD_AFFAIRS_NEED_ITEM_CATEGORY_1 + affair)
    public const int TEXT_WORLD_AFFAIRS_NEED_ITEM_CATEGORY_1 = 2100;
    //   TEXT_WORLD_AFFAIRS_NEED_ITEM_CATEGORY_1 + 1 = 2101: Goods
    //   TEXT_WORLD_AFFAIRS_NEED_ITEM_CATEGORY_1 + 2 = 2102: Stone
    //   TEXT_WORLD_AFFAIRS_NEED_ITEM_CATEGORY_1 + 3 = 2103: Edicts
    //   TEXT_WORLD_AFFAIRS_NEED_ITEM_CATEGORY_1 + 4 = 2104: Drill books

    // Material of each nation (TEXT_WORLD_AFFAIRS_NEED_ITEM_NATION_1 + nation)
    public const int TEXT_WORLD_AFFAIRS_NEED_ITEM_NATION_1 = 2110;
    //   TEXT_WORLD_AFFAIRS_NEED_ITEM_NATION_1 + 1 = 2111: Shu seal
    //   TEXT_WORLD_AFFAIRS_NEED_ITEM_NATION_1 + 2 = 2112: Wu seal
    //   TEXT_WORLD_AFFAIRS_NEED_ITEM_NATION_1 + 3 = 2113: Han seal
    //   TEXT_WORLD_AFFAIRS_NEED_ITEM_NATION_1 + 4 = 2114: Gongsun seal
}
