/*
 * Holds the client's shared game state in one object reached through Instance: static data tables
 * for generals, items, skills, missions, castles and accounts, plus values and lists filled from
 * network replies, such as owned units, items, mail, friends, quest clears and world-map data.
 * Every field is public and starts empty or zero, so other code fills and reads it directly.
 * List-backed tables are searched front to back and return the first match or a fixed fallback.
 * Some dictionary reads check the key first, others index directly and throw KeyNotFoundException
 * for a missing key. The sort methods reorder the shared lists in place.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 전역 변수 및 함수 매니저
/// </summary>
public class GlobalManager
{
    /// <summary>
    /// The constructor sets test_ to zero, and no method shown here reads it.
    /// </summary>
    public int test_;
    /// <summary>
    /// These plain int and long fields have no initializer, so C# starts them at zero until other
    /// code stores values in them.
    /// </summary>
    public int networkGeneralGrowUpLevel_g;
    public int networkGeneralGrowUpExp_g;
    public int networkGeneralGrowUpSuccessType_g;
    public int networkGeneralGrowUpSameGeneralCnt_g;
    public int networkGeneralGrowUpMaxGradeExceptionGeneralCnt_g;
    public long networkFindFriendUId_g;
    public int networkGainCash_g;
    public int networkGainMoney_g;
    public int networkGainFriendPoint_g;
    public int networkGainDraw_g;
    public int networkGainItemCnt_g;
    public int networkGainGeneralCnt_g;
    public int networkGainFreeStaminaCnt_g;
    public int networkGainHighDrawCnt_g;
    public int networkGainItemCintamaniCnt_g;
    /// <summary>
    /// GetAccountMaxCost adds 100 when this is above zero, and GetAccountWorldMaxCost adds 150
    /// instead of 50. Zero or a negative value gives the lower figures.
    /// </summary>
    public int premiumRemainTimes_g;
    public long lastBattleId_g;
    public long prevBattleId_g;
    public long lastChronologyId_g;
    public long prevChronologyId_g;
    public int totalWorldBoardCnt_g;
    public int currentPageWorldBoardCnt_g;
    public int worldCastleStateId_g;
    public int worldCastleStateNation_g;
    /// <summary>
    /// Bool fields with no initializer start as false.
    /// </summary>
    public bool bAllGetState_;
    public bool bItemDelState_g;
    public bool bComeBackState_g;
    public int networkMissionType_g;
    public bool bNetworkLoginReadyState_g;
    /// <summary>
    /// Keyed by text id. GetLocalText returns "none" for an id that is not present, and
    /// GetClassShortName reads its labels through GetLocalText.
    /// </summary>
    public Dictionary<int, string> localizeTextTable_g = new Dictionary<int, string>();
    /// <summary>
    /// A list, not a dictionary, so every GetGeneral* lookup scans it from index 0 and answers with
    /// the first entry whose id_ matches. SortGeneralTableListByGrade reorders it in place, which
    /// changes scan order but not which id a lookup finds, unless ids repeat.
    /// </summary>
    public List<GeneralInfo> generalTable_g = new List<GeneralInfo>();
    /// <summary>
    /// GetSetItemSpec ignores the keys here. It walks the values and matches each set on its
    /// ordered triple of compositionItemIds_.
    /// </summary>
    public Dictionary<int, ItemSetInfo> itemSetTable_g = new Dictionary<int, ItemSetInfo>();
    /// <summary>
    /// Keyed by item id. GetItemInfo, GetItemInfoGuide and GetItemSpec test ContainsKey first.
    /// GetItemName, GetItemEffectId and GetItemIconFileName index directly, so an unknown id throws
    /// KeyNotFoundException there.
    /// </summary>
    public Dictionary<int, ItemInfo> itemTable_g = new Dictionary<int, ItemInfo>();
    /// <summary>
    /// This table and the two below are keyed by level and hold per-grade arrays that are read at
    /// grade - 1. Grade 1 reads element 0, and a missing level key throws.
    /// </summary>
    public Dictionary<int, GeneralGiveExpInfo> generalGiveExpTable_g = new Dictionary<int, GeneralGiveExpInfo>();
    public Dictionary<int, GrowUpSpendMoneyInfo> growUpSpendMoneyTable_g = new Dictionary<int, GrowUpSpendMoneyInfo>();
    public Dictionary<int, GeneralNeedExpInfo> generalNeedExpTable_g = new Dictionary<int, GeneralNeedExpInfo>();
    /// <summary>
    /// Keyed by account level and read without a key check by every GetAccount* method.
    /// </summary>
    public Dictionary<int, AccountInfo> accountTable_g = new Dictionary<int, AccountInfo>();
    public Dictionary<int, AchievementInfo> achievementTable_g = new Dictionary<int, AchievementInfo>();
    /// <summary>
    /// GetOccupyCastleCnt reads keys 1 through 49, and the capital lookups read keys 1 through
    /// Count. Both expect the keys to run without gaps from 1.
    /// </summary>
    public Dictionary<int, CastleInfo> castleTable_g = new Dictionary<int, CastleInfo>();
    public Dictionary<int, WorldNationRankInfo> worldNationRankTable_g = new Dictionary<int, WorldNationRankInfo>();
    /// <summary>
    /// Scanned linearly. Several lookups match only a prefix of type, year, episode, stage and
    /// level, so the first row in list order answers a partial match.
    /// </summary>
    public List<MissionInfo> missionTable_g = new List<MissionInfo>();
    public List<NPCInfo> npcTable_g = new List<NPCInfo>();
    public List<LeaderSkillInfo> leaderSkillTable_g = new List<LeaderSkillInfo>();
    public List<ActiveSkillInfo> activeSkillTable_g = new List<ActiveSkillInfo>();
    public List<BuildingInfo> buildingTable_g = new List<BuildingInfo>();
    public List<GeneralBoostInfo> networkGeneralTenBoostList_g = new List<GeneralBoostInfo>();
    /// <summary>
    /// Only the keys matter: IsBlockWord tests whether a key is present and never reads the stored
    /// values.
    /// </summary>
    public Dictionary<string, string> blockWordTable_g = new Dictionary<string, string>();
    /// <summary>
    /// The four clear lists are scanned by questId_. A quest counts as cleared as soon as any entry
    /// matches, so repeated entries change nothing.
    /// </summary>
    public List<QuestInfo> networkNormalQuestClearList_g = new List<QuestInfo>();
    public List<QuestInfo> networkSpecialQuestClearList_g = new List<QuestInfo>();
    public List<QuestInfo> networkSecretQuestClearList_g = new List<QuestInfo>();
    public List<QuestInfo> networkNationQuestClearList_g = new List<QuestInfo>();
    /// <summary>
    /// GetMailInfo and RemoveMail look entries up by mailId_.
    /// </summary>
    public List<MailInfo> mailList_g = new List<MailInfo>();
    /// <summary>
    /// These single-object fields are created here so that readers never meet null before the first
    /// network reply, unless other code assigns null.
    /// </summary>
    public AvatarInfo myAvatarInfo_g = new AvatarInfo();
    public QuestResultInfo networkQuestResultInfo_g = new QuestResultInfo();
    public GeneralBoostInfo networkGeneralBoostInfo_g = new GeneralBoostInfo();
    public GeneralGradeUpInfo networkGeneralGradeUpInfo_g = new GeneralGradeUpInfo();
    public MailInfo networkGetMailInfo_g = new MailInfo();
    public DailyInfo todayinfo_g = new DailyInfo();
    public LoginEventInfo loginEventInfo_g = new LoginEventInfo();
    public OptionHelpInfo optionHelpInfo_g = new OptionHelpInfo();
    /// <summary>
    /// The lengths of these arrays are fixed here. An index past the length throws
    /// IndexOutOfRangeException, and assigning a new array elsewhere replaces the length.
    /// </summary>
    public int[] networkGeneralGrowUpMaxGradeGeneralCnt_g = new int[5];
    public int[] secretMissionIds_g = new int[4];
    public int[] secretMissionRemainTimes_g = new int[4];
    public int[] networkFriendItemId_g = new int[3];
    public int[] networkFriendItemBuildUp_g = new int[3];
    public List<UnitInfo> tutorialUnitList_g = new List<UnitInfo>();
    public List<UnitInfo> networkGeneralUnitList_g = new List<UnitInfo>();
    /// <summary>
    /// Searched by friendUId_ and reordered by status_ through the two SortFriendList* methods.
    /// </summary>
    public List<NetworkFriendInfo> networkFriendList_g = new List<NetworkFriendInfo>();
    public List<FriendInfo> friendNpcTable_g = new List<FriendInfo>();
    /// <summary>
    /// Owned general units. GetGeneralUnitInfo and GetGeneralUnitLeaderSkillLevel search it by
    /// dbId_, and every SortGeneralListBy* method reorders it in place.
    /// </summary>
    public List<UnitInfo> myGeneralUnitList_g = new List<UnitInfo>();
    public List<UnitInfo> friendNetworkGeneralUnitList_g = new List<UnitInfo>();
    public List<UnitInfo> friendNpcGeneralUnitList_g = new List<UnitInfo>();
    public List<NationRankInfo> nationRankList_g = new List<NationRankInfo>();
    public List<GeneralInfo> generalGuideBookList_g = new List<GeneralInfo>();
    /// <summary>
    /// Owned items. AddMyItem appends, DelMyItem removes by dbId_, the SortItemList* methods
    /// reorder it, and GetMyItemCnt counts the entries whose usedGeneralDbId_ is 0.
    /// </summary>
    public List<ItemInfo> myItemList_g = new List<ItemInfo>();
    public List<QuestNpcResultInfo> networkQuestNpcInfoList_g = new List<QuestNpcResultInfo>();
    public List<long> networkDelItemDbIdList_g = new List<long>();
    public List<int> dailyNumList_g = new List<int>();
    public List<BoardListInfo> worldBoardList_g = new List<BoardListInfo>();
    public List<CastleSimpleInfo> worldCastleSimpleList_g = new List<CastleSimpleInfo>();
    public CastleDetailInfo worldCastleDetailInfo_g = new CastleDetailInfo();
    public List<WorldNetworkUnitInfo> worldNetworkUnitList_g = new List<WorldNetworkUnitInfo>();
    public WorldNetworkEnemyUserInfo worldEnemyUserInfo_g = new WorldNetworkEnemyUserInfo();
    public List<WorldRankListInfo> worldNationRankList_g = new List<WorldRankListInfo>();
    public List<WorldRankListInfo> worldCastleRankList_g = new List<WorldRankListInfo>();
    public WorldInternalAffairsInfo worldInternalAffairsInfo_g = new WorldInternalAffairsInfo();
    public WorldInternalAffairsInfo worldEnemyInternalAffairsInfo_g = new WorldInternalAffairsInfo();
    public List<WorldBattleRecordInfo> worldBattleRecordList_g = new List<WorldBattleRecordInfo>();
    public List<WorldChronologyInfo> worldChronologyList_g = new List<WorldChronologyInfo>();
    public List<WorldGauardListInfo> worldGuardList_g = new List<WorldGauardListInfo>();
    public WorldCorpsReinforcementInfo worldCorpsReinforcementInfo_g = new WorldCorpsReinforcementInfo();
    public int[] enemyInternalAffairs_g = new int[5];
    /// <summary>
    /// All four components at 1 give opaque white.
    /// </summary>
    public Color colorValue_g = new Color(1f, 1f, 1f, 1f);

    /// <summary>
    /// Private, so Instance is the only way to get an object. The field initializers run before
    /// this body, so every collection exists by the time Instance returns.
    /// </summary>
    private GlobalManager()
    {
        // The remaining int fields are already zero by default, so this only repeats the default
        // for test_.
        test_ = 0;

    }

    // 싱글톤
    private static GlobalManager instance = null;

    public static GlobalManager Instance
    {
        get
        {
            // Built on first access. Every later read returns the same object, so all screens
            // share one set of tables and lists.
            if (instance == null)
            {
                instance = new GlobalManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// The ContainsKey guard turns an unknown rankId into a null result instead of a
    /// KeyNotFoundException, so callers must test for null.
    /// </summary>
    public WorldNationRankInfo GetWorldRankInfo(int rankId)
    {
        if (worldNationRankTable_g.ContainsKey(rankId))
        {
            return worldNationRankTable_g[rankId];
        }

        return null;
    }

    /// <summary>
    /// Counts the castles whose ownNation_ equals nation over the fixed keys 1 to 49, so castles
    /// stored under higher keys are not counted. If keys 3, 10 and 41 hold ownNation_ 2 and no
    /// others do, the result for nation 2 is 3. A missing key in that range throws.
    /// </summary>
    public int GetOccupyCastleCnt(int nation)
    {
        int cnt = 0;
        CastleInfo castleInfo = null;
        for (int i = 0; i < 49; i++)
        {
            // Reads through GlobalManager.Instance, which is this same object because the private
            // constructor allows only one.
            castleInfo = GlobalManager.Instance.castleTable_g[i + 1];
            if (castleInfo.ownNation_ == nation)
            {
                cnt++;
            }
        }

        return cnt;
    }

    /// <summary>
    /// Returns the first mail whose mailId_ matches, or null when the list is empty or nothing
    /// matches.
    /// </summary>
    public MailInfo GetMailInfo(long mailId)
    {
        for (int i = 0; i < mailList_g.Count; i++)
        {
            if (mailList_g[i].mailId_ == mailId)
            {
                return mailList_g[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Removes only the first mail with this id. An unknown id leaves the list unchanged.
    /// </summary>
    public void RemoveMail(long mailId)
    {
        for (int i = 0; i < mailList_g.Count; i++)
        {
            if (mailList_g[i].mailId_ == mailId)
            {
                mailList_g.RemoveAt(i);
                // Stopping right after RemoveAt keeps the loop from going on with indexes that
                // shifted down by one.
                break;
            }
        }
    }

    /// <summary>
    /// Matches on friendUId_ and returns null when no friend matches.
    /// </summary>
    public NetworkFriendInfo GetNetworkFriendInfo(long uid)
    {
        for (int i = 0; i < networkFriendList_g.Count; i++)
        {
            if (networkFriendList_g[i].friendUId_ == uid)
            {
                return networkFriendList_g[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Puts higher status_ first with an exchange sort. Each position i is compared against every
    /// later j and swapped when smaller, so after the inner loop position i holds the largest
    /// remaining status. Statuses [0, 2, 1] become [2, 0, 1] at i = 0, then [2, 1, 0] at i = 1. The
    /// work is quadratic, and equal statuses may not keep their order.
    /// </summary>
    public void SortFriendListByMyFriend()
    {
        NetworkFriendInfo temp, info1, info2;

        for (int i = 0; i < networkFriendList_g.Count - 1; i++)
        {
            for (int j = i + 1; j < networkFriendList_g.Count; j++)
            {
                // info1 is read again on every j, so after a swap the next comparisons use the new
                // entry at i rather than the one that was moved out.
                info1 = networkFriendList_g[i];
                info2 = networkFriendList_g[j];

                if (info1.status_ < info2.status_)
                {
                    temp = networkFriendList_g[i];
                    networkFriendList_g[i] = info2;
                    networkFriendList_g[j] = temp;
                }
            }
        }
    }

    /// <summary>
    /// The same exchange sort with the comparison reversed, so lower status_ values come first: [2,
    /// 0, 1] becomes [0, 2, 1], then [0, 1, 2].
    /// </summary>
    public void SortFriendListByNoFriend()
    {
        NetworkFriendInfo temp, info1, info2;

        for (int i = 0; i < networkFriendList_g.Count - 1; i++)
        {
            for (int j = i + 1; j < networkFriendList_g.Count; j++)
            {
                info1 = networkFriendList_g[i];
                info2 = networkFriendList_g[j];

                if (info1.status_ > info2.status_)
                {
                    temp = networkFriendList_g[i];
                    networkFriendList_g[i] = info2;
                    networkFriendList_g[j] = temp;
                }
            }
        }
    }

    /// <summary>
    /// skillLevel is 1-based and is turned into an index by subtracting one, so level 3 reads
    /// levelValueList_[2]. An unknown skillId gives 0.0f. A level below 1 or past the end of the
    /// list throws an out-of-range exception.
    /// </summary>
    public float GetLeaderSkillFactorByLevel(int skillId, int skillLevel)
    {
        LeaderSkillInfo leaderSkillInfo = null;
        for (int i = 0; i < leaderSkillTable_g.Count; i++)
        {
            leaderSkillInfo = leaderSkillTable_g[i];
            if (leaderSkillInfo.id_ == skillId)
            {
                return leaderSkillInfo.levelValueList_[skillLevel - 1];
            }
        }

        return 0.0f;
    }

    /// <summary>
    /// LeaderSkillInfo is a reference type, since the method can return null, so the caller gets
    /// the table's own entry. Changes made through the result show up in leaderSkillTable_g.
    /// </summary>
    public LeaderSkillInfo GetLeaderSkillInfo(int skillId)
    {
        LeaderSkillInfo leaderSkillInfo = null;
        for (int i = 0; i < leaderSkillTable_g.Count; i++)
        {
            leaderSkillInfo = leaderSkillTable_g[i];
            if (leaderSkillInfo.id_ == skillId)
            {
                return leaderSkillInfo;
            }
        }

        return null;
    }

    /// <summary>
    /// Falls back to the literal "none" when no skill has this id.
    /// </summary>
    public string GetLeaderSkillName(int skillId)
    {
        LeaderSkillInfo leaderSkillInfo = null;
        for (int i = 0; i < leaderSkillTable_g.Count; i++)
        {
            leaderSkillInfo = leaderSkillTable_g[i];
            if (leaderSkillInfo.id_ == skillId)
            {
                return leaderSkillInfo.name_;
            }
        }

        return "none";
    }

    /// <summary>
    /// Same scan as GetLeaderSkillName, but returns desc_, again with "none" as the fallback.
    /// </summary>
    public string GetLeaderSkillDesc(int skillId)
    {
        LeaderSkillInfo leaderSkillInfo = null;
        for (int i = 0; i < leaderSkillTable_g.Count; i++)
        {
            leaderSkillInfo = leaderSkillTable_g[i];
            if (leaderSkillInfo.id_ == skillId)
            {
                return leaderSkillInfo.desc_;
            }
        }

        return "none";
    }

    /// <summary>
    /// First NPC whose id_ matches, or null.
    /// </summary>
    public NPCInfo GetNpcInfo(int id)
    {
        NPCInfo info = null;
        for (int i = 0; i < npcTable_g.Count; i++)
        {
            info = npcTable_g[i];
            if (info.id_ == id)
            {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// Matches on the mission's own id_. The overload with five parameters matches on position
    /// fields instead.
    /// </summary>
    public MissionInfo GetMissionInfo(int id)
    {
        MissionInfo missionInfo = null;
        for (int i = 0; i < missionTable_g.Count; i++)
        {
            missionInfo = missionTable_g[i];
            if (missionInfo.id_ == id)
            {
                return missionInfo;
            }
        }

        return null;
    }

    /// <summary>
    /// Despite the name, this returns the first MissionInfo whose questId_ matches, or null.
    /// Several missions can share one quest id.
    /// </summary>
    public MissionInfo GetQuestInfo(int questId)
    {
        MissionInfo missionInfo = null;
        for (int i = 0; i < missionTable_g.Count; i++)
        {
            missionInfo = missionTable_g[i];
            if (missionInfo.questId_ == questId)
            {
                return missionInfo;
            }
        }

        return null;
    }

    /// <summary>
    /// All five fields must be equal. This is the only mission lookup that tells levels apart, and
    /// it returns null when no row matches.
    /// </summary>
    public MissionInfo GetMissionInfo(int missionType, int year, int epId, int stageId, int level)
    {
        MissionInfo missionInfo = null;
        for (int i = 0; i < missionTable_g.Count; i++)
        {
            missionInfo = missionTable_g[i];
            if (missionInfo.missionType_ == missionType &&
                missionInfo.year_ == year &&
                missionInfo.epNumbers_ == epId &&
                missionInfo.stageNumber_ == stageId &&
                missionInfo.levelNumber_ == level)
            {
                return missionInfo;
            }
        }

        return null;
    }

    /// <summary>
    /// Matches on type, year and episode only, so the first row of any stage or level in that
    /// episode supplies the name. The fallback is "None" with a capital N, unlike the "none" used
    /// by GetLocalText and the skill lookups.
    /// </summary>
    public string GetMissionEpisodeName(int missionType, int year, int epId)
    {
        MissionInfo missionInfo = null;
        for (int i = 0; i < missionTable_g.Count; i++)
        {
            missionInfo = missionTable_g[i];
            if (missionInfo.missionType_ == missionType &&
                missionInfo.year_ == year &&
                missionInfo.epNumbers_ == epId)
            {
                return missionInfo.epNames_;
            }
        }

        return "None";
    }

    /// <summary>
    /// Matches down to the stage and ignores the level, so the first level row of the stage
    /// supplies stageName_. The fallback is "None".
    /// </summary>
    public string GetMissionStageName(int missionType, int year, int epId, int stageId)
    {
        MissionInfo missionInfo = null;
        for (int i = 0; i < missionTable_g.Count; i++)
        {
            missionInfo = missionTable_g[i];
            if (missionInfo.missionType_ == missionType &&
                missionInfo.year_ == year &&
                missionInfo.epNumbers_ == epId &&
                missionInfo.stageNumber_ == stageId)
            {
                return missionInfo.stageName_;
            }
        }

        return "None";
    }

    /// <summary>
    /// The first row of the stage supplies questId_. Zero means no row matched.
    /// </summary>
    public int GetQuestId(int missionType, int year, int epId, int stageId)
    {
        MissionInfo missionInfo = null;
        for (int i = 0; i < missionTable_g.Count; i++)
        {
            missionInfo = missionTable_g[i];
            if (missionInfo.missionType_ == missionType &&
                missionInfo.year_ == year &&
                missionInfo.epNumbers_ == epId &&
                missionInfo.stageNumber_ == stageId)
            {
                return missionInfo.questId_;
            }
        }

        return 0;
    }

    /// <summary>
    /// Returns landType_ from the first row of the stage, or 0 when no row matched.
    /// </summary>
    public int GetMissionLandType(int missionType, int year, int epId, int stageId)
    {
        MissionInfo missionInfo = null;
        for (int i = 0; i < missionTable_g.Count; i++)
        {
            missionInfo = missionTable_g[i];
            if (missionInfo.missionType_ == missionType &&
                missionInfo.year_ == year &&
                missionInfo.epNumbers_ == epId &&
                missionInfo.stageNumber_ == stageId)
            {
                return missionInfo.landType_;
            }
        }

        return 0;
    }

    /// <summary>
    /// When no row of the stage exists, the result falls back to 5 rather than 0.
    /// </summary>
    public int GetMissionLevelCnt(int missionType, int year, int epId, int stageId)
    {

        MissionInfo missionInfo = null;
        for (int i = 0; i < missionTable_g.Count; i++)
        {
            missionInfo = missionTable_g[i];
            if (missionInfo.missionType_ == missionType &&
                missionInfo.year_ == year &&
                missionInfo.epNumbers_ == epId &&
                missionInfo.stageNumber_ == stageId)
            {
                return missionInfo.levelCnt_;
            }
        }

        return 5;
    }

    /// <summary>
    /// difficulty is used directly as a zero-based index into rations_, unlike the level and grade
    /// lookups that subtract one, so difficulty 0 reads rations_[0]. With no matching stage the
    /// result is 99. A difficulty past the array end throws.
    /// </summary>
    public int GetMissionNeedStamina(int missionType, int year, int epId, int stageId, int difficulty)
    {
        MissionInfo missionInfo = null;
        for (int i = 0; i < missionTable_g.Count; i++)
        {
            missionInfo = missionTable_g[i];
            if (missionInfo.missionType_ == missionType &&
                missionInfo.year_ == year &&
                missionInfo.epNumbers_ == epId &&
                missionInfo.stageNumber_ == stageId)
            {
                return missionInfo.rations_[difficulty];
            }

        }
        return 99;
    }

    /// <summary>
    /// Guarded lookup. Any text id not in localizeTextTable_g gives the literal "none".
    /// </summary>
    public string GetLocalText(int textId)
    {
        if (localizeTextTable_g.ContainsKey(textId))
        {
            return localizeTextTable_g[textId];
        }
        return "none";
    }

    /// <summary>
    /// Each base unit class and its HIGH_ variant share one short label. For example,
    /// UNIT_CLASS_HIGH_CAVALRY gets the same text as UNIT_CLASS_CAVALRY. A class value outside the
    /// ten listed gives "?", and a label missing from the text table gives "none".
    /// </summary>
    public string GetClassShortName(int unitClass)
    {
        if (unitClass == GlobalScript.UNIT_CLASS_SOLDIER || unitClass == GlobalScript.UNIT_CLASS_HIGH_SOLDIER)
        {
            return GetLocalText(GlobalScript.TEXT_SHORT_CLASS_SOLDIER);
        }
        else if (unitClass == GlobalScript.UNIT_CLASS_CAVALRY || unitClass == GlobalScript.UNIT_CLASS_HIGH_CAVALRY)
        {
            return GetLocalText(GlobalScript.TEXT_SHORT_CLASS_CAVALRY);
        }
        else if (unitClass == GlobalScript.UNIT_CLASS_ARCHER || unitClass == GlobalScript.UNIT_CLASS_HIGH_ARCHER)
        {
            return GetLocalText(GlobalScript.TEXT_SHORT_CLASS_ARCHER);
        }
        else if (unitClass == GlobalScript.UNIT_CLASS_CHOCO || unitClass == GlobalScript.UNIT_CLASS_HIGH_CHOCO)
        {
            return GetLocalText(GlobalScript.TEXT_SHORT_CLASS_CHOCO);
        }
        else if (unitClass == GlobalScript.UNIT_CLASS_SIEGE || unitClass == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
        {
            return GetLocalText(GlobalScript.TEXT_SHORT_CLASS_SIEGE);
        }

        return "?";
    }

    /// <summary>
    /// Walks keys 1 through castleTable_g.Count and returns the name of the first castle, by key
    /// order, that is both in stateIndex and marked bCapital_. A missing key in that range throws
    /// KeyNotFoundException. With no capital in the state the result is "None".
    /// </summary>
    public string GetCapitalNameInState(int stateIndex)
    {

        for (int i = 0; i < castleTable_g.Count; i++)
        {
            if (castleTable_g[i + 1].stateIndex_ == stateIndex && castleTable_g[i + 1].bCapital_ == true)
            {
                return castleTable_g[i + 1].name_;
            }
        }
        return "None";
    }

    /// <summary>
    /// Returns the key (i + 1) of the state's first capital. The fallback of 1 looks the same as
    /// finding the capital at key 1.
    /// </summary>
    public int GetCapitalIndexInState(int stateIndex)
    {

        for (int i = 0; i < castleTable_g.Count; i++)
        {
            if (castleTable_g[i + 1].stateIndex_ == stateIndex && castleTable_g[i + 1].bCapital_ == true)
            {
                return i + 1;
            }
        }
        return 1;
    }

    /// <summary>
    /// First general whose id_ matches, or null.
    /// </summary>
    public GeneralInfo GetGeneralInfo(int generalId)
    {
        for (int i = 0; i < generalTable_g.Count; i++)
        {
            if (generalTable_g[i].id_ == generalId)
            {
                return generalTable_g[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Falls back to "CardBackImage" so that an unknown general still gets a resource name to load.
    /// </summary>
    public string GetGeneralResourceName(int generalId)
    {
        for (int i = 0; i < generalTable_g.Count; i++)
        {
            if (generalTable_g[i].id_ == generalId)
            {
                return generalTable_g[i].resourceFileName_;
            }
        }
        return "CardBackImage";
    }

    /// <summary>
    /// Returns the icon file name, or "None" when the general is unknown.
    /// </summary>
    public string GetGeneralIconResourceName(int generalId)
    {
        for (int i = 0; i < generalTable_g.Count; i++)
        {
            if (generalTable_g[i].id_ == generalId)
            {
                return generalTable_g[i].iconResourceFileName_;
            }
        }
        return "None";
    }

    /// <summary>
    /// Unknown ids give "None".
    /// </summary>
    public string GetGeneralName(int generalId)
    {
        for (int i = 0; i < generalTable_g.Count; i++)
        {
            if (generalTable_g[i].id_ == generalId)
            {
                return generalTable_g[i].name_;
            }
        }
        return "None";
    }

    /// <summary>
    /// The fallback year when no general matches is 184.
    /// </summary>
    public int GetGeneralUnitYear(int generalId)
    {
        for (int i = 0; i < generalTable_g.Count; i++)
        {
            if (generalTable_g[i].id_ == generalId)
            {
                return generalTable_g[i].year_;
            }
        }
        return 184;
    }

    /// <summary>
    /// Returns class1_ of the matched general. Unknown generals get 1, as do the nation and
    /// category lookups below.
    /// </summary>
    public int GetGeneralUnitClass(int generalId)
    {
        for (int i = 0; i < generalTable_g.Count; i++)
        {
            if (generalTable_g[i].id_ == generalId)
            {
                return generalTable_g[i].class1_;
            }
        }
        return 1;
    }

    /// <summary>
    /// Returns nation_ of the first matching general.
    /// </summary>
    public int GetGeneralUnitNation(int generalId)
    {
        for (int i = 0; i < generalTable_g.Count; i++)
        {
            if (generalTable_g[i].id_ == generalId)
            {
                return generalTable_g[i].nation_;
            }
        }
        return 1;
    }

    /// <summary>
    /// Returns category_ of the first matching general.
    /// </summary>
    public int GetGeneralUnitCategory(int generalId)
    {
        for (int i = 0; i < generalTable_g.Count; i++)
        {
            if (generalTable_g[i].id_ == generalId)
            {
                return generalTable_g[i].category_;
            }
        }
        return 1;
    }

    /// <summary>
    /// skill1_ of the general is the leader skill id handed to the GetLeaderSkill* methods. 0 means
    /// no general matched.
    /// </summary>
    public int GetGeneralLeaderSkillId(int generalId)
    {
        for (int i = 0; i < generalTable_g.Count; i++)
        {
            if (generalTable_g[i].id_ == generalId)
            {
                return generalTable_g[i].skill1_;
            }
        }
        return 0;
    }

    /// <summary>
    /// index is zero-based into originAbility_. An unknown general gives 0, and an index past the
    /// array end throws.
    /// </summary>
    public int GetGeneralUnitAbility(int generalId, int index)
    {
        for (int i = 0; i < generalTable_g.Count; i++)
        {
            if (generalTable_g[i].id_ == generalId)
            {
                return generalTable_g[i].originAbility_[index];
            }
        }
        return 0;
    }

    /// <summary>
    /// Unknown generals get grade 1.
    /// </summary>
    public int GetGeneralUnitGrade(int generalId)
    {
        for (int i = 0; i < generalTable_g.Count; i++)
        {
            if (generalTable_g[i].id_ == generalId)
            {
                return generalTable_g[i].grade_;
            }
        }
        return 1;
    }

    /// <summary>
    /// Returns activeSkill1_, or 0 when no general matches.
    /// </summary>
    public int GetGeneralUnitActiveSkill1(int generalId)
    {
        for (int i = 0; i < generalTable_g.Count; i++)
        {
            if (generalTable_g[i].id_ == generalId)
            {
                return generalTable_g[i].activeSkill1_;
            }
        }
        return 0;
    }

    /// <summary>
    /// Unlike the three Is*Quest checks below, this returns the clear record itself, or null when
    /// the quest is not in the normal clear list.
    /// </summary>
    public QuestInfo GetNetworkNormalQuestClearInfo(int questId)
    {
        for (int i = 0; i < networkNormalQuestClearList_g.Count; i++)
        {
            if (networkNormalQuestClearList_g[i].questId_ == questId)
            {
                return networkNormalQuestClearList_g[i];
            }
        }
        return null;
    }

    /// <summary>
    /// True once any special clear entry has this questId_. An empty list gives false.
    /// </summary>
    public bool IsClearSpecialQuest(int questId)
    {
        for (int i = 0; i < networkSpecialQuestClearList_g.Count; i++)
        {
            if (networkSpecialQuestClearList_g[i].questId_ == questId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same test against the secret clear list.
    /// </summary>
    public bool IsClearSecretQuest(int questId)
    {
        for (int i = 0; i < networkSecretQuestClearList_g.Count; i++)
        {
            if (networkSecretQuestClearList_g[i].questId_ == questId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same test against the nation clear list.
    /// </summary>
    public bool IsClearNationQuest(int questId)
    {
        for (int i = 0; i < networkNationQuestClearList_g.Count; i++)
        {
            if (networkNationQuestClearList_g[i].questId_ == questId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Looks the unit up by dbId_ among the player's own units and returns null when absent.
    /// </summary>
    public UnitInfo GetGeneralUnitInfo(long dbId)
    {
        UnitInfo unitInfo = null;
        for (int i = 0; i < myGeneralUnitList_g.Count; i++)
        {
            unitInfo = myGeneralUnitList_g[i];
            if (unitInfo.dbId_ == dbId)
            {
                return unitInfo;
            }
        }

        return null;
    }

    /// <summary>
    /// The parameter is compared with friendUId_, not with dbId_, so callers pass the friend's user
    /// id. The first unit with that friend id is returned.
    /// </summary>
    public UnitInfo GetFriendNetworkGeneralUnitInfo(long dbId)
    {
        UnitInfo unitInfo = null;
        for (int i = 0; i < friendNetworkGeneralUnitList_g.Count; i++)
        {
            unitInfo = friendNetworkGeneralUnitList_g[i];
            if (unitInfo.friendUId_ == dbId)
            {
                return unitInfo;
            }
        }

        return null;
    }

    /// <summary>
    /// Matches the unit's id_ against a general id. If two NPC friend units share a general, the
    /// first one wins.
    /// </summary>
    public UnitInfo GetFriendNpcGeneralUnitInfo(int generalId)
    {
        UnitInfo unitInfo = null;
        for (int i = 0; i < friendNpcGeneralUnitList_g.Count; i++)
        {
            unitInfo = friendNpcGeneralUnitList_g[i];
            if (unitInfo.id_ == generalId)
            {
                return unitInfo;
            }
        }

        return null;
    }

    /// <summary>
    /// Same dbId_ search as GetGeneralUnitInfo, but over networkGeneralUnitList_g.
    /// </summary>
    public UnitInfo GetNetworkGeneralUnitInfo(long dbId)
    {
        UnitInfo unitInfo = null;
        for (int i = 0; i < networkGeneralUnitList_g.Count; i++)
        {
            unitInfo = networkGeneralUnitList_g[i];
            if (unitInfo.dbId_ == dbId)
            {
                return unitInfo;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns 0 when the unit is not owned. Passing that 0 to GetLeaderSkillFactorByLevel would
    /// ask for index -1, so callers check for it first.
    /// </summary>
    public int GetGeneralUnitLeaderSkillLevel(long dbId)
    {
        UnitInfo unitInfo = null;
        for (int i = 0; i < myGeneralUnitList_g.Count; i++)
        {
            unitInfo = myGeneralUnitList_g[i];
            if (unitInfo.dbId_ == dbId)
            {
                return unitInfo.leaderSkillLevel_;
            }
        }

        return 0;
    }

    /// <summary>
    /// Reads the level row, then the grade column at grade - 1. Level 5 with grade 3 returns
    /// generalGiveExpTable_g[5].giveExps_[2]. An unknown level throws KeyNotFoundException.
    /// </summary>
    public int GetGeneralGrowUpGainExp(int level, int grade)
    {
        GeneralGiveExpInfo info = generalGiveExpTable_g[level];
        return info.giveExps_[grade - 1];
    }

    /// <summary>
    /// Same level and grade - 1 lookup, applied to growUpSpendMoneyTable_g.
    /// </summary>
    public int GetGeneralGrowUpSpendMoney(int level, int grade)
    {
        GrowUpSpendMoneyInfo info = growUpSpendMoneyTable_g[level];
        return info.spendMoneys_[grade - 1];
    }

    /// <summary>
    /// Reads needExps_ at grade - 1 for the given level.
    /// </summary>
    public int GetGeneralNeedExp(int level, int grade)
    {
        GeneralNeedExpInfo info = generalNeedExpTable_g[level];
        return info.needExps_[grade - 1];
    }

    /// <summary>
    /// Same row as GetGeneralNeedExp, but reads totalExps_ instead of needExps_.
    /// </summary>
    public int GetGeneralNeedTotalExp(int level, int grade)
    {
        GeneralNeedExpInfo info = generalNeedExpTable_g[level];
        return info.totalExps_[grade - 1];
    }

    /// <summary>
    /// Direct key read, so an unknown level throws KeyNotFoundException. The same holds for the
    /// three methods below.
    /// </summary>
    public int GetAccountNeedExp(int level)
    {
        return accountTable_g[level].needExp_;
    }

    public int GetAccountTotalExp(int level)
    {
        return accountTable_g[level].totalExp_;
    }

    public int GetAccountMaxStamina(int level)
    {
        return accountTable_g[level].stamina_;
    }

    /// <summary>
    /// With premiumRemainTimes_g above zero, 100 is added to the level's cost_. A cost_ of 80 gives
    /// 180, or 80 without premium.
    /// </summary>
    public int GetAccountMaxCost(int level)
    {
        if (premiumRemainTimes_g > 0)
        {
            return accountTable_g[level].cost_ + 100;
        }
        else
        {
            return accountTable_g[level].cost_;
        }
       
    }
    /// <summary>
    /// The world cost always exceeds the base cost_: by 150 with premium, by 50 without. A cost_ of
    /// 80 gives 230 or 130.
    /// </summary>
    public int GetAccountWorldMaxCost(int level)
    {
        if (premiumRemainTimes_g > 0)
        {
            return accountTable_g[level].cost_ + 150;
        }
        else
        {
            return accountTable_g[level].cost_ + 50;
        }

    }

    /// <summary>
    /// Exchange sort over the static general table that puts higher maxGrade_ first. The table is
    /// reordered for every caller, and the GetGeneral* scans then visit entries in this order.
    /// </summary>
    public void SortGeneralTableListByGrade()
    {
        GeneralInfo temp, info1, info2;

        for (int i = 0; i < generalTable_g.Count - 1; i++)
        {
            for (int j = i + 1; j < generalTable_g.Count; j++)
            {
                info1 = generalTable_g[i];
                info2 = generalTable_g[j];

                if (info1.maxGrade_ < info2.maxGrade_)
                {
                    temp = generalTable_g[i];
                    generalTable_g[i] = info2;
                    generalTable_g[j] = temp;
                }
            }
        }
    }

    /// <summary>
    /// When bDown is true, a swap happens when the name at i compares as 1 against the one at j,
    /// which moves names into ascending order. When false, the comparison is reversed. For Name,
    /// Nation and Class a true bDown gives ascending order, while the other SortGeneralListBy*
    /// methods put larger values first when it is true.
    /// </summary>
    public void SortGeneralListByName(bool bDown = true)
    {
        UnitInfo temp, info1, info2;

        for (int i = 0; i < myGeneralUnitList_g.Count - 1; i++)
        {
            for (int j = i + 1; j < myGeneralUnitList_g.Count; j++)
            {
                info1 = myGeneralUnitList_g[i];
                info2 = myGeneralUnitList_g[j];

                if (bDown == true)
                {
                    if (info1.generalName_.CompareTo(info2.generalName_) == 1)
                    {
                        temp = myGeneralUnitList_g[i];
                        myGeneralUnitList_g[i] = info2;
                        myGeneralUnitList_g[j] = temp;
                    }
                }
                else
                {
                    if (info2.generalName_.CompareTo(info1.generalName_) == 1)
                    {
                        temp = myGeneralUnitList_g[i];
                        myGeneralUnitList_g[i] = info2;
                        myGeneralUnitList_g[j] = temp;
                    }
                }


            }
        }
    }

    /// <summary>
    /// When bDown is true, higher unitGrade_ moves to the front. Grades [2, 5, 3] become [5, 3, 2].
    /// When false they become [2, 3, 5].
    /// </summary>
    public void SortGeneralListByGrade(bool bDown = true)
    {
        UnitInfo temp, info1, info2;

        for (int i = 0; i < myGeneralUnitList_g.Count - 1; i++)
        {
            for (int j = i + 1; j < myGeneralUnitList_g.Count; j++)
            {
                info1 = myGeneralUnitList_g[i];
                info2 = myGeneralUnitList_g[j];

                if (bDown == true)
                {
                    if (info1.unitGrade_ < info2.unitGrade_)
                    {
                        temp = myGeneralUnitList_g[i];
                        myGeneralUnitList_g[i] = info2;
                        myGeneralUnitList_g[j] = temp;
                    }
                }
                else
                {
                    if (info1.unitGrade_ > info2.unitGrade_)
                    {
                        temp = myGeneralUnitList_g[i];
                        myGeneralUnitList_g[i] = info2;
                        myGeneralUnitList_g[j] = temp;
                    }
                }


            }
        }
    }

    /// <summary>
    /// Same pattern on unitMaxGrade_: largest first when bDown is true, smallest first otherwise.
    /// </summary>
    public void SortGeneralListByMaxGrade(bool bDown = true)
    {
        UnitInfo temp, info1, info2;

        for (int i = 0; i < myGeneralUnitList_g.Count - 1; i++)
        {
            for (int j = i + 1; j < myGeneralUnitList_g.Count; j++)
            {
                info1 = myGeneralUnitList_g[i];
                info2 = myGeneralUnitList_g[j];

                if (bDown == true)
                {
                    if (info1.unitMaxGrade_ < info2.unitMaxGrade_)
                    {
                        temp = myGeneralUnitList_g[i];
                        myGeneralUnitList_g[i] = info2;
                        myGeneralUnitList_g[j] = temp;
                    }
                }
                else
                {
                    if (info1.unitMaxGrade_ > info2.unitMaxGrade_)
                    {
                        temp = myGeneralUnitList_g[i];
                        myGeneralUnitList_g[i] = info2;
                        myGeneralUnitList_g[j] = temp;
                    }
                }


            }
        }
    }

    /// <summary>
    /// Orders by dbId_, largest first when bDown is true. Higher database ids therefore lead.
    /// </summary>
    public void SortGeneralListByLast(bool bDown = true)
    {
        UnitInfo temp, info1, info2;

        for (int i = 0; i < myGeneralUnitList_g.Count - 1; i++)
        {
            for (int j = i + 1; j < myGeneralUnitList_g.Count; j++)
            {
                info1 = myGeneralUnitList_g[i];
                info2 = myGeneralUnitList_g[j];

                if (bDown == true)
                {
                    if (info1.dbId_ < info2.dbId_)
                    {
                        temp = myGeneralUnitList_g[i];
                        myGeneralUnitList_g[i] = info2;
                        myGeneralUnitList_g[j] = temp;
                    }
                }
                else
                {
                    if (info1.dbId_ > info2.dbId_)
                    {
                        temp = myGeneralUnitList_g[i];
                        myGeneralUnitList_g[i] = info2;
                        myGeneralUnitList_g[j] = temp;
                    }
                }


            }
        }
    }

    /// <summary>
    /// When bDown is true, a swap happens when the nation at i is greater, so lower unitNation_
    /// values come first, which is the opposite direction to the grade and level sorts.
    /// </summary>
    public void SortGeneralListByNation(bool bDown = true)
    {
        UnitInfo temp, info1, info2;

        for (int i = 0; i < myGeneralUnitList_g.Count - 1; i++)
        {
            for (int j = i + 1; j < myGeneralUnitList_g.Count; j++)
            {
                info1 = myGeneralUnitList_g[i];
                info2 = myGeneralUnitList_g[j];

                if (bDown == true)
                {
                    if (info1.unitNation_ > info2.unitNation_)
                    {
                        temp = myGeneralUnitList_g[i];
                        myGeneralUnitList_g[i] = info2;
                        myGeneralUnitList_g[j] = temp;
                    }
                }
                else
                {
                    if (info1.unitNation_ < info2.unitNation_)
                    {
                        temp = myGeneralUnitList_g[i];
                        myGeneralUnitList_g[i] = info2;
                        myGeneralUnitList_g[j] = temp;
                    }
                }


            }
        }
    }

    /// <summary>
    /// Like the nation sort, a true bDown gives ascending unitClass_.
    /// </summary>
    public void SortGeneralListByClass(bool bDown = true)
    {
        UnitInfo temp, info1, info2;

        for (int i = 0; i < myGeneralUnitList_g.Count - 1; i++)
        {
            for (int j = i + 1; j < myGeneralUnitList_g.Count; j++)
            {
                info1 = myGeneralUnitList_g[i];
                info2 = myGeneralUnitList_g[j];

                if (bDown == true)
                {
                    if (info1.unitClass_ > info2.unitClass_)
                    {
                        temp = myGeneralUnitList_g[i];
                        myGeneralUnitList_g[i] = info2;
                        myGeneralUnitList_g[j] = temp;
                    }
                }
                else
                {
                    if (info1.unitClass_ < info2.unitClass_)
                    {
                        temp = myGeneralUnitList_g[i];
                        myGeneralUnitList_g[i] = info2;
                        myGeneralUnitList_g[j] = temp;
                    }
                }


            }
        }
    }

    /// <summary>
    /// When bDown is true, higher level_ comes first. Levels [1, 10, 4] become [10, 4, 1].
    /// </summary>
    public void SortGeneralListByLevel(bool bDown = true)
    {
        UnitInfo temp, info1, info2;

        for (int i = 0; i < myGeneralUnitList_g.Count - 1; i++)
        {
            for (int j = i + 1; j < myGeneralUnitList_g.Count; j++)
            {
                info1 = myGeneralUnitList_g[i];
                info2 = myGeneralUnitList_g[j];

                if (bDown == true)
                {
                    if (info1.level_ < info2.level_)
                    {
                        temp = myGeneralUnitList_g[i];
                        myGeneralUnitList_g[i] = info2;
                        myGeneralUnitList_g[j] = temp;
                    }
                }
                else
                {
                    if (info1.level_ > info2.level_)
                    {
                        temp = myGeneralUnitList_g[i];
                        myGeneralUnitList_g[i] = info2;
                        myGeneralUnitList_g[j] = temp;
                    }
                }


            }
        }
    }

    /// <summary>
    /// Orders by generalUpCnt_, with larger counts first when bDown is true.
    /// </summary>
    public void SortGeneralListByBuildUp(bool bDown = true)
    {
        UnitInfo temp, info1, info2;

        for (int i = 0; i < myGeneralUnitList_g.Count - 1; i++)
        {
            for (int j = i + 1; j < myGeneralUnitList_g.Count; j++)
            {
                info1 = myGeneralUnitList_g[i];
                info2 = myGeneralUnitList_g[j];

                if (bDown == true)
                {
                    if (info1.generalUpCnt_ < info2.generalUpCnt_)
                    {
                        temp = myGeneralUnitList_g[i];
                        myGeneralUnitList_g[i] = info2;
                        myGeneralUnitList_g[j] = temp;
                    }
                }
                else
                {
                    if (info1.generalUpCnt_ > info2.generalUpCnt_)
                    {
                        temp = myGeneralUnitList_g[i];
                        myGeneralUnitList_g[i] = info2;
                        myGeneralUnitList_g[j] = temp;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Orders by totalGainExp_, with larger totals first when bDown is true.
    /// </summary>
    public void SortGeneralListByGainExp(bool bDown = true)
    {
        UnitInfo temp, info1, info2;

        for (int i = 0; i < myGeneralUnitList_g.Count - 1; i++)
        {
            for (int j = i + 1; j < myGeneralUnitList_g.Count; j++)
            {
                info1 = myGeneralUnitList_g[i];
                info2 = myGeneralUnitList_g[j];

                if (bDown == true)
                {
                    if (info1.totalGainExp_ < info2.totalGainExp_)
                    {
                        temp = myGeneralUnitList_g[i];
                        myGeneralUnitList_g[i] = info2;
                        myGeneralUnitList_g[j] = temp;
                    }
                }
                else
                {
                    if (info1.totalGainExp_ > info2.totalGainExp_)
                    {
                        temp = myGeneralUnitList_g[i];
                        myGeneralUnitList_g[i] = info2;
                        myGeneralUnitList_g[j] = temp;
                    }
                }
            }
        }
    }

    /// <summary>
    /// abilityIndex selects one element of every unit's totalAbility_ array and must be valid for
    /// all of them, or the comparison throws. A true bDown puts the highest value at that index
    /// first.
    /// </summary>
    public void SortGeneralListByAbility(int abilityIndex, bool bDown = true)
    {
        UnitInfo temp, info1, info2;

        for (int i = 0; i < myGeneralUnitList_g.Count - 1; i++)
        {
            for (int j = i + 1; j < myGeneralUnitList_g.Count; j++)
            {
                info1 = myGeneralUnitList_g[i];
                info2 = myGeneralUnitList_g[j];

                if (bDown == true)
                {
                    if (info1.totalAbility_[abilityIndex] < info2.totalAbility_[abilityIndex])
                    {
                        temp = myGeneralUnitList_g[i];
                        myGeneralUnitList_g[i] = info2;
                        myGeneralUnitList_g[j] = temp;
                    }
                }
                else
                {
                    if (info1.totalAbility_[abilityIndex] > info2.totalAbility_[abilityIndex])
                    {
                        temp = myGeneralUnitList_g[i];
                        myGeneralUnitList_g[i] = info2;
                        myGeneralUnitList_g[j] = temp;
                    }
                }
            }
        }
    }

    /// <summary>
    /// First building whose id_ matches, or null.
    /// </summary>
    public BuildingInfo GetBuildingInfo(int id)
    {
        BuildingInfo info = null;
        for (int i = 0; i < buildingTable_g.Count; i++)
        {
            info = buildingTable_g[i];
            if (info.id_ == id)
            {
                return info;
            }
        }

        return null;
    }

    /// <summary>
    /// The item sorts take no direction argument and always put the larger key first, using the
    /// same quadratic exchange sort as the unit lists.
    /// </summary>
    public void SortItemListByGrade()
    {
        ItemInfo temp, info1, info2;

        for (int i = 0; i < myItemList_g.Count - 1; i++)
        {
            for (int j = i + 1; j < myItemList_g.Count; j++)
            {
                info1 = myItemList_g[i];
                info2 = myItemList_g[j];

                if (info1.grade_ < info2.grade_)
                {
                    temp = myItemList_g[i];
                    myItemList_g[i] = info2;
                    myItemList_g[j] = temp;
                }
            }
        }
    }

    /// <summary>
    /// Orders owned items by level_, highest first.
    /// </summary>
    public void SortItemListByLevel()
    {
        ItemInfo temp, info1, info2;

        for (int i = 0; i < myItemList_g.Count - 1; i++)
        {
            for (int j = i + 1; j < myItemList_g.Count; j++)
            {
                info1 = myItemList_g[i];
                info2 = myItemList_g[j];

                if (info1.level_ < info2.level_)
                {
                    temp = myItemList_g[i];
                    myItemList_g[i] = info2;
                    myItemList_g[j] = temp;
                }
            }
        }
    }

    /// <summary>
    /// Orders owned items by buildUp_, highest first.
    /// </summary>
    public void SortItemListByBuildUp()
    {
        ItemInfo temp, info1, info2;

        for (int i = 0; i < myItemList_g.Count - 1; i++)
        {
            for (int j = i + 1; j < myItemList_g.Count; j++)
            {
                info1 = myItemList_g[i];
                info2 = myItemList_g[j];

                if (info1.buildUp_ < info2.buildUp_)
                {
                    temp = myItemList_g[i];
                    myItemList_g[i] = info2;
                    myItemList_g[j] = temp;
                }
            }
        }
    }

    /// <summary>
    /// Orders owned items by dbId_, highest first.
    /// </summary>
    public void SortItemListByDbId()
    {
        ItemInfo temp, info1, info2;

        for (int i = 0; i < myItemList_g.Count - 1; i++)
        {
            for (int j = i + 1; j < myItemList_g.Count; j++)
            {
                info1 = myItemList_g[i];
                info2 = myItemList_g[j];

                if (info1.dbId_ < info2.dbId_)
                {
                    temp = myItemList_g[i];
                    myItemList_g[i] = info2;
                    myItemList_g[j] = temp;
                }
            }
        }
    }

    /// <summary>
    /// abilityIndex picks one slot of every item's itemSpecs_. Items are ordered by that slot,
    /// highest first.
    /// </summary>
    public void SortItemListByAbility(int abilityIndex)
    {
        ItemInfo temp, info1, info2;

        for (int i = 0; i < myItemList_g.Count - 1; i++)
        {
            for (int j = i + 1; j < myItemList_g.Count; j++)
            {
                info1 = myItemList_g[i];
                info2 = myItemList_g[j];

                if (info1.itemSpecs_[abilityIndex] < info2.itemSpecs_[abilityIndex])
                {
                    temp = myItemList_g[i];
                    myItemList_g[i] = info2;
                    myItemList_g[j] = temp;
                }
            }
        }
    }

    /// <summary>
    /// Unknown skill ids give "none".
    /// </summary>
    public string GetActiveSkillName(int id)
    {
        ActiveSkillInfo activeSkillInfo = null;
        for (int i = 0; i < activeSkillTable_g.Count; i++)
        {
            activeSkillInfo = activeSkillTable_g[i];
            if (activeSkillInfo.id_ == id)
            {
                return activeSkillInfo.name_;
            }
        }

        return "none";
    }

    /// <summary>
    /// First active skill whose id_ matches, or null.
    /// </summary>
    public ActiveSkillInfo GetActiveSkillInfo(int id)
    {
        ActiveSkillInfo activeSkillInfo = null;
        for (int i = 0; i < activeSkillTable_g.Count; i++)
        {
            activeSkillInfo = activeSkillTable_g[i];
            if (activeSkillInfo.id_ == id)
            {
                return activeSkillInfo;
            }
        }

        return null;
    }

    /// <summary>
    /// Unknown skill ids give an MP cost of 0.
    /// </summary>
    public int GetActiveSkillUseMp(int id)
    {
        ActiveSkillInfo activeSkillInfo = null;
        for (int i = 0; i < activeSkillTable_g.Count; i++)
        {
            activeSkillInfo = activeSkillTable_g[i];
            if (activeSkillInfo.id_ == id)
            {
                return activeSkillInfo.useMp_;
            }
        }

        return 0;
    }

    /// <summary>
    /// Takes the skill object, not an id, so the caller resolves it first. Only levelEffectType_ 2
    /// scales by level: liveTime_ 10 with levelEffectValueList_[2] = 0.2 at level 3 gives 10 + 10 *
    /// 0.2 = 12. Any other type returns liveTime_ unchanged and ignores level.
    /// </summary>
    public float GetActiveSkillLifeTime(ActiveSkillInfo activeSkillInfo, int level)
    {

        if (activeSkillInfo.levelEffectType_ == 2)
        {
            float lifeTime = activeSkillInfo.liveTime_;

            lifeTime = lifeTime + (lifeTime * activeSkillInfo.levelEffectValueList_[level - 1]);

            return lifeTime;
        }
        else
        {
            return activeSkillInfo.liveTime_;
        }
    }

    /// <summary>
    /// index is zero-based into abilityValueList_. An unknown skill gives 0.0f.
    /// </summary>
    public float GetActiveSkillAbilityFactor(int id, int index)
    {
        ActiveSkillInfo activeSkillInfo = null;
        for (int i = 0; i < activeSkillTable_g.Count; i++)
        {
            activeSkillInfo = activeSkillTable_g[i];
            if (activeSkillInfo.id_ == id)
            {
                return activeSkillInfo.abilityValueList_[index];
            }
        }

        return 0.0f;
    }

    /// <summary>
    /// Builds a new owned item from the template in itemTable_g, with the given database id and
    /// usedGeneralDbId_ 0, so GetMyItemCnt counts it as not in use. Then it appends the item to
    /// myItemList_g.
    /// </summary>
    public void AddMyItem(long itemDbId, int itemId)
    {
        ItemInfo addItemInfo = new ItemInfo();
        addItemInfo.dbId_ = itemDbId;
        addItemInfo.id_ = itemId;
        addItemInfo.usedGeneralDbId_ = 0;

        // If itemId is not in itemTable_g this is null and the next read throws
        // NullReferenceException, so the id must exist in the table.
        ItemInfo baseItemInfo = GlobalManager.Instance.GetItemInfo(addItemInfo.id_);

        addItemInfo.grade_ = baseItemInfo.grade_;
        addItemInfo.itemType_ = baseItemInfo.itemType_;
        addItemInfo.name_ = baseItemInfo.name_;
        addItemInfo.useGeneralId_ = baseItemInfo.useGeneralId_;
        addItemInfo.setId_ = baseItemInfo.setId_;
        // The five spec values are copied one by one into the new item's own itemSpecs_ array.
        for (int i = 0; i < 5; i++)
        {
            addItemInfo.itemSpecs_[i] = baseItemInfo.itemSpecs_[i];
        }

        addItemInfo.price_ = baseItemInfo.price_;
        addItemInfo.iconFileName_ = baseItemInfo.iconFileName_;
        addItemInfo.itemEffectId_ = baseItemInfo.itemEffectId_;

        myItemList_g.Add(addItemInfo);
    }

    /// <summary>
    /// Guarded read that returns the table's entry, or null for an unknown id.
    /// </summary>
    public ItemInfo GetItemInfo(int itemId)
    {
        if (itemTable_g.ContainsKey(itemId) == false)
        {
            return null;
        }
        return itemTable_g[itemId];
    }

    /// <summary>
    /// Behaves the same as GetItemInfo: the table entry, or null.
    /// </summary>
    public ItemInfo GetItemInfoGuide(int itemId)
    {
        if (itemTable_g.ContainsKey(itemId))
        {
            return itemTable_g[itemId];
        }
        return null;
    }

    /// <summary>
    /// Writes the id to the Unity log on every call, then indexes without a key check.
    /// </summary>
    public string GetItemName(int itemId)
    {
        Debug.Log("itemId : " + itemId);
        ItemInfo itemInfo = itemTable_g[itemId];
        return itemInfo.name_;
    }

    /// <summary>
    /// Copies the five spec values of the table entry into a new list, so callers can change the
    /// result without changing the table. itemId must be present in itemTable_g.
    /// </summary>
    public List<int> GetItemSpec(int itemId)
    {
        List<int> resultList = new List<int>();

        ItemInfo itemInfo = null;
        if (itemTable_g.ContainsKey(itemId))
        {
            itemInfo = itemTable_g[itemId];
        }

        for (int i = 0; i < 5; i++)
        {
            resultList.Add(itemInfo.itemSpecs_[i]);
        }

        if (resultList.Count == 0)
        {
            for (int j = 0; j < 5; j++)
            {
                resultList.Add(0);
            }
        }

        return resultList;
    }

    /// <summary>
    /// A set matches only when all three ids are equal in the same order, so (1, 2, 3) does not
    /// match a set stored as (2, 1, 3). The first matching set in enumeration order supplies its
    /// five addItemSpecs_. With no match the result is five zeros.
    /// </summary>
    public List<int> GetSetItemSpec(int itemId1, int itemId2, int itemId3)
    {
        List<int> resultList = new List<int>();

        foreach (KeyValuePair<int, ItemSetInfo> item in itemSetTable_g)
        {
            if (itemId1 == item.Value.compositionItemIds_[0] && itemId2 == item.Value.compositionItemIds_[1] && itemId3 == item.Value.compositionItemIds_[2])
            {
                for (int i = 0; i < 5; i++)
                {
                    resultList.Add(item.Value.addItemSpecs_[i]);
                }

                return resultList;
            }
        }

        if (resultList.Count == 0)
        {
            for (int j = 0; j < 5; j++)
            {
                resultList.Add(0);
            }
        }

        return resultList;
    }

    /// <summary>
    /// Direct key read that throws for an unknown item id.
    /// </summary>
    public int GetItemEffectId(int itemId)
    {
        return itemTable_g[itemId].itemEffectId_;
    }

    /// <summary>
    /// Direct key read of the icon file name.
    /// </summary>
    public string GetItemIconFileName(int itemId)
    {
        ItemInfo itemInfo = itemTable_g[itemId];
        return itemInfo.iconFileName_;
    }

    /// <summary>
    /// Looks the owned item up by dbId_ and returns null when absent.
    /// </summary>
    public ItemInfo GetMyItemInfo(long dbId)
    {
        ItemInfo itemInfo = null;
        for (int i = 0; i < myItemList_g.Count; i++)
        {
            itemInfo = myItemList_g[i];
            if (itemInfo.dbId_ == dbId)
            {
                return itemInfo;
            }
        }

        return null;
    }

    /// <summary>
    /// Removes the item with this dbId_ from myItemList_g. An unknown dbId leaves the list as it
    /// was.
    /// </summary>
    public void DelMyItem(long dbId)
    {
        ItemInfo itemInfo = null;
        for (int i = 0; i < myItemList_g.Count; i++)
        {
            itemInfo = myItemList_g[i];
            if (itemInfo.dbId_ == dbId)
            {
                myItemList_g.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Counts owned copies of one template id, whether or not a general is using them.
    /// </summary>
    public int GetMyItemCntById(int itemId)
    {
        int cnt = 0;
        for (int i = 0; i < myItemList_g.Count; i++)
        {
            if (myItemList_g[i].id_ == itemId)
            {
                cnt++;
            }
        }

        return cnt;
    }

    /// <summary>
    /// Counts only the items whose usedGeneralDbId_ is 0, so items held by a general are left out.
    /// </summary>
    public int GetMyItemCnt()
    {
        int cnt = 0;
        for (int i = 0; i < myItemList_g.Count; i++)
        {
            if (myItemList_g[i].usedGeneralDbId_ == 0)
            {
                cnt++;
            }
        }

        return cnt;
    }

    /// <summary>
    /// First friend NPC whose id_ matches, or null.
    /// </summary>
    public FriendInfo GetFriendNpc(int id)
    {
        for (int i = 0; i < friendNpcTable_g.Count; i++)
        {
            if (friendNpcTable_g[i].id_ == id)
            {
                return friendNpcTable_g[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Reverse lookup from general id to friend NPC id. 0 means none matched.
    /// </summary>
    public int GetFriendNpcId(int generalId)
    {
        for (int i = 0; i < friendNpcTable_g.Count; i++)
        {
            if (friendNpcTable_g[i].generalId_ == generalId)
            {
                return friendNpcTable_g[i].id_;
            }
        }

        return 0;
    }

    /// <summary>
    /// Consecutive indexes share a group of four through integer division: indexes 8 to 11 give
    /// group 2 and return 9, and index 25 gives group 6 and returns 34. Groups 0 to 66 cover
    /// indexes 0 to 267. From 268 on the result is 0. Because C# division truncates toward zero,
    /// indexes -3 to -1 also fall in group 0.
    /// </summary>
    public int GetSkillBGMNumber(int index)
    {
        int bgmGroup = index / 4;

        if (bgmGroup == 0)
        {
            return 7;
        }
        else if (bgmGroup == 1)
        {
            return 8;
        }
        else if (bgmGroup == 2)
        {
            return 9;
        }
        else if (bgmGroup == 3)
        {
            return 10;
        }
        else if (bgmGroup == 4)
        {
            return 12;
        }
        else if (bgmGroup == 5)
        {
            return 13;
        }
        else if (bgmGroup == 6)
        {
            return 34;
        }
        else if (bgmGroup == 7)
        {
            return 11;
        }
        else if (bgmGroup == 8)
        {
            return 8;
        }
        else if (bgmGroup == 9)
        {
            return 14;
        }
        else if (bgmGroup == 10)
        {
            return 15;
        }
        else if (bgmGroup == 11)
        {
            return 19;
        }
        else if (bgmGroup == 12)
        {
            return 19;
        }
        else if (bgmGroup == 13)
        {
            return 16;
        }
        else if (bgmGroup == 14)
        {
            return 16;
        }
        else if (bgmGroup == 15)
        {
            return 16;
        }
        else if (bgmGroup == 16)
        {
            return 16;
        }
        else if (bgmGroup == 17)
        {
            return 16;
        }
        else if (bgmGroup == 18)
        {
            return 16;
        }
        else if (bgmGroup == 19)
        {
            return 16;
        }
        else if (bgmGroup == 20)
        {
            return 19;
        }
        else if (bgmGroup == 21)
        {
            return 31;
        }
        else if (bgmGroup == 22)
        {
            return 18;
        }
        else if (bgmGroup == 23)
        {
            return 19;
        }
        else if (bgmGroup == 24)
        {
            return 19;
        }
        else if (bgmGroup == 25)
        {
            return 24;
        }
        else if (bgmGroup == 26)
        {
            return 21;
        }
        else if (bgmGroup == 27)
        {
            return 29;
        }
        else if (bgmGroup == 28)
        {
            return 19;
        }
        else if (bgmGroup == 29)
        {
            return 27;
        }
        else if (bgmGroup == 30)
        {
            return 27;
        }
        else if (bgmGroup == 31)
        {
            return 27;
        }
        else if (bgmGroup == 32)
        {
            return 19;
        }
        else if (bgmGroup == 33)
        {
            return 19;
        }
        else if (bgmGroup == 34)
        {
            return 31;
        }
        else if (bgmGroup == 35)
        {
            return 22;
        }
        else if (bgmGroup == 36)
        {
            return 31;
        }
        else if (bgmGroup == 37)
        {
            return 31;
        }
        else if (bgmGroup == 38)
        {
            return 23;
        }
        else if (bgmGroup == 39)
        {
            return 23;
        }
        else if (bgmGroup == 40)
        {
            return 24;
        }
        else if (bgmGroup == 41)
        {
            return 24;
        }
        else if (bgmGroup == 42)
        {
            return 24;
        }
        else if (bgmGroup == 43)
        {
            return 24;
        }
        else if (bgmGroup == 44)
        {
            return 24;
        }
        else if (bgmGroup == 45)
        {
            return 19;
        }
        else if (bgmGroup == 46)
        {
            return 19;
        }
        else if (bgmGroup == 47)
        {
            return 24;
        }
        else if (bgmGroup == 48)
        {
            return 26;
        }
        else if (bgmGroup == 49)
        {
            return 26;
        }
        else if (bgmGroup == 50)
        {
            return 29;
        }
        else if (bgmGroup == 51)
        {
            return 33;
        }
        else if (bgmGroup == 52)
        {
            return 32;
        }
        else if (bgmGroup == 53)
        {
            return 32;
        }
        else if (bgmGroup == 54)
        {
            return 33;
        }
        else if (bgmGroup == 55)
        {
            return 19;
        }
        else if (bgmGroup == 56)
        {
            return 7;
        }
        else if (bgmGroup == 57)
        {
            return 26;
        }
        else if (bgmGroup == 58)
        {
            return 13;
        }
        else if (bgmGroup == 59)
        {
            return 33;
        }
        else if (bgmGroup == 60)
        {
            return 13;
        }
        else if (bgmGroup == 61)
        {
            return 33;
        }
        else if (bgmGroup == 62)
        {
            return 13;
        }
        else if (bgmGroup == 63)
        {
            return 20;
        }
        else if (bgmGroup == 64)
        {
            return 22;
        }
        else if (bgmGroup == 65)
        {
            return 33;
        }
        else if (bgmGroup == 66)
        {
            return 19;
        }

        return 0;
    }

    /// <summary>
    /// Exact key match with the dictionary's default string comparer. A word is blocked only when
    /// it equals a key as a whole, not when it merely contains one.
    /// </summary>
    public bool IsBlockWord(string strWord)
    {
        return blockWordTable_g.ContainsKey(strWord);
    }

}
