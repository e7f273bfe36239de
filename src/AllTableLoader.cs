/*
 * Copies eighteen data tables from table components on the same GameObject into collections on
 * GlobalManager.Instance, one table per frame, while a label shows a rising percentage, and then
 * starts loading the title scene asynchronously. Start loads the building table at once. After
 * that, Update runs one step per frame, gated by the completion flag in bTableLoad_ at index
 * loadCnt_. Each loader clears its global collection, copies every row field by field into a new
 * info object, and then sets the flag that opens the next step. Clearing bLoad_ after the last
 * step makes sure the scene load is requested only once.
 */
using UnityEngine;
using System;

/// <summary>
/// Every loader uses GetComponent on this object, so each table component it reads must be attached
/// to the same GameObject as this script.
/// </summary>
public class AllTableLoader : MonoBehaviour
{
    /// <summary>
    /// Start sets it to 0 percent and the last Update step sets it to 100; the steps in between
    /// write jittered figures.
    /// </summary>
    public UILabel progressText_;

    // 테이블 로딩 순서
    public bool[] bTableLoad_;
    /// <summary>
    /// Index of the Update step to run next, from 0 to 17. It stays at 17 because the final step
    /// does not increment it. Step k waits on bTableLoad_[k], the flag set by the loader that ran
    /// one step earlier.
    /// </summary>
    int loadCnt_;

    /// <summary>
    /// Gate for the whole Update sequence. It is cleared only by the final step, because loadCnt_
    /// and flag 17 no longer change after that.
    /// </summary>
    public bool bLoad_;

    void Awake()
    {
        // bTableLoad_ is a serialized public array and is not allocated here, so it must hold at
        // least 18 entries. Resetting all of them makes Update wait until a loader sets index 0.
        for(int i = 0; i < 18; i++)
        {
            bTableLoad_[i] = false;
        }

        loadCnt_ = 0;
        bLoad_ = true;

    }

    // Use this for initialization
    void Start()
    {
        // Partytrack is started before any table work, with app id 0 and the key passed as
        // written.
        Partytrack.start(0, "YOUR_PARTYTRACK_APP_KEY");
        progressText_.text = "Data Loading " + 0 + "%";
        // This call runs synchronously and sets flag 0. Start always runs before the first Update,
        // so the first Update already finds step 0 open.
        LoadBuildingTable();
    }

