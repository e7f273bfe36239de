/*
 * Runs one battle on the field: it builds player units, enemy units and buildings from mission or
 * world-battle data, checks each physics step for the end of the battle, and moves through a
 * stage's levels until the stage is cleared, lost or left. StartGame or StartTutorial clears the
 * old field and builds players, then enemies, then buildings (building bonuses read both unit
 * lists), then applies leader skills. StartGameLevel then sets bStart_, which turns on the
 * per-step checks in FixedUpdate. GameOver clears bStart_ and schedules either
 * StartNextMissionLevel, which rebuilds enemies and buildings but keeps the surviving player
 * units, or the continue prompt. Delayed steps run through Invoke by method name, and server
 * replies arrive in the Recv...Success methods, which use bPlayWinEnd_ to choose their path.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameFieldManager : MonoBehaviour {
	public AudioManager audioManager_;

	/// <summary>
	/// Camera roots swapped when leaving the field: each Wait... exit method turns
	/// lobbyCameraRoots_[0] on and fieldCameraRoots_[0] and [1] off, so the arrays need those
	/// entries.
	/// </summary>
	public GameObject[] lobbyCameraRoots_;
	public GameObject[] fieldCameraRoots_;

	public GameObject fieldPanelParent_;
	public GameObject fieldBuildingPanelParent_;
	public GameUIManager gameUIManager_;	
	public FOWEffect fowManager_;	
	public UnitManager unitManager_;	
	public UnitAIManager unitAIManager_;
	public UnitStatusManagerScript statusManager_;
	public LeaderSkillManager leaderSkillManager_;
	public ActiveSkillManager activeSkillManager_;
	public GameFieldUIManager fieldUIManager_;
	public Camera fieldCamera_;
	public AchievementPopupControl achievementPopupControl_;
	public NetworkPopupControl networkPopupControl_;
	public GameObject fieldBackGround_;
	/// <summary>
	/// Slot-indexed list: entry i matches playerUIObject_[i], playerPosition_[i] and UI panel slot
	/// i. An empty slot holds null rather than being skipped, so indices stay aligned with the
	/// fixed five-slot arrays.
	/// </summary>
	public List<UnitControl> playerList_ = new List<UnitControl>();
	/// <summary>
	/// Filled by CreateNpc with one entry per missionNpcList_ entry, null where that entry is null.
	/// FixedUpdate and StartGameLevel read indices 0 to 4, so it must hold at least five entries
	/// while a level runs.
	/// </summary>
	public List<UnitControl> enemyList_ = new List<UnitControl>();
	/// <summary>
	/// CreateBuilding splits buildings by side from their type. It adds each broken model to its
	/// broken list in the same step as the building, so entry k of a building list and of its
	/// broken list belong to the same slot.
	/// </summary>
	public List<BuildingControl> playerBuildingList_ = new List<BuildingControl>();
	public List<BuildingControl> enemyBuildingList_ = new List<BuildingControl>();
	public List<GameObject> playerBuildingBrokenList_ = new List<GameObject>();
	public List<GameObject> enemyBuildingBrokenList_ = new List<GameObject>();	
	/// <summary>
	/// CreateNpc reads this right after a statusManager_ Create...NpcUnitInfo call in each shown
	/// path; list order sets the enemy slot, and entry 0 becomes the boss.
	/// </summary>
	public List<UnitInfo> missionNpcList_ = new List<UnitInfo>();	
	/// <summary>
	/// Shuffled pool of NPC ids for the stage's non-fixed levels, filled by StartGame with five ids
	/// per such level; CreateMission and CreateNextLevelMission read blocks of five consecutive ids
	/// from it.
	/// </summary>
	private List<int> npcIdPoolList_ = new List<int>();
	/// <summary>
	/// Scratch value for FixedUpdate's label positions; it holds nothing between uses.
	/// </summary>
	private Vector3 uiPosition = new Vector3 (0, 0, 0);
	/// <summary>
	/// Added and started in Start; FixedUpdate restarts it and sends a connection check each time
	/// it reaches 600.
	/// </summary>
	public SimpleTimer connectionCheckTimer_;

	public GameObject[] playerUIObject_;
	public GameObject[] enemyUIObject_;
	public GameObject[] unitObject_;
	public GameObject[] buildingObject_;	
	public GameObject[] buildingBrokenObject_;	
	public GameObject[] playerPosition_;
	public GameObject[] npcPosition_;
	public GameObject[] buildingPosition_;

	/// <summary>
	/// Filled in Start from the label objects so FixedUpdate can move the labels through stored
	/// transforms.
	/// </summary>
	public Transform[] playerUITransform_;
	public Transform[] enemyUITransform_;

	/// <summary>
	/// Two slots: entry 0 holds the leader skill of player slot 0 and entry 1 that of player slot
	/// 4. SetLeaderSkillEffect zeroes both and refills them, leaving 0 for a slot whose unit is
	/// dead or missing.
	/// </summary>
	public int[] activatedLeaderSkillIds_;
	public int[] activatedLeaderSkillLevels_;
	public int weatherState_;
	/// <summary>
	/// Terrain index that picks the FieldBg texture (0 to 4 give field01 to field05) and is passed
	/// to every unit's SetLandMoveFactor. World battles take it from the castle table or a random
	/// pick; other battles take it from the mission data.
	/// </summary>
	public int landType_;

	/// <summary>
	/// Key of the running stage. StartGame stores it (zeroed in world battles), and the level,
	/// quest-end and menu calls read it back.
	/// </summary>
	public int currentMissionType_;
	public int currentMissionYear_;
	public int currentMissionEpId_;
	public int currentMissionStageId_;
	public int currentMissionDifficulty_;
	/// <summary>
	/// Zero-based level within the stage; StartNextMissionLevel increments it, and the stage counts
	/// as cleared when it equals currentMissionMaxLevel_.
	/// </summary>
	public int currentMissionLevel_;
	public int currentMissionMaxLevel_;

	public bool fixedEnvironmentDayNight_;
	/// <summary>
	/// True while a level is being played. It gates the label, sight and end checks in FixedUpdate,
	/// and GameOver clears it so one result ends the level.
	/// </summary>
	public bool bStart_;
	public bool isDayTime_;
	private SimpleTimer dayNightTimer_;
	/// <summary>
	/// When set, the next mouse button release seen in Update sends the quest end.
	/// </summary>
	private bool isGameEnd_;
	/// <summary>
	/// Set just before a win-path end message is sent. The next Recv...EndSuccess reply reads and
	/// clears it to choose between going to the result screen and closing the continue or menu
	/// panel.
	/// </summary>
	private bool bPlayWinEnd_;

	void Awake () {
	}

	// Use this for initialization
	void Start () {
		// Resets the per-battle flags; with bStart_ false, FixedUpdate's checks stay off until a
		// level starts.
		isDayTime_ = true;
		bStart_ = false;
		isGameEnd_ = false;
		bPlayWinEnd_ = false;
		fixedEnvironmentDayNight_ = false;

		// Keeps the device screen from dimming or sleeping during a battle.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Registers this component with the network manager's player-info handler.
		gameUIManager_.networkManager_.SetMyInfoHandler (this);

		// Stores the five label transforms and hides every label; CreatePlayer and CreateNpc show
		// the labels of the slots they fill. All four arrays need at least five entries.
		for(int i=0; i<5; i++) {
			playerUITransform_[i] = playerUIObject_[i].transform;
			enemyUITransform_[i] = enemyUIObject_[i].transform;

			playerUIObject_[i].SetActive(false);			
			enemyUIObject_[i].SetActive(false);			
		}

		// The timer component is added at runtime, so the field needs no inspector reference.
		connectionCheckTimer_ = gameObject.AddComponent<SimpleTimer>();
		connectionCheckTimer_.Start ();

		// The reward request goes out only when both saved flags read 1; EndTutorial stores the
		// played flag as 1. RecvTutorialCompletionSuccess moves the reward flag to 2, which stops
		// later sends. A missing key reads as 0, so nothing is sent.
		int isTutorialReward = PlayerPrefs.GetInt ("IsTutorialReward");
		int isPlayedTutorial = PlayerPrefs.GetInt ("IsPlayedTutorial");

		if (isTutorialReward == 1 && isPlayedTutorial == 1) {
			// SetHandler(gameObject) is called before each request this class sends, pointing the
			// network manager back at this object.
			gameUIManager_.networkManager_.SetHandler (gameObject);
			gameUIManager_.networkManager_.SendTutorialReward ();
		}
	}

	void OnApplicationPause(bool pause) {
	}

	// Update is called once per frame
	void Update () {	
		// The flag is cleared first so one release sends only one end message; setting
		// bPlayWinEnd_ makes RecvQuestEndSuccess take its win path.
		if (isGameEnd_) {
			if (Input.GetMouseButtonUp (0)) {
				isGameEnd_ = false;

				bPlayWinEnd_ = true;
				
				gameUIManager_.networkManager_.SetHandler (gameObject);
				gameUIManager_.networkManager_.SendQuestEnd (1);
			}
		}
	}

	void FixedUpdate () {	
		// The timer restarts before the check is sent, so the next check is counted from this one.
		if (connectionCheckTimer_.GetCurrentTime() >= 600f) {
			connectionCheckTimer_.Start ();

			gameUIManager_.networkManager_.SendConnectionCheck ();
		}
		
		// Label and end checks run only while a level is live.
		if (bStart_) {
			// Labels follow their units. Indices 0 to 4 are read directly, so both unit lists need
			// five entries (null allowed).
			for (int i=0; i<5; i++) {
				if (playerList_[i] == null) {
					continue;
				}
				
				// World x is kept, the label's y is the unit's z scaled by 0.707, and z is
				// flattened to 0; e.g. a unit at (1.0, 0, 2.0) puts its label at (1.0, 1.414, 0).
				uiPosition = playerList_[i].myTransform_.position;
				uiPosition.y = uiPosition.z * 0.707f;
				uiPosition.z = 0;
				playerUITransform_[i].position = uiPosition;
			}
			
			for (int i=0; i<5; i++) {
				if (enemyList_[i] == null) {
					continue;
				}
				
				uiPosition = enemyList_[i].myTransform_.position;
				uiPosition.y = uiPosition.z * 0.707f;
				uiPosition.z = 0;
				enemyUITransform_[i].position = uiPosition;
			}

			// Sight flags are refreshed before the end checks in every step while bStart_ holds.
			CalculateInSightUnit ();

			UnitControl unit;
			BuildingControl building;

			// The player loses when no player building of Base type has HP above 0. If the list
			// has no Base building at all, the flag stays true and the loss fires at once.
			bool bPlayerGateDie = true;
			for(int i=0; i<playerBuildingList_.Count; i++) {
				building = playerBuildingList_[i];

				if (building.buildingType_ == GlobalScript.BUILDING_TYPE_Base) {
					if (building.buildingHP_ > 0) {
						bPlayerGateDie = false;
						break;
					}
				}
			}

			// The checks return after GameOver, so only one GameOver can fire in the same step.
			// The call clears bStart_, which stops the checks from the next step
			// on.
			if (bPlayerGateDie) {
				GameOver (false);
				return;
			}

			// The enemy side loses on its Gate buildings, not its Base; the first living gate ends
			// the scan.
			bool bEnemyGateDie = true;
			for(int i=0; i<enemyBuildingList_.Count; i++) {
				building = enemyBuildingList_[i];
				
				if (building.buildingType_ == GlobalScript.BUILDING_TYPE_Gate) {
					if (building.buildingHP_ > 0) {
						bEnemyGateDie = false;
						break;
					}
				}
			}
			
			if (bEnemyGateDie) {
				GameOver (true);
				return;
			}

			// Wipe-out check: null slots are skipped, and any unit with troops above 0 keeps the
			// side alive. With every slot null, the flag stays true.
			bool bAllUnitDie = true;
			for(int i=0; i<playerList_.Count; i++) {
				unit = playerList_[i];

				if (unit == null) {
					continue;
				}

				if (unit.unitInfo_.troopsPoint_ > 0) {
					bAllUnitDie = false;
					break;
				}
			}

			// The player side is checked before the enemy side, so when both sides fall in the
			// same step, the player loses.
			if (bAllUnitDie) {
				GameOver (false);
				return;
			}

			bAllUnitDie = true;
			for(int i=0; i<enemyList_.Count; i++) {
				unit = enemyList_[i];

				if (unit == null) {
					continue;
				}

				if (unit.unitInfo_.troopsPoint_ > 0) {
					bAllUnitDie = false;
					break;
				}
			}

			if (bAllUnitDie) {
				GameOver (true);
			}
		}
	}

	/// <summary>
	/// Reply to SendQuestEnd. With bPlayWinEnd_ set, result 0 adds mastery and leads to the result
	/// screen. Without it, result 0 calls GiveUpGame on the open continue panel and BattleEnd on
	/// the open menu.
	/// </summary>
	public void RecvQuestEndSuccess(int result) {
		// The flag is cleared at once, so a repeated reply does not repeat the mastery gain or the
		// scene switch.
		if (bPlayWinEnd_) {
			bPlayWinEnd_ = false;

			if (result == 0) {
				// Mastery rises only for mission type 0, by 1, 2 or 3 for difficulty 0, 1 or 2,
				// capped at 100; e.g. 99 at difficulty 2 gives 102, which is clipped to 100. Other
				// difficulties add nothing, and a null quest info skips the update.
				if (currentMissionType_ == 0) {
					int questId = GlobalManager.Instance.GetQuestId (currentMissionType_, currentMissionYear_, currentMissionEpId_, currentMissionStageId_);

					QuestInfo questInfo = GlobalManager.Instance.GetNetworkNormalQuestClearInfo (questId);
					
					if (questInfo != null) {
						if (currentMissionDifficulty_ == 0) {
							questInfo.currentMastery_ += 1;
						} else if (currentMissionDifficulty_ == 1) {
							questInfo.currentMastery_ += 2;
						} else if (currentMissionDifficulty_ == 2) {
							questInfo.currentMastery_ += 3;
						}

						if (questInfo.currentMastery_ > 100) {
							questInfo.currentMastery_ = 100;
						}
					}
				}

				// Fade-out and music stop happen now; the camera and UI switch waits 0.5 s in
				// WaitGoResultUI.
				fieldUIManager_.fadeControl_.FadeOut();

				audioManager_.StopBgm();
				Invoke("WaitGoResultUI", 0.5f);
			}
		} else {
			if (result == 0) {
				if (fieldUIManager_.continueControl_.isShowContinue_) {
					fieldUIManager_.continueControl_.GiveUpGame ();
				}

				if (fieldUIManager_.menuUIControl_.isShowMenu_) {
					fieldUIManager_.menuUIControl_.BattleEnd ();
				}
			}
		}
	}

	/// <summary>
	/// Same split as RecvQuestEndSuccess for friendly matches, without the mastery update.
	/// </summary>
	public void RecvFriendlyMatchEndSuccess(int result) {
		if (bPlayWinEnd_) {
			bPlayWinEnd_ = false;

			if (result == 0) {
				fieldUIManager_.fadeControl_.FadeOut();
				
				audioManager_.StopBgm();
				Invoke("WaitGoResultUI", 0.5f);
			}
		} else {
			if (result == 0) {
				if (fieldUIManager_.continueControl_.isShowContinue_) {
					fieldUIManager_.continueControl_.GiveUpGame ();
				}
				
				if (fieldUIManager_.menuUIControl_.isShowMenu_) {
					fieldUIManager_.menuUIControl_.BattleEnd ();
				}
			}
		}
	}

	/// <summary>
	/// For castle attacks, the win path goes to the result screen whatever the result value; only
	/// the other path checks for 0.
	/// </summary>
	public void RecvCastleAttackEndSuccess(int result) {
		if (bPlayWinEnd_) {
			bPlayWinEnd_ = false;

			fieldUIManager_.fadeControl_.FadeOut();
			
			audioManager_.StopBgm();
			Invoke("WaitGoResultUI", 0.5f);
		} else {
			if (result == 0) {
				if (fieldUIManager_.continueControl_.isShowContinue_) {
					fieldUIManager_.continueControl_.GiveUpGame ();
				}
				
				if (fieldUIManager_.menuUIControl_.isShowMenu_) {
					fieldUIManager_.menuUIControl_.BattleEnd ();
				}
			}
		}
	}

	/// <summary>
	/// Reply to a retry request: refreshes the shown cash, then restarts the current level in place
	/// through RetryGame.
	/// </summary>
	public void RecvQuestRetrySuccess() {
		gameUIManager_.myInfoManager_.UpdateCash ();

		RetryGame ();
	}

	/// <summary>
	/// Result 0 moves the reward flag to 2, so the check in Start no longer sends the reward
	/// request.
	/// </summary>
	public void RecvTutorialCompletionSuccess(int result) {
		if (result == 0) {
			PlayerPrefs.SetInt ("IsTutorialReward", 2);
		}
	}

	/// <summary>
	/// Runs 0.5 s after a winning end reply: hides the end banners, turns the lobby camera root on
	/// and both field roots off, then shows the result UI and starts BGM 1.
	/// </summary>
	private void WaitGoResultUI() {
		fieldUIManager_.battleEndControl_.DismissUI();

		fieldUIManager_.battleWinImageTween_.gameObject.SetActive (false);
		fieldUIManager_.battleLoseImageTween_.gameObject.SetActive (false);

		lobbyCameraRoots_ [0].SetActive (true);
		fieldCameraRoots_ [0].SetActive (false);
		fieldCameraRoots_ [1].SetActive (false);
		
		gameUIManager_.SetResultUI ();

		audioManager_.PlayBgm (1);
	}

	/// <summary>
	/// True when a living enemy building (HP above 0) stands at the given building slot. Any
	/// building type counts, not only towers. index is the slot in buildingPosition_, not a list
	/// index.
	/// </summary>
	public bool IsEnemyTower(int index) {
		bool bIsEnemyTower = false;

		BuildingControl building; 

		for (int i=0; i<enemyBuildingList_.Count; i++) {
			building = enemyBuildingList_[i];

			if (building.positionIndex_ == index && building.buildingHP_ > 0) {
				return true;
			}
		}

		return bIsEnemyTower;
	}

	/// <summary>
	/// Maps a building slot to its index in enemyBuildingList_, ignoring HP. It returns 0 when no
	/// building stands there, the same value as a match at the first entry.
	/// </summary>
	public int GetEnemyTowerIndex(int positionIndex) {
		BuildingControl building; 
		
		for (int i=0; i<enemyBuildingList_.Count; i++) {
			building = enemyBuildingList_[i];
			
			if (building.positionIndex_ == positionIndex) {
				return i;
			}
		}

		return 0;
	}

	/// <summary>
	/// Builds the current level from pMissionInfo, or from world-battle data when
	/// bWorldBattleState_ is set, in which case pMissionInfo is not read.
	/// </summary>
	public void CreateMission(MissionInfo pMissionInfo, int difficulty) {
		// Land types 0 to 4 map to textures field01 to field05, and any other value keeps field01.
		// World battles use the stored landType_, other battles the mission's own value.
		string landBg = "01";

		if (gameUIManager_.bWorldBattleState_) {
			if (landType_ == 0) {
				landBg = "01";
			} else if (landType_ == 1) {
				landBg = "02";
			} else if (landType_ == 2) {
				landBg = "03";
			} else if (landType_ == 3) {
				landBg = "04";
			} else if (landType_ == 4) {
				landBg = "05";
			}
		} else {
			if (pMissionInfo.landType_ == 0) {
				landBg = "01";
			} else if (pMissionInfo.landType_ == 1) {
				landBg = "02";
			} else if (pMissionInfo.landType_ == 2) {
				landBg = "03";
			} else if (pMissionInfo.landType_ == 3) {
				landBg = "04";
			} else if (pMissionInfo.landType_ == 4) {
				landBg = "05";
			}
		}

		fieldBackGround_.renderer.material.mainTexture = (Texture)Resources.Load("FieldBg/field"+landBg);

		List<int> npcIdList = new List<int>();

		if (gameUIManager_.bWorldBattleState_) {
			Debug.Log ("bbbbbbbbbbbbbbbbbb");
			statusManager_.CreateWorldNpcUnitInfo(currentMissionLevel_);
		} else {
			// With fixedLevel_ 1, five NPC ids come from the server list at offset level × 5
			// (level 0 reads entries 0 to 4). Otherwise five come from the shuffled pool at the
			// same offset. StartGame calls this at level 0, where both offsets are 0.
			if (pMissionInfo.fixedLevel_ == 1) {
				for(int i=0; i<5; i++) {
					npcIdList.Add (GlobalManager.Instance.networkQuestNpcInfoList_g[i+(currentMissionLevel_*5)].npcId_);
				}
			} else {
				for(int i=0; i<5; i++) {
					npcIdList.Add (npcIdPoolList_[i+(currentMissionLevel_*5)]);
				}
			}

			statusManager_.CreateNpcUnitInfo(npcIdList, difficulty);
		}

		// Ten building slots, one per buildingPosition_ entry, where id 0 leaves a slot empty.
		// World battles fill only slot 7, from the player's level, and slot 9, from the opponent's
		// account level.
		List<int> buildingIdList = new List<int>();

		if (gameUIManager_.bWorldBattleState_) {
			buildingIdList.Add (0);
			buildingIdList.Add (0);
			buildingIdList.Add (0);
			buildingIdList.Add (0);
			buildingIdList.Add (0);
			buildingIdList.Add (0);
			buildingIdList.Add (0);
			buildingIdList.Add (GetBaseBuildingId(GlobalManager.Instance.myAvatarInfo_g.level_));
			buildingIdList.Add (0);
			buildingIdList.Add (GetGateBuildingId(GlobalManager.Instance.worldEnemyUserInfo_g.accountLevel_));
		} else {
			for(int i=0; i<10; i++) {
				buildingIdList.Add (pMissionInfo.buildings_[i]);
			}
		}

		// Order matters: CreateBuilding sums abilities over playerList_ for the player base and
		// over enemyList_ for the world gate, so both unit lists must exist first.
		// SetLeaderSkillEffect reads the finished playerList_.
		CreatePlayer ();
		CreateNpc ();
		CreateBuilding (buildingIdList);
		SetLeaderSkillEffect ();
		
		isGameEnd_ = false;
		
		UnitControl unit;

		// Each player unit is ordered back to its slot's home point; i lines up with
		// playerPosition_ because empty slots keep a null entry.
		for(int i=0; i<playerList_.Count; i++) {
			unit = playerList_[i];

			if (unit != null) {
				unit.SetCommandBack (playerPosition_ [i].transform.position);
			}
		}

		if (fieldUIManager_.enemyInfoControl_.isShow_) {
			fieldUIManager_.enemyInfoControl_.DismissUI();
		}
			
		fieldUIManager_.nextLevelControl_.ShowNextLevelInfo ();
	}

	/// <summary>
	/// Rebuilds leader-skill effects from scratch: both slots are zeroed, slot 0 is filled from
	/// player slot 0 and slot 1 from player slot 4. A living leader's skill is applied, then each
	/// living unit's status is rebuilt and its build-up speed and attack buffs are turned on again.
	/// A dead leader's slot calls ResetLeaderSkill1 or ResetLeaderSkill2 on the units instead.
	/// playerList_[0] is read without a null check, so it must exist.
	/// </summary>
	public void SetLeaderSkillEffect() {
		Debug.Log ("SetLeaderSkillEffect()");

		for(int i=0; i<2; i++) {
			activatedLeaderSkillIds_[i] = 0;
			activatedLeaderSkillLevels_[i] = 0;
		}

		// Leader one is alive: its skill is applied with the friend flag false. In every branch
		// the status call comes before the two EnableSkill calls, so the build-up buffs are
		// applied after the status is rebuilt.
		if (playerList_ [0].unitInfo_.troopsPoint_ > 0) {		
			activatedLeaderSkillIds_ [0] = GlobalManager.Instance.GetGeneralLeaderSkillId (playerList_ [0].unitInfo_.id_);
			activatedLeaderSkillLevels_ [0] = playerList_ [0].unitInfo_.leaderSkillLevel_;
			
			leaderSkillManager_.ApplyLeaderSkill (activatedLeaderSkillIds_ [0], activatedLeaderSkillLevels_ [0], false);
			
			for(int i=0; i<playerList_.Count; i++) {
				if (playerList_[i] != null && playerList_[i].unitInfo_.troopsPoint_ > 0) {
					if (gameUIManager_.bWorldBattleState_) {
						statusManager_.SetMyGeneralWorldUnitStatus(playerList_[i].unitInfo_.dbId_, false, false);
					} else {
						statusManager_.SetMyGeneralUnitStatus(playerList_[i].unitInfo_.dbId_, false, false);

						// Outside the tutorial, slot 4 also gets the selected friend's network
						// status with the friend's three item ids and build-up values.
						if (i == 4 && !fieldUIManager_.bTurorial_) {
							statusManager_.SetFriendGeneralUnitStatusFromNetworkAddItem (GlobalManager.Instance.GetFriendNetworkGeneralUnitInfo (gameUIManager_.supportFriendUIManager_.selectedFriendUId_),
							                                                             GlobalManager.Instance.networkFriendItemId_g [0], GlobalManager.Instance.networkFriendItemId_g [1], GlobalManager.Instance.networkFriendItemId_g [2],
							                                                             GlobalManager.Instance.networkFriendItemBuildUp_g [0], GlobalManager.Instance.networkFriendItemBuildUp_g [1], GlobalManager.Instance.networkFriendItemBuildUp_g [2]);
						}
					}

					if (playerList_[i].bSkillBuildUpAttackSpeedUp_) {
						playerList_[i].EnableSkillAttackSpeedUp(playerList_[i].fSkillBuildUpAttackSpeedFactor_);
					}

					if (playerList_[i].bSkillBuildUpAttackPointUp_) {
						playerList_[i].EnableSkillAttackAllPointUp (playerList_[i].fSkillBuildUpAttackPointFactor_);
					}
				}
			}
		} else {
			// With leader one dead, only living units are reset and rebuilt.
			for(int i=0; i<playerList_.Count; i++) {
				if (playerList_[i] != null && playerList_[i].unitInfo_.troopsPoint_ > 0) {
					playerList_[i].ResetLeaderSkill1();

					if (gameUIManager_.bWorldBattleState_) {
						statusManager_.SetMyGeneralWorldUnitStatus(playerList_[i].unitInfo_.dbId_, false, false);
					} else {
						statusManager_.SetMyGeneralUnitStatus(playerList_[i].unitInfo_.dbId_, false, false);

						if (i == 4 && !fieldUIManager_.bTurorial_) {
							statusManager_.SetFriendGeneralUnitStatusFromNetworkAddItem (GlobalManager.Instance.GetFriendNetworkGeneralUnitInfo(gameUIManager_.supportFriendUIManager_.selectedFriendUId_), GlobalManager.Instance.networkFriendItemId_g[0], GlobalManager.Instance.networkFriendItemId_g[1], GlobalManager.Instance.networkFriendItemId_g[2],
							                                                            	GlobalManager.Instance.networkFriendItemBuildUp_g[0], GlobalManager.Instance.networkFriendItemBuildUp_g[1], GlobalManager.Instance.networkFriendItemBuildUp_g[2]);
						}
					}
					
					if (playerList_[i].bSkillBuildUpAttackSpeedUp_) {
						playerList_[i].EnableSkillAttackSpeedUp(playerList_[i].fSkillBuildUpAttackSpeedFactor_);
					}
					
					if (playerList_[i].bSkillBuildUpAttackPointUp_) {
						playerList_[i].EnableSkillAttackAllPointUp (playerList_[i].fSkillBuildUpAttackPointFactor_);
					}
				}
			}
		}

		// With no unit in slot 4 the method ends here, leaving entry 1 of the skill arrays at 0
		// and calling no ResetLeaderSkill2.
		if (playerList_ [4] == null) {
			return;
		}

		// Leader two is applied with the friend flag true.
		if (playerList_ [4] != null
			&& playerList_ [4].unitInfo_.troopsPoint_ > 0) {
			activatedLeaderSkillIds_ [1] = GlobalManager.Instance.GetGeneralLeaderSkillId (playerList_ [4].unitInfo_.id_);
			activatedLeaderSkillLevels_ [1] = playerList_ [4].unitInfo_.leaderSkillLevel_;
			
			leaderSkillManager_.ApplyLeaderSkill (activatedLeaderSkillIds_ [1], activatedLeaderSkillLevels_ [1], true);
			
			for(int i=0; i<playerList_.Count; i++) {
				if (playerList_[i] != null && playerList_[i].unitInfo_.troopsPoint_ > 0) {
					if (gameUIManager_.bWorldBattleState_) {
						statusManager_.SetMyGeneralWorldUnitStatus(playerList_[i].unitInfo_.dbId_, false, false);
					} else {
						statusManager_.SetMyGeneralUnitStatus(playerList_[i].unitInfo_.dbId_, false, false);
						
						if (i == 4 && !fieldUIManager_.bTurorial_) {
							statusManager_.SetFriendGeneralUnitStatusFromNetworkAddItem (GlobalManager.Instance.GetFriendNetworkGeneralUnitInfo(gameUIManager_.supportFriendUIManager_.selectedFriendUId_), GlobalManager.Instance.networkFriendItemId_g[0], GlobalManager.Instance.networkFriendItemId_g[1], GlobalManager.Instance.networkFriendItemId_g[2],
							                                                             GlobalManager.Instance.networkFriendItemBuildUp_g[0], GlobalManager.Instance.networkFriendItemBuildUp_g[1], GlobalManager.Instance.networkFriendItemBuildUp_g[2]);
						}
					}
					
					if (playerList_[i].bSkillBuildUpAttackSpeedUp_) {
						playerList_[i].EnableSkillAttackSpeedUp(playerList_[i].fSkillBuildUpAttackSpeedFactor_);
					}
					
					if (playerList_[i].bSkillBuildUpAttackPointUp_) {
						playerList_[i].EnableSkillAttackAllPointUp (playerList_[i].fSkillBuildUpAttackPointFactor_);
					}
				}
			}
		} else {
			// Unlike the branch for leader one, this reset loop has no troops check, so dead units
			// are also reset and rebuilt.
			for(int i=0; i<playerList_.Count; i++) {
				if (playerList_[i] != null) {
					playerList_[i].ResetLeaderSkill2();
					
					if (gameUIManager_.bWorldBattleState_) {
						statusManager_.SetMyGeneralWorldUnitStatus(playerList_[i].unitInfo_.dbId_, false, false);
					} else {
						statusManager_.SetMyGeneralUnitStatus(playerList_[i].unitInfo_.dbId_, false, false);
						
						if (i == 4 && !fieldUIManager_.bTurorial_) {
							statusManager_.SetFriendGeneralUnitStatusFromNetworkAddItem (GlobalManager.Instance.GetFriendNetworkGeneralUnitInfo(gameUIManager_.supportFriendUIManager_.selectedFriendUId_), GlobalManager.Instance.networkFriendItemId_g[0], GlobalManager.Instance.networkFriendItemId_g[1], GlobalManager.Instance.networkFriendItemId_g[2],
							                                                            	GlobalManager.Instance.networkFriendItemBuildUp_g[0], GlobalManager.Instance.networkFriendItemBuildUp_g[1], GlobalManager.Instance.networkFriendItemBuildUp_g[2]);
						}
					}
					
					if (playerList_[i].bSkillBuildUpAttackSpeedUp_) {
						playerList_[i].EnableSkillAttackSpeedUp(playerList_[i].fSkillBuildUpAttackSpeedFactor_);
					}
					
					if (playerList_[i].bSkillBuildUpAttackPointUp_) {
						playerList_[i].EnableSkillAttackAllPointUp (playerList_[i].fSkillBuildUpAttackPointFactor_);
					}
				}
			}
		}
	}

	/// <summary>
	/// Invoked by name after a delay (10 s in the tutorial, 1 s otherwise), so units hold before
	/// the AI takes over; the current level is passed to the AI manager.
	/// </summary>
	private void EnableAI() {
		unitAIManager_.SetActiveAI(true, currentMissionLevel_);
	}

	/// <summary>
	/// Player-side visibility test for a point. It is true when the point lies within sightRange_ +
	/// 0.05 of a living player unit or of a player building with HP above 0; e.g. sight 0.5 reaches
	/// points up to 0.55 away. Units are checked before buildings, and the first hit returns.
	/// </summary>
	public bool IsMyInSightArea(Vector3 targetPosition) {
		Vector3 position;
		Vector3 pivotPosition;

		float distance;
		UnitControl unit;
		BuildingControl building;

		for(int i=0; i<playerList_.Count; i++) {
			unit = playerList_[i];
			if (unit == null || unit.unitInfo_.troopsPoint_ <= 0) {
				continue;
			}

			position = unit.myTransform_.position;

			distance = Vector3.Distance(targetPosition, position);

			if ((distance <= unit.unitInfo_.sightRange_+0.05f)) {
				return true;
			}
		}

		for(int i=0; i<playerBuildingList_.Count; i++) {
			building = playerBuildingList_[i];
			if (building.buildingHP_ <= 0) {
				continue;
			}
			
			pivotPosition = building.myTransform_.position;

			distance = Vector3.Distance(targetPosition, pivotPosition);
			
			if ((distance <= building.sightRange_+0.05f)) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Sets up the fixed tutorial battle in one call, covering what StartGame and StartGameLevel do
	/// together. It ends with bStart_ set, so checks begin at once.
	/// </summary>
	public void StartTutorial() {
		fieldUIManager_.bTurorial_ = true;

		// The tutorial has one level (max 1), difficulty 0 and land type 0.
		landType_ = 0;

		currentMissionYear_ = GlobalScript.YEAR_184;
		currentMissionLevel_ = 0;

		currentMissionMaxLevel_ = 1;
		currentMissionDifficulty_ = 0;

		fieldUIManager_.SetStageLevel (currentMissionLevel_ + 1, currentMissionMaxLevel_);

		// The old field is cleared first; then unused assets are unloaded and a garbage collection
		// is forced before the new field is built.
		ClearObj();

		fieldUIManager_.ResetMessageQue ();

		Resources.UnloadUnusedAssets ();
		
		System.GC.Collect ();

		fieldBackGround_.renderer.material.mainTexture = (Texture)Resources.Load("FieldBg/field01");

		List<int> generalIdList = new List<int> ();

		// Fixed ids for the five tutorial generals, the five enemies and a layout with buildings
		// only in slots 7 and 9, the same slots world battles use.
		generalIdList.Add (349); 
		generalIdList.Add (355); 
		generalIdList.Add (126); 
		generalIdList.Add (344); 
		generalIdList.Add (109);

		List<int> npcIdList = new List<int> ();

		npcIdList.Add (1678); 
		npcIdList.Add (1679); 
		npcIdList.Add (1680); 
		npcIdList.Add (1681); 
		npcIdList.Add (1682);

		List<int> buildingIdList = new List<int> ();
		buildingIdList.Add (0);
		buildingIdList.Add (0);
		buildingIdList.Add (0);
		buildingIdList.Add (0);
		buildingIdList.Add (0);
		buildingIdList.Add (0);
		buildingIdList.Add (0);
		buildingIdList.Add (108);
		buildingIdList.Add (0);
		buildingIdList.Add (60);

		// Runs before CreateTutorialPlayer, which takes its units from tutorialUnitList_g.
		statusManager_.SetTutorialGeneralUnitStatus (generalIdList);

		statusManager_.CreateNpcUnitInfo(npcIdList, 0);
		
		CreateTutorialPlayer ();
		CreateNpc ();
		CreateBuilding (buildingIdList);
		SetLeaderSkillEffect ();
		
		isGameEnd_ = false;
		
		UnitControl unit = null;
		
		for(int i=0; i<playerList_.Count; i++) {
			unit = playerList_[i];
			
			if (unit != null) {
				unit.SetCommandBack (playerPosition_ [i].transform.position);
			}
		}
		
		fieldUIManager_.ResetSkillReady ();
		
		for(int i=0; i<playerList_.Count; i++) {
			if (playerList_[i] != null) {
				unit = playerList_[i];
				
				fieldUIManager_.SetPlayerInfo (i, unit.unitInfo_.id_, 
				                               unit.unitInfo_.unitGrade_, unit.unitInfo_.unitMaxGrade_, unit.unitInfo_.unitClass_, unit.unitInfo_.useSkillId_,
				                               unit.unitInfo_.troopsPoint_, unit.unitInfo_.maxTroopsPoint_,
				                               unit.unitInfo_.useSkillSpendMp_);
			} else {
				fieldUIManager_.ClearMyUnitSlot(i);
			}
		}		
		
		// Enemy entries are read without a null check here, so every tutorial enemy slot must be
		// filled.
		for(int i=0; i<enemyList_.Count; i++) {
			unit = enemyList_[i];
			
			fieldUIManager_.SetEnemyInfo (i, unit.unitInfo_.id_, 
			                              unit.unitInfo_.unitGrade_, unit.unitInfo_.unitMaxGrade_, unit.unitInfo_.unitClass_, 
			                              unit.unitInfo_.troopsPoint_, unit.unitInfo_.maxTroopsPoint_);
		}
		
		fieldUIManager_.Reset ();
		fieldUIManager_.ResetGettingInfo ();
		
		// Auto play is switched off for the tutorial whatever the saved setting.
		fieldUIManager_.commandUIControl_.DisableAutoPlay ();
		
		fieldUIManager_.loadingControl_.gameObject.SetActive (false);
		fieldUIManager_.fadeControl_.FadeIn();
		
		audioManager_.PlayBgm (0);

		// The AI waits 10 s here, against 1 s in StartGameLevel; the tutorial UI opens after 1 s.
		Invoke ("EnableAI", 10f);

		unitManager_.RestartAutoAI ();

		fieldUIManager_.totalMpControl_.ResetMpGage ();
		fieldUIManager_.totalMpControl_.StartMpGage ();

		// Setting bStart_ here turns on FixedUpdate's checks; the normal flow sets it in
		// StartGameLevel.
		bStart_ = true;
		
		Invoke ("StartTutorialUI", 1f);
	}
	
	private void StartTutorialUI() {
		fieldUIManager_.tutorialManager_.StartTutorial ();
	}

	/// <summary>
	/// Entry point for a stage. It stores the key, reads the level count and land type, builds the
	/// shuffled NPC pool, clears the field, builds level 0 through CreateMission and fills the unit
	/// panels. bStart_ is left false; StartGameLevel sets it.
	/// </summary>
	public void StartGame (int missionType, int missionYear, int missionEpId, int missionStageId, int missionDifficulty) {
		fieldUIManager_.bTurorial_ = false;

		Debug.Log ("missionType : " + missionType);
		Debug.Log ("missionYear : " + missionYear);
		Debug.Log ("missionEpId : " + missionEpId);
		Debug.Log ("missionStageId : " + missionStageId);
		Debug.Log ("missionDifficulty : " + missionDifficulty);

		currentMissionType_ = missionType;
		currentMissionYear_ = missionYear;
		currentMissionEpId_ = missionEpId;
		currentMissionStageId_ = missionStageId;
		currentMissionDifficulty_ = missionDifficulty;

		currentMissionLevel_ = 0;
		// Level count and land type are read for the passed key before the world-battle branch may
		// overwrite them.
		currentMissionMaxLevel_ = GlobalManager.Instance.GetMissionLevelCnt (currentMissionType_, currentMissionYear_, currentMissionEpId_, currentMissionStageId_);
		landType_ = GlobalManager.Instance.GetMissionLandType (currentMissionType_, currentMissionYear_, currentMissionEpId_, currentMissionStageId_);
		
		// World battles ignore the passed key: every part is zeroed and the level count is fixed
		// at five.
		if (gameUIManager_.bWorldBattleState_) {
			currentMissionType_ = 0;
			currentMissionYear_ = 0;
			currentMissionEpId_ = 0;
			currentMissionStageId_ = 0;
			currentMissionDifficulty_ = 0;

			currentMissionLevel_ = 0;
			currentMissionMaxLevel_ = 5;

			landType_ = 0;

			// For a castle index above 0, the land type is one of the castle's entries 0 to 2
			// (integer Random.Range excludes its upper bound). Friendly matches then replace it
			// with any type from 0 to 4. Index 0 or below keeps land type 0.
			if (gameUIManager_.worldMainUIManager_.worldMapUIControl_.stateMapUIControl_.currentCastleIndex_ > 0) {
				CastleInfo castleInfo = GlobalManager.Instance.castleTable_g[gameUIManager_.worldMainUIManager_.worldMapUIControl_.stateMapUIControl_.currentCastleIndex_];

				int seed = UnityEngine.Random.Range (0, 3);
				landType_ = castleInfo.landType_[seed];

				if (gameUIManager_.bFriendlyMacth_) {
					landType_ = UnityEngine.Random.Range (0, 5);
				}
			}

			Debug.Log ("aaaaaaaaaaaaaaaaaaa");
		} else {
			// Pool building: each non-fixed level adds its five NPC ids in level order, and fixed
			// levels add none because their NPCs come from the server list; e.g. three levels with
			// level 1 fixed give ten ids.
			npcIdPoolList_.Clear ();

			List<int> npcIdList = new List<int> ();

			for (int i = 0; i < currentMissionMaxLevel_; i++) {
				MissionInfo missionInfo = GlobalManager.Instance.GetMissionInfo (missionType, missionYear, missionEpId, missionStageId, i);

				if (missionInfo.fixedLevel_ == 0) {
					for (int j = 0; j < 5; j++) {
						int npcId = missionInfo.npcs_ [j];

						npcIdList.Add (npcId);
					}
				}
			}

			// Shuffles by drawing a random remaining index and moving that id to the pool until
			// the source is empty, so every order is equally likely. A level's five NPCs can come
			// from any non-fixed level.
			while (true) {
				if (npcIdList.Count == 0) {
					break;
				}

				int randomNum = UnityEngine.Random.Range (0, npcIdList.Count);

				npcIdPoolList_.Add (npcIdList [randomNum]);
				npcIdList.RemoveAt (randomNum);
			}
		}

		weatherState_ = GlobalScript.Weather_Sunny;

		ClearObj ();
		
		fieldUIManager_.ResetMessageQue ();

		Resources.UnloadUnusedAssets ();
		
		System.GC.Collect ();
		
		// The mission info is fetched with the stored key, which is zeroed in world battles, where
		// CreateMission does not read it.
		CreateMission (GlobalManager.Instance.GetMissionInfo (currentMissionType_, currentMissionYear_, currentMissionEpId_, currentMissionStageId_, currentMissionLevel_), currentMissionDifficulty_);

		fieldUIManager_.ResetSkillReady ();

		UnitControl unit = null;
		
		// Player panel slots follow list indices, and empty slots are cleared.
		for(int i=0; i<playerList_.Count; i++) {
			if (playerList_[i] != null) {
				unit = playerList_[i];
				
				fieldUIManager_.SetPlayerInfo (i, unit.unitInfo_.id_, 
				                               unit.unitInfo_.unitGrade_, unit.unitInfo_.unitMaxGrade_, unit.unitInfo_.unitClass_, unit.unitInfo_.useSkillId_,
				                               unit.unitInfo_.troopsPoint_, unit.unitInfo_.maxTroopsPoint_,
				                               unit.unitInfo_.useSkillSpendMp_);
			} else {
				fieldUIManager_.ClearMyUnitSlot(i);
			}
		}		

		for(int i=0; i<enemyList_.Count; i++) {
			unit = enemyList_[i];

			if (enemyList_[i] != null) {
				fieldUIManager_.SetEnemyInfo (i, unit.unitInfo_.id_, 
				                              unit.unitInfo_.unitGrade_, unit.unitInfo_.unitMaxGrade_, unit.unitInfo_.unitClass_, 
				                              unit.unitInfo_.troopsPoint_, unit.unitInfo_.maxTroopsPoint_);
			} else {
				fieldUIManager_.ClearEnemyUnitSlot (i);
			}
		}

		fieldUIManager_.Reset ();
		fieldUIManager_.ResetGettingInfo ();
		fieldUIManager_.SetMenuUIControl (currentMissionLevel_+1, currentMissionMaxLevel_, currentMissionYear_, currentMissionEpId_, currentMissionStageId_);		

		// A saved AutoBattle of 1 switches auto play off; any other value, including 0 when the
		// key is unset, switches it on.
		if (PlayerPrefs.GetInt("AutoBattle") == 1) {
			fieldUIManager_.commandUIControl_.DisableAutoPlay ();
		} else {
			fieldUIManager_.commandUIControl_.EnableAutoPlay ();
		}

		fieldUIManager_.battleEndControl_.DismissUI ();

		if (fieldUIManager_.enemyInfoControl_.isShow_) {
			fieldUIManager_.enemyInfoControl_.DismissUI();
		}

		// The loading panel is hidden and the fade-in starts only after everything is built.
		fieldUIManager_.loadingControl_.gameObject.SetActive (false);
		fieldUIManager_.fadeControl_.FadeIn();
		
		audioManager_.PlayBgm(0);
	}

	/// <summary>
	/// Instantiates one enemy per missionNpcList_ entry at npcPosition_[i], facing
	/// playerPosition_[i], so the list may be no longer than those arrays or the enemy label array.
	/// Enemies render under the fog and reveal nothing, and slot 0 is marked as the boss.
	/// </summary>
	private void CreateNpc() {
		enemyList_.Clear ();

		// Enemy leader-skill activation restarts at index 0 for each level.
		unitManager_.enemyAISkillLeaderActivateIndex_ = 0;

		Debug.Log("missionNpcList_.Count : " + missionNpcList_.Count);

		for(int i=0; i<missionNpcList_.Count; i++) {			
			UnitInfo unitInfo = missionNpcList_[i];
			
			if (unitInfo != null) {
				// Classes outside 1 to 10 fall back to class 1, so the prefab index class − 1
				// stays within 0 to 9.
				if (unitInfo.unitClass_ <= 0 || unitInfo.unitClass_ > 10) {
					unitInfo.unitClass_ = 1;
				}
				
				//Create Unit
				GameObject unitObj = Instantiate (unitObject_[unitInfo.unitClass_-1], new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				unitObj.transform.parent = fieldBuildingPanelParent_.transform;	
				unitObj.tag = "Enemy";	
				
				unitObj.transform.position = npcPosition_[i].transform.position;
				unitObj.transform.LookAt (playerPosition_[i].transform);
				
				//Set Script
				unitObj.GetComponent<FOWRenderers>().enabled = true;
				unitObj.GetComponent<FOWRevealer>().enabled = false;
				unitObj.GetComponent<FOWRenderers>().uiObject_[0] = enemyUIObject_[i];
				UnitControl unit = unitObj.GetComponent<UnitControl>();
				unit.unitUIControl_ = enemyUIObject_[i].GetComponent<UnitUIControl>();
				enemyUIObject_[i].SetActive(true);
				unit.fieldCamera_ = fieldCamera_;
				unit.unitManager_ = unitManager_;	
				unit.bPlayer_ = false;
				unit.index_ = i;
				
				unit.byPassRange_ = 0.1f;

				unitObj.GetComponent<UnitSteeringBehaviorsControl>().bEnemy_ = true;
				
				if (i == 0) {
					unitInfo.bBoss_ = true;				
				}
				
				//Set AI
				UnitAIAgent aiAgent = unitObj.GetComponent<UnitAIAgent>();
				aiAgent.unitManager_ = unitManager_;
				aiAgent.SetAI(unitInfo, true);				
				
				// Troops are set to full before SetUnitInfo; the difficulty scaling below changes
				// the same UnitInfo object afterwards.
				unitInfo.troopsPoint_ = unitInfo.maxTroopsPoint_;
				unitInfo.startTroopsPoint_ = unitInfo.maxTroopsPoint_;
				
				unit.SetUnitInfo(unitInfo);
				unit.SetLandMoveFactor(landType_);				

				// Difficulty 1 triples, and difficulty 2 multiplies by six, the troops, attack and
				// both defenses, with current and start troops set to the new maximum; e.g. 1,000
				// max troops become 3,000 or 6,000. Difficulty 0 keeps the base values.
				if (currentMissionDifficulty_ == 1) {
					unitInfo.maxTroopsPoint_ = unitInfo.maxTroopsPoint_*3;
					unitInfo.troopsPoint_ = unitInfo.maxTroopsPoint_;
					unitInfo.startTroopsPoint_ = unitInfo.maxTroopsPoint_;
					
					unitInfo.attackPoint_ = unitInfo.attackPoint_*3;
					unitInfo.meleDefensePoint_ = unitInfo.meleDefensePoint_*3;
					unitInfo.rangeDefensePoint_ = unitInfo.rangeDefensePoint_*3;

					Debug.Log ("this~~~~~~~~~");
				} else if (currentMissionDifficulty_ == 2) {
					unitInfo.maxTroopsPoint_ = unitInfo.maxTroopsPoint_*6;
					unitInfo.troopsPoint_ = unitInfo.maxTroopsPoint_;
					unitInfo.startTroopsPoint_ = unitInfo.maxTroopsPoint_;
					
					unitInfo.attackPoint_ = unitInfo.attackPoint_*6;
					unitInfo.meleDefensePoint_ = unitInfo.meleDefensePoint_*6;
					unitInfo.rangeDefensePoint_ = unitInfo.rangeDefensePoint_*6;
				}

				// Hides the tomb image for this enemy slot, so a new level starts without it.
				fieldUIManager_.enemyTombImage_[i].gameObject.SetActive (false);
				
				enemyList_.Add (unit);
			} else {
				// An empty entry hides its label and keeps a null placeholder, so later enemies
				// keep their own slot index.
				enemyUIObject_[i].SetActive (false);
				enemyList_.Add (null);
			}
		}
	}
	
	/// <summary>
	/// Builds the five player slots. World battles take all five from the current world team.
	/// Otherwise slots 0 to 3 come from the selected team formation and slot 4 from the
	/// support-friend choice: a network friend when bFreeList_ is set, else a friend NPC general. A
	/// null UnitInfo leaves the slot empty and hides its label.
	/// </summary>
	private void CreatePlayer() {
		playerList_.Clear ();

		for(int i=0; i<5; i++) {			
			UnitInfo unitInfo;
			
			// The world check comes first, so in world battles slot 4 also comes from the world
			// team.
			if (gameUIManager_.bWorldBattleState_) {
				// The status call for a db id is made before GetGeneralUnitInfo reads the same id.
				statusManager_.SetMyGeneralWorldUnitStatus(GlobalManager.Instance.myAvatarInfo_g.worldTeamFormations_[GlobalManager.Instance.myAvatarInfo_g.currentWorldTeamSlot_].generalDbIds_[i], false, false);
				unitInfo = GlobalManager.Instance.GetGeneralUnitInfo(GlobalManager.Instance.myAvatarInfo_g.worldTeamFormations_[GlobalManager.Instance.myAvatarInfo_g.currentWorldTeamSlot_].generalDbIds_[i]);
			} else if (i > 3) {
				if (gameUIManager_.supportFriendUIManager_.bFreeList_) {
					unitInfo = GlobalManager.Instance.GetFriendNetworkGeneralUnitInfo (gameUIManager_.supportFriendUIManager_.selectedFriendUId_);
				} else {
					unitInfo = GlobalManager.Instance.GetFriendNpcGeneralUnitInfo(gameUIManager_.supportFriendUIManager_.selectedGeneralId_);
				}
			} else {
				Debug.Log ("gameUIManager_.teamFormationUIManager_.currentSelectTeamSlot_ : " + gameUIManager_.teamFormationUIManager_.currentSelectTeamSlot_);

				statusManager_.SetMyGeneralUnitStatus(GlobalManager.Instance.myAvatarInfo_g.teamFormations_[gameUIManager_.teamFormationUIManager_.currentSelectTeamSlot_].generalDbIds_[i], false, false);
				unitInfo = GlobalManager.Instance.GetGeneralUnitInfo(GlobalManager.Instance.myAvatarInfo_g.teamFormations_[gameUIManager_.teamFormationUIManager_.currentSelectTeamSlot_].generalDbIds_[i]);
			}
			
			if (unitInfo != null) {
				//Create Unit
				GameObject unitObj = Instantiate (unitObject_[unitInfo.unitClass_-1], new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				unitObj.transform.parent = fieldBuildingPanelParent_.transform;	
				unitObj.tag = "Player";			
				// Units start 0.2 toward −z from their home point; new levels and retries use the
				// same offset when they put units back.
				unitObj.transform.position = new Vector3 (playerPosition_[i].transform.position.x, playerPosition_[i].transform.position.y, playerPosition_[i].transform.position.z-0.2f);
				
				//Set Script
				unitObj.GetComponent<FOWRenderers>().enabled = false;
				
				// Player units are never hidden by fog. They reveal it with radius 0.38 for
				// classes 2 and 7 and 0.35 for every other class.
				if (unitInfo.unitClass_ == 2 || unitInfo.unitClass_ == 7) {
					unitObj.GetComponent<FOWRevealer>().range.x = 0.38f;
					unitObj.GetComponent<FOWRevealer>().range.y = 0.38f;
				} else {
					unitObj.GetComponent<FOWRevealer>().range.x = 0.35f;
					unitObj.GetComponent<FOWRevealer>().range.y = 0.35f;
				}
				
				UnitControl unit = unitObj.GetComponent<UnitControl>();
				unit.unitUIControl_ = playerUIObject_[i].GetComponent<UnitUIControl>();
				playerUIObject_[i].SetActive(true);
				unit.fieldCamera_ = fieldCamera_;
				unit.unitManager_ = unitManager_;	
				unit.bPlayer_ = true;
				unit.index_ = i;
				
				unit.byPassRange_ = 0.1f;

				unitObj.GetComponent<UnitSteeringBehaviorsControl>().bEnemy_ = false;
				
				// Slot 0 is marked as the boss, matching enemy slot 0; it also supplies leader
				// skill one.
				if (i == 0) {
					unitInfo.bBoss_ = true;				
				}
				
				//Set AI
				UnitAIAgent aiAgent = unitObj.GetComponent<UnitAIAgent>();
				aiAgent.unitManager_ = unitManager_;
				aiAgent.SetAI(unitInfo, false);
				
				unitInfo.troopsPoint_ = unitInfo.maxTroopsPoint_;
				unitInfo.startTroopsPoint_ = unitInfo.maxTroopsPoint_;
				
				unit.SetUnitInfo(unitInfo);
				unit.SetLandMoveFactor(landType_);				

				// Both leader-skill effects are cleared here; SetLeaderSkillEffect applies them
				// again once the whole field exists.
				unit.ResetLeaderSkill1();
				unit.ResetLeaderSkill2();
				
				playerList_.Add (unit);
			} else {
				playerUIObject_[i].SetActive (false);
				playerList_.Add (null);
			}
		}
	}

	/// <summary>
	/// Same unit setup as CreatePlayer, but every slot comes from tutorialUnitList_g. Leader skills
	/// are not reset here, and an empty slot leaves its label as Start left it.
	/// </summary>
	private void CreateTutorialPlayer() {
		playerList_.Clear ();
		
		for(int i=0; i<5; i++) {			
			// Reads tutorialUnitList_g[0] to [4], so that list needs five entries (null allowed).
			UnitInfo unitInfo = GlobalManager.Instance.tutorialUnitList_g[i];
			
			if (unitInfo != null) {
				//Create Unit
				GameObject unitObj = Instantiate (unitObject_[unitInfo.unitClass_-1], new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				unitObj.transform.parent = fieldBuildingPanelParent_.transform;	
				unitObj.tag = "Player";			
				unitObj.transform.position = new Vector3 (playerPosition_[i].transform.position.x, playerPosition_[i].transform.position.y, playerPosition_[i].transform.position.z-0.2f);
				
				//Set Script
				unitObj.GetComponent<FOWRenderers>().enabled = false;
				
				if (unitInfo.unitClass_ == 2 || unitInfo.unitClass_ == 7) {
					unitObj.GetComponent<FOWRevealer>().range.x = 0.38f;
					unitObj.GetComponent<FOWRevealer>().range.y = 0.38f;
				} else {
					unitObj.GetComponent<FOWRevealer>().range.x = 0.35f;
					unitObj.GetComponent<FOWRevealer>().range.y = 0.35f;
				}
				
				UnitControl unit = unitObj.GetComponent<UnitControl>();
				unit.unitUIControl_ = playerUIObject_[i].GetComponent<UnitUIControl>();
				playerUIObject_[i].SetActive(true);
				unit.fieldCamera_ = fieldCamera_;
				unit.unitManager_ = unitManager_;	
				unit.bPlayer_ = true;
				unit.index_ = i;
				
				unit.byPassRange_ = 0.1f;
				
				unitObj.GetComponent<UnitSteeringBehaviorsControl>().bEnemy_ = false;
				
				if (i == 0) {
					unitInfo.bBoss_ = true;				
				}
				
				//Set AI
				UnitAIAgent aiAgent = unitObj.GetComponent<UnitAIAgent>();
				aiAgent.unitManager_ = unitManager_;
				aiAgent.SetAI(unitInfo, false);
				
				unitInfo.troopsPoint_ = unitInfo.maxTroopsPoint_;
				unitInfo.startTroopsPoint_ = unitInfo.maxTroopsPoint_;
				
				unit.SetUnitInfo(unitInfo);
				unit.SetLandMoveFactor(landType_);				
				
				playerList_.Add (unit);
			} else {
				playerList_.Add (null);
			}
		}
	}

	/// <summary>
	/// Instantiates one building per non-zero id. The list position i is the building slot: it
	/// picks the buildingPosition_ entry and is kept as positionIndex_. index counts only built
	/// ones, is kept as index_ and picks the fire and smoke effects. E.g. ids only in slots 7 and 9
	/// give index_ 0 and 1 with positionIndex_ 7 and 9.
	/// </summary>
	private void CreateBuilding(List<int> buildingIdList) {
		playerBuildingList_.Clear ();
		enemyBuildingList_.Clear ();
		playerBuildingBrokenList_.Clear ();
		enemyBuildingBrokenList_.Clear ();

		int index = 0;

		for(int i=0; i<buildingIdList.Count; i++) {
			if (buildingIdList[i] == 0) {
				continue;
			}

			// Both the intact and the broken prefab are picked with type − 1, so building types
			// start at 1.
			BuildingInfo buildingInfo = GlobalManager.Instance.GetBuildingInfo(buildingIdList[i]);

			//Create Building
			GameObject buildingObj = Instantiate (buildingObject_[buildingInfo.type_-1], new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			buildingObj.transform.parent = fieldBuildingPanelParent_.transform;	
			buildingObj.tag = "Building";			
			buildingObj.transform.position = buildingPosition_[i].transform.position;
			
			BuildingControl building = buildingObj.GetComponentInChildren<BuildingControl>();
			building.parentUI_ = fieldUIManager_.parentUI_;

			// Tower types and base types map to their own categories, and every other type becomes
			// a gate; FixedUpdate ends the battle on player Base and enemy Gate buildings.
			if (buildingInfo.type_ == GlobalScript.BUILDING_Enemy_Tower_Tree
			    || buildingInfo.type_ == GlobalScript.BUILDING_Enemy_Tower_Stone
			    || buildingInfo.type_ == GlobalScript.BUILDING_My_Tower_Tree
			    || buildingInfo.type_ == GlobalScript.BUILDING_My_Tower_Stone) {
				building.buildingType_ = GlobalScript.BUILDING_TYPE_Tower;
			} else if (buildingInfo.type_ == GlobalScript.BUILDING_Enemy_Base_Tree
			           || buildingInfo.type_ == GlobalScript.BUILDING_Enemy_Base_Stone
			           || buildingInfo.type_ == GlobalScript.BUILDING_My_Base_Tree
			           || buildingInfo.type_ == GlobalScript.BUILDING_My_Base_Stone) {
				building.buildingType_ = GlobalScript.BUILDING_TYPE_Base;
			} else {
				building.buildingType_ = GlobalScript.BUILDING_TYPE_Gate;
			}

			// Side comes from the type: enemy buildings reveal no fog, and player buildings reveal
			// a 0.5 radius.
			if (buildingInfo.type_ == GlobalScript.BUILDING_Enemy_Tower_Tree
			    || buildingInfo.type_ == GlobalScript.BUILDING_Enemy_Tower_Stone
			    || buildingInfo.type_ == GlobalScript.BUILDING_Enemy_Base_Tree
			    || buildingInfo.type_ == GlobalScript.BUILDING_Enemy_Base_Stone
			    || buildingInfo.type_ == GlobalScript.BUILDING_Enemy_Gate_Tree
			    || buildingInfo.type_ == GlobalScript.BUILDING_Enemy_Gate_Stone) {
				building.bPlayerBuilding_ = false;

				buildingObj.GetComponent<FOWRevealer>().range.x = 0;
				buildingObj.GetComponent<FOWRevealer>().range.y = 0;
			} else {
				building.bPlayerBuilding_ = true;

				buildingObj.GetComponent<FOWRevealer>().range.x = 0.5f;
				buildingObj.GetComponent<FOWRevealer>().range.y = 0.5f;
			}

			building.buildingId_ = buildingIdList[i];
			building.index_ = index;
			building.positionIndex_ = i;
			building.unitManager_ = unitManager_;
			building.buildingHP_ = buildingInfo.hp_;
			building.supplyPoint_ = buildingInfo.supply_;
			building.maxSupplyPoint_ = buildingInfo.supply_;
			// Sight, supply range, attack range and projectile speed are the same for every
			// building; HP, supply, attack, speed and defenses come from the data.
			building.sightRange_ = 0.55f;
			building.supplyRange_ = 0.3f;
			building.attackRange_ = 0.45f;
			building.attackPoint_ = buildingInfo.attackPoint_;
			building.attackVelocity_ = buildingInfo.attackSpeed_;
			building.attackFlyVelocity_ = 0.4f;
			building.meleDefensePoint_ = buildingInfo.meleDefensePoint_;
			building.rangeDefensePoint_ = buildingInfo.rangeDefensePoint_;
			building.byPassRange_ = 0.1f;

			// The player base gains 10 supply per point of totalAbility_[4], summed over present
			// player units; e.g. 20 + 30 + 15 + 25 = 90 adds 900 to current and max supply.
			if (buildingInfo.type_ == GlobalScript.BUILDING_My_Base_Tree || buildingInfo.type_ == GlobalScript.BUILDING_My_Base_Stone) {					
				int totalAbility = 0;
				for(int j=0; j<playerList_.Count; j++) {
					if (playerList_[j] != null) {
						totalAbility += playerList_[j].unitInfo_.totalAbility_[4];
					}
				}
				
				building.supplyPoint_ += (totalAbility * 10);
				building.maxSupplyPoint_ += (totalAbility * 10);
			}

			// World battles add more. The player base gains 250 HP per point of totalAbility_[0] +
			// [3] and 250 supply per point of [4], counting only units of the player's nation, on
			// top of the ×10 bonus above. The enemy gate gains 500 HP per point of [0] + [3] over
			// every enemy unit. E.g. one own-nation unit with 40, 30 and 20 gives +17,500 HP and
			// +5,000 supply.
			if (gameUIManager_.bWorldBattleState_) {
				if (buildingInfo.type_ == GlobalScript.BUILDING_My_Base_Tree || buildingInfo.type_ == GlobalScript.BUILDING_My_Base_Stone) {					
					int totalAbility = 0;

					int totalSupply = 0;

					for(int j=0; j<playerList_.Count; j++) {
						if (playerList_[j] != null && playerList_[j].unitInfo_.unitNation_ == GlobalManager.Instance.myAvatarInfo_g.nation_) {
							totalAbility += playerList_[j].unitInfo_.totalAbility_[0];
							totalAbility += playerList_[j].unitInfo_.totalAbility_[3];

							totalSupply += playerList_[j].unitInfo_.totalAbility_[4];
						}
					}
					
					building.buildingHP_ += (totalAbility * 250);
					building.supplyPoint_ += (totalSupply * 250);
					building.maxSupplyPoint_ += (totalSupply * 250);
				}

				if (buildingInfo.type_ == GlobalScript.BUILDING_Enemy_Gate_Tree || buildingInfo.type_ == GlobalScript.BUILDING_Enemy_Gate_Stone) {
					int totalAbility = 0;

					for(int j=0; j<enemyList_.Count; j++) {
						if (enemyList_[j] != null) {
							totalAbility += enemyList_[j].unitInfo_.totalAbility_[0];
							totalAbility += enemyList_[j].unitInfo_.totalAbility_[3];
						}
					}

					building.buildingHP_ += totalAbility * 500;
				}
			}

			//Create Broken Building
			GameObject brokenBuildingObj = Instantiate (buildingBrokenObject_[buildingInfo.type_-1], new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			// The broken model sits at the same slot and starts hidden. It is added to its broken
			// list in the same branch that adds the building, keeping the two lists aligned.
			brokenBuildingObj.transform.parent = fieldBuildingPanelParent_.transform;	
			brokenBuildingObj.transform.position = buildingPosition_[i].transform.position;

			brokenBuildingObj.SetActive (false);

			if (buildingInfo.type_ == GlobalScript.BUILDING_Enemy_Tower_Tree
			    || buildingInfo.type_ == GlobalScript.BUILDING_Enemy_Tower_Stone
			    || buildingInfo.type_ == GlobalScript.BUILDING_Enemy_Base_Tree
			    || buildingInfo.type_ == GlobalScript.BUILDING_Enemy_Base_Stone
			    || buildingInfo.type_ == GlobalScript.BUILDING_Enemy_Gate_Tree
			    || buildingInfo.type_ == GlobalScript.BUILDING_Enemy_Gate_Stone) {
				enemyBuildingList_.Add (building);
				enemyBuildingBrokenList_.Add (brokenBuildingObj);
			} else {
				playerBuildingList_.Add (building);
				playerBuildingBrokenList_.Add (brokenBuildingObj);
			}

			// The fire and smoke markers for this index are moved over the slot, raised 0.1 and
			// shifted 0.1 toward −z; the effect arrays need one entry per built building.
			fieldUIManager_.effectFireBuilding_[index].transform.position = buildingPosition_[i].transform.position;
			fieldUIManager_.effectSmokeBuilding_[index].transform.position = buildingPosition_[i].transform.position;

			fieldUIManager_.effectFireBuilding_[index].transform.position += new Vector3(0, 0.1f, -0.1f);
			fieldUIManager_.effectSmokeBuilding_[index].transform.position += new Vector3(0, 0.1f, -0.1f);

			index++;
		}

		// All five effect pairs start hidden, including the ones just placed.
		for(int i=0; i<5; i++) {
			fieldUIManager_.effectFireBuilding_[i].SetActive (false);
			fieldUIManager_.effectSmokeBuilding_[i].SetActive (false);
		}
	}

	/// <summary>
	/// Destroys every unit and building object from the last field and empties all six lists.
	/// BuildingControl sits on a child of the instantiated object, so its parent, the instantiated
	/// root, is destroyed with it; broken models are destroyed directly.
	/// </summary>
	private void ClearObj() {
		UnitControl unit;
		BuildingControl bulidingObj; 

		for(int i=0; i<playerList_.Count; i++) {
			unit = playerList_[i];

			if (unit != null) {			
				Destroy (unit.gameObject);
			}

			playerList_[i] = null;
		}

		for(int i=0; i<enemyList_.Count; i++) {
			unit = enemyList_[i];
			
			if (unit != null) {			
				Destroy (unit.gameObject);
			}
			
			enemyList_[i] = null;
		}
		
		for(int i=0; i<playerBuildingList_.Count; i++) {
			bulidingObj = playerBuildingList_[i];
			
			Destroy (bulidingObj.gameObject.transform.parent.gameObject);			
			Destroy (playerBuildingList_[i].gameObject);
			
			playerBuildingList_[i] = null;
		}
		
		for(int i=0; i<enemyBuildingList_.Count; i++) {
			bulidingObj = enemyBuildingList_[i];
			
			Destroy (bulidingObj.gameObject.transform.parent.gameObject);
			Destroy (enemyBuildingList_[i].gameObject);
			
			enemyBuildingList_[i] = null;
		}

		for(int i=0; i<playerBuildingBrokenList_.Count; i++) {
			Destroy (playerBuildingBrokenList_[i]);

			playerBuildingBrokenList_[i] = null;
		}
		
		for(int i=0; i<enemyBuildingBrokenList_.Count; i++) {
			Destroy (enemyBuildingBrokenList_[i]);
			
			enemyBuildingBrokenList_[i] = null;
		}
		
		playerList_.Clear ();
		enemyList_.Clear ();

		playerBuildingList_.Clear ();
		enemyBuildingList_.Clear ();
		playerBuildingBrokenList_.Clear ();
		enemyBuildingBrokenList_.Clear ();
	}

	/// <summary>
	/// Recomputes both sides' bInSight_ flags each step. A unit counts as seen when it lies within
	/// sightRange_ + 0.05 of a living opposing unit or of an opposing building with HP not 0, and a
	/// cloaked unit is never seen. Buildings are seen only by opposing units, not by buildings, and
	/// their own HP is not checked.
	/// </summary>
	private void CalculateInSightUnit() {
		Vector3 position;
		Vector3 pivotPosition;

		float distance;
		UnitControl unit;
		UnitControl enemyUnit;
		BuildingControl enemyBuilding;
		BuildingControl playerBuilding;

		// calculate player's in sigth unit
		for(int i=0; i<playerList_.Count; i++) {
			unit = playerList_[i];
			if (unit == null) {
				continue;
			}

			// Cloaking overrides everything: the flag is cleared and the distance checks are
			// skipped.
			if (unit.bSkillMoveCloaking_) {
				unit.unitInfo_.bInSight_ = false;
				continue;
			}

			position = unit.myTransform_.position;

			bool bInSight = false;

			// check enemy unit
			for(int j=0; j<enemyList_.Count; j++) {
				enemyUnit = enemyList_[j];
				if (enemyUnit == null) {
					continue;
				}

				// Viewers whose troops are exactly 0 do not see.
				if (enemyUnit.unitInfo_.troopsPoint_ == 0) {
					continue;
				}

				pivotPosition = enemyUnit.myTransform_.position;

				distance = Vector3.Distance(position, pivotPosition);
				
				if ((distance <= enemyUnit.unitInfo_.sightRange_+0.05f)) {
					bInSight = true;

					unit.unitInfo_.bInSight_ = true;

					// The first time a player unit comes into enemy sight, the AI manager's
					// bStart_ is raised; nothing here clears it. Enemy units seen by the player do
					// not raise it.
					if (!unitAIManager_.bStart_) {
						unitAIManager_.bStart_ = true;
					}

					// One viewer is enough, so the loop stops at the first; the building loop
					// below still runs and can only set the flag again.
					break;
				}
			}

			// check enemy building
			for(int j=0; j<enemyBuildingList_.Count; j++) {
				enemyBuilding = enemyBuildingList_[j];
				if (enemyBuilding.buildingHP_ == 0) {
					continue;
				}

				pivotPosition = enemyBuilding.myTransform_.position;
				
				distance = Vector3.Distance(position, pivotPosition);

				if ((distance <= enemyBuilding.sightRange_+0.05f)) {
					bInSight = true;
					
					unit.unitInfo_.bInSight_ = true;
					
					if (!unitAIManager_.bStart_) {
						unitAIManager_.bStart_ = true;
					}

					break;
				}
			}

			// The flag is cleared only when no viewer was found, so a unit that leaves sight goes
			// back to unseen in the same step.
			if (!bInSight) {
				unit.unitInfo_.bInSight_ = false;
			}
		}

		// calculate enemy's in sigth unit
		for(int i=0; i<enemyList_.Count; i++) {
			unit = enemyList_[i];
			if (unit == null) {
				continue;
			}

			if (unit.bSkillMoveCloaking_) {
				unit.unitInfo_.bInSight_ = false;
				continue;
			}

			position = unit.myTransform_.position;

			bool bInSight = false;

			// check player unit
			for(int j=0; j<playerList_.Count; j++) {
				enemyUnit = playerList_[j];
				if (enemyUnit == null) {
					continue;
				}

				if (enemyUnit.unitInfo_.troopsPoint_ == 0) {
					continue;
				}

				pivotPosition = enemyUnit.myTransform_.position;

				distance = Vector3.Distance(position, pivotPosition);
				
				if ((distance <= enemyUnit.unitInfo_.sightRange_+0.05f)) {
					bInSight = true;

					unit.unitInfo_.bInSight_ = true;

					break;
				}
			}

			// check player building
			for(int j=0; j<playerBuildingList_.Count; j++) {
				playerBuilding = playerBuildingList_[j];
				if (playerBuilding.buildingHP_ == 0) {
					continue;
				}

				pivotPosition = playerBuilding.transform.position;
				
				distance = Vector3.Distance(position, pivotPosition);
				
				if ((distance <= playerBuilding.sightRange_+0.05f)) {
					bInSight = true;
					
					unit.unitInfo_.bInSight_ = true;
					
					break;
				}
			}
			
			if (!bInSight) {
				unit.unitInfo_.bInSight_ = false;
			}
		}

		// calculate player's in sigth building
		for(int i=0; i<playerBuildingList_.Count; i++) {
			playerBuilding = playerBuildingList_[i];

			position = playerBuilding.myTransform_.position;

			bool bInSight = false;

			// check enemy unit
			for(int j=0; j<enemyList_.Count; j++) {
				enemyUnit = enemyList_[j];
				if (enemyUnit == null) {
					continue;
				}
			
				if (enemyUnit.unitInfo_.troopsPoint_ == 0) {
					continue;
				}
			
				pivotPosition = enemyUnit.transform.position;
			
				distance = Vector3.Distance(position, pivotPosition);
			
				if ((distance <= enemyUnit.unitInfo_.sightRange_+0.05f)) {
					bInSight = true;

					playerBuilding.bInSight_ = true;

					break;
				}
			}

			if (!bInSight) {
				playerBuilding.bInSight_ = false;
			}
		}

		// calculate enemy's in sigth building
		for(int i=0; i<enemyBuildingList_.Count; i++) {
			enemyBuilding = enemyBuildingList_[i];
			
			position = enemyBuilding.myTransform_.position;

			bool bInSight = false;

			// check player unit
			for(int j=0; j<playerList_.Count; j++) {
				enemyUnit = playerList_[j];
				if (enemyUnit == null) {
					continue;
				}

				if (enemyUnit.unitInfo_.troopsPoint_ == 0) {
					continue;
				}

				pivotPosition = enemyUnit.myTransform_.position;

				distance = Vector3.Distance(position, pivotPosition);
				
				if ((distance <= enemyUnit.unitInfo_.sightRange_+0.05f)) {
					bInSight = true;

					enemyBuilding.bInSight_ = true;

					break;
				}
			}
			
			if (!bInSight) {
				enemyBuilding.bInSight_ = false;
			}
		}
	}

	/// <summary>
	/// Runs 3 s after the last level is cleared. It marks the coming reply as a win and sends the
	/// end message for the mode (friendly match, castle attack or quest), each with value 1; the
	/// matching Recv...EndSuccess then leads to the result screen.
	/// </summary>
	private void WaitSendQuestEnd() {
		bPlayWinEnd_ = true;
		
		gameUIManager_.networkManager_.SetHandler (gameObject);

		if (gameUIManager_.bWorldBattleState_) {
			if (gameUIManager_.bFriendlyMacth_) {
				gameUIManager_.networkManager_.SendFriendlyMatchEnd (1);
			} else {
				gameUIManager_.networkManager_.SendCastleAttackEnd (1);
			}
		} else {
			gameUIManager_.networkManager_.SendQuestEnd (1);
		}
	}

	/// <summary>
	/// Runs 2.5 s after GameOver on a win, and in the tutorial after a loss too. It advances the
	/// level. Past the last level, the stage-clear panel shows. Otherwise enemies and all buildings
	/// are destroyed and rebuilt for the next level, while player units stay with their remaining
	/// troops.
	/// </summary>
	private void StartNextMissionLevel() {
		activeSkillManager_.ClearActiveSkill ();

		fieldUIManager_.ResetMessageQue ();

		// With AutoBattle saved as 1, auto play is turned off again between levels; other values
		// leave it as it was.
		if (PlayerPrefs.GetInt("AutoBattle") == 1) {
			fieldUIManager_.commandUIControl_.DisableAutoPlay ();			
		}

		fieldUIManager_.battleEndControl_.DismissUI ();
		fieldUIManager_.battleWinImageTween_.gameObject.SetActive (false);
		fieldUIManager_.battleLoseImageTween_.gameObject.SetActive (false);

		currentMissionLevel_++;

		// The level reaching the max count means every level is done; e.g. with three levels,
		// clearing levels 0, 1 and 2 moves it to 3.
		if (currentMissionLevel_ == currentMissionMaxLevel_) {
			fieldUIManager_.battleEndControl_.SetBattleEnd (GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIELD_STAGE_CLEAR), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIELD_STAGE_CLEAR_END_MENT));
			
			if (fieldUIManager_.bTurorial_) {
				fieldUIManager_.tutorialManager_.ShowRewardUI ();
			} else {
				// Time scale is set to 1 before the 3 s Invoke, because Invoke delays run on
				// scaled time, and a slowed or paused game would stretch or block them.
				Time.timeScale = 1;
				
				Invoke ("WaitSendQuestEnd", 3f);
			}
		} else {
			// Only enemies and buildings are destroyed; player units are reused, so survivors
			// carry their troops into the next level.
			for(int i=0; i<enemyList_.Count; i++) {
				if (enemyList_[i] != null) {
					Destroy (enemyList_[i].gameObject);
				}
				
				enemyList_[i] = null;
			}
			
			for(int i=0; i<playerBuildingList_.Count; i++) {
				Destroy (playerBuildingList_[i].gameObject.transform.parent.gameObject);
				Destroy (playerBuildingList_[i].gameObject);
				
				playerBuildingList_[i] = null;
			}
			
			for(int i=0; i<enemyBuildingList_.Count; i++) {
				Destroy (enemyBuildingList_[i].gameObject.transform.parent.gameObject);
				Destroy (enemyBuildingList_[i].gameObject);
				
				enemyBuildingList_[i] = null;
			}

			for(int i=0; i<playerBuildingBrokenList_.Count; i++) {
				Destroy (playerBuildingBrokenList_[i]);
				
				playerBuildingBrokenList_[i] = null;
			}
			
			for(int i=0; i<enemyBuildingBrokenList_.Count; i++) {
				Destroy (enemyBuildingBrokenList_[i]);
				
				enemyBuildingBrokenList_[i] = null;
			}
			
			enemyList_.Clear ();

			playerBuildingList_.Clear ();
			enemyBuildingList_.Clear ();
			playerBuildingBrokenList_.Clear ();
			enemyBuildingBrokenList_.Clear ();
			
			Resources.UnloadUnusedAssets ();		      
			System.GC.Collect();
			
			// Rebuilds enemies and buildings for the new level and puts the player units back
			// home.
			CreateNextLevelMission (GlobalManager.Instance.GetMissionInfo(currentMissionType_, currentMissionYear_, currentMissionEpId_, currentMissionStageId_, currentMissionLevel_));
			
			fieldUIManager_.Reset ();

			int count = 0;

			// Each player unit is reset with InitState. A living one regains 10 troops per point
			// of totalAbility_[4], capped at its maximum; e.g. 500 troops with 30 becomes 800,
			// clipped to 700 if that is the max. Dead units stay at 0. count keeps the panel slot
			// in step with the list position.
			foreach(var unit in playerList_) {
				if (unit != null) {					
					unit.InitState ();

					if (unit.unitInfo_.troopsPoint_ > 0) {
						unit.unitInfo_.troopsPoint_ += unit.unitInfo_.totalAbility_ [4] * 10;
						
						if (unit.unitInfo_.troopsPoint_ > unit.unitInfo_.maxTroopsPoint_) {
							unit.unitInfo_.troopsPoint_ = unit.unitInfo_.maxTroopsPoint_;
						}
					}

					fieldUIManager_.SetPlayerInfo (count, unit.unitInfo_.id_, 
					                               unit.unitInfo_.unitGrade_, unit.unitInfo_.unitMaxGrade_, unit.unitInfo_.unitClass_, unit.unitInfo_.useSkillId_,
					                               unit.unitInfo_.troopsPoint_, unit.unitInfo_.maxTroopsPoint_,
					                               unit.unitInfo_.useSkillSpendMp_);
				} else {
					fieldUIManager_.ClearMyUnitSlot(count);
				}
				
				count++;				
			}
			
			count = 0;
			
			foreach(var unit in enemyList_) {
		 		if (unit != null) {
					fieldUIManager_.SetEnemyInfo (count, unit.unitInfo_.id_, 
					                               unit.unitInfo_.unitGrade_, unit.unitInfo_.unitMaxGrade_, unit.unitInfo_.unitClass_, 
					                               unit.unitInfo_.troopsPoint_, unit.unitInfo_.maxTroopsPoint_);
				} else {
					fieldUIManager_.ClearEnemyUnitSlot (count);
				}
				
				count++;
			}
			
			fieldUIManager_.SetMenuUIControl (currentMissionLevel_+1, currentMissionMaxLevel_, currentMissionYear_, currentMissionEpId_, currentMissionStageId_);

			audioManager_.PlayBgm(0);
		}
	}
	
	/// <summary>
	/// Like CreateMission but for levels after the first: players are not rebuilt, the fog is
	/// reset, and the NPC pool offset skips fixed levels.
	/// </summary>
	private void CreateNextLevelMission(MissionInfo pMissionInfo) {
		// The background choice matches CreateMission; outside world battles, a null mission info
		// keeps field01.
		string landBg = "01";

		if (gameUIManager_.bWorldBattleState_) {
			if (landType_ == 0) {
				landBg = "01";
			} else if (landType_ == 1) {
				landBg = "02";
			} else if (landType_ == 2) {
				landBg = "03";
			} else if (landType_ == 3) {
				landBg = "04";
			} else if (landType_ == 4) {
				landBg = "05";
			}
		} else if (pMissionInfo != null) {			
			if (pMissionInfo.landType_ == 0) {
				landBg = "01";
			} else if (pMissionInfo.landType_ == 1) {
				landBg = "02";
			} else if (pMissionInfo.landType_ == 2) {
				landBg = "03";
			} else if (pMissionInfo.landType_ == 3) {
				landBg = "04";
			} else if (pMissionInfo.landType_ == 4) {
				landBg = "05";
			}
		}

		fieldBackGround_.renderer.material.mainTexture = (Texture)Resources.Load("FieldBg/field"+landBg);

		// Setting the explored color equal to the unexplored one makes ground visited in earlier
		// levels look unexplored again.
		fowManager_.exploredColor = fowManager_.unexploredColor;

		List<int> npcIdList = new List<int> ();

		if (gameUIManager_.bWorldBattleState_) {
			statusManager_.CreateWorldNpcUnitInfo(currentMissionLevel_);
		} else {
			if (pMissionInfo.fixedLevel_ == 1) {
				for(int i=0; i<5; i++) {
					npcIdList.Add (GlobalManager.Instance.networkQuestNpcInfoList_g[i+(currentMissionLevel_*5)].npcId_);

					Debug.Log ("------------------------------------------------");
					Debug.Log ("id : " + GlobalManager.Instance.networkQuestNpcInfoList_g[i+(currentMissionLevel_*5)].npcId_);
					Debug.Log ("resultType_ : " + GlobalManager.Instance.networkQuestNpcInfoList_g[i+(currentMissionLevel_*5)].resultType_);
				}
			} else {
				// The pool holds five ids only per non-fixed level, so the offset counts the
				// non-fixed levels before this one; e.g. at level 3 with level 1 fixed, fixedCount
				// is 1 and pool ids 10 to 14 are read.
				int fixedCount = 0;
				
				for(int i=0; i<currentMissionLevel_; i++) {
					MissionInfo missionInfo = GlobalManager.Instance.GetMissionInfo(currentMissionType_, currentMissionYear_, currentMissionEpId_, currentMissionStageId_, i);
					
					if (missionInfo.fixedLevel_ == 1) {
						fixedCount++;
					}
				}
				
				for(int i=0; i<5; i++) {
					npcIdList.Add (npcIdPoolList_[i+((currentMissionLevel_-fixedCount)*5)]);
				}
			}

			statusManager_.CreateNpcUnitInfo(npcIdList, currentMissionDifficulty_);
		}

		List<int> buildingIdList = new List<int> ();

		if (gameUIManager_.bWorldBattleState_) {
			buildingIdList.Add (0);
			buildingIdList.Add (0);
			buildingIdList.Add (0);
			buildingIdList.Add (0);
			buildingIdList.Add (0);
			buildingIdList.Add (0);
			buildingIdList.Add (0);
			buildingIdList.Add (GetBaseBuildingId(GlobalManager.Instance.myAvatarInfo_g.level_));
			buildingIdList.Add (0);
			buildingIdList.Add (GetGateBuildingId(GlobalManager.Instance.worldEnemyUserInfo_g.accountLevel_));
		} else {
			for(int i=0; i<10; i++) {
				buildingIdList.Add (pMissionInfo.buildings_[i]);
			}
		}

		// CreateNpc runs before CreateBuilding because the world gate's HP bonus sums the new
		// enemy list.
		CreateNpc ();
		CreateBuilding (buildingIdList);
		SetLeaderSkillEffect ();

		int index = 0;

		// index follows the list position through null slots, so each unit returns to its own home
		// point. Living units are placed 0.2 toward −z and ordered back; dead ones are placed on
		// the point itself with no order.
		foreach(var unit in playerList_) {
			if (unit == null) {
				index++;

				continue;
			}

			unit.attackerObject_ = null;
			unit.targetEnemy_ = null;

			if (unit.unitInfo_.troopsPoint_ > 0) {
				unit.destinationPosition_[0] = new Vector3 (playerPosition_[index].transform.position.x, playerPosition_[index].transform.position.y, playerPosition_[index].transform.position.z-0.2f);
				unit.myTransform_.position = new Vector3 (playerPosition_[index].transform.position.x, playerPosition_[index].transform.position.y, playerPosition_[index].transform.position.z-0.2f);

				unit.SetCommandBack (playerPosition_ [index].transform.position);
			} else {
				unit.myTransform_.position = new Vector3 (playerPosition_[index].transform.position.x, playerPosition_[index].transform.position.y, playerPosition_[index].transform.position.z);
			}

			index++;
		}

		fieldUIManager_.nextLevelControl_.ShowNextLevelInfo ();
	}
	
	/// <summary>
	/// Starts play of the level that CreateMission or CreateNextLevelMission built: shows the start
	/// text, turns the AI on after 1 s and sets bStart_ so FixedUpdate's checks begin. The MP gauge
	/// is reset and given starting MP only on the first level.
	/// </summary>
	public void StartGameLevel() {
		fieldUIManager_.EnableTextEffectBattleStartTween (currentMissionLevel_ + 1, currentMissionMaxLevel_);

		fieldUIManager_.SetStageLevel (currentMissionLevel_ + 1, currentMissionMaxLevel_);

		Invoke ("EnableAI", 1f);

		unitManager_.RestartAutoAI ();

		if (currentMissionLevel_ == 0) {
			fieldUIManager_.totalMpControl_.ResetMpGage ();
			fieldUIManager_.totalMpControl_.StartMpGage ();	


			// Starting MP is the integer hundredth of totalAbility_[3] summed over living
			// category-3 units, counting only the player's nation in world battles; e.g. 150 + 80
			// = 230 gives 2, and a sum under 100 gives none.
			int totalAbility = 0;
			
			for(int i=0; i<5; i++) {
				if (playerList_[i] != null) {
					if (gameUIManager_.bWorldBattleState_) {
						if (playerList_[i].unitInfo_.unitCategory_ == 3) {
							if (playerList_[i].unitInfo_.troopsPoint_ > 0 && playerList_[i].unitInfo_.unitNation_ == GlobalManager.Instance.myAvatarInfo_g.nation_) {
								totalAbility += playerList_[i].unitInfo_.totalAbility_ [3];
							}
						}
					} else {
						if (playerList_[i].unitInfo_.unitCategory_ == 3 && playerList_[i].unitInfo_.troopsPoint_ > 0) {
							totalAbility += playerList_[i].unitInfo_.totalAbility_[3];
						}
					}
				}
			}

			int initMp = totalAbility / 100;
			
			if (initMp > 0) {
				fieldUIManager_.totalMpControl_.FillMpGage (initMp);
			}

			// The leader-skill notice follows 0.5 s later, on the first level only.
			Invoke ("StartLeaderSkillNotice", 0.5f);
		}

		// First skill timing is set for enemy slots 0 to 4, so enemyList_ needs five entries.
		for(int i=0; i<5; i++) {
			if (enemyList_[i] != null) {
				enemyList_[i].aiAgent_.SetFirstSkillTime ();
			}
		}

		bStart_ = true;
	}

	/// <summary>
	/// Posts the leader-enabled message for team unit 1, and for team unit 5 when the chosen
	/// support is one of the player's own friends. The shared stringBuilder_ is emptied before each
	/// use because AppendFormat adds to what it holds.
	/// </summary>
	private void StartLeaderSkillNotice() {
		fieldUIManager_.stringBuilder_.Remove (0, fieldUIManager_.stringBuilder_.Length);
		string strNotice = fieldUIManager_.stringBuilder_.AppendFormat ("{0} {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_UNIT_1), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE_MESSAGE_LEADER_ENABLE)).ToString();

		fieldUIManager_.battleMessageControl_.AddCenterBattleMessage (strNotice);

		if (gameUIManager_.supportFriendUIManager_.bSelectedMyFriend_) {
			fieldUIManager_.stringBuilder_.Remove (0, fieldUIManager_.stringBuilder_.Length);
			strNotice = fieldUIManager_.stringBuilder_.AppendFormat ("{0} {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_UNIT_5), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE_MESSAGE_LEADER_ENABLE)).ToString();

			fieldUIManager_.battleMessageControl_.AddCenterBattleMessage (strNotice);
		}
	}

	/// <summary>
	/// Shows an enable notice for one leader: bFriend picks unit 5, shown only when the chosen
	/// support is the player's own friend, and otherwise unit 1 is used.
	/// </summary>
	public void SetLeaderSkillNoticeEnable(bool bFriend) {
		string strNotice;
					
		if (bFriend) {
			if (gameUIManager_.supportFriendUIManager_.bSelectedMyFriend_) {
				fieldUIManager_.stringBuilder_.Remove (0, fieldUIManager_.stringBuilder_.Length);
				strNotice = fieldUIManager_.stringBuilder_.AppendFormat ("{0} {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_UNIT_5), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE_MESSAGE_LEADER_ENABLE)).ToString();
				
				fieldUIManager_.battleMessageControl_.AddCenterBattleMessage (strNotice);
			}
		} else {
			fieldUIManager_.stringBuilder_.Remove (0, fieldUIManager_.stringBuilder_.Length);
			strNotice = fieldUIManager_.stringBuilder_.AppendFormat ("{0} {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_UNIT_1), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE_MESSAGE_LEADER_ENABLE)).ToString();

			fieldUIManager_.battleMessageControl_.AddCenterBattleMessage (strNotice);
		}
	}

	/// <summary>
	/// Same as SetLeaderSkillNoticeEnable with the disable text.
	/// </summary>
	public void SetLeaderSkillNoticeDisable(bool bFriend) {
		string strNotice;
		
		if (bFriend) {
			if (gameUIManager_.supportFriendUIManager_.bSelectedMyFriend_) {
				fieldUIManager_.stringBuilder_.Remove (0, fieldUIManager_.stringBuilder_.Length);
				strNotice = fieldUIManager_.stringBuilder_.AppendFormat ("{0} {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_UNIT_5), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE_MESSAGE_LEADER_DISABLE)).ToString();
				
				fieldUIManager_.battleMessageControl_.AddCenterBattleMessage (strNotice);
			}
		} else {
			fieldUIManager_.stringBuilder_.Remove (0, fieldUIManager_.stringBuilder_.Length);
			strNotice = fieldUIManager_.stringBuilder_.AppendFormat ("{0} {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_UNIT_1), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE_MESSAGE_LEADER_DISABLE)).ToString();
			
			fieldUIManager_.battleMessageControl_.AddCenterBattleMessage (strNotice);
		}
	}

	/// <summary>
	/// Restarts the current level in place without rebuilding. Player units return home with their
	/// startTroopsPoint_, enemies are sent home and reset, and player buildings get HP and supply
	/// recomputed from data with the bonuses CreateBuilding uses. Play then resumes with bStart_
	/// set and 12 MP added.
	/// </summary>
	public void RetryGame() {
		fieldUIManager_.ResetMessageQue ();

		fieldUIManager_.battleEndControl_.DismissUI();

		fieldUIManager_.battleWinImageTween_.gameObject.SetActive (false);
		fieldUIManager_.battleLoseImageTween_.gameObject.SetActive (false);

		// Fog memory is wiped the same way as for a new level.
		fowManager_.exploredColor = fowManager_.unexploredColor;

		int index = 0;

		// index follows the list position through null slots, which clear their panel slot.
		foreach(var unit in playerList_) {
			if (unit == null) {
				fieldUIManager_.ClearMyUnitSlot (index);
			
				index++;
				
				continue;
			}

			unit.unitUIControl_.gameObject.SetActive (true);

			// The fog reveal radius is set back to the values CreatePlayer uses.
			if (unit.unitInfo_.unitClass_ == 2 || unit.unitInfo_.unitClass_ == 7) {
				unit.GetComponent<FOWRevealer>().range.x = 0.38f;
				unit.GetComponent<FOWRevealer>().range.y = 0.38f;
			} else {
				unit.GetComponent<FOWRevealer>().range.x = 0.35f;
				unit.GetComponent<FOWRevealer>().range.y = 0.35f;
			}

			unit.attackerObject_ = null;
			unit.targetEnemy_ = null;

			unit.destinationPosition_[0] = new Vector3 (playerPosition_[index].transform.position.x, playerPosition_[index].transform.position.y, playerPosition_[index].transform.position.z-0.2f);
			unit.myTransform_.position = new Vector3 (playerPosition_[index].transform.position.x, playerPosition_[index].transform.position.y, playerPosition_[index].transform.position.z-0.2f);
			unit.SetUnitAlpha (1);
			unit.PlayUnitAni("Wait");

			unit.SetCommandBack (playerPosition_ [index].transform.position);

			// Troops return to startTroopsPoint_, which CreatePlayer sets to the maximum at
			// creation; the HP label is refilled to that value.
			int currentHp = unit.unitInfo_.startTroopsPoint_;

			unit.unitInfo_.troopsPoint_ = currentHp;
			
			unit.unitUIControl_.SetHpUp (currentHp, currentHp);

			fieldUIManager_.skillReady_[index] = false;

			fieldUIManager_.SetPlayerInfo (index, unit.unitInfo_.id_, 
			                               unit.unitInfo_.unitGrade_, unit.unitInfo_.unitMaxGrade_, unit.unitInfo_.unitClass_, unit.unitInfo_.useSkillId_,
			                               unit.unitInfo_.troopsPoint_, unit.unitInfo_.maxTroopsPoint_,
			                               unit.unitInfo_.useSkillSpendMp_);
			
			index++;
		}

		index = 0;
	
		// Enemy troops are not set here; each enemy is moved to its home point, reset with
		// InitState and steered back home.
		foreach(var unit in enemyList_) {
			if (unit == null) {
				index++;

				continue;
			}

			UnitSteeringBehaviorsControl steeringBehaviorsControl = unit.GetComponent<UnitSteeringBehaviorsControl>();
			
			unit.attackerObject_ = null;
			unit.targetEnemy_ = null;
			steeringBehaviorsControl.targetEnemy_ = null;			
			unit.transform.position = npcPosition_[index].transform.position;

			unit.InitState ();
			
			steeringBehaviorsControl.BackToHomePosition (npcPosition_[index].transform.position);
			
			index++;
		}	
		
		// Enemy buildings only drop their targets; their HP is left as it is.
		foreach(var building in enemyBuildingList_) {
			building.targetEnemy_ = null;
		}
		
		// Player buildings are turned back on and refilled: HP and supply from data, plus 10
		// supply per point of summed totalAbility_[4], plus the world-battle nation bonuses.
		// maxSupplyPoint_ is not changed, and the HP label is reset to the data HP without the
		// bonus.
		foreach(var buildingObj in playerBuildingList_) {
			BuildingInfo buildingInfo = GlobalManager.Instance.GetBuildingInfo (buildingObj.buildingId_);

			buildingObj.gameObject.SetActive(true);
			buildingObj.targetEnemy_ = null;
			buildingObj.buildingHP_ = buildingInfo.hp_;
			buildingObj.supplyPoint_ = buildingInfo.supply_;

			if (buildingObj.buildingType_ == GlobalScript.BUILDING_TYPE_Base) {
				int totalAbility = 0;
				
				for(int i=0; i<playerList_.Count; i++) {
					if (playerList_[i] != null) {
						totalAbility += playerList_[i].unitInfo_.totalAbility_[4];
					}
				}
				
				Debug.Log ("bulidingObj.supplyPoint_ : "  + buildingObj.supplyPoint_);
				Debug.Log ("ability : " + totalAbility);
				
				buildingObj.supplyPoint_ += totalAbility * 10;
				
				Debug.Log ("after bulidingObj.supplyPoint_ : "  + buildingObj.supplyPoint_);
			}

			if (gameUIManager_.bWorldBattleState_) {
				if (buildingObj.buildingType_ == GlobalScript.BUILDING_TYPE_Base) {
					int totalAbility = 0;
					int totalSupply = 0;
					
					for(int i=0; i<playerList_.Count; i++) {
						if (playerList_[i] != null && playerList_[i].unitInfo_.unitNation_ == GlobalManager.Instance.myAvatarInfo_g.nation_) {
							totalAbility += playerList_[i].unitInfo_.totalAbility_[0];
							totalAbility += playerList_[i].unitInfo_.totalAbility_[3];

							totalSupply += playerList_[i].unitInfo_.totalAbility_[4];
						}
					}
					
					buildingObj.buildingHP_ += totalAbility * 250;
					buildingObj.supplyPoint_ += totalSupply * 250;
				}
			}

			buildingObj.buildingUIControl_.SetHpUp (buildingInfo.hp_, buildingInfo.hp_);
			
			buildingObj.buildingUIControl_.gameObject.SetActive(true);

			buildingObj.SetSupply ();
		}

		// Broken player models are hidden again; enemy broken models are left as they are.
		for(int i=0; i<playerBuildingBrokenList_.Count; i++) {
			playerBuildingBrokenList_[i].SetActive (false);
		}

		fieldUIManager_.Reset ();

		// Leader skills are reapplied after troops are reset, because SetLeaderSkillEffect checks
		// troops to decide which leaders are alive.
		SetLeaderSkillEffect ();

		StartLeaderSkillNotice ();

		bStart_ = true;
		
		unitManager_.RestartAutoAI ();

		// Time scale is restored before the 1 s Invoke that turns the AI on.
		Time.timeScale = 1;

		Invoke ("EnableAI", 1f);

		audioManager_.PlayBgm(0);		

		for(int i=0;i<5;i++) {
			fieldUIManager_.effectFireBuilding_[i].SetActive (false);
			fieldUIManager_.effectSmokeBuilding_[i].SetActive (false);
		}

		// The MP gauge gets 12 points on each retry.
		fieldUIManager_.totalMpControl_.FillMpGage (12);
	}

	/// <summary>
	/// Leaves the field for the mission screen. Time scale goes back to 1 so the 0.5 s Invoke can
	/// fire, the fade-out starts, and WaitGoMissionUI then swaps cameras and UI.
	/// </summary>
	public void GoMissionUI() {
		Time.timeScale = 1;

		fieldUIManager_.fadeControl_.FadeOut();	
		
		Invoke ("WaitGoMissionUI", 0.5f);
	}

	private void WaitGoMissionUI() {
		fieldUIManager_.battleEndControl_.DismissUI();
		
		fieldUIManager_.battleWinImageTween_.gameObject.SetActive (false);
		fieldUIManager_.battleLoseImageTween_.gameObject.SetActive (false);

		lobbyCameraRoots_ [0].SetActive (true);
		fieldCameraRoots_ [0].SetActive (false);
		fieldCameraRoots_ [1].SetActive (false);

		gameUIManager_.SetMissionUI ();

		audioManager_.PlayBgm (1);
	}

	/// <summary>
	/// Same exit as GoMissionUI, ending on the world map's state view.
	/// </summary>
	public void GoWorldMapUI() {
		Time.timeScale = 1;

		fieldUIManager_.fadeControl_.FadeOut();	
		
		Invoke ("WaitGoWorldMapUI", 0.5f);
	}
	
	private void WaitGoWorldMapUI() {
		fieldUIManager_.battleEndControl_.DismissUI();
		
		fieldUIManager_.battleWinImageTween_.gameObject.SetActive (false);
		fieldUIManager_.battleLoseImageTween_.gameObject.SetActive (false);
		
		lobbyCameraRoots_ [0].SetActive (true);
		fieldCameraRoots_ [0].SetActive (false);
		fieldCameraRoots_ [1].SetActive (false);

		gameUIManager_.WaitFadeIn ();

		gameUIManager_.worldMainUIManager_.worldMapUIControl_.SetEnableUI (true);
		
		// The state map for currentStateIndex_ opens 0.2 s after the world map UI is enabled.
		Invoke ("WaitShowWorldStateMapUI", 0.2f);

		audioManager_.PlayBgm(1);
	}

	private void WaitShowWorldStateMapUI() {
		gameUIManager_.worldMainUIManager_.worldMapUIControl_.stateMapUIControl_.SetStateMapUI (gameUIManager_.worldMainUIManager_.worldMapUIControl_.stateMapUIControl_.currentStateIndex_, true);
	}

	/// <summary>
	/// Same exit as GoMissionUI, ending on the main world UI.
	/// </summary>
	public void GoWorldUI() {
		Time.timeScale = 1;

		fieldUIManager_.fadeControl_.FadeOut();	
		
		Invoke ("WaitGoWorldUI", 0.5f);
	}
	
	private void WaitGoWorldUI() {
		fieldUIManager_.battleEndControl_.DismissUI();
		
		fieldUIManager_.battleWinImageTween_.gameObject.SetActive (false);
		fieldUIManager_.battleLoseImageTween_.gameObject.SetActive (false);
		
		lobbyCameraRoots_ [0].SetActive (true);
		fieldCameraRoots_ [0].SetActive (false);
		fieldCameraRoots_ [1].SetActive (false);
		
		gameUIManager_.WaitFadeIn ();
		
		gameUIManager_.worldMainUIManager_.SetUIEnable (true);
		
		audioManager_.PlayBgm (1);
	}

	/// <summary>
	/// Ends the level. It clears bStart_ so FixedUpdate stops checking, turns the AI off, resets
	/// the unit manager, closes the menu and enemy info panels and clears active skills. A win
	/// plays the win tween and advances after 2.5 s. A loss turns auto repeat off and, outside the
	/// tutorial, shows the continue prompt after 2 s.
	/// </summary>
	public void GameOver(bool bPlayerWin) {
		bStart_ = false;

		unitAIManager_.SetActiveAI(false, 0);
		unitManager_.ResetUnitManager ();

		fieldUIManager_.ResetMessageQue ();

		// The tutorial step counter goes back to 0 for either result.
		fieldUIManager_.tutorialManager_.currentStep_ = 0;

		if (fieldUIManager_.menuUIControl_.isShowMenu_) {
			fieldUIManager_.menuUIControl_.DismissUI();
		}

		if (fieldUIManager_.enemyInfoControl_.isShow_) {
			fieldUIManager_.enemyInfoControl_.DismissUI();
		}

		// Time scale is set to 1 before the delayed calls below, because Invoke runs on scaled
		// time.
		Time.timeScale = 1;

		activeSkillManager_.ClearActiveSkill ();

		gameUIManager_.battleReadyUIManager_.bAutoStartFirst_ = false;
	
		if (bPlayerWin) {
			audioManager_.PlaySound (36);

			fieldUIManager_.battleWinImageTween_.Play (true);
			
			Invoke ("StartNextMissionLevel", 2.5f);
		} else {
			gameUIManager_.bAutoRepeatPlay_ = false;

			audioManager_.PlaySound (37);

			fieldUIManager_.battleLoseImageTween_.Play (true);

			// In the tutorial a loss also goes to StartNextMissionLevel; with one level, that
			// shows the stage-clear panel and the reward UI.
			if (fieldUIManager_.bTurorial_) {
				Invoke ("StartNextMissionLevel", 2.5f);
			} else {
				Invoke ("ShowContinueUI", 2f);
			}

			// StopGame runs at 2.5 s and stops the HP label shaking.
			Invoke ("StopGame", 2.5f);
		}
	}

	/// <summary>
	/// Maps a building slot to its index in playerBuildingList_. It returns 0 when no building
	/// stands there, the same value as a match at the first entry.
	/// </summary>
	public int GetPlayerBuildingIndex(int positionIndex) {
		for(int i=0; i<playerBuildingList_.Count; i++) {
			if (playerBuildingList_[i].positionIndex_ == positionIndex) {
				return i;
			}
		}

		return 0;
	}

	/// <summary>
	/// Same lookup over enemyBuildingList_; for any slot it gives the same result as
	/// GetEnemyTowerIndex.
	/// </summary>
	public int GetEnemyBuildingIndex(int positionIndex) {
		for(int i=0; i<enemyBuildingList_.Count; i++) {
			if (enemyBuildingList_[i].positionIndex_ == positionIndex) {
				return i;
			}
		}
		
		return 0;
	}

	private void StopGame() {
		fieldUIManager_.StopShakeHpUI ();
	}

	private void ShowContinueUI() {
		fieldUIManager_.continueControl_.ShowContinueUI ();
	}

	/// <summary>
	/// Marks the tutorial as played, which Start needs before it sends the tutorial reward, and
	/// loads the title scene 0.5 s after the fade-out starts.
	/// </summary>
	public void EndTutorial() {
		fieldUIManager_.fadeControl_.FadeOut();	

		PlayerPrefs.SetInt ("IsPlayedTutorial", 1);

		fieldUIManager_.bTurorial_ = false;

		Invoke ("WaitGoTitle", 0.5f);
	}

	private void WaitGoTitle() {
		fieldUIManager_.loadingControl_.gameObject.SetActive (true);
		
		// The title scene loads asynchronously while the loading panel is shown.
		Application.LoadLevelAsync ("SceneTitle");
	}

	public void RecvAchievementFinishSuccess(int id) {
		achievementPopupControl_.SetPopupInfo (id);
	}

	/// <summary>
	/// A system notice goes to both the general notice UI and the centre battle message.
	/// </summary>
	public void RecvSystemNoticeSuccess(string strNotice) {
		gameUIManager_.SetSystemNotice (strNotice);

		fieldUIManager_.battleMessageControl_.AddCenterBattleMessage (strNotice);
	}

	/// <summary>
	/// Picks the enemy gate id from the opponent's account level in steps of 100. Levels 1 to 100
	/// give 60, and each later hundred gives one less, down to 52 for 801 to 900. Level 901 or more
	/// gives 72, and levels below 1 fall through to 60. E.g. 250 gives 58.
	/// </summary>
	private int GetGateBuildingId(int accountLevel) {
		if (accountLevel >= 1 && accountLevel < 101) {
			return 60;
		} else if (accountLevel >= 101 && accountLevel < 201) {
			return 59;
		} else if (accountLevel >= 201 && accountLevel < 301) {
			return 58;
		} else if (accountLevel >= 301 && accountLevel < 401) {
			return 57;
		} else if (accountLevel >= 401 && accountLevel < 501) {
			return 56;
		} else if (accountLevel >= 501 && accountLevel < 601) {
			return 55;
		} else if (accountLevel >= 601 && accountLevel < 701) {
			return 54;
		} else if (accountLevel >= 701 && accountLevel < 801) {
			return 53;
		} else if (accountLevel >= 801 && accountLevel < 901) {
			return 52;
		} else if (accountLevel >= 901) {
			return 72;
		} 

		return 60;
	}

	/// <summary>
	/// Picks the player's base id from their level, over ranges 1–49, 50–100, 101–149, 150–200 and
	/// so on. Ids fall from 104 at 1–49 to 97 at 350–400, then restart at 120 for 401–449 and fall
	/// to 109 for 950 and above. Levels below 1 get 104. E.g. level 120 gives 102.
	/// </summary>
	private int GetBaseBuildingId(int accountLevel) {
		if (accountLevel >= 1 && accountLevel < 50) {
			return 104;
		} else if (accountLevel >= 50 && accountLevel < 101) {
			return 103;
		} else if (accountLevel >= 101 && accountLevel < 150) {
			return 102;
		} else if (accountLevel >= 150 && accountLevel < 201) {
			return 101;
		} else if (accountLevel >= 201 && accountLevel < 250) {
			return 100;
		} else if (accountLevel >= 250 && accountLevel < 301) {
			return 99;
		} else if (accountLevel >= 301 && accountLevel < 350) {
			return 98;
		} else if (accountLevel >= 350 && accountLevel < 401) {
			return 97;
		} else if (accountLevel >= 401 && accountLevel < 450) {
			return 120;
		} else if (accountLevel >= 450 && accountLevel < 501) {
			return 119;
		} else if (accountLevel >= 501 && accountLevel < 550) {
			return 118;
		} else if (accountLevel >= 550 && accountLevel < 601) {
			return 117;
		} else if (accountLevel >= 601 && accountLevel < 650) {
			return 116;
		} else if (accountLevel >= 650 && accountLevel < 701) {
			return 115;
		} else if (accountLevel >= 701 && accountLevel < 750) {
			return 114;
		} else if (accountLevel >= 750 && accountLevel < 801) {
			return 113;
		} else if (accountLevel >= 801 && accountLevel < 850) {
			return 112;
		} else if (accountLevel >= 850 && accountLevel < 901) {
			return 111;
		} else if (accountLevel >= 901 && accountLevel < 950) {
			return 110;
		} else if (accountLevel >= 950) {
			return 109;
		} 

		return 104;
	}
}
