using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class GameFieldUIManager : MonoBehaviour
{
	/// <summary>
	/// Use-type codes compared with selectedSkillInfo_.useType_ in UseSkillButton. The attack
	/// branch separates EnemyInRange or AllField, then AllEnemy, then any other value. The
	/// remaining use-type constants are not compared there.
	/// </summary>
	public const int UseSkillType_PlayerInRange = 1;
	public const int UseSkillType_EnemyInRange = 2;
	public const int UseSkillType_MySelf = 3;
	public const int UseSkillType_AllPlayer = 4;
	public const int UseSkillType_AllEnemy = 5;
	public const int UseSkillType_AllField = 6;
	/// <summary>
	/// Skill-type codes compared with selectedSkillInfo_.skillType_. UseSkillButton has one branch
	/// per code. FixedUpdate treats Attack and State as aimed at enemies and every other type
	/// except Environment as aimed at player units.
	/// </summary>
	public const int SkillType_Attack = 0;
	public const int SkillType_State = 1;
	public const int SkillType_BuildUp = 2;
	public const int SkillType_Recover = 3;
	public const int SkillType_Defense = 4;
	public const int SkillType_Environment = 5;
	public const int SkillType_Move = 6;
	/// <summary>
	/// Indexes into the fieldEffects_ prefab array used by CreateFieldEffect. HitPlayer and
	/// HitEnemy also spawn the SlotHit prefab on the matching slot button, and SlotLife is placed
	/// on the slot button instead of the position passed in.
	/// </summary>
	public const int EffectType_Gain = 0;
	public const int EffectType_HitPlayer = 1;
	public const int EffectType_HitEnemy = 2;
	public const int EffectType_SlotDeath = 3;
	public const int EffectType_SlotHeal = 4;
	public const int EffectType_SlotHit = 5;
	public const int EffectType_SlotLife = 6;
	/// <summary>
	/// One builder shared by every method that formats text. Each use clears it with Remove(0,
	/// Length) and calls ToString() right away, so no formatted text is kept in it between calls.
	/// </summary>
	public StringBuilder stringBuilder_ = new StringBuilder();
	
	public ActiveSkillManager activeSkillManager_;
	public GameFieldManager fieldManager_;
	public TutorialManager tutorialManager_;
	
	public NextLevelInfoControl nextLevelControl_;
	public GameObject parentUI_;
	public GameObject[] fieldEffects_;
	public FadeControl fadeControl_;
	public LoadingControl loadingControl_;
	public float currentDayNightTime_;
	public UIPlayTween battleWinImageTween_;
	public UIPlayTween battleLoseImageTween_;
	
	public UISprite[] playerTombImage_;
	public UISprite[] enemyTombImage_;
	
	public TotalMpControl totalMpControl_;
	
	public GameObject[] myUnitSlotButtons_;
	public GameObject myUnitSkillButton_;
	public UILabel useSkillMpCntText_;
	public UISprite useSkillButtonImage_;
	public UISprite[] myUnitSlotGradeLayout_;
	public UISprite[] myUnitSlotOutEdge_;
	public UISprite[] myUnitSlotFaceIcon_;
	public UISprite[] myUnitSlotASkillReady_;
	public UILabel[] myUnitSlotASkillReadyName_;
	public UILabel[] myUnitSlotHp_;
	public HpGageUIControl[] myUnitHpGage_;
	/// <summary>
	/// Filled by SetPlayerInfo and used as the divisor in UpdateHp, so a slot must be set up before
	/// HP updates for it arrive.
	/// </summary>
	public int[] myUnitMaxHp_;
	/// <summary>
	/// MP gauge cost of each slot's skill, set by SetPlayerInfo. OnUpdateMpGageBar ignores a slot
	/// whose cost is 0, and ClearMyUnitSlot sets the cost back to 0.
	/// </summary>
	public int[] myUnitSpendMp_;
	public UILabel[] myUnitSlotDieText_;
	public UISprite[] myUnitSlotHittedBackImage_;
	public UILabel myUnitSkillButtonText_;
	
	public GameObject[] enemyUnitSlotButtons_;
	public UISprite[] enemyUnitSlotGradeLayout_;
	public UISprite[] enemyUnitSlotOutEdge_;
	public UISprite[] enemyUnitSlotFaceIcon_;
	public UILabel[] enemyUnitSlotHp_;
	public HpGageUIControl[] enemyUnitHpGage_;
	public int[] enemyUnitMaxHp_;
	public UILabel[] enemyUnitSlotDieText_;
	public UISprite[] enemyUnitSlotHittedBackImage_;
	public UILabel enemyUseSkillReadyText_;
	
	public BattleGettingControl[] battleGettingControl_;
	
	public UIPlayTween skillActivatedMentBox_;
	public UILabel skillActivatedMentText_;
	/// <summary>
	/// True while a skill message box is shown. The SetSkillActivatedMent methods set it, and
	/// DisableSkillActivatedMentBox clears it.
	/// </summary>
	public bool bShowSkillActivatedMentBox_;
	public UILabel stageLevelText_;
	
	public UILabel getMoneyText_;
	public UILabel getUnitText_;
	public UILabel getItemText_;
	
	public GameObject[] effectFireBuilding_;
	public GameObject[] effectSmokeBuilding_;
	public GameObject skillRangeEffect_;
	public Transform skillRangeEffectTransform_;
	/// <summary>
	/// Scratch position shared by the skill-range circle and, in FixedUpdate, by the targeting
	/// marker. Each writer sets the components it needs before assigning the transform.
	/// </summary>
	Vector3 skillRangeEffectPosition_ = new Vector3(0f, 0f, 0f);
	public GameObject unitFieldSelectedImage_;
	public Transform unitFieldSelectedTransform_;
	/// <summary>
	/// Scratch position for the selected-unit field marker and the in-range markers. The starting y
	/// of 0.4 only lasts until FixedUpdate writes 0.2 or 0.3, and SetRepositionUnitFieldSelected
	/// keeps whatever y was last written.
	/// </summary>
	Vector3 unitFieldPosition_ = new Vector3(0f, 0.4f, 0f);
	public GameObject targettingImage_;
	public Transform targettingTransform_;
	/// <summary>
	/// Targeting marker state. SetTargettingEffect sets these fields, and FixedUpdate moves the
	/// marker to the enemy unit or enemy building at targettingIndex_ while bTargettingImage_ is
	/// true.
	/// </summary>
	public bool bTargettingImage_;
	public bool bEnemyPlayer_;
	public int targettingIndex_;
	public GameObject[] skillInTargetEffect_;
	public Transform[] skillInTargetEffectTransform_;
	public GameObject unitDisappearEffect_;
	
	public GameObject unitSlotSelectedImage_;
	
	public CommandUIControl commandUIControl_;
	public MenuMainUIControl menuUIControl_;
	public BattleMessageControl battleMessageControl_;
	public ContinueUIControl continueControl_;
	public EnemyInfoControl enemyInfoControl_;
	public SkillUseEffectControl skillUseEffectControl_;
	public ActiveSkillDescControl activeSkillDescControl_;
	public UILabel skillActivateCancleText_;
	public UILabel debugText_;
	public BattleStartControl battleStartControl_;
	public BattleEndTextControl battleEndControl_;
	
	public UIPlayTween targetPointEffect_;
	/// <summary>
	/// Added in Awake rather than assigned in the inspector. FixedUpdate reads its elapsed time to
	/// step the enemy skill countdown.
	/// </summary>
	public SimpleTimer skillUseReadyTimer_;
	/// <summary>
	/// Enemy skill countdown state. SetEnemySkillUseReady sets it to 3, and FixedUpdate lowers it
	/// by one for each full second on the timer.
	/// </summary>
	bool bSkillUseReady_;
	int skillUseReadyTime_;
	
	/// <summary>
	/// Damage text scales picked by demageScale in CreateDemageText: 0 is small, 1 is normal and 2
	/// is big.
	/// </summary>
	Vector3 smallScale_ = new Vector3(0.8f, 0.8f, 0.8f);
	Vector3 normalScale_ = new Vector3(1f, 1f, 1f);
	Vector3 bigScale_ = new Vector3(1.2f, 1.2f, 1.2f);
	
	/// <summary>
	/// Index of the selected player slot, or -1 when no slot is selected. Start, Reset and
	/// ClearSlotUnitSelected set it to -1, and SelectDownUnitSlot sets it to the pressed slot.
	/// </summary>
	public int selectedUnitSlotIndex_;
	/// <summary>
	/// Per-slot ready flags set by OnUpdateMpGageBar. These arrays and bSkillInRange_ and bInSight_
	/// are indexed 0 to 4 by every loop in this class, so they need at least five entries.
	/// </summary>
	public bool[] skillReady_;
	public bool bUseSkillButton_;
	public bool[] bSkillInRange_;
	public bool[] bInSight_;
	/// <summary>
	/// True when the current range preview targets player units and false for Attack or State
	/// skills. The death handlers use it to decide whether the dying slot's in-target marker
	/// belongs to that side.
	/// </summary>
	bool bMySkillRangeState_;
	public ActiveSkillInfo selectedSkillInfo_;
	
	/// <summary>
	/// Debounce flag. UseSkillButton sets it and invokes EnableButton 0.3 seconds later to clear
	/// it, and SelectDownUnitSlot also clears it.
	/// </summary>
	bool bDisableButton_;
	
	/// <summary>
	/// Reward totals shown on the result labels. Enemy deaths add to them, and ResetGettingInfo
	/// sets them to 0.
	/// </summary>
	int gettingMoney_;
	int gettingUnitCnt_;
	int gettingItemCnt_;
	
	
	/// <summary>
	/// Small upward offset added to a slot button's position when a slot effect is spawned over it.
	/// </summary>
	Vector3 slotEffectOffset_ = new Vector3(0f, 0.02f, 0f);
	/// <summary>
	/// Local positions applied to the HP labels in SetPlayerInfo and SetEnemyInfo.
	/// </summary>
	Vector3 myHpPosition_ = new Vector3(0f, -20f, 100f);
	Vector3 enemyHpPosition_ = new Vector3(0f, -30f, 100f);
	/// <summary>
	/// When true, presses and skill use move the tutorial forward at certain steps, and enemy
	/// deaths give no reward or MP refill.
	/// </summary>
	public bool bTurorial_;
	
	/// <summary>
	/// Runs before Start and hides every marker and effect. It assumes the inspector arrays hold
	/// five entries, because each loop indexes 0 to 4 without checking the length.
	/// </summary>
	void Awake()
	{
		bTurorial_ = false;
		for( int i = 0; i < 5; i++ ) {
			myUnitSlotASkillReady_[i].gameObject.SetActive( false );
			myUnitSlotASkillReadyName_[i].gameObject.SetActive( false );
			skillReady_[i] = false;
		}
		
		bMySkillRangeState_ = true;
		
		bUseSkillButton_ = false;
		
		for( int i = 0; i < 5; i++ ) {
			effectFireBuilding_[i].SetActive( false );
			effectSmokeBuilding_[i].SetActive( false );
			// Caches the transform of each in-target marker so FixedUpdate can move it without
			// calling the transform getter on every step.
			skillInTargetEffectTransform_[i] = skillInTargetEffect_[i].transform;
			skillInTargetEffect_[i].SetActive( false );
		}
		
		// Sets up the scratch colour used by the HP and death tint code.
		colorValue_ = new Color(0f, 0f, 0f);
		zeroVector_ = new Vector3(0f, 0f, 0f);
		
		bDisableButton_ =  false;
		
		skillRangeEffectTransform_ = skillRangeEffect_.transform;
		skillRangeEffect_.SetActive( false );
		
		unitFieldSelectedTransform_ = unitFieldSelectedImage_.transform;
		unitFieldSelectedImage_.SetActive( false );
		
		targettingTransform_ = targettingImage_.transform;
		targettingImage_.SetActive( false );
		bTargettingImage_ = false;
		bEnemyPlayer_ = true;
		
		bSkillUseReady_ = false;
		// The timer is added at runtime and stored for the enemy skill countdown in FixedUpdate.
		skillUseReadyTimer_ = (SimpleTimer)gameObject.AddComponent( typeof(SimpleTimer) );
	}
	
	// Use this for initialization
	void Start ()
	{
		// Clears the selection and hides the slot highlight before the handlers below can set a
		// new one.
		currentDayNightTime_ = 0f;
		selectedUnitSlotIndex_ = -1;
		unitSlotSelectedImage_.SetActive( false );
		
		bShowSkillActivatedMentBox_ = false;
		
		for( int i = 0; i < 5; i++ ) {
			// Clears any delegates the listeners already hold, so the += lines below attach
			// exactly one handler of each kind.
			UIEventListener.Get(myUnitSlotButtons_[i]).onPress = null;
			UIEventListener.Get(myUnitSlotButtons_[i]).onClick = null;
			
			UIEventListener.Get(enemyUnitSlotButtons_[i]).onPress = null;
			UIEventListener.Get(enemyUnitSlotButtons_[i]).onClick = null;
		}
		UIEventListener.Get(myUnitSkillButton_).onClick = null;
		
		// Each slot has its own wrapper method because the listener passes only the button object,
		// so each wrapper carries its slot index.
		UIEventListener.Get(myUnitSlotButtons_[0]).onPress += MyUnitSlotButtonDown1;
		UIEventListener.Get(myUnitSlotButtons_[1]).onPress += MyUnitSlotButtonDown2;
		UIEventListener.Get(myUnitSlotButtons_[2]).onPress += MyUnitSlotButtonDown3;
		UIEventListener.Get(myUnitSlotButtons_[3]).onPress += MyUnitSlotButtonDown4;
		UIEventListener.Get(myUnitSlotButtons_[4]).onPress += MyUnitSlotButtonDown5;
		UIEventListener.Get(myUnitSlotButtons_[0]).onClick += MyUnitSlotButton1;
		UIEventListener.Get(myUnitSlotButtons_[1]).onClick += MyUnitSlotButton2;
		UIEventListener.Get(myUnitSlotButtons_[2]).onClick += MyUnitSlotButton3;
		UIEventListener.Get(myUnitSlotButtons_[3]).onClick += MyUnitSlotButton4;
		UIEventListener.Get(myUnitSlotButtons_[4]).onClick += MyUnitSlotButton5;
		UIEventListener.Get(myUnitSkillButton_).onClick += UseSkillButton;
		
		UIEventListener.Get(enemyUnitSlotButtons_[0]).onPress += EnemyUnitSlotButtonDown1;
		UIEventListener.Get(enemyUnitSlotButtons_[1]).onPress += EnemyUnitSlotButtonDown2;
		UIEventListener.Get(enemyUnitSlotButtons_[2]).onPress += EnemyUnitSlotButtonDown3;
		UIEventListener.Get(enemyUnitSlotButtons_[3]).onPress += EnemyUnitSlotButtonDown4;
		UIEventListener.Get(enemyUnitSlotButtons_[4]).onPress += EnemyUnitSlotButtonDown5;
		UIEventListener.Get(enemyUnitSlotButtons_[0]).onClick += EnemyUnitSlotButton1;
		UIEventListener.Get(enemyUnitSlotButtons_[1]).onClick += EnemyUnitSlotButton2;
		UIEventListener.Get(enemyUnitSlotButtons_[2]).onClick += EnemyUnitSlotButton3;
		UIEventListener.Get(enemyUnitSlotButtons_[3]).onClick += EnemyUnitSlotButton4;
		UIEventListener.Get(enemyUnitSlotButtons_[4]).onClick += EnemyUnitSlotButton5;

		for( int i = 0; i < 5; i++ ) {
			// Places each tomb sprite at the field spawn point of its slot and hides it.
			playerTombImage_[i].gameObject.transform.position = fieldManager_.playerPosition_[i].transform.position;
			enemyTombImage_[i].gameObject.transform.position = fieldManager_.npcPosition_[i].transform.position;
			
			playerTombImage_[i].gameObject.SetActive( false );
			enemyTombImage_[i].gameObject.SetActive( false );
		}
		
		// Sets the use-skill button caption from the localised text table.
		stringBuilder_.Remove( 0, stringBuilder_.Length );
		myUnitSkillButtonText_.text = stringBuilder_.AppendFormat( "{0}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_USE_SKILL ) ).ToString();
	}
	
	/// <summary>
	/// Once the battle has started, releasing mouse button 0 anywhere closes the enemy info panel
	/// if it is showing.
	/// </summary>
	void Update()
	{
		if ( !fieldManager_.bStart_ ) {
			return;
		}
		
		if ( Input.GetMouseButtonUp( 0 ) ) {
			if ( enemyInfoControl_.isShow_ ) {
				enemyInfoControl_.DismissUI();
			}
		}
	}
	
	/// <summary>
	/// All the per-step HUD work waits for fieldManager_.bStart_. It covers the enemy countdown,
	/// the range preview for the armed skill, the selected-unit marker and the targeting marker.
	/// </summary>
	void FixedUpdate ()
	{
		if ( fieldManager_.bStart_ ) {
			if ( bSkillUseReady_ ) {
				// Restarts the timer for each full second and lowers the count by one. For
				// example, 3 is shown, then 2 after one second, then 1 after two, and the text is
				// cleared after three.
				if ( skillUseReadyTimer_.GetCurrentTime() >= 1f ) {
					skillUseReadyTimer_.Start();
					skillUseReadyTime_--;
					if ( skillUseReadyTime_ == 0 ) {
						bSkillUseReady_ = false;
						enemyUseSkillReadyText_.text = string.Empty;
					} else {
						stringBuilder_.Remove( 0, stringBuilder_.Length );
						enemyUseSkillReadyText_.text = stringBuilder_.AppendFormat( "{0}{1}", skillUseReadyTime_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE_MESSAGE_ENEMY_SKILL_USE_READY) ).ToString();
					}
				}
			}
			
			// The range preview runs only when the use button is armed, skill info is loaded and a
			// slot is selected.
			if ( bUseSkillButton_ && selectedSkillInfo_ != null && selectedUnitSlotIndex_ >= 0 ) {
				// For these skill ids no per-unit in-range markers are built, and only the range
				// circle below is placed.
				if ( !(
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_State_13_Special ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_State_13_Big ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_State_13_Medium ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_State_13_Small ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_1_Special ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_1_Big ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_1_Medium ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_1_Small ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Rush_Special ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Rush_Big ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Rush_Medium ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Rush_Small ) ) {
					List<UnitControl> rangeUnitList = null;
					
					// Attack and State skills query enemies with the same call and arguments that
					// UseSkillButton uses for them, so the preview matches the units the skill
					// will hit.
					if ( selectedSkillInfo_.skillType_ == SkillType_Attack || selectedSkillInfo_.skillType_ == SkillType_State ) {
						bMySkillRangeState_ = false;
						
						rangeUnitList = fieldManager_.unitManager_.GetEnemyInMySkillRange( fieldManager_.playerList_[selectedUnitSlotIndex_].myTransform_.position, selectedSkillInfo_.rangeType_, 0 );
					} else if ( selectedSkillInfo_.skillType_ == SkillType_Environment ) {
						
					} else {
						// Other non-Environment types target player units. Recover 9 and 10 pass
						// -1 and Recover 11 passes 2 as the third argument, the same values
						// UseSkillButton passes for those ids.
						bMySkillRangeState_ = true; 
						if ( selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_9_Special || 
							selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_9_Big || 
							selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_9_Medium || 
							selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_9_Small ||
							selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_10_Special || 
							selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_10_Big || 
							selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_10_Medium || 
							selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_10_Small ) {
							
							rangeUnitList = fieldManager_.unitManager_.GetPlayerInMySkillRange( fieldManager_.playerList_[selectedUnitSlotIndex_].myTransform_.position, selectedSkillInfo_.rangeType_, -1 );
						} else if ( selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_11_Special || 
							selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_11_Big || 
							selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_11_Medium || 
							selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_11_Small ) {
							
							rangeUnitList = fieldManager_.unitManager_.GetPlayerInMySkillRange( fieldManager_.playerList_[selectedUnitSlotIndex_].myTransform_.position, selectedSkillInfo_.rangeType_, 2 );
						} else {
							
							rangeUnitList = fieldManager_.unitManager_.GetPlayerInMySkillRange( fieldManager_.playerList_[selectedUnitSlotIndex_].myTransform_.position, selectedSkillInfo_.rangeType_, 0 );
						}
					}
					
					// Environment skills leave rangeUnitList null, so this check is what keeps the
					// loops below from dereferencing it.
					if ( selectedSkillInfo_.skillType_ != SkillType_Environment ) {
						// Matches each unit to slot i through its index_. A unit that newly enters
						// range gets a marker if it is in sight or the skill is not Attack or
						// State. Otherwise it is flagged in range and out of sight, with no
						// marker.
						for( int j = 0; j < rangeUnitList.Count; j++ ) {
							for( int i = 0; i < 5; i++ ) {
								if ( rangeUnitList[j].index_ == i ) {
									if ( !(bSkillInRange_[i]) ) {
										bSkillInRange_[i] = true;
										if( rangeUnitList[j].unitInfo_.bInSight_ ) {
											bInSight_[i] = true;
											skillInTargetEffect_[i].SetActive( true );
										}
										else if( selectedSkillInfo_.skillType_ != SkillType_Attack && selectedSkillInfo_.skillType_ != SkillType_State ) {
											bInSight_[i] = true;
											skillInTargetEffect_[i].SetActive( true );
										}
										else {
											bInSight_[i] = false;
										}
									}
									
									// Checks sight again on every step. A hidden target that comes
									// into view gets its marker back, and an Attack or State
									// target that leaves view loses its marker and its in-range
									// flag.
									if ( !bInSight_[i] ) {
										if( rangeUnitList[j].unitInfo_.bInSight_ ) {
											bSkillInRange_[i] = true;
											bInSight_[i] = true;
											skillInTargetEffect_[i].SetActive( true );
										}
										else if( selectedSkillInfo_.skillType_ != SkillType_Attack && selectedSkillInfo_.skillType_ != SkillType_State ) {
											bInSight_[i] = true;
											skillInTargetEffect_[i].SetActive( true );
										}
										else {
											bInSight_[i] = false;
										}
									}
									else {
										if( rangeUnitList[j].unitInfo_.bInSight_ == false ) {
											if ( selectedSkillInfo_.skillType_ == SkillType_Attack || selectedSkillInfo_.skillType_ == SkillType_State )	 {
												bSkillInRange_[i] = false;
												bInSight_[i] = false;
												skillInTargetEffect_[i].SetActive( false );
											}
										}
									}
								}
							}
						}
						
						
						// A slot still flagged in range but missing from this step's list has left
						// the range. DisableInRangeEffect clears both of its flags and hides its
						// marker.
						for( int i = 0; i < 5; i++ ) {
							if ( bSkillInRange_[i] ) {
								bool bOutRange = true;
								for( int j = 0; j < rangeUnitList.Count; j++ ) {
									if ( rangeUnitList[j].index_ == i ) {
										bOutRange = false;
										break;
									}
								}
								
								
								if ( bOutRange ) {
									DisableInRangeEffect( i );
								}
							}
						}
					}
				}
				
				
				if ( selectedSkillInfo_.skillType_ != SkillType_Environment ) {
					for( int i = 0; i < 5; i++ ) {
						if( bSkillInRange_[i] ) {
							// Attack and State markers follow enemy units and the others follow
							// player units, matching the side the range query returned.
							if ( selectedSkillInfo_.skillType_ == SkillType_Attack || selectedSkillInfo_.skillType_ == SkillType_State ) {
								unitFieldPosition_.x = fieldManager_.enemyList_[i].myTransform_.position.x;
								unitFieldPosition_.z = fieldManager_.enemyList_[i].myTransform_.position.z + 0.03f;
							} else {
								unitFieldPosition_.x = fieldManager_.playerList_[i].myTransform_.position.x;
								unitFieldPosition_.z = fieldManager_.playerList_[i].myTransform_.position.z + 0.03f;
							}
							
							// Fixed marker height for in-range markers. Each marker is offset 0.03
							// in z from its unit.
							unitFieldPosition_.y = 0.2f;
							skillInTargetEffectTransform_[i].localPosition = unitFieldPosition_;
						}
					}
					
					// The range circle follows the caster. Its y is set per rangeType_ from 0 to
					// 4, and any other value keeps the last y written.
					skillRangeEffectPosition_.x = fieldManager_.playerList_[selectedUnitSlotIndex_].myTransform_.position.x;
					skillRangeEffectPosition_.z = fieldManager_.playerList_[selectedUnitSlotIndex_].myTransform_.position.z + 0.03f;
					
					if ( selectedSkillInfo_.rangeType_ == 0 ) {
						skillRangeEffectPosition_.y = 0.25f;
					}
					if ( selectedSkillInfo_.rangeType_ == 1 ) {
						skillRangeEffectPosition_.y = 0.7f;
					}
					if ( selectedSkillInfo_.rangeType_ == 2 ) {
						skillRangeEffectPosition_.y = 1.1f;
					}
					if ( selectedSkillInfo_.rangeType_ == 3 ) {
						skillRangeEffectPosition_.y = 1.5f;
					}
					if ( selectedSkillInfo_.rangeType_ == 4 ) {
						skillRangeEffectPosition_.y = 0f;
					}
					skillRangeEffectTransform_.localPosition = skillRangeEffectPosition_;	
				}
			}
			
			if ( selectedUnitSlotIndex_ >= 0 ) {
				// Spins the slot highlight about its own centre on the z axis at 10 degrees per
				// second. Inside FixedUpdate, Time.deltaTime gives the fixed step.
				unitSlotSelectedImage_.transform.RotateAround( unitSlotSelectedImage_.transform.position, Vector3.forward, 10f * Time.deltaTime);
				
				// Keeps the field marker under the selected unit at height 0.3 while the unit
				// moves.
				unitFieldPosition_.x = fieldManager_.playerList_[selectedUnitSlotIndex_].myTransform_.position.x;
				unitFieldPosition_.z = fieldManager_.playerList_[selectedUnitSlotIndex_].myTransform_.position.z + 0.03f;
				
				unitFieldPosition_.y = 0.3f;
				unitFieldSelectedTransform_.localPosition = unitFieldPosition_;	
			}
			
			// SetTargettingEffect has already converted a building index into an
			// enemyBuildingList_ index. Enemy units sit at height 0.3 and buildings at 0.4.
			if ( bTargettingImage_ ) {
				if ( bEnemyPlayer_ ) {
					skillRangeEffectPosition_.x = fieldManager_.enemyList_[targettingIndex_].myTransform_.position.x;
					skillRangeEffectPosition_.z = fieldManager_.enemyList_[targettingIndex_].myTransform_.position.z + 0.03f;
					skillRangeEffectPosition_.y = 0.3f;
				} else {
					skillRangeEffectPosition_.x = fieldManager_.enemyBuildingList_[targettingIndex_].myTransform_.position.x;
					skillRangeEffectPosition_.z = fieldManager_.enemyBuildingList_[targettingIndex_].myTransform_.position.z + 0.03f;
					skillRangeEffectPosition_.y = 0.4f;
				}
				targettingTransform_.localPosition = skillRangeEffectPosition_;		
			}
		}
	}
	
	/// <summary>
	/// Takes the number of filled MP gauge units and updates each slot's ready state. For example,
	/// with totalGage 3 and costs {2,4,0,3,5}, slots 0 and 3 become ready, slots 1 and 4 are
	/// cleared and slot 2 is skipped because its cost is 0.
	/// </summary>
	public void OnUpdateMpGageBar( int totalGage )
	{
		for(int i = 0; i < 5; i++) {
			if( myUnitSpendMp_[i] > 0 ) {
				if ( myUnitSpendMp_[i] <= totalGage ) {
					// Empty slots are skipped even when their cost fits.
					if( fieldManager_.playerList_[i] == null  ) {
						continue;
					}
					
					// In a world battle, only a unit at index_ 4 or one of the avatar's nation can
					// become ready.
					if ( fieldManager_.gameUIManager_.bWorldBattleState_ ) {
						if ( fieldManager_.playerList_[i].index_ != 4 && fieldManager_.playerList_[i].unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_ ) {
							continue;
						}
					}
					
					// Acts only when a slot changes from not ready to ready, so a slot that is
					// already ready keeps its state across repeated calls. A unit with no
					// troopsPoint_ left is not marked.
					if ( !skillReady_[i] && fieldManager_.playerList_[i].unitInfo_.troopsPoint_ > 0 ) {
						skillReady_[i] = true;
						myUnitSlotASkillReady_[i].gameObject.SetActive( true );
						myUnitSlotASkillReadyName_[i].gameObject.SetActive( true );
						
						// If the newly ready slot is the selected one, the button is armed at once
						// with its cost and skill info. The range circle is not shown here, unlike
						// in SelectDownUnitSlot.
						if ( i == selectedUnitSlotIndex_ ) {
							bUseSkillButton_ = true;
							useSkillButtonImage_.spriteName = "skillIcon_f";
							stringBuilder_.Remove( 0, stringBuilder_.Length );
							useSkillMpCntText_.text = stringBuilder_.AppendFormat( "{0}", myUnitSpendMp_[selectedUnitSlotIndex_] ).ToString();
							selectedSkillInfo_ = GlobalManager.Instance.GetActiveSkillInfo( fieldManager_.playerList_[selectedUnitSlotIndex_].unitInfo_.useSkillId_ );
						}
					}
				} else {
					// The cost no longer fits the gauge, so the slot's ready flag and both ready
					// markers are turned off.
					skillReady_[i] = false;
					myUnitSlotASkillReady_[i].gameObject.SetActive( false );
					myUnitSlotASkillReadyName_[i].gameObject.SetActive( false );
				}
			}
		}
	}
	
	/// <summary>
	/// Returns selection, the armed button and the range preview to idle. skillReady_ is not
	/// cleared, so the closing OnUpdateMpGageBar call leaves already-ready slots as they were.
	/// </summary>
	public void Reset()
	{
		selectedUnitSlotIndex_ = -1;
		unitSlotSelectedImage_.SetActive( false );
		unitFieldSelectedImage_.SetActive( false );
		bShowSkillActivatedMentBox_ = false;
		enemyUseSkillReadyText_.text = string.Empty;
		useSkillButtonImage_.spriteName = "skillIcon_b";
		useSkillMpCntText_.text = string.Empty;
		bUseSkillButton_ = false;
		skillRangeEffect_.SetActive( false );
		for( int i = 0; i < 5; i++ ) {
			DisableInRangeEffect( i );
		}
		selectedSkillInfo_ = null;
		OnUpdateMpGageBar( totalMpControl_.enableGageCnt_ ); // To check skill ready
	}
	
	/// <summary>
	/// Sets the reward labels and counters to 0. UpdateEnemyHp adds to the counters from that
	/// point.
	/// </summary>
	public void ResetGettingInfo()
	{
		getMoneyText_.text = "0";
		getUnitText_.text = "0";
		getItemText_.text = "0";
		gettingMoney_ = 0;
		gettingUnitCnt_ = 0;
		gettingItemCnt_ = 0;
	}
	
	/// <summary>
	/// Click delegates for the player slots. Each forwards its fixed slot index.
	/// </summary>
	public void MyUnitSlotButton1( GameObject button )
	{
		SelectClickUnitSlot( 0 );
	}
	
	
	public void MyUnitSlotButton2( GameObject button )
	{
		SelectClickUnitSlot( 1 );
	}
	
	public void MyUnitSlotButton3( GameObject button )
	{
		SelectClickUnitSlot( 2 );
	}
	
	public void MyUnitSlotButton4( GameObject button )
	{
		SelectClickUnitSlot( 3 );
	}
	
	public void MyUnitSlotButton5( GameObject button )
	{
		SelectClickUnitSlot( 4 );
	}
	
	/// <summary>
	/// Press delegates get isMouseDown true on press and false on release, and only the press
	/// selects the slot.
	/// </summary>
	public void MyUnitSlotButtonDown1( GameObject button, bool isMouseDown )
	{
		if ( isMouseDown ) {
			SelectDownUnitSlot(0);
		}
	}
	
	public void MyUnitSlotButtonDown2( GameObject button, bool isMouseDown )
	{
		if ( isMouseDown ) {
			SelectDownUnitSlot(1);
		}
	}
	
	public void MyUnitSlotButtonDown3( GameObject button, bool isMouseDown )
	{
		if ( isMouseDown ) {
			SelectDownUnitSlot(2);
		}
	}
	
	public void MyUnitSlotButtonDown4( GameObject button, bool isMouseDown )
	{
		if ( isMouseDown ) {
			SelectDownUnitSlot(3);
		}
	}
	
	public void MyUnitSlotButtonDown5( GameObject button, bool isMouseDown )
	{
		if ( isMouseDown ) {
			SelectDownUnitSlot(4);
		}
	}
	
	/// <summary>
	/// Click delegates for the enemy slots, forwarding a fixed index.
	/// </summary>
	public void EnemyUnitSlotButton1( GameObject button )
	{
		SelectClickEnemyUnitSlot( 0 );
	}
	
	
	public void EnemyUnitSlotButton2( GameObject button )
	{
		SelectClickEnemyUnitSlot( 1 );
	}
	
	public void EnemyUnitSlotButton3( GameObject button )
	{
		SelectClickEnemyUnitSlot( 2 );
	}
	
	public void EnemyUnitSlotButton4( GameObject button )
	{
		SelectClickEnemyUnitSlot( 3 );
	}
	
	public void EnemyUnitSlotButton5( GameObject button )
	{
		SelectClickEnemyUnitSlot( 4 );
	}
	
	/// <summary>
	/// Press delegates for the enemy slots. Only the press opens the enemy info panel.
	/// </summary>
	public void EnemyUnitSlotButtonDown1( GameObject button , bool isMouseDown )
	{
		if ( isMouseDown ) {
			SelectDownEnemyUnitSlot(0);
		}
	}
	
	public void EnemyUnitSlotButtonDown2( GameObject button , bool isMouseDown )
	{
		if ( isMouseDown ) {
			SelectDownEnemyUnitSlot(1);
		}
	}
	
	public void EnemyUnitSlotButtonDown3( GameObject button , bool isMouseDown )
	{
		if ( isMouseDown ) {
			SelectDownEnemyUnitSlot(2);
		}
	}
	
	public void EnemyUnitSlotButtonDown4( GameObject button , bool isMouseDown )
	{
		if ( isMouseDown ) {
			SelectDownEnemyUnitSlot(3);
		}
	}
	
	public void EnemyUnitSlotButtonDown5( GameObject button , bool isMouseDown )
	{
		if ( isMouseDown ) {
			SelectDownEnemyUnitSlot(4);
		}
	}
	
	void SelectClickEnemyUnitSlot( int slotIndex )
	{
	}
	
	void SelectClickUnitSlot( int slotIndex )
	{
	}
	/// <summary>
	/// Selects a player slot. It ignores the press before battle start and for an empty or defeated
	/// slot, then disarms the previous slot's preview and moves both highlights. It marks only this
	/// unit as selected and, if the slot is ready, arms the button and shows the skill description
	/// and range circle.
	/// </summary>
	public void SelectDownUnitSlot( int slotIndex )
	{
		
		if ( !fieldManager_.bStart_ ) {
			return;
		}
		
		if( fieldManager_.playerList_[slotIndex] == null  ) {
			return;
		}
		
		if ( fieldManager_.playerList_[slotIndex].unitInfo_.troopsPoint_ <= 0 ) {
			return;
		}
		
		// Any valid press clears the use-button debounce, so the button is usable again right
		// away.
		bDisableButton_ =false;
		
		Debug.Log( "slotIndex : " + slotIndex );
		Debug.Log( "selectedUnitSlotIndex_ : " + selectedUnitSlotIndex_ );
		
		// Switching to another slot tears down the old preview only when the old slot was ready,
		// because only then could it have armed the button.
		if ( selectedUnitSlotIndex_ >= 0 ) {
			if ( selectedUnitSlotIndex_ != slotIndex ) {
				if ( skillReady_[selectedUnitSlotIndex_] ) {
					skillInTargetEffect_[selectedUnitSlotIndex_].SetActive( false );
					skillRangeEffect_.SetActive( false );
					bUseSkillButton_ = false;
					useSkillButtonImage_.spriteName = "skillIcon_b";
					useSkillMpCntText_.text = string.Empty;	
				}
			}
		}
		
		// Tutorial step 1 moves on only when slot 2 is pressed.
		if ( bTurorial_ ) {
			if( tutorialManager_.currentStep_ == 1 && slotIndex == 2 ) {
				tutorialManager_.NextStep();
			}
		}
		
		selectedUnitSlotIndex_ = slotIndex;
		unitSlotSelectedImage_.transform.position = myUnitSlotFaceIcon_[slotIndex].transform.position;
		unitSlotSelectedImage_.SetActive( true );
		
		
		// Clears the name UI and selected flag on every live unit, so after the lines below only
		// the pressed unit is selected.
		foreach(UnitControl unitControl in fieldManager_.playerList_ ) {
			if ( unitControl == null ) {
			} else {
				unitControl.unitUIControl_.DisableNameUI();
				unitControl.bSelected_ = false;
			}
		}
		
		// Places the field marker under the unit. Its height stays whatever was last written until
		// FixedUpdate sets it to 0.3.
		SetRepositionUnitFieldSelected( slotIndex );
		unitFieldSelectedImage_.SetActive( true );
		fieldManager_.playerList_[slotIndex].unitUIControl_.EnableNameUI();
		fieldManager_.playerList_[slotIndex].bSelected_ = true;
		
		
		if ( skillReady_[slotIndex] ) {
			bUseSkillButton_ = true;
			useSkillButtonImage_.spriteName = "skillIcon_f";
			stringBuilder_.Remove( 0, stringBuilder_.Length );
			useSkillMpCntText_.text = stringBuilder_.AppendFormat( "{0}", myUnitSpendMp_[selectedUnitSlotIndex_] ).ToString();
			
			// Hides markers left from an earlier preview before FixedUpdate rebuilds them for this
			// skill.
			for( int i = 0; i < 5; i++ ) {
				DisableInRangeEffect( i );
			}
			
			selectedSkillInfo_ = GlobalManager.Instance.GetActiveSkillInfo( fieldManager_.playerList_[slotIndex].unitInfo_.useSkillId_ );
			
			stringBuilder_.Remove( 0, stringBuilder_.Length );
			string desc = stringBuilder_.AppendFormat( "{0} : {1}", selectedSkillInfo_.name_, selectedSkillInfo_.desc_ ).ToString();
			activeSkillDescControl_.SetActiveSkillDesc( desc );
			
			
			// Range type 4 shows no circle when the slot is selected. FixedUpdate still positions
			// the circle with y 0 but does not activate it.
			if ( selectedSkillInfo_.rangeType_ != 4 ) {
				skillRangeEffectPosition_.x = fieldManager_.playerList_[selectedUnitSlotIndex_].myTransform_.position.x;
				skillRangeEffectPosition_.z = fieldManager_.playerList_[selectedUnitSlotIndex_].myTransform_.position.z + 0.03f;
				
				if ( selectedSkillInfo_.rangeType_ == 0 ) {
					skillRangeEffectPosition_.y = 0.25f;
				}
				if ( selectedSkillInfo_.rangeType_ == 1 ) {
					skillRangeEffectPosition_.y = 0.7f;
				}
				if ( selectedSkillInfo_.rangeType_ == 2 ) {
					skillRangeEffectPosition_.y = 1.1f;
				}
				if ( selectedSkillInfo_.rangeType_ == 3 ) {
					skillRangeEffectPosition_.y = 1.5f;
				}
				
				skillRangeEffectTransform_.localPosition = skillRangeEffectPosition_;
				skillRangeEffect_.SetActive( true );
			}
		}
	}
	
	/// <summary>
	/// Opens the enemy info panel for the pressed enemy slot. During the tutorial this happens only
	/// at step 4.
	/// </summary>
	void SelectDownEnemyUnitSlot( int slotIndex )
	{
		if ( !fieldManager_.bStart_ ) {
			return;
		}
		
		if ( bTurorial_ ) {
			if ( tutorialManager_.currentStep_ != 4 ) {
				return;
			}
		}
		
		enemyInfoControl_.SetUnitInfo( fieldManager_.enemyList_[slotIndex].unitInfo_ );
	}
	
	/// <summary>
	/// Disarms the button and clears the preview, but only if a slot is selected and that slot is
	/// ready. The selection itself is kept.
	/// </summary>
	public void CloseUseSkillButton()
	{
		if ( selectedUnitSlotIndex_ >= 0 ) {
			if ( skillReady_[selectedUnitSlotIndex_] ) {
				useSkillButtonImage_.spriteName = "skillIcon_b";
				useSkillMpCntText_.text = string.Empty;
				bUseSkillButton_ = false;
				skillRangeEffect_.SetActive( false );
				for( int i = 0; i < 5; i++ ) {
					DisableInRangeEffect( i );
				}
				selectedSkillInfo_ = null;
			}
		}
	}
	
	/// <summary>
	/// Fires the selected slot's skill. The checks run in this order: battle started, button armed
	/// with skill info, debounce clear, MP enough for the cost, caster not confused, and in a world
	/// battle an own-nation unit or index_ 4. It then sends the skill to ActiveSkillManager by type
	/// and id, spends MP, plays the skill sound and shows the skill name over the caster.
	/// </summary>
	public void UseSkillButton( GameObject button )
	{
		if ( !fieldManager_.bStart_ ) {
			return;
		}
		
		if ( selectedSkillInfo_ == null || !bUseSkillButton_ ) {
			return;
		}
		
		if ( bDisableButton_ ) {
			return;
		}
		
		if ( myUnitSpendMp_[selectedUnitSlotIndex_] > totalMpControl_.enableGageCnt_ )  {
			return;
		}
		
		if( fieldManager_.playerList_[selectedUnitSlotIndex_].bSkillStateConfused_ ) {
			return;
		}
		
		if ( fieldManager_.gameUIManager_.bWorldBattleState_ ) {
			if ( fieldManager_.playerList_[selectedUnitSlotIndex_].index_ != 4 && fieldManager_.playerList_[selectedUnitSlotIndex_].unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_ ) {
				return;
			}
		}
		
		// Blocks repeat presses for 0.3 seconds. EnableButton is called by its name string, so
		// renaming it breaks the debounce.
		bDisableButton_ = true;
		Invoke( "EnableButton", 0.3f );
		
		// Tutorial step 2 moves on when a skill is used.
		if ( bTurorial_ ) {
			if( tutorialManager_.currentStep_ == 2 ) {
				tutorialManager_.NextStep();
			}
		}
		
		Debug.Log( "selectedSkillInfo_.useType_ : " + selectedSkillInfo_.useType_ );
		Debug.Log( "selectedSkillInfo_.skillType_ : " + selectedSkillInfo_.skillType_);
		Debug.Log( "selectedSkillInfo_.id_ : " + selectedSkillInfo_.id_);
		
		// Clears the preview markers before the skill is created.
		for( int i = 0; i < 5; i++ ) {
			DisableInRangeEffect( i );
		}
		
		// Rush gets the caster unit itself, Suicide gets the caster and the enemies in range, and
		// other EnemyInRange or AllField attacks get the caster's unit info and the enemies in
		// range.
		if ( selectedSkillInfo_.skillType_ == SkillType_Attack ) {
			if ( selectedSkillInfo_.useType_ == UseSkillType_EnemyInRange || selectedSkillInfo_.useType_ == UseSkillType_AllField ) {
				
				if ( selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Rush_Special ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Rush_Big ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Rush_Medium ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Rush_Small ) {
					
					activeSkillManager_.CreateActiveSkillAttackTypeRush( selectedSkillInfo_, fieldManager_.playerList_[selectedUnitSlotIndex_].unitInfo_, fieldManager_.playerList_[selectedUnitSlotIndex_], true );
				} else if ( selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Suicide_Special ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Suicide_Big ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Suicide_Medium ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Suicide_Small ) {
					List<UnitControl> rangeUnitList = fieldManager_.unitManager_.GetEnemyInMySkillRange( fieldManager_.playerList_[selectedUnitSlotIndex_].myTransform_.position, selectedSkillInfo_.rangeType_, 0 );
					
					activeSkillManager_.CreateActiveSkillAttackTypeSuicideBomb( selectedSkillInfo_, fieldManager_.playerList_[selectedUnitSlotIndex_], rangeUnitList, true );
				} else if ( selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Assassination_Special ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Assassination_Big ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Assassination_Medium ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Assassination_Small ) {
					List<UnitControl> rangeUnitList = fieldManager_.unitManager_.GetEnemyInMySkillRange( fieldManager_.playerList_[selectedUnitSlotIndex_].myTransform_.position, selectedSkillInfo_.rangeType_, 0 );
					
					// Assassination is the one branch that can stop the method. If creation
					// returns false, MP is not spent, but the debounce and the cleared markers
					// stay in effect.
					if ( !( activeSkillManager_.CreateActiveSkillAttackType( selectedSkillInfo_, fieldManager_.playerList_[selectedUnitSlotIndex_].unitInfo_, rangeUnitList, true ) ) ) {
						return;
					}
				} else {
					List<UnitControl> rangeUnitList = fieldManager_.unitManager_.GetEnemyInMySkillRange( fieldManager_.playerList_[selectedUnitSlotIndex_].myTransform_.position, selectedSkillInfo_.rangeType_, 0 );
					
					activeSkillManager_.CreateActiveSkillAttackType( selectedSkillInfo_, fieldManager_.playerList_[selectedUnitSlotIndex_].unitInfo_, rangeUnitList, true );
				}
				
			} else if ( selectedSkillInfo_.useType_ == UseSkillType_AllEnemy ) {
				// AllEnemy attacks query with a fixed second argument instead of the skill's
				// rangeType_, then create the punish skill.
				List<UnitControl> rangeUnitList = fieldManager_.unitManager_.GetEnemyInMySkillRange( fieldManager_.playerList_[selectedUnitSlotIndex_].myTransform_.position, UseSkillType_AllPlayer, 0 );
				
				
				activeSkillManager_.CreateActiveSkillAttackTypePunish( selectedSkillInfo_, fieldManager_.playerList_[selectedUnitSlotIndex_].unitInfo_, rangeUnitList, true );
			} else {
				// For the remaining attack use types, a skill is created only for Trap and
				// PoisonTrap ids.
				if ( selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Trap_Special ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Trap_Big ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Trap_Medium ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Trap_Small ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_PoisonTrap_Special ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_PoisonTrap_Big ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_PoisonTrap_Medium ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_PoisonTrap_Small ) {
					
					activeSkillManager_.CreateActiveSkillAttackTrap( selectedSkillInfo_, fieldManager_.playerList_[selectedUnitSlotIndex_], true );
				}
			}
			
		} else if ( selectedSkillInfo_.skillType_ == SkillType_State ) {
			// State 13 targets enemy buildings in range instead of units.
			if ( selectedSkillInfo_.id_ == GlobalScript.Active_Skill_State_13_Special ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_State_13_Big ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_State_13_Medium ||
					selectedSkillInfo_.id_ == GlobalScript.Active_Skill_State_13_Small ) {
				List<BuildingControl> rangeBuildingList = fieldManager_.unitManager_.GetEnemyBuildingInMySkillRange( fieldManager_.playerList_[selectedUnitSlotIndex_].myTransform_.position, selectedSkillInfo_.rangeType_ );
				
				
				activeSkillManager_.CreateActiveSkillStateTypeForBuilding( selectedSkillInfo_, fieldManager_.playerList_[selectedUnitSlotIndex_].unitInfo_, rangeBuildingList );
			} else {
				// The other State skills also receive the caster's slot index.
				List<UnitControl> rangeUnitList = fieldManager_.unitManager_.GetEnemyInMySkillRange( fieldManager_.playerList_[selectedUnitSlotIndex_].myTransform_.position, selectedSkillInfo_.rangeType_, 0 );
				
				activeSkillManager_.CreateActiveSkillStateType( selectedSkillInfo_, fieldManager_.playerList_[selectedUnitSlotIndex_].unitInfo_, selectedUnitSlotIndex_, rangeUnitList );
			}
		} else if ( selectedSkillInfo_.skillType_ == SkillType_BuildUp ) {
			
			// BuildUp, Defense and Move skills each query player units in range with third
			// argument 0 and pass them to their creator.
			List<UnitControl> rangeUnitList = fieldManager_.unitManager_.GetPlayerInMySkillRange( fieldManager_.playerList_[selectedUnitSlotIndex_].myTransform_.position, selectedSkillInfo_.rangeType_, 0 );
			
			activeSkillManager_.CreateActiveSkillBuildUpType( selectedSkillInfo_, fieldManager_.playerList_[selectedUnitSlotIndex_].unitInfo_, rangeUnitList );
			
		} else if ( selectedSkillInfo_.skillType_ == SkillType_Recover ) {
			// All three Recover branches pass the caster's active skill level and its fifth
			// totalAbility_ entry. They differ only in the third query argument and in what
			// happens to the caster afterwards.
			if ( selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_9_Special || 
				selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_9_Big || 
				selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_9_Medium || 
				selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_9_Small ||
				selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_10_Special || 
				selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_10_Big || 
				selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_10_Medium || 
				selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_10_Small ) {
				
				List<UnitControl> rangeUnitList = fieldManager_.unitManager_.GetPlayerInMySkillRange( fieldManager_.playerList_[selectedUnitSlotIndex_].myTransform_.position, selectedSkillInfo_.rangeType_, -1 );
				
				activeSkillManager_.CreateActiveSkillRecoverType( selectedSkillInfo_, fieldManager_.playerList_[selectedUnitSlotIndex_].unitInfo_.activeSkillLevel_, fieldManager_.playerList_[selectedUnitSlotIndex_].unitInfo_.totalAbility_[4], rangeUnitList );
			} else if ( selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_11_Special || 
				selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_11_Big || 
				selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_11_Medium || 
				selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_11_Small ) {
				List<UnitControl> rangeUnitList = fieldManager_.unitManager_.GetPlayerInMySkillRange( fieldManager_.playerList_[selectedUnitSlotIndex_].myTransform_.position, selectedSkillInfo_.rangeType_, 2 );
				
				activeSkillManager_.CreateActiveSkillRecoverType( selectedSkillInfo_, fieldManager_.playerList_[selectedUnitSlotIndex_].unitInfo_.activeSkillLevel_, fieldManager_.playerList_[selectedUnitSlotIndex_].unitInfo_.totalAbility_[4], rangeUnitList );
				// Recover 11 sets the caster's troops to 0 and calls UpdateHp with hp 0 and bDown
				// true. That runs the slot's death path, including the die text, the red tint and
				// the delayed RepositionPlayerUnit callback, before UnitDieCheck.
				fieldManager_.playerList_[selectedUnitSlotIndex_].unitInfo_.troopsPoint_ = 0;
				UpdateHp( selectedUnitSlotIndex_, 0, 0, fieldManager_.playerList_[selectedUnitSlotIndex_].myTransform_.position, true , true , false, 1 );
				
				fieldManager_.playerList_[selectedUnitSlotIndex_].UnitDieCheck();
			} else {
				List<UnitControl> rangeUnitList = fieldManager_.unitManager_.GetPlayerInMySkillRange( fieldManager_.playerList_[selectedUnitSlotIndex_].myTransform_.position, selectedSkillInfo_.rangeType_, 0 );
				
				activeSkillManager_.CreateActiveSkillRecoverType( selectedSkillInfo_, fieldManager_.playerList_[selectedUnitSlotIndex_].unitInfo_.activeSkillLevel_, fieldManager_.playerList_[selectedUnitSlotIndex_].unitInfo_.totalAbility_[4], rangeUnitList );
			}
		} else if ( selectedSkillInfo_.skillType_ == SkillType_Defense ) {
			List<UnitControl> rangeUnitList = fieldManager_.unitManager_.GetPlayerInMySkillRange( fieldManager_.playerList_[selectedUnitSlotIndex_].myTransform_.position, selectedSkillInfo_.rangeType_, 0 );
			
			activeSkillManager_.CreateActiveSkillDefenseType( selectedSkillInfo_, fieldManager_.playerList_[selectedUnitSlotIndex_].unitInfo_, rangeUnitList );
		} else if ( selectedSkillInfo_.skillType_ == SkillType_Environment ) {
			if ( selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_1_Special ||
				selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_1_Big ||
				selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_1_Medium ||
				selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_1_Small ) {
				
				activeSkillManager_.CreateActiveSkillEnvironment( selectedSkillInfo_, fieldManager_.playerList_[selectedUnitSlotIndex_].unitInfo_ );
			} else if ( selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_2_Special ||
				selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_2_Big ||
				selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_2_Medium ||
				selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_2_Small ) {
				
				activeSkillManager_.CreateActiveSkillEnvironmentBuildingHeal( selectedSkillInfo_, fieldManager_.playerList_[selectedUnitSlotIndex_].unitInfo_, true );
			}  else if ( selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_3_Special ||
				selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_3_Big ||
				selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_3_Medium ||
				selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_3_Small ) {
				
				activeSkillManager_.CreateActiveSkillEnvironmentBuildingSupply( selectedSkillInfo_, true );
			}  else if ( selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_4_Special ||
				selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_4_Big ||
				selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_4_Medium ||
				selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_4_Small ) {
				
				activeSkillManager_.CreateActiveSkillEnvironmentBuildingNoDemage( selectedSkillInfo_, fieldManager_.playerList_[selectedUnitSlotIndex_].unitInfo_, true );
			}
		} else if ( selectedSkillInfo_.skillType_ == SkillType_Move ) {
			List<UnitControl> rangeUnitList = fieldManager_.unitManager_.GetPlayerInMySkillRange( fieldManager_.playerList_[selectedUnitSlotIndex_].myTransform_.position, selectedSkillInfo_.rangeType_, 0 );
			
			activeSkillManager_.CreateActiveSkillMoveType( selectedSkillInfo_, fieldManager_.playerList_[selectedUnitSlotIndex_].unitInfo_, rangeUnitList );
		}
		
		// MP is spent after the skill is created, at the slot's stored cost.
		totalMpControl_.UseMpCnt( myUnitSpendMp_[selectedUnitSlotIndex_] );
		fieldManager_.audioManager_.PlaySound( GlobalManager.Instance.GetSkillBGMNumber( selectedSkillInfo_.id_ ) );
		
		// Field-to-HUD projection used throughout this class: x is kept, y becomes z times 0.707
		// and z is set to 0. For example, a unit at z 2.0 is drawn at y 1.414.
		Vector3 position = fieldManager_.playerList_[selectedUnitSlotIndex_].gameObject.transform.position;
		position.y = position.z * 0.707f;
		position.z = 0;
		skillUseEffectControl_.myTransform_.position = position;
		skillUseEffectControl_.SetUseSkill( selectedSkillInfo_.name_ );
		
		
		// The Recover 11 caster has just been killed, so its button and range circle are turned
		// off.
		if ( selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_11_Special || 
				selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_11_Big || 
				selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_11_Medium || 
				selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_11_Small ) {
			useSkillButtonImage_.spriteName = "skillIcon_b";
			useSkillMpCntText_.text = string.Empty;
			bUseSkillButton_ = false;
			skillRangeEffect_.SetActive( false );
			selectedSkillInfo_ = null;
		}
		
		// If the gauge left after UseMpCnt no longer covers this slot's cost, the button disarms.
		// Otherwise it stays armed for another use.
		if ( myUnitSpendMp_[selectedUnitSlotIndex_] > totalMpControl_.enableGageCnt_ )  {
			useSkillButtonImage_.spriteName = "skillIcon_b";
			useSkillMpCntText_.text = string.Empty;
			bUseSkillButton_ = false;
			skillRangeEffect_.SetActive( false );
			selectedSkillInfo_ = null;
		}
	}
	
	/// <summary>
	/// Sets only x and z. y keeps the value last written to unitFieldPosition_.
	/// </summary>
	public void SetRepositionUnitFieldSelected( int slotIndex )
	{
		unitFieldPosition_.x = fieldManager_.playerList_[slotIndex].myTransform_.position.x;
		unitFieldPosition_.z = fieldManager_.playerList_[slotIndex].myTransform_.position.z + 0.03f;
		unitFieldSelectedTransform_.localPosition = unitFieldPosition_;
	}
	
	/// <summary>
	/// Drops the selection and clears every in-range marker. skillReady_ and the button sprite are
	/// left unchanged.
	/// </summary>
	public void ClearSlotUnitSelected()
	{
		
		for( int i = 0; i < 5; i++ ) {
			DisableInRangeEffect( i );
		}
		selectedUnitSlotIndex_ = -1;
		unitSlotSelectedImage_.SetActive( false );
		unitFieldSelectedImage_.SetActive( false );
		selectedSkillInfo_ = null;
	}
	
	public void GeneralInfoButton( GameObject button )
	{
	}
	
	/// <summary>
	/// Clears every slot's ready state and resets the MP gauge, so OnUpdateMpGageBar has to mark
	/// slots ready again.
	/// </summary>
	public void ResetSkillReady()
	{
		for( int i = 0; i < 5; i++ ) {
			skillReady_[i] = false;
			myUnitSlotASkillReady_[i].gameObject.SetActive( false );
			myUnitSlotASkillReadyName_[i].gameObject.SetActive( false );
		}
		
		bUseSkillButton_ = false;
		useSkillButtonImage_.spriteName = "skillIcon_b";
		useSkillMpCntText_.text = string.Empty;
		totalMpControl_.ResetMpGage();
		
		selectedSkillInfo_ = null;
		skillRangeEffect_.SetActive( false );
		
		unitSlotSelectedImage_.SetActive(false);
	}
	
	/// <summary>
	/// Stops the iTween shakes that UpdateHp and UpdateEnemyHp start on the HP labels.
	/// </summary>
	public void StopShakeHpUI()
	{
		for( int i = 0; i < 5; i++ ) {
			iTween.Stop(myUnitSlotHp_[i].gameObject);
			iTween.Stop(enemyUnitSlotHp_[i].gameObject);
		}
		
	}
	
	/// <summary>
	/// Scratch colour used for the death tint and for clearing it.
	/// </summary>
	Color colorValue_;
	Vector3 zeroVector_;
	/// <summary>
	/// Applies a new HP value to player slot index. At 20% or below the text gets a red colour
	/// prefix. bDown shakes the label, lowers the gauge and can run the death path, and otherwise
	/// the gauge rises with the heal sound and slot effect. For example, hp 30 of 200 gives 0.15,
	/// so the text is "[FF0000]30".
	/// </summary>
	public void UpdateHp( int index, int hp, int demage, Vector3 position, bool bDown, bool bPlayer, bool bCritical, int demageScale )
	{
		
		float percent = (float)hp / (float)( myUnitMaxHp_[index] );
		
		stringBuilder_.Remove( 0, stringBuilder_.Length );
		if ( percent > 0.2 ) {
			myUnitSlotHp_[index].text = stringBuilder_.AppendFormat( "{0}", hp ).ToString();
		} else {
			myUnitSlotHp_[index].text = stringBuilder_.AppendFormat( "[FF0000]{0}", hp ).ToString();
		}
		
		
		if ( bDown ) {
			
			iTween.ShakePosition(myUnitSlotHp_[index].gameObject, iTween.Hash("x", 0.01f, "y", 0.01f,"z", 0f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCirc));
			myUnitHpGage_[index].SetHpDown( hp, myUnitMaxHp_[index] );
			
			// Damage text is shown for both damage and healing on the player side.
			// CreateDemageText filters only the enemy side.
			CreateDemageText( position, bPlayer, bCritical, demage, bDown, demageScale );
			
			// Death path: the slot loses its ready state, and if it is the selected slot the
			// button, circle and both highlights are cleared too.
			if ( hp <= 0 ) {
				skillReady_[index] = false;
				if ( selectedUnitSlotIndex_ == index ) 	{
					bUseSkillButton_ = false;
					useSkillButtonImage_.spriteName = "skillIcon_b";
					useSkillMpCntText_.text = string.Empty;	
					skillRangeEffect_.SetActive( false );
					unitFieldSelectedImage_.SetActive( false );
					unitSlotSelectedImage_.SetActive(false);
					selectedSkillInfo_ = null;
				}
				
				// When the preview targets player units, the dying slot's in-target marker is on
				// this side, so it is hidden.
				if ( bMySkillRangeState_ ) {
					skillInTargetEffect_[index].SetActive( false );
				}
				
				
				
				myUnitSlotASkillReady_[index].gameObject.SetActive( false );
				myUnitSlotASkillReadyName_[index].gameObject.SetActive( false );
				
				// Shows the localised die text and tints the slot red at half alpha. SetPlayerInfo
				// and DisableDiePlayerUnitSlot remove the tint by setting alpha back to 0.
				myUnitSlotDieText_[index].text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_FIELD_DIE );
				
				colorValue_.r = 1f;
				colorValue_.g = 0f;
				colorValue_.b = 0f;
				colorValue_.a = 0.5f;
				myUnitSlotHittedBackImage_[index].color = colorValue_;
				
				// Removes the dead unit's lasting defense, build-up and state skills. The true
				// argument marks the player side, and the enemy path passes false.
				fieldManager_.activeSkillManager_.DestroyActiveSkill( true, "SkillDefenseUpType", index );
				fieldManager_.activeSkillManager_.DestroyActiveSkill( true, "SkillBuildUpType", index );
				fieldManager_.activeSkillManager_.DestroyActiveSkill( true, "SkillStateType", index );
				
				stringBuilder_.Remove( 0, stringBuilder_.Length );
				// Builds "RepositionPlayerUnit0" to "RepositionPlayerUnit4" from the index and
				// invokes it 1.5 seconds later, so those method names must match this format.
				string funcStr = stringBuilder_.AppendFormat( "RepositionPlayerUnit{0}", index ).ToString();
				Invoke( funcStr, 1.5f );
				
				
				CreateFieldEffect( EffectType_SlotDeath, index, myUnitSlotButtons_[index].transform.position + slotEffectOffset_, bPlayer );
				
			}	
		} else {
			// Heal path, with no death check.
			myUnitHpGage_[index].SetHpUp( hp, myUnitMaxHp_[index] );
			
			CreateDemageText( position, bPlayer, bCritical, demage, bDown, demageScale );
			fieldManager_.audioManager_.PlaySound( 6 );
			
			CreateFieldEffect( EffectType_SlotHeal, index, myUnitSlotButtons_[index].transform.position + slotEffectOffset_, bPlayer );
			
			
		}
	}
	
	/// <summary>
	/// Enemy version of UpdateHp. On death it also grants rewards or passes on the AI skill leader
	/// role, refills MP, and invokes RepositionEnemyUnit by name after 1.5 seconds. Damage text is
	/// created at the end on both paths.
	/// </summary>
	public void UpdateEnemyHp( int index, int hp, int demage, Vector3 position, bool bDown, bool bPlayer, bool bCritical, int demageScale )
	{
		float percent = (float)hp / (float)( enemyUnitMaxHp_[index] );
		
		stringBuilder_.Remove( 0, stringBuilder_.Length );
		if ( percent > 0.2 ) {
			enemyUnitSlotHp_[index].text = stringBuilder_.AppendFormat( "{0}", hp ).ToString();
		} else {
			enemyUnitSlotHp_[index].text = stringBuilder_.AppendFormat( "[FF0000]{0}", hp ).ToString();
		}
		
		if ( bDown ) {
			iTween.ShakePosition(enemyUnitSlotHp_[index].gameObject, iTween.Hash("x", 0.01f, "y", 0.01f,"z", 0f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCirc));
			enemyUnitHpGage_[index].SetHpDown( hp, enemyUnitMaxHp_[index] );
			if ( hp <= 0 ) {
				// When the preview targets enemies, the dying slot's in-target marker is on the
				// enemy side, so it is hidden.
				if( !(bMySkillRangeState_) ) {
					skillInTargetEffect_[index].SetActive( false );
				}
				
				enemyUnitSlotDieText_[index].text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_FIELD_DIE );
				
				colorValue_.r = 1f;
				colorValue_.g = 0f;
				colorValue_.b = 0f;
				colorValue_.a = 0.5f;
				enemyUnitSlotHittedBackImage_[index].color = colorValue_;
				
				fieldManager_.activeSkillManager_.DestroyActiveSkill( false, "SkillDefenseUpType", index );
				fieldManager_.activeSkillManager_.DestroyActiveSkill( false, "SkillBuildUpType", index );
				fieldManager_.activeSkillManager_.DestroyActiveSkill( false, "SkillStateType", index );
				
				// Rewards and the MP refill are skipped during the tutorial.
				if ( !bTurorial_ ) {
					if ( !(fieldManager_.gameUIManager_.bWorldBattleState_) ) {
						// Moves the reward popup over the dying enemy using the HUD projection.
						// The popup is deactivated before SetGettingInfo receives the result.
						position = fieldManager_.enemyList_[index].gameObject.transform.position;
						position.y = position.z * 0.707f;
						position.z = 0;
						
						battleGettingControl_[index].gameObject.SetActive( false );
						battleGettingControl_[index].myTransform_.position = position;
						// Reward entries are stored five per mission level. For example, level 2
						// and slot 3 read entry 2*5+3 = 13.
						QuestNpcResultInfo npcResult = GlobalManager.Instance.networkQuestNpcInfoList_g[index + fieldManager_.currentMissionLevel_ * 5];
						battleGettingControl_[index].SetGettingInfo( npcResult.resultType_, npcResult.resultValue_ );
						
						// Result type 3 adds money, shown with N0 group separators. Type 2 counts
						// units and type 1 counts items. Other types change no total.
						if ( npcResult.resultType_ == 3 ) {
							gettingMoney_ += npcResult.resultValue_;
							stringBuilder_.Remove( 0, stringBuilder_.Length );
							getMoneyText_.text = stringBuilder_.AppendFormat( "{0}", gettingMoney_.ToString("N0") ).ToString();
						} else if ( npcResult.resultType_ == 2 ) {
							gettingUnitCnt_++;
							stringBuilder_.Remove( 0, stringBuilder_.Length );
							getUnitText_.text = stringBuilder_.AppendFormat( "{0}", gettingUnitCnt_ ).ToString();
						} else if ( npcResult.resultType_ == 1 ) {
							gettingItemCnt_++;
							stringBuilder_.Remove( 0, stringBuilder_.Length );
							getItemText_.text = stringBuilder_.AppendFormat( "{0}", gettingItemCnt_ ).ToString();
						}
					} else {
						// In a world battle, if the dying enemy was the AI skill leader, the role
						// passes to a later slot.
						if ( fieldManager_.unitManager_.enemyAISkillLeaderActivateIndex_ == index ) {
							ChangeEnemySkillLeader( fieldManager_.unitManager_.enemyAISkillLeaderActivateIndex_ );
						}
					}
					
					// Any enemy death outside the tutorial refills MP. It sums the fourth
					// totalAbility_ entry of live category-3 player units, which in a world battle
					// must be own-nation or at index_ 4. One gauge is given per full 100, so 150
					// and 80 give 230, which is 2 gauges, while 90 gives 0 and nothing is filled.
					int troopsPoint = 0;
					for( int i = 0; i < 5; i++ ) {
						if ( fieldManager_.gameUIManager_.bWorldBattleState_ ) {
							if ( fieldManager_.playerList_[i] != null ) {
								if ( fieldManager_.playerList_[i].unitInfo_.unitCategory_ == 3 &&
									fieldManager_.playerList_[i].unitInfo_.troopsPoint_ > 0 &&
									fieldManager_.playerList_[i].unitInfo_.unitNation_ == GlobalManager.Instance.myAvatarInfo_g.nation_ ) {
									troopsPoint += fieldManager_.playerList_[i].unitInfo_.totalAbility_[3];
								} else if ( fieldManager_.playerList_[i].unitInfo_.unitCategory_ == 3 &&
									fieldManager_.playerList_[i].unitInfo_.troopsPoint_ > 0 &&
									fieldManager_.playerList_[i].index_ == 4 ) {
									troopsPoint += fieldManager_.playerList_[i].unitInfo_.totalAbility_[3];
								}
							}
						} else {
							if ( fieldManager_.playerList_[i] != null &&
								fieldManager_.playerList_[i].unitInfo_.unitCategory_ == 3 &&
								fieldManager_.playerList_[i].unitInfo_.troopsPoint_ > 0
								 ) {
								troopsPoint += fieldManager_.playerList_[i].unitInfo_.totalAbility_[3];
							}
						}
					}
					
					int getMpGageCnt = troopsPoint / 100;
					if ( getMpGageCnt > 0 ) {
						totalMpControl_.FillMpGage( getMpGageCnt );
					}
				}
				
				// The slot death effect plays on the enemy slot button. The reposition callback
				// then runs 1.5 seconds later, the same delay as on the player side.
				CreateFieldEffect( EffectType_SlotDeath, index, enemyUnitSlotButtons_[index].transform.position + slotEffectOffset_, bPlayer );
				
				stringBuilder_.Remove( 0, stringBuilder_.Length );
				string funcStr = stringBuilder_.AppendFormat( "RepositionEnemyUnit{0}", index ).ToString();
				Invoke( funcStr, 1.5f );
				
			}
			
			
		} else {
			enemyUnitHpGage_[index].SetHpUp( hp, enemyUnitMaxHp_[index] );
			
			CreateFieldEffect( EffectType_SlotHeal, index, enemyUnitSlotButtons_[index].transform.position + slotEffectOffset_, bPlayer );
		}
		
		CreateDemageText( position, bPlayer, bCritical, demage, bDown, demageScale );
	}
	
	/// <summary>
	/// Instantiates fieldEffects_[effectType], so effectType must be a valid index into that array.
	/// The spawned objects are not stored here.
	/// </summary>
	public void CreateFieldEffect( int effectType, int index, Vector3 position, bool bPlayer )
	{
		// A hit spawns two effects: one at the given field position and the SlotHit effect on the
		// matching slot button.
		if( effectType == EffectType_HitPlayer || effectType == EffectType_HitEnemy ) {
			GameObject fieldEffect = (GameObject)Instantiate( fieldEffects_[effectType], new Vector3( 0, 0, 0 ), Quaternion.identity );
			fieldEffect.transform.position = position;
			
			GameObject fieldEffect2 = (GameObject)Instantiate( fieldEffects_[EffectType_SlotHit], new Vector3( 0, 0, 0 ), Quaternion.identity );
			if( effectType == EffectType_HitPlayer ) {
				fieldEffect2.transform.position = myUnitSlotButtons_[index].transform.position + slotEffectOffset_;
			} else if ( effectType == EffectType_HitEnemy ) {
				fieldEffect2.transform.position = enemyUnitSlotButtons_[index].transform.position + slotEffectOffset_;
			}
		} else if ( effectType == EffectType_SlotLife ) {
			// The given position is overwritten by the slot button position on the side chosen by
			// bPlayer.
			GameObject fieldEffect = (GameObject)Instantiate( fieldEffects_[effectType], new Vector3( 0, 0, 0 ), Quaternion.identity );
			fieldEffect.transform.position = position;
			if( bPlayer ) {
				fieldEffect.transform.position = myUnitSlotButtons_[index].transform.position + slotEffectOffset_;
			} else {
				fieldEffect.transform.position = enemyUnitSlotButtons_[index].transform.position + slotEffectOffset_;
			}
		} else {
		
			GameObject fieldEffect = (GameObject)Instantiate( fieldEffects_[effectType], new Vector3( 0, 0, 0 ), Quaternion.identity );
			fieldEffect.transform.position = position;
		}
	}
	
	/// <summary>
	/// Plays the target-point tween at the HUD projection of a field position. Tutorial step 0
	/// moves on here.
	/// </summary>
	public void SetTargetPositionEffect( Vector3 targetPosition )
	{
		Vector3 position = targetPosition;
		position.y = position.z * 0.707f;
		position.z = 0;

		targetPointEffect_.gameObject.transform.position = position;
		targetPointEffect_.Play( true );
		
		if( bTurorial_ ) {
			if( tutorialManager_.currentStep_ == 0 ) {
				tutorialManager_.NextStep();
			}
		}
	}
	
	
	/// <summary>
	/// Enemy units use the given index directly. Buildings are mapped through GetEnemyTowerIndex
	/// into enemyBuildingList_, which is what FixedUpdate reads. The marker is hidden after 3
	/// seconds by a name-string Invoke.
	/// </summary>
	public void SetTargettingEffect( bool bEnemyPlayer, int targettingIndex )
	{
		bTargettingImage_ = true;
		bEnemyPlayer_ = bEnemyPlayer;
		if ( bEnemyPlayer ) {
			targettingIndex_ = targettingIndex;
		} else {
			targettingIndex_ = fieldManager_.GetEnemyTowerIndex( targettingIndex );
		}
		
		targettingImage_.SetActive( true );
		
		Invoke( "DismissTarggetingImage", 3f );
	}
	
	/// <summary>
	/// Called by name through Invoke. It stops FixedUpdate from moving the targeting marker and
	/// hides it.
	/// </summary>
	public void DismissTarggetingImage()
	{
		bTargettingImage_ = false;
		targettingImage_.SetActive( false );
	}
	
	/// <summary>
	/// Invoked by name from UpdateHp 1.5 seconds after the slot dies. It spawns the disappear
	/// effect at the unit and sets its alpha to 0.7. The other four methods do the same for their
	/// slots.
	/// </summary>
	void RepositionPlayerUnit0()
	{
		GameObject tempobj = (GameObject)Instantiate( unitDisappearEffect_, fieldManager_.playerList_[0].gameObject.transform.position, Quaternion.identity );
		
		fieldManager_.playerList_[0].SetUnitAlpha( 0.7f );
	}
	
	void RepositionPlayerUnit1()
	{
		GameObject tempobj = (GameObject)Instantiate( unitDisappearEffect_, fieldManager_.playerList_[1].gameObject.transform.position, Quaternion.identity );
		
		fieldManager_.playerList_[1].SetUnitAlpha( 0.7f );
	}
	
	void RepositionPlayerUnit2()
	{
		GameObject tempobj = (GameObject)Instantiate( unitDisappearEffect_, fieldManager_.playerList_[2].gameObject.transform.position, Quaternion.identity );
		
		fieldManager_.playerList_[2].SetUnitAlpha( 0.7f );
	}
	
	void RepositionPlayerUnit3()
	{
		GameObject tempobj = (GameObject)Instantiate( unitDisappearEffect_, fieldManager_.playerList_[3].gameObject.transform.position, Quaternion.identity );
		
		fieldManager_.playerList_[3].SetUnitAlpha( 0.7f );
	}
	
	void RepositionPlayerUnit4()
	{
		GameObject tempobj = (GameObject)Instantiate( unitDisappearEffect_, fieldManager_.playerList_[4].gameObject.transform.position, Quaternion.identity );
		
		fieldManager_.playerList_[4].SetUnitAlpha( 0.7f );
	}
	
	/// <summary>
	/// Invoked by name from UpdateEnemyHp 1.5 seconds after the enemy slot dies, with the same
	/// effect and alpha as the player versions.
	/// </summary>
	void RepositionEnemyUnit0()
	{
		GameObject tempobj = (GameObject)Instantiate( unitDisappearEffect_, fieldManager_.enemyList_[0].gameObject.transform.position, Quaternion.identity );
		
		fieldManager_.enemyList_[0].SetUnitAlpha( 0.7f );
	}
	
	void RepositionEnemyUnit1()
	{
		GameObject tempobj = (GameObject)Instantiate( unitDisappearEffect_, fieldManager_.enemyList_[1].gameObject.transform.position, Quaternion.identity );
		
		fieldManager_.enemyList_[1].SetUnitAlpha( 0.7f );
	}
	
	void RepositionEnemyUnit2()
	{
		GameObject tempobj = (GameObject)Instantiate( unitDisappearEffect_, fieldManager_.enemyList_[2].gameObject.transform.position, Quaternion.identity );
		
		fieldManager_.enemyList_[2].SetUnitAlpha( 0.7f );
	}
	
	void RepositionEnemyUnit3()
	{
		GameObject tempobj = (GameObject)Instantiate( unitDisappearEffect_, fieldManager_.enemyList_[3].gameObject.transform.position, Quaternion.identity );
		
		fieldManager_.enemyList_[3].SetUnitAlpha( 0.7f );
	}
	
	void RepositionEnemyUnit4()
	{
		GameObject tempobj = (GameObject)Instantiate( unitDisappearEffect_, fieldManager_.enemyList_[4].gameObject.transform.position, Quaternion.identity );
		
		fieldManager_.enemyList_[4].SetUnitAlpha( 0.7f );
	}
	
	
	/// <summary>
	/// Fills a player slot's sprites, skill name, max HP and MP cost. The HP text, gauge, die text
	/// and tint are reset only when currentHp is above 0, so a slot set up with a dead unit keeps
	/// its death look.
	/// </summary>
	public void SetPlayerInfo( int index, int generalId, int generalGrade, int generalMaxGrade, int generalClass, int activeSkillId, int currentHp, int maxHp, int spendMp )
	{
		myUnitMaxHp_[index] = maxHp;
		myUnitSlotGradeLayout_[index].spriteName = GlobalScript.GetGradeSlotLayoutString( generalGrade );
		myUnitSlotOutEdge_[index].spriteName = GlobalScript.GetUnitFaceSlotOutEdgeString( generalMaxGrade );
		myUnitSlotFaceIcon_[index].spriteName = GlobalManager.Instance.GetGeneralIconResourceName( generalId );
		myUnitSlotASkillReadyName_[index].text = GlobalManager.Instance.GetActiveSkillName( activeSkillId );
		
		myUnitSpendMp_[index] = spendMp;
		
		myUnitSlotHp_[index].transform.localPosition = myHpPosition_;
		if ( currentHp > 0 ) {
			stringBuilder_.Remove( 0, stringBuilder_.Length );
			myUnitSlotHp_[index].text = stringBuilder_.AppendFormat( "{0}", currentHp ).ToString();
			myUnitHpGage_[index].SetHpUp( currentHp, myUnitMaxHp_[index] );
			
			myUnitSlotDieText_[index].text = string.Empty;
			// White at alpha 0 hides the red death tint that UpdateHp applies.
			colorValue_.r = 1f;
			colorValue_.g = 1f;
			colorValue_.b = 1f;
			colorValue_.a = 0f;
			myUnitSlotHittedBackImage_[index].color = colorValue_;
		}
	}
	
	/// <summary>
	/// Blanks the slot and sets its cost to 0, so OnUpdateMpGageBar skips it. The use button sprite
	/// and cost text are also reset.
	/// </summary>
	public void ClearMyUnitSlot( int index )
	{
		myUnitSlotGradeLayout_[index].spriteName = "Empty";
		myUnitSlotFaceIcon_[index].spriteName = "Empty";
		myUnitSlotASkillReadyName_[index].text = string.Empty;
		myUnitSlotHp_[index].text = string.Empty;
		myUnitSlotDieText_[index].text = string.Empty;
		myUnitSpendMp_[index] = 0;
		
		
		useSkillButtonImage_.spriteName = "skillIcon_b";
		useSkillMpCntText_.text = string.Empty;
	}
	
	public void ClearEnemyUnitSlot( int index )
	{
		enemyUnitSlotGradeLayout_[index].spriteName = "Empty";
		enemyUnitSlotFaceIcon_[index].spriteName = "Empty";
		enemyUnitSlotHp_[index].text = string.Empty;
		enemyUnitSlotDieText_[index].text = string.Empty;
	}
	
	/// <summary>
	/// Removes the die text and red tint from a player slot without changing its HP display.
	/// </summary>
	public void DisableDiePlayerUnitSlot( int index )
	{
		myUnitSlotDieText_[index].text = string.Empty;
		colorValue_.r = 1f;
		colorValue_.g = 1f;
		colorValue_.b = 1f;
		colorValue_.a = 0f;
		myUnitSlotHittedBackImage_[index].color = colorValue_;
	}
	
	/// <summary>
	/// Enemy version of SetPlayerInfo, with no skill name or MP cost. The HP display is reset only
	/// when currentHp is above 0.
	/// </summary>
	public void SetEnemyInfo( int index, int generalId, int generalGrade, int generalMaxGrade, int generalClass, int currentHp, int maxHp )
	{
		enemyUnitMaxHp_[index] = maxHp;
		enemyUnitSlotGradeLayout_[index].spriteName = GlobalScript.GetGradeSlotLayoutString( generalGrade );
		enemyUnitSlotOutEdge_[index].spriteName = GlobalScript.GetUnitFaceSlotOutEdgeString( generalMaxGrade );
		enemyUnitSlotFaceIcon_[index].spriteName = GlobalManager.Instance.GetGeneralIconResourceName( generalId );
		
		enemyUnitSlotHp_[index].transform.localPosition = enemyHpPosition_;
		if ( currentHp > 0 ) {
			stringBuilder_.Remove( 0, stringBuilder_.Length );
			enemyUnitSlotHp_[index].text = stringBuilder_.AppendFormat( "{0}", currentHp ).ToString();
			enemyUnitHpGage_[index].SetHpUp( currentHp, enemyUnitMaxHp_[index] );
			
			enemyUnitSlotDieText_[index].text = string.Empty;
			colorValue_.r = 1f;
			colorValue_.g = 1f;
			colorValue_.b = 1f;
			colorValue_.a = 0f;
			enemyUnitSlotHittedBackImage_[index].color = colorValue_;
		}
		
		
	}
	
	/// <summary>
	/// Removes the die text and red tint from an enemy slot.
	/// </summary>
	public void DisableDieEnemyUnitSlot( int index )
	{
		enemyUnitSlotDieText_[index].text = string.Empty;
		colorValue_.r = 1f;
		colorValue_.g = 1f;
		colorValue_.b = 1f;
		colorValue_.a = 0f;
		enemyUnitSlotHittedBackImage_[index].color = colorValue_;
	}
	
	/// <summary>
	/// Clears the selected flag on every live player unit. The HUD highlights and
	/// selectedUnitSlotIndex_ are left as they are.
	/// </summary>
	public void SetSelectUnitCancel()
	{
		foreach(UnitControl unitControl in fieldManager_.playerList_ ) {
			if ( unitControl != null ) {
				unitControl.bSelected_ = false;
			}
		}
	}
	
	/// <summary>
	/// Shows a number from a pool of 20 damage texts in resourcesManager_. Enemy-side heals
	/// (bPlayer false and bDown false) show nothing.
	/// </summary>
	void CreateDemageText( Vector3 position, bool bPlayer, bool bCritical, int demage, bool bDown, int demageScale )
	{
		if ( !(bPlayer) ) {
			if ( !(bDown) ) {
				return;	
			}
		}
		
		// Same 0.707 projection as elsewhere, raised by 0.02. z is set to 1 instead of 0.
		position.y = position.z * 0.707f;
		position.y += 0.02f;
		position.z = 1f;
		
		DemageTextControl textControl = fieldManager_.unitManager_.resourcesManager_.demageTextEffectForUnits_[fieldManager_.unitManager_.resourcesManager_.demageTextEffectActivateCntForUnit_];
		// Ring counter: after entry 19 is taken, the counter wraps to 0, so the 21st text reuses
		// the first one.
		fieldManager_.unitManager_.resourcesManager_.demageTextEffectActivateCntForUnit_++;
		if ( fieldManager_.unitManager_.resourcesManager_.demageTextEffectActivateCntForUnit_ >= 20 ) {
			fieldManager_.unitManager_.resourcesManager_.demageTextEffectActivateCntForUnit_ = 0;
		}
		
		textControl.myTransform_.position = position;
		
		// A demageScale other than 0, 1 or 2 leaves the scale at zero.
		Vector3 scale = Vector3.zero;
		if ( demageScale == 0 ) {
			scale = smallScale_;
		} else if ( demageScale == 1 ) {
			scale = normalScale_;
		} else if ( demageScale == 2 ) {
			scale = bigScale_;
		}
		textControl.SetDemageText( bPlayer, bCritical, demage, bDown, scale );
	}
	
	/// <summary>
	/// Cancels any pending hide so the box stays up for 2 seconds from this message. Shows the
	/// skill name followed by the activated text.
	/// </summary>
	void SetSkillActivatedMentBoxImmUse( int skillId )
	{
		CancelInvoke( "DisableSkillActivatedMentBox" );
		bShowSkillActivatedMentBox_ = true;
		stringBuilder_.Remove( 0, stringBuilder_.Length );
		skillActivatedMentText_.text = stringBuilder_.AppendFormat( "{0} {1}", GlobalManager.Instance.GetActiveSkillName( skillId ), GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_FIELD_SKILL_ACTIVATED ) ).ToString();
		skillActivatedMentBox_.Play( true );
		Invoke( "DisableSkillActivatedMentBox", 2f );
	}
	
	/// <summary>
	/// Same timing as the method above, with the no-remaining-count text.
	/// </summary>
	void SetSkillActivatedMentNoRemainCnt()
	{
		CancelInvoke( "DisableSkillActivatedMentBox" );
		bShowSkillActivatedMentBox_ = true;
		skillActivatedMentText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_FIELD_SKILL_NO_REMAIN_CNT );

		skillActivatedMentBox_.Play( true );
		Invoke( "DisableSkillActivatedMentBox", 2f );
	}
	
	/// <summary>
	/// Shows the pick-target-position text with no timed hide, so it stays until
	/// DisableSkillActivatedMentBox runs.
	/// </summary>
	void SetSkillActivatedMentBox()
	{
		CancelInvoke( "DisableSkillActivatedMentBox" );
		bShowSkillActivatedMentBox_ = true;
		
		Debug.Log( "SetSkillActivatedMentBox" );
		skillActivatedMentText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_FIELD_SKILL_TARGET_POSITION );
		skillActivatedMentBox_.Play( true );
	}
	
	/// <summary>
	/// Called directly or by name through Invoke. It clears the flag and plays the box tween
	/// backwards.
	/// </summary>
	void DisableSkillActivatedMentBox()
	{
		bShowSkillActivatedMentBox_ = false;
		skillActivatedMentBox_.Play( false );
	}
	
	void DisableSkillBoxCloseWait()
	{
		
	}
	
	void DisableSkillBoxCloseWait2()
	{
		
	}
	
	/// <summary>
	/// Shows the no-target text for 2 seconds. Unlike the methods above, it does not cancel a
	/// pending hide or set bShowSkillActivatedMentBox_.
	/// </summary>
	public void SetMentNoTarget()
	{
		skillActivatedMentText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_FIELD_SKILL_NO_TARGET );
		skillActivatedMentBox_.Play( true );
		Invoke( "DisableSkillActivatedMentBox", 2f );
	}
	
	/// <summary>
	/// Same as SetMentNoTarget, with the target-must-be-in-sight text.
	/// </summary>
	public void SetMentNoSight()
	{
		skillActivatedMentText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_FIELD_SKILL_TARGET_IN_SIGHT );
		skillActivatedMentBox_.Play( true );
		Invoke( "DisableSkillActivatedMentBox", 2f );
	}
	
	/// <summary>
	/// Formats the stage as "current/max", for example 2 and 5 give "2/5", and passes it to the
	/// battle start display.
	/// </summary>
	public void EnableTextEffectBattleStartTween( int currentlevel, int maxLevel )
	{
		stringBuilder_.Remove( 0, stringBuilder_.Length );
		string stageLevel = stringBuilder_.AppendFormat( "{0}/{1}", currentlevel, maxLevel ).ToString();
		
		battleStartControl_.SetBattleStart( stageLevel );
	}
	
	/// <summary>
	/// Same "current/max" text, written to the stage label.
	/// </summary>
	public void SetStageLevel( int currentlevel, int maxLevel )
	{
		stringBuilder_.Remove( 0, stringBuilder_.Length );
		stageLevelText_.text = stringBuilder_.AppendFormat( "{0}/{1}", currentlevel, maxLevel ).ToString();
	}
	
	/// <summary>
	/// Reads the ready flag of the selected slot, so selectedUnitSlotIndex_ must be 0 or higher
	/// when this is called.
	/// </summary>
	public bool IsSkillReady()
	{
		return skillReady_[selectedUnitSlotIndex_];
	}
	
	public void SetMenuUIControl( int currentLevel, int maxLevel, int year, int epId, int stageId )
	{
		menuUIControl_.SetMissionInfoText( currentLevel, maxLevel, year, epId, stageId );
	}

	/// <summary>
	/// Adds a "name + died" line to the player or enemy message list, depending on bPlayer.
	/// </summary>
	public void SetBattleMessageDie( bool bPlayer, string generalName, int grade )
	{
		stringBuilder_.Remove( 0, stringBuilder_.Length );
		string message = stringBuilder_.AppendFormat( "{0} {1}", generalName, GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_BATTLE_MSG_UNIT_DIE ) ).ToString();
		if( bPlayer ) {
			battleMessageControl_.AddPlayerBattleMessage( message );
		} else {
			battleMessageControl_.AddEnemyBattleMessage( message );
		}
	}
	
	public void ResetMessageQue()
	{
		battleMessageControl_.ResetMessageQue();
	}
	
	/// <summary>
	/// Starts the 3-second enemy skill countdown that FixedUpdate steps down once per second, and
	/// shows "3" followed by the ready text right away.
	/// </summary>
	public void SetEnemySkillUseReady()
	{
		bSkillUseReady_ = true;
		skillUseReadyTimer_.Start();
		skillUseReadyTime_ = 3;
		
		stringBuilder_.Remove( 0, stringBuilder_.Length );
		enemyUseSkillReadyText_.text = stringBuilder_.AppendFormat( "{0}{1}", skillUseReadyTime_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE_MESSAGE_ENEMY_SKILL_USE_READY) ).ToString();
	}
	
	/// <summary>
	/// Builds the enemy skill message from two localised pieces around the skill name.
	/// </summary>
	public void SetEnemySkillUse( ActiveSkillInfo skillInfo )
	{
		stringBuilder_.Remove( 0, stringBuilder_.Length );
		string message = stringBuilder_.AppendFormat( "{0} {1} {2}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE_MESSAGE_SKILL_ACTIVATE_1), skillInfo.name_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE_MESSAGE_SKILL_ACTIVATE_2) ).ToString();
		battleMessageControl_.AddEnemyBattleMessage( message );
	}
	
	/// <summary>
	/// Called by name through Invoke 0.3 seconds after UseSkillButton to end the debounce.
	/// </summary>
	void EnableButton()
	{
		bDisableButton_ = false;
	}
	
	/// <summary>
	/// Clears both range flags and hides the slot's in-target marker. FixedUpdate, Reset and the
	/// selection code use it to drop a slot from the preview.
	/// </summary>
	public void DisableInRangeEffect( int index )
	{
		bInSight_[index] = false;
		bSkillInRange_[index] = false;
		skillInTargetEffect_[index].SetActive( false );
	}
	
	/// <summary>
	/// Passes the enemy AI skill leader role to the first later slot holding a live unit that
	/// shares slot 0's nation or sits at index_ 4, and adds 30 to that unit's skill decision timer.
	/// For example, index 1 checks slots 2, 3 and 4 in order. If slot 2 is dead and slot 3 matches,
	/// slot 3 becomes the leader.
	/// </summary>
	public void ChangeEnemySkillLeader( int index )
	{
		for( int i = 0; i < 5; i++ ) {
			// Stops at the end of the five slots, so index 4 checks nothing and the leader index
			// stays unchanged.
			if ( index+1+i >= 5 ) {
				break;
			}
			
			if ( fieldManager_.enemyList_[index+1+i] != null && fieldManager_.enemyList_[index+1+i].unitInfo_.unitNation_ == fieldManager_.enemyList_[0].unitInfo_.unitNation_ && fieldManager_.enemyList_[index+1+i].unitInfo_.troopsPoint_ > 0 ) {
				fieldManager_.unitManager_.enemyAISkillLeaderActivateIndex_ = index + 1 + i;
				fieldManager_.enemyList_[fieldManager_.unitManager_.enemyAISkillLeaderActivateIndex_].aiAgent_.skillDicisionTimer_.AddTime(30f);
				break;
			}
			
			if ( fieldManager_.enemyList_[index+1+i] != null && fieldManager_.enemyList_[index+1+i].index_ == 4 && fieldManager_.enemyList_[index+1+i].unitInfo_.troopsPoint_ > 0 ) {
				fieldManager_.unitManager_.enemyAISkillLeaderActivateIndex_ = index + 1 + i;
				fieldManager_.enemyList_[fieldManager_.unitManager_.enemyAISkillLeaderActivateIndex_].aiAgent_.skillDicisionTimer_.AddTime(30f);
				break;
			}
		}
	}
}