    // Update is called once per frame
    void Update()
    {
        // Loaders finish inside the call, so the next step's flag is normally set by the next
        // frame. That gives one table per frame, which lets the label change be drawn between
        // loads. If a loader throws before setting its flag, the sequence stops at that step and
        // the scene never loads.
        if(bTableLoad_[loadCnt_] && bLoad_)
        {
            if(loadCnt_ == 0)
            {
                // Random.Range with int arguments excludes its upper bound, so the jitter is -1, 0
                // or 1, and this shows 7 to 9 percent. Consecutive bases differ by at least 3, so
                // the figure shown always rises from step to step. For example, step 15 shows 92
                // to 94 and step 16 shows 95 to 97.
                int per = 0 + 8 + UnityEngine.Random.Range(-1, 2);
                progressText_.text = "Data Loading " + per + "%";

                // Step k calls the loader that sets flag k + 1, and the next frame checks that
                // flag.
                LoadLocalText();
                loadCnt_ ++;
            }
            else if(loadCnt_ == 1)
            {
                // Step 1 shows 14 to 16 percent, and its loader sets flag 2.
                int per = 8 + 7 + UnityEngine.Random.Range(-1, 2);
                progressText_.text = "Data Loading " + per + "%";

                LoadBlockTable();
                loadCnt_ ++;
            }
            else if(loadCnt_ == 2)
            {
                // Step 2 shows 21 to 23 percent; the active skill loader sets flag 3.
                int per = 15 + 7 + UnityEngine.Random.Range(-1, 2);
                progressText_.text = "Data Loading " + per + "%";

                LoadActiveSkillTable();
                loadCnt_ ++;
            }
            else if(loadCnt_ == 3)
            {
                // Step 3 shows 28 to 30 percent; the leader skill loader sets flag 4.
                int per = 22 + 7 + UnityEngine.Random.Range(-1, 2);
                progressText_.text = "Data Loading " + per + "%";

                LoadLeaderSkillTable();
                loadCnt_ ++;
            }
            else if(loadCnt_ == 4)
            {
                // Step 4 shows 35 to 37 percent; the NPC loader sets flag 5.
                int per = 29 + 7 + UnityEngine.Random.Range(-1, 2);
                progressText_.text = "Data Loading " + per + "%";

                LoadNPCTable();
                loadCnt_ ++;
            }
            else if(loadCnt_ == 5)
            {
                // Step 5 adds only 5 and shows 40 to 42 percent; the mission loader sets flag 6.
                int per = 36 + 5 + UnityEngine.Random.Range(-1, 2);
                progressText_.text = "Data Loading " + per + "%";

                LoadMissionTable();
                loadCnt_ ++;
            }
            else if(loadCnt_ == 6)
            {
                // Step 6 shows 47 to 49 percent. The friend NPC loader runs before the item set
                // loader and sets flag 7, even though it is declared after it. Each loader's flag
                // index follows this call order, so reordering steps means renumbering the flags
                // as well.
                int per = 41 + 7 + UnityEngine.Random.Range(-1, 2);
                progressText_.text = "Data Loading " + per + "%";

                LoadFriendNPCTable();
                loadCnt_++;
            }
            else if(loadCnt_ == 7)
            {
                // Step 7 shows 53 to 55 percent; the item set loader sets flag 8.
                int per = 48 + 6 + UnityEngine.Random.Range(-1, 2);
                progressText_.text = "Data Loading " + per + "%";

                LoadItemSetTable();
                loadCnt_++;
            }
            else if(loadCnt_ == 8)
            {
                // Step 8 shows 58 to 60 percent; the item loader sets flag 9.
                int per = 54 + 5 + UnityEngine.Random.Range(-1, 2);
                progressText_.text = "Data Loading " + per + "%";

                LoadItemTable();
                loadCnt_ ++;
            }
            else if(loadCnt_ == 9)
            {
                // Step 9 shows 63 to 65 percent; the give-exp loader sets flag 10.
                int per = 59 + 5 + UnityEngine.Random.Range(-1, 2);
                progressText_.text = "Data Loading " + per + "%";

                LoadGeneralGiveExpTable();
                loadCnt_ ++;
            }
            else if(loadCnt_ == 10)
            {
                // Step 10 shows 67 to 69 percent; the spend-money loader sets flag 11.
                int per = 64 + 4 + UnityEngine.Random.Range(-1, 2);
                progressText_.text = "Data Loading " + per + "%";

                LoadGrowUpSpendMoneyTable();
                loadCnt_ ++;
            }
            else if(loadCnt_ == 11)
            {
                // Step 11 shows 71 to 73 percent; the need-exp loader sets flag 12.
                int per = 68 + 4 + UnityEngine.Random.Range(-1, 2);
                progressText_.text = "Data Loading " + per + "%";

                LoadGeneralNeedExpTable();
                loadCnt_ ++;
            }
            else if(loadCnt_ == 12)
            {
                // Step 12 shows 77 to 79 percent; the account loader sets flag 13.
                int per = 72 + 6 + UnityEngine.Random.Range(-1, 2);
                progressText_.text = "Data Loading " + per + "%";

                LoadAccountTable();
                loadCnt_ ++;
            }
            else if(loadCnt_ == 13)
            {
                // Step 13 shows 83 to 85 percent; the achievement loader sets flag 14.
                int per = 78 + 6 + UnityEngine.Random.Range(-1, 2);
                progressText_.text = "Data Loading " + per + "%";

                LoadAchievementTable();
                loadCnt_ ++;
            }
            else if(loadCnt_ == 14)
            {
                // Step 14 shows 89 to 91 percent; the general loader sets flag 15.
                int per = 84 + 6 + UnityEngine.Random.Range(-1, 2);
                progressText_.text = "Data Loading " + per + "%";

                LoadGeneralTable();
                loadCnt_ ++;
            }
            else if(loadCnt_ == 15)
            {
                // Step 15 shows 92 to 94 percent; the castle loader sets flag 16.
                int per = 90 + 3 + UnityEngine.Random.Range(-1, 2);
                progressText_.text = "Data Loading " + per + "%";

                LoadCastleTable();
                loadCnt_ ++;
            }
            else if(loadCnt_ == 16)
            {
                // Step 16 shows 95 to 97 percent; the nation rank loader sets flag 17.
                int per = 93 + 3 + UnityEngine.Random.Range(-1, 2);
                progressText_.text = "Data Loading " + per + "%";

                LoadNationRankTable();
                loadCnt_ ++;
            }
            else if(loadCnt_ == 17)
            {
                // Flag 17 means every table is loaded. No loader is left, so the figure is a fixed
                // 100 with no jitter.
                progressText_.text = "Data Loading " + 100 + "%";

                // Without this, the branch would run again every frame and request the scene
                // repeatedly, because loadCnt_ is not advanced past 17.
                bLoad_ = false;

                // The asynchronous operation this returns is not kept, so nothing here tracks its
                // progress.
                Application.LoadLevelAsync("SceneTitle");
            }
        }
    }


    /// <summary>
    /// This is the only loader called from Start. Its flag, index 0, opens the Update sequence.
    /// Like every loader, it clears its collection first, so running it again replaces the rows
    /// instead of appending duplicates.
    /// </summary>
    void LoadBuildingTable()
    {
        // Building
        GlobalManager.Instance.buildingTable_g.Clear();
        
        BuildingTable bt = GetComponent<BuildingTable>();
        // rows bounds the loop, so data.Datas must hold at least that many entries; zero rows
        // leaves the collection empty but still sets the flag.
        int rows = bt.GetDataSize();
        
        BuildingTable.DataEntity data = bt.GetData();
        
        for (int i = 0; i < rows; ++i)
        {
            BuildingInfo bi = new BuildingInfo();
            
            bi.id_ = data.Datas[i].Id;
            bi.type_ = data.Datas[i].Type;
            bi.hp_ = data.Datas[i].Hp;
            bi.supply_ = data.Datas[i].Supply;
            bi.attackPoint_ = data.Datas[i].AttackPoint;
            bi.meleDefensePoint_ = data.Datas[i].MeleDefensePoint;
            bi.rangeDefensePoint_ = data.Datas[i].RangeDefensePoint;
            bi.attackSpeed_ = data.Datas[i].AttackSpeed;
            
            // Appended in source row order with no key, as are the active skill, leader skill,
            // NPC, mission, friend NPC and general tables.
            GlobalManager.Instance.buildingTable_g.Add(bi);
        }
        
        bTableLoad_[0] = true;
    }

    /// <summary>
    /// Step 0 loader; it fills the text table with id and string pairs and sets flag 1.
    /// </summary>
    void LoadLocalText()
    {
        // Local text
        GlobalManager.Instance.localizeTextTable_g.Clear();
        
        LocalizeTextTable bt = GetComponent<LocalizeTextTable>();
        int rows = bt.GetDataSize();
        
        LocalizeTextTable.DataEntity data = bt.GetData();
        
        {
            int id;
            string text;
            
            for (int i = 0; i < rows; ++i)
            {
                id = data.Texts[i].Id;
                text = data.Texts[i].TextString;
                

                // Entries are keyed by id. If the collection is a Dictionary, a repeated id throws
                // here, flag 1 is never set, and loading stops at step 1.
                GlobalManager.Instance.localizeTextTable_g.Add(id, text);
            }
        }

        bTableLoad_[1] = true;
    }

    void LoadBlockTable()
    {
        GlobalManager.Instance.blockWordTable_g.Clear();
        
        BlockWordTable bt = GetComponent<BlockWordTable>();
        int rows = bt.GetDataSize();
        
        BlockWordTable.DataEntity data = bt.GetData();
        
        for (int i = 0; i < rows; ++i)
        {
            // The word is both key and value, so the table works as a set of words looked up by
            // their own text.
            GlobalManager.Instance.blockWordTable_g.Add(data.Words[i].WordString, data.Words[i].WordString);
        }
        
        bTableLoad_[2] = true;
    }
    
    void LoadActiveSkillTable()
    {
        GlobalManager.Instance.activeSkillTable_g.Clear();
        
        ActiveSkillTable bt = GetComponent<ActiveSkillTable>();
        int rows = bt.GetDataSize();
        
        ActiveSkillTable.DataEntity data = bt.GetData();
        
        for (int i = 0; i < rows; ++i)
        {
            // A new ActiveSkillInfo must already provide five slots in abilityValueList_ and
            // levelEffectValueList_, because the indexer only assigns into existing positions.
            ActiveSkillInfo ai = new ActiveSkillInfo();
            
            ai.id_ = data.Datas[i].Id;
            ai.name_ = data.Datas[i].Name;
            ai.skillType_ = data.Datas[i].SkillType;
            ai.skillScale_ = data.Datas[i].SkillScale;
            ai.effectType_ = data.Datas[i].EffectType;
            ai.coolTime_ = data.Datas[i].CoolTime;
            ai.useType_ = data.Datas[i].UseType;
            ai.useMp_ = data.Datas[i].UseMp;
            ai.rangeType_ = data.Datas[i].Range;
            ai.timeType_ = data.Datas[i].TimeType;
            ai.liveTime_ = data.Datas[i].LiveTime;
            // Columns A1Value to A5Value fill indexes 0 to 4 in order, and LevelEffect1 to
            // LevelEffect5 below do the same for the level effect list.
            ai.abilityValueList_[0] = data.Datas[i].A1Value;
            ai.abilityValueList_[1] = data.Datas[i].A2Value;
            ai.abilityValueList_[2] = data.Datas[i].A3Value;
            ai.abilityValueList_[3] = data.Datas[i].A4Value;
            ai.abilityValueList_[4] = data.Datas[i].A5Value;
            ai.levelEffectType_ = data.Datas[i].LevelEffectType;
            ai.levelEffectValueList_[0] = data.Datas[i].LevelEffect1;
            ai.levelEffectValueList_[1] = data.Datas[i].LevelEffect2;
            ai.levelEffectValueList_[2] = data.Datas[i].LevelEffect3;
            ai.levelEffectValueList_[3] = data.Datas[i].LevelEffect4;
            ai.levelEffectValueList_[4] = data.Datas[i].LevelEffect5;
            ai.desc_ = data.Datas[i].Desc;
            
            GlobalManager.Instance.activeSkillTable_g.Add(ai);
        }
        
        bTableLoad_[3] = true;
    }

    void LoadLeaderSkillTable()
    {
        GlobalManager.Instance.leaderSkillTable_g.Clear();
        
        LeaderSkillTable bt = GetComponent<LeaderSkillTable>();
        int rows = bt.GetDataSize();
        
        LeaderSkillTable.DataEntity data = bt.GetData();
        
        for (int i = 0; i < rows; ++i)
        {
            // applyAbilityList_, applyClassList_ and levelValueList_ each need five existing
            // slots. ApplyA1 to ApplyA5, ApplayClass1 to ApplayClass5 and Lv1Value to Lv5Value
            // fill indexes 0 to 4 in column order.
            LeaderSkillInfo ii = new LeaderSkillInfo();
            
            ii.id_ = data.Datas[i].Id;
            ii.name_ = data.Datas[i].Name;
            ii.useCategoty_ = data.Datas[i].UseCategoty;
            ii.useNation_ = data.Datas[i].UseNation;
            ii.useClass_ = data.Datas[i].UseClass;
            ii.troopsActivate_ = data.Datas[i].TroopsActivate;
            ii.troopsCnt_ = data.Datas[i].TroopsCnt;
            ii.applyAbilityList_[0] = data.Datas[i].ApplyA1;
            ii.applyAbilityList_[1] = data.Datas[i].ApplyA2;
            ii.applyAbilityList_[2] = data.Datas[i].ApplyA3;
            ii.applyAbilityList_[3] = data.Datas[i].ApplyA4;
            ii.applyAbilityList_[4] = data.Datas[i].ApplyA5;
            ii.applySight_ = data.Datas[i].ApplySight;
            ii.applyMove_ = data.Datas[i].ApplyMove;
            ii.applyAtkSpd_ = data.Datas[i].ApplyAtkSpd;
            ii.applayMelePow_ = data.Datas[i].ApplayMelePow;
            ii.applayRangePow_ = data.Datas[i].ApplayRangePow;
            ii.applayMeleDp_ = data.Datas[i].ApplayMeleDp;
            ii.applayRangeDp_ = data.Datas[i].ApplayRangeDp;
            ii.applyClassList_[0] = data.Datas[i].ApplayClass1;
            ii.applyClassList_[1] = data.Datas[i].ApplayClass2;
            ii.applyClassList_[2] = data.Datas[i].ApplayClass3;
            ii.applyClassList_[3] = data.Datas[i].ApplayClass4;
            ii.applyClassList_[4] = data.Datas[i].ApplayClass5;
            ii.effectUpDown_ = data.Datas[i].EffectUpDown;
            ii.effectType_ = data.Datas[i].EffectType;
            ii.levelValueList_[0] = data.Datas[i].Lv1Value;
            ii.levelValueList_[1] = data.Datas[i].Lv2Value;
            ii.levelValueList_[2] = data.Datas[i].Lv3Value;
            ii.levelValueList_[3] = data.Datas[i].Lv4Value;
            ii.levelValueList_[4] = data.Datas[i].Lv5Value;
            ii.desc_ = data.Datas[i].Desc;
            
            GlobalManager.Instance.leaderSkillTable_g.Add(ii);
        }
        
        bTableLoad_[4] = true;
    }

    void LoadNPCTable()
    {
        GlobalManager.Instance.npcTable_g.Clear();
        
        NPCTable bt = GetComponent<NPCTable>();
        int rows = bt.GetDataSize();
        
        NPCTable.DataEntity data = bt.GetData();
        
        
        for (int i = 0; i < rows; ++i)
        {
            NPCInfo ni = new NPCInfo();
            
            ni.id_ = data.Datas[i].Id;
            ni.generalId_ = data.Datas[i].GeneralId;
            ni.generalLevel_ = data.Datas[i].GeneralLevel;
            ni.generalUp_ = data.Datas[i].GeneralUp;
            ni.generalTroops_ = data.Datas[i].GeneralTroops;
            ni.attackPoint_ = data.Datas[i].AttackPoint;
            ni.meleDp_ = data.Datas[i].MeleDp;
            ni.rangeDp_ = data.Datas[i].RangeDp;
            ni.skillDp_ = data.Datas[i].SkillDp;
            // The three equipment arrays share one slot order: 0 is arms, 1 is shield, 2 is
            // vehicle. So the id, level and build-up count of one piece sit at the same index.
            ni.equipItemIds_[0] = data.Datas[i].ArmsId;
            ni.equipItemIds_[1] = data.Datas[i].ShieldId;
            ni.equipItemIds_[2] = data.Datas[i].VehicleId;
            ni.equipItemLevels_[0] = data.Datas[i].ArmsLevel;
            ni.equipItemLevels_[1] = data.Datas[i].ShieldLevel;
            ni.equipItemLevels_[2] = data.Datas[i].VehicleLevel;
            ni.equipItemBuildUpCnts_[0] = data.Datas[i].ArmsUp;
            ni.equipItemBuildUpCnts_[1] = data.Datas[i].ShieldUp;
            ni.equipItemBuildUpCnts_[2] = data.Datas[i].VehicleUp;
            ni.aiId_ = data.Datas[i].AiId;
            ni.generalGainRate_ = data.Datas[i].GeneralGainRate;
            ni.itemGainRate_ = data.Datas[i].ItemGainRate;
            ni.gainItemId_ = data.Datas[i].GainItemId;
            ni.skillTime_ = data.Datas[i].SkillTime;
            
            GlobalManager.Instance.npcTable_g.Add(ni);
        }
        
        bTableLoad_[5] = true;
    }

    void LoadMissionTable()
    {
        GlobalManager.Instance.missionTable_g.Clear();
        
        MissionTable bt = GetComponent<MissionTable>();
        int rows = bt.GetDataSize();
        
        MissionTable.DataEntity data = bt.GetData();
        
        {
            // Reused for each of the row's five NPC columns.
            int npcId;
            for (int i = 0; i < rows; ++i)
            {
                MissionInfo mi = new MissionInfo();
                
                mi.id_ = data.Datas[i].Id;
                mi.questId_ = data.Datas[i].QuestId;
                mi.missionType_ = data.Datas[i].MissionType;
                mi.year_ = data.Datas[i].Year;
                mi.epNumbers_ = data.Datas[i].EpId;
                mi.epNames_ = data.Datas[i].EpName;
                mi.stageNumber_ = data.Datas[i].StageId;
                mi.stageName_ = data.Datas[i].StageName;
                mi.landType_ = data.Datas[i].LandType;
                mi.levelCnt_ = data.Datas[i].LevelCnt;
                mi.levelNumber_ = data.Datas[i].Level;
                mi.fixedLevel_ = data.Datas[i].FixedLevel;
                // buildings_ takes ten fixed slots and rations_ takes five. They are copied as
                // they are, zero values included, unlike the NPC columns below.
                mi.buildings_[0] = data.Datas[i].Building1;
                mi.buildings_[1] = data.Datas[i].Building2;
                mi.buildings_[2] = data.Datas[i].Building3;
                mi.buildings_[3] = data.Datas[i].Building4;
                mi.buildings_[4] = data.Datas[i].Building5;
                mi.buildings_[5] = data.Datas[i].Building6;
                mi.buildings_[6] = data.Datas[i].Building7;
                mi.buildings_[7] = data.Datas[i].Building8;
                mi.buildings_[8] = data.Datas[i].Building9;
                mi.buildings_[9] = data.Datas[i].Building10;
                mi.rations_[0] = data.Datas[i].Rations1;
                mi.rations_[1] = data.Datas[i].Rations2;
                mi.rations_[2] = data.Datas[i].Rations3;
                mi.rations_[3] = data.Datas[i].Rations4;
                mi.rations_[4] = data.Datas[i].Rations5;
                // A zero id is skipped, so npcs_ holds between zero and five ids in column order.
                // For example, Npc1 = 101, Npc2 = 0, Npc3 = 205 and the rest 0 gives [101, 205].
                // npcs_ must already exist on a new MissionInfo.
                npcId = data.Datas[i].Npc1;
                if (npcId != 0)
                {
                    mi.npcs_.Add(npcId);
                }
                npcId = data.Datas[i].Npc2;
                if (npcId != 0)
                {
                    mi.npcs_.Add(npcId);
                }
                npcId = data.Datas[i].Npc3;
                if (npcId != 0)
                {
                    mi.npcs_.Add(npcId);
                }
                npcId = data.Datas[i].Npc4;
                if (npcId != 0)
                {
                    mi.npcs_.Add(npcId);
                }
                npcId = data.Datas[i].Npc5;
                if (npcId != 0)
                {
                    mi.npcs_.Add(npcId);
                }
                
                GlobalManager.Instance.missionTable_g.Add(mi);
            }
        }
        
        bTableLoad_[6] = true;
    }

    
    /// <summary>
    /// Step 7 loader; it sets flag 8.
    /// </summary>
    void LoadItemSetTable()
    {
        GlobalManager.Instance.itemSetTable_g.Clear();
        
        ItemSetTable bt = GetComponent<ItemSetTable>();
        int rows = bt.GetDataSize();    
        
        ItemSetTable.DataEntity data = bt.GetData();
        
        for (int i = 0; i < rows; ++i)
        {
            ItemSetInfo isi = new ItemSetInfo();
            
            isi.id_ = data.Datas[i].Id;
            isi.name_ = data.Datas[i].Name;
            isi.grade_ = data.Datas[i].Grade;
            // Composition ids follow the arms, shield, vehicle slot order used for NPC equipment.
            // addItemSpecs_ takes leadership, force, intellect, politics and attraction at indexes
            // 0 to 4.
            isi.compositionItemIds_[0] = data.Datas[i].ArmsItemId;
            isi.compositionItemIds_[1] = data.Datas[i].ShieldItemId;
            isi.compositionItemIds_[2] = data.Datas[i].VehicleItemId;
            isi.addItemSpecs_[0] = data.Datas[i].LeadershipValue;
            isi.addItemSpecs_[1] = data.Datas[i].ForceValue;
            isi.addItemSpecs_[2] = data.Datas[i].IntellectValue;
            isi.addItemSpecs_[3] = data.Datas[i].PoliticsValue;
            isi.addItemSpecs_[4] = data.Datas[i].AttractionValue;
            
            // Keyed by set id_ rather than appended.
            GlobalManager.Instance.itemSetTable_g.Add(isi.id_, isi);
        }
        
        bTableLoad_[8] = true;
    }

    void LoadFriendNPCTable()
    {
        GlobalManager.Instance.friendNpcTable_g.Clear();
        
        FriendNPCTable bt = GetComponent<FriendNPCTable>();
        int rows = bt.GetDataSize();
        
        FriendNPCTable.DataEntity data = bt.GetData();
        
        for (int i = 0; i < rows; ++i)
        {
            FriendInfo fi = new FriendInfo();
            
            fi.id_ = data.Datas[i].Id;
            fi.generalId_ = data.Datas[i].GeneralId;
            fi.grade_ = data.Datas[i].Grade;
            fi.level_ = data.Datas[i].Level;
            fi.buildUp_ = data.Datas[i].BuildUp;
            fi.troops_ = data.Datas[i].Troops;
            // Id and build-up count are written in pairs, so itemIds_[n] and itemBuildUps_[n]
            // describe the same item for n from 0 to 2.
            fi.itemIds_[0] = data.Datas[i].Item1Id;
            fi.itemBuildUps_[0] = data.Datas[i].Item1BuildUp;
            fi.itemIds_[1] = data.Datas[i].Item2Id;
            fi.itemBuildUps_[1] = data.Datas[i].Item2BuildUp;
            fi.itemIds_[2] = data.Datas[i].Item3Id;
            fi.itemBuildUps_[2] = data.Datas[i].Item3BuildUp;
            fi.costMoney_ = data.Datas[i].CostMoney;
            fi.costCash_ = data.Datas[i].CostCash;
            
            GlobalManager.Instance.friendNpcTable_g.Add(fi);
        }
        
        bTableLoad_[7] = true;
    }


    void LoadItemTable()
    {
        GlobalManager.Instance.itemTable_g.Clear();
        
        ItemTable bt = GetComponent<ItemTable>();
        int rows = bt.GetDataSize();
        
        ItemTable.DataEntity data = bt.GetData();
        
        for (int i = 0; i < rows; ++i)
        {
            ItemInfo ii = new ItemInfo();
            
            ii.id_ = data.Datas[i].Id;
            ii.itemType_ = data.Datas[i].ItemType;
            ii.name_ = data.Datas[i].Name;
            ii.grade_ = data.Datas[i].Grade;
            ii.useGeneralId_ = data.Datas[i].UseGeneralId;
            ii.setId_ = data.Datas[i].SetId;
            ii.skillId_ = data.Datas[i].Skill;
            // Same five-value order, indexes 0 to 4, as addItemSpecs_ in the set loader.
            ii.itemSpecs_[0] = data.Datas[i].LeadershipValue;
            ii.itemSpecs_[1] = data.Datas[i].ForceValue;
            ii.itemSpecs_[2] = data.Datas[i].IntellectValue;
            ii.itemSpecs_[3] = data.Datas[i].PoliticsValue;
            ii.itemSpecs_[4] = data.Datas[i].AttractionValue;
            ii.price_ = data.Datas[i].Price;
            ii.iconFileName_ = data.Datas[i].IconIndex;
            ii.itemEffectId_ = data.Datas[i].ItemEffect;
            
            // Keyed by item id_.
            GlobalManager.Instance.itemTable_g.Add(ii.id_, ii);
        }
        
        bTableLoad_[9] = true;
    }

    void LoadGeneralGiveExpTable()
    {
        GlobalManager.Instance.generalGiveExpTable_g.Clear();
        
        GeneralGiveExpTable bt = GetComponent<GeneralGiveExpTable>();
        int rows = bt.GetDataSize();
        
        GeneralGiveExpTable.DataEntity data = bt.GetData();
        
        for (int i = 0; i < rows; ++i)
        {
            GeneralGiveExpInfo ggei = new GeneralGiveExpInfo();
            
            // One row per level. GiveExp1 to GiveExp8 fill indexes 0 to 7, and the row is keyed by
            // level_.
            ggei.level_ = data.Datas[i].Level;
            ggei.giveExps_[0] = data.Datas[i].GiveExp1;
            ggei.giveExps_[1] = data.Datas[i].GiveExp2;
            ggei.giveExps_[2] = data.Datas[i].GiveExp3;
            ggei.giveExps_[3] = data.Datas[i].GiveExp4;
            ggei.giveExps_[4] = data.Datas[i].GiveExp5;
            ggei.giveExps_[5] = data.Datas[i].GiveExp6;
            ggei.giveExps_[6] = data.Datas[i].GiveExp7;
            ggei.giveExps_[7] = data.Datas[i].GiveExp8;
            
            GlobalManager.Instance.generalGiveExpTable_g.Add(ggei.level_, ggei);
        }
        
        bTableLoad_[10] = true;
    }

    void LoadGrowUpSpendMoneyTable()
    {
        GlobalManager.Instance.growUpSpendMoneyTable_g.Clear();
        
        GrowUpSpendMoneyTable bt = GetComponent<GrowUpSpendMoneyTable>();
        int rows = bt.GetDataSize();    
        
        GrowUpSpendMoneyTable.DataEntity data = bt.GetData();
        
        for (int i = 0; i < rows; ++i)
        {
            GrowUpSpendMoneyInfo gusmi = new GrowUpSpendMoneyInfo();
            
            // Same layout as the give-exp table: SpendMoney1 to SpendMoney8 go to indexes 0 to 7
            // under a level_ key.
            gusmi.level_ = data.Datas[i].Level;
            gusmi.spendMoneys_[0] = data.Datas[i].SpendMoney1;
            gusmi.spendMoneys_[1] = data.Datas[i].SpendMoney2;
            gusmi.spendMoneys_[2] = data.Datas[i].SpendMoney3;
            gusmi.spendMoneys_[3] = data.Datas[i].SpendMoney4;
            gusmi.spendMoneys_[4] = data.Datas[i].SpendMoney5;
            gusmi.spendMoneys_[5] = data.Datas[i].SpendMoney6;
            gusmi.spendMoneys_[6] = data.Datas[i].SpendMoney7;
            gusmi.spendMoneys_[7] = data.Datas[i].SpendMoney8;
            
            GlobalManager.Instance.growUpSpendMoneyTable_g.Add(gusmi.level_, gusmi);
        }

        bTableLoad_[11] = true;
    }

    void LoadGeneralNeedExpTable()
    {
        GlobalManager.Instance.generalNeedExpTable_g.Clear();
        
        GeneralNeedExpTable bt = GetComponent<GeneralNeedExpTable>();
        int rows = bt.GetDataSize();    
        
        GeneralNeedExpTable.DataEntity data = bt.GetData();
        
        for (int i = 0; i < rows; ++i)
        {
            GeneralNeedExpInfo gnei = new GeneralNeedExpInfo();
            
            gnei.level_ = data.Datas[i].Level;
            // needExps_ and totalExps_ are parallel eight-slot arrays. Column n fills index n - 1
            // in both, so needExps_[i] and totalExps_[i] come from the same column number.
            gnei.needExps_[0] = data.Datas[i].NeedExp1;
            gnei.needExps_[1] = data.Datas[i].NeedExp2;
            gnei.needExps_[2] = data.Datas[i].NeedExp3;
            gnei.needExps_[3] = data.Datas[i].NeedExp4;
            gnei.needExps_[4] = data.Datas[i].NeedExp5;
            gnei.needExps_[5] = data.Datas[i].NeedExp6;
            gnei.needExps_[6] = data.Datas[i].NeedExp7;
            gnei.needExps_[7] = data.Datas[i].NeedExp8;
            gnei.totalExps_[0] = data.Datas[i].TotalExp1;
            gnei.totalExps_[1] = data.Datas[i].TotalExp2;
            gnei.totalExps_[2] = data.Datas[i].TotalExp3;
            gnei.totalExps_[3] = data.Datas[i].TotalExp4;
            gnei.totalExps_[4] = data.Datas[i].TotalExp5;
            gnei.totalExps_[5] = data.Datas[i].TotalExp6;
            gnei.totalExps_[6] = data.Datas[i].TotalExp7;
            gnei.totalExps_[7] = data.Datas[i].TotalExp8;
            
            GlobalManager.Instance.generalNeedExpTable_g.Add(gnei.level_, gnei);
        }
        
        bTableLoad_[12] = true;
    }

    void LoadAccountTable()
    {
        GlobalManager.Instance.accountTable_g.Clear();
        
        // The AccountExpTable component feeds accountTable_g, one entry per level_.
        AccountExpTable bt = GetComponent<AccountExpTable>();
        int rows = bt.GetDataSize();
        
        AccountExpTable.DataEntity data = bt.GetData();
        
        for (int i = 0; i < rows; ++i)
        {
            AccountInfo ai = new AccountInfo();
            ai.level_ = data.Datas[i].Level;
            ai.needExp_ = data.Datas[i].NeedExp;
            ai.totalExp_ = data.Datas[i].TotalExp;
            ai.cost_ = data.Datas[i].Cost;
            ai.stamina_ = data.Datas[i].Stamina;
            
            GlobalManager.Instance.accountTable_g.Add(ai.level_, ai);
        }
        
        bTableLoad_[13] = true;
    }

    void LoadAchievementTable()
    {
        GlobalManager.Instance.achievementTable_g.Clear();
        
        AchievementTable bt = GetComponent<AchievementTable>();
        int rows = bt.GetDataSize();
        
        AchievementTable.DataEntity data = bt.GetData();
        
        for (int i = 0; i < rows; ++i)
        {
            AchievementInfo ai = new AchievementInfo();

            ai.achievementId_ = data.Datas[i].Id;
            ai.name_ = data.Datas[i].Name;
            ai.desc_ = data.Datas[i].Desc;
            ai.category_ = data.Datas[i].Category;
            ai.doType_ = data.Datas[i].DoType;
            // DoValue1 to DoValue5 fill doValues_ indexes 0 to 4. The type and the reward pair are
            // single values, and the entry is keyed by achievementId_.
            ai.doValues_[0] = data.Datas[i].DoValue1;
            ai.doValues_[1] = data.Datas[i].DoValue2;
            ai.doValues_[2] = data.Datas[i].DoValue3;
            ai.doValues_[3] = data.Datas[i].DoValue4;
            ai.doValues_[4] = data.Datas[i].DoValue5;
            ai.rewardType_ = data.Datas[i].RewardType;
            ai.rewardValue_ = data.Datas[i].RewardValue;
            
            GlobalManager.Instance.achievementTable_g.Add(ai.achievementId_, ai);
        }
        
        bTableLoad_[14] = true;
    }

    void LoadGeneralTable()
    {
        GlobalManager.Instance.generalTable_g.Clear();
        
        GeneralTable bt = GetComponent<GeneralTable>();
        int rows = bt.GetDataSize();
        
        GeneralTable.DataEntity data = bt.GetData();
        
        for (int i = 0; i < rows; ++i)
        {
            GeneralInfo gci = new GeneralInfo();
            
            // This table reads the Generals array instead of Datas.
            gci.id_ = data.Generals[i].Id;
            gci.year_ = data.Generals[i].Year;
            gci.sex_ = data.Generals[i].Sex;
            gci.nickName_ = data.Generals[i].NickName;
            gci.name_ = data.Generals[i].Name;
            gci.grade_ = data.Generals[i].Grade;
            gci.maxGrade_ = data.Generals[i].MaxGrade;
            gci.category_ = data.Generals[i].Category;
            gci.nation_ = data.Generals[i].Nation;
            gci.class1_ = data.Generals[i].Class1;
            gci.cost_ = data.Generals[i].Cost;
            gci.skill1_ = data.Generals[i].Skill1;
            gci.activeSkill1_ = data.Generals[i].ActiveSkill1;
            // Stats are placed using the GlobalScript.Ability_ constants instead of literal
            // indexes, so their positions in originAbility_ follow those constants. The item and
            // set loaders use literal 0 to 4 instead.
            gci.originAbility_[GlobalScript.Ability_Leadership] = data.Generals[i].LeadershipValue;
            gci.originAbility_[GlobalScript.Ability_Force] = data.Generals[i].ForceValue;
            gci.originAbility_[GlobalScript.Ability_Intellect] = data.Generals[i].IntellectValue;
            gci.originAbility_[GlobalScript.Ability_Politics] = data.Generals[i].PoliticsValue;
            gci.originAbility_[GlobalScript.Ability_Attraction] = data.Generals[i].AttractionValue;
            gci.price_ = data.Generals[i].Price;
            gci.gainExp_ = data.Generals[i].Exp;
            gci.resourceFileName_ = data.Generals[i].Resource;
            gci.iconResourceFileName_ = data.Generals[i].IconResource;
            gci.dungeonFlag_ = data.Generals[i].Dungeon;
            
            GlobalManager.Instance.generalTable_g.Add(gci);
        }
        
        bTableLoad_[15] = true;
    }

    void LoadCastleTable()
    {
        GlobalManager.Instance.castleTable_g.Clear();
        
        CastleTable bt = GetComponent<CastleTable>();
        int rows = bt.GetDataSize();
        
        CastleTable.DataEntity data = bt.GetData();
        
        for (int i = 0; i < rows; ++i)
        {
            CastleInfo ci = new CastleInfo();
            
            ci.id_ = data.Castles[i].Id;
            ci.name_ = data.Castles[i].Name;
            ci.stateIndex_ = data.Castles[i].StateRegion;
            ci.castleSize_ = data.Castles[i].Size;
            // Only a Capital value of exactly 1 marks a capital; 0, 2 or any other number gives
            // false.
            if (data.Castles[i].Capital == 1)
            {
                ci.bCapital_ = true;
            }
            else
            {
                ci.bCapital_ = false;
            }
            // landType_ takes three topography columns and nearCastles_ takes five neighbour ids.
            // All are copied as they are, zeros kept, not filtered like mission NPC ids.
            ci.landType_[0] = data.Castles[i].Topography1;
            ci.landType_[1] = data.Castles[i].Topography2;
            ci.landType_[2] = data.Castles[i].Topography3;
            ci.nearCastles_[0] = data.Castles[i].NearCastle1;
            ci.nearCastles_[1] = data.Castles[i].NearCastle2;
            ci.nearCastles_[2] = data.Castles[i].NearCastle3;
            ci.nearCastles_[3] = data.Castles[i].NearCastle4;
            ci.nearCastles_[4] = data.Castles[i].NearCastle5;
            
            // Keyed by castle id_.
            GlobalManager.Instance.castleTable_g.Add(ci.id_, ci);
        }
        
        bTableLoad_[16] = true;
    }

    void LoadNationRankTable()
    {
        // Step 16 loader; its flag 17 is what lets Update finish and request the title scene.
        GlobalManager.Instance.worldNationRankTable_g.Clear();
        
        NationRankTable bt = GetComponent<NationRankTable>();
        int rows = bt.GetDataSize();
        
        NationRankTable.DataEntity data = bt.GetData();
        
        for (int i = 0; i < rows; ++i)
        {
            WorldNationRankInfo wnri = new WorldNationRankInfo();
            
            wnri.id_ = data.NationRanks[i].Id;
            wnri.name_ = data.NationRanks[i].Name;
            // The five Add columns fill addAbility_ indexes 0 to 4 in column order, and the entry
            // is keyed by id_.
            wnri.addAbility_[0] = data.NationRanks[i].AddTong;
            wnri.addAbility_[1] = data.NationRanks[i].AddMu;
            wnri.addAbility_[2] = data.NationRanks[i].AddJi;
            wnri.addAbility_[3] = data.NationRanks[i].AddJung;
            wnri.addAbility_[4] = data.NationRanks[i].AddMa;
            wnri.desc_ = data.NationRanks[i].RewardDesc;

            GlobalManager.Instance.worldNationRankTable_g.Add(wnri.id_, wnri);
        }
        
        bTableLoad_[17] = true;
        
    }


}
