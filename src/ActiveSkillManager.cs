/*
 * Spawns, times and tracks the effect objects for units' active skills in a battle, for callers
 * that pass a skill's info, the caster's info and the target units, buildings or point. Each
 * Create method instantiates a prefab from activeSkillObject_, fills in the new control
 * component's lifetime, target and effect values, and files the object in one of three lists.
 * ClearActiveSkill destroys everything in those lists, and DestroyActiveSkill or
 * DestroySameActiveSkill end effects on one unit. Damage mostly comes from GetSkillAttackPoint,
 * which weights five copied caster abilities and then adds item, level and world-battle bonuses.
 * Two skills keep running after their Create call: quake damage ticks in FixedUpdate, and punish
 * strikes are spread out with Invoke, both reading fields that the starting call saved.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps per-battle skill state on one GameObject; Start adds its SimpleTimer components to that
/// same GameObject, so the timers live and are destroyed along with it.
/// </summary>
public class ActiveSkillManager :  MonoBehaviour
{
	/// <summary>
	/// Fixed indices into activeSkillObject_. Methods that choose a prefab from
	/// skillInfo.effectType_ index the same array, so the inspector order of that array must agree
	/// with both these constants and the effect types in the skill table, and it must hold at least
	/// 19 entries for index 18.
	/// </summary>
	public const int Object_Active_Skill_Fire = 0; // 불 화살
	public const int Object_Active_Skill_Thunder = 1; // 벼락 소환
	public const int Object_Active_Skill_Rush = 10; // 전방
	public const int Object_Active_Skill_Suicide = 11; // 자폭
	public const int Object_Active_Skill_Confuse = 12; // 혼란
	public const int Object_Active_Skill_Patrol = 13; // 정찰
	public const int Object_Active_Skill_Move = 14; // 신속
	public const int Object_Active_Skill_Trap = 15; // 함정
	public const int Object_Active_Skill_Kill = 16; // 명살
	public const int Object_Active_Skill_DefenseUp = 17; // 보호막
	public const int Object_Active_Skill_Building = 18; // Building

	public const int Rocks_Add_Demage_Factor = 2;
	public const int	Epidemic_Add_Demage_Factor = 2;

	/// <summary>
	/// Effects tied to no side list: move, environment, building, recover and attack objects.
	/// ClearActiveSkill destroys them, but neither Destroy search looks in this list, so they
	/// cannot be ended early per unit.
	/// </summary>
	private List<GameObject>	activeSkillListList_;
	/// <summary>
	/// Defense, build-up and state effects whose target is a player unit; DestroyActiveSkill and
	/// DestroySameActiveSkill search this list when bPlayer is true.
	/// </summary>
	private List<GameObject>	playerActiveSkillList_;
	/// <summary>
	/// Defense, build-up and state effects whose target is an enemy unit, searched when bPlayer is
	/// false.
	/// </summary>
	private List<GameObject>	enemyActiveSkillList_;
	
	public GameFieldManager 	fieldManager_;
	/// <summary>
	/// Prefabs for every skill effect, assigned in the inspector and read by the constants above,
	/// by skillInfo.effectType_ or by the literal indices 0 and 1.
	/// </summary>
	public GameObject[] activeSkillObject_;
	/// <summary>
	/// Camera moved by the quake shake; Awake stores its starting position so each new shake can
	/// begin from rest.
	/// </summary>
	public GameObject	fieldCamera_;
	
	/// <summary>
	/// Elapsed-time source for the MP gauge speed-up state; FixedUpdate ends that state once this
	/// timer reaches mpGageSpeedUpLifeTime_.
	/// </summary>
	public SimpleTimer mpGageSpeedUpTimer_;

	/// <summary>
	/// Two entries each: slot 0 serves a quake cast by the player side, which damages enemyList_,
	/// and slot 1 one cast by the enemy side, which damages playerList_. Start writes entries 0 and
	/// 1, so these inspector arrays must have at least two elements or Start throws.
	/// </summary>
	public SimpleTimer[]		quakeAttackTimer_;
	/// <summary>
	/// Measures how long each side's current quake has been running, compared against
	/// quakeAttackLifeTime_.
	/// </summary>
	public SimpleTimer[]		quakeAttackLifeTimer_;// 지진 타임
	
	private float mpGageSpeedUpLifeTime_;
	/// <summary>
	/// Duration of each side's quake in timer units, capped at 20 by CreateActiveSkillAttackType.
	/// </summary>
	private float[] quakeAttackLifeTime_;
	
	private bool bMpGageSpeedUpState_;
	/// <summary>
	/// True while a side's quake should keep dealing damage; FixedUpdate clears it when the life
	/// timer passes the life time.
	/// </summary>
	private bool[] bQuakeAttackState_; 
	
	/// <summary>
	/// Damage each living opposing unit takes on every quake tick, stored when the quake is cast.
	/// </summary>
	private int[]	quakeAttackPoint_;
	
	/// <summary>
	/// Targets saved by CreateActiveSkillAttackTypePunish; each delayed strike takes the entry at
	/// the matching index below and then advances that index by one.
	/// </summary>
	private List<UnitControl>	playerUsePunishUnitList_;
	private List<UnitControl>	enemyUsePunishUnitList_;
	private int						playerUsePunishUnitIndex_;
	private int						enemyUsePunishUnitIndex_;
	/// <summary>
	/// Damage saved per side for every punish strike of the current cast.
	/// </summary>
	private int						playerUsePunishUnitAttackPoint_;
	private int						enemyUsePunishUnitAttackPoint_;
	/// <summary>
	/// Slot in playerList_ whose skill attack factors raise each player punish strike; the enemy
	/// slot is set to 0 and never read here.
	/// </summary>
	private int						playerUsePunishSlotIndex_;
	private int						enemyUsePunishSlotIndex_;
	
	/// <summary>
	/// Rest position of the field camera, captured in Awake.
	/// </summary>
	private Vector3	cameraOriginPos_;
	
	/// <summary>
	/// Skill, level and caster ability saved for the delayed punish strikes. Player and enemy casts
	/// share these three fields, and each strike reads them when it runs rather than when it was
	/// scheduled, so a later punish cast changes strikes still pending from an earlier one.
	/// </summary>
	private int		skillLevel_;
	private ActiveSkillInfo skillInfo_;
	private int		abilityJi_;
	
	/// <summary>
	/// Awake runs before Start and before any skill can be cast, so the saved camera position is
	/// the untouched rest position.
	/// </summary>
	void Awake()
	{
		cameraOriginPos_ = fieldCamera_.transform.position;
	}

	/// <summary>
	/// Creates the lists, resets the punish and quake state and adds the timers. Create methods,
	/// ClearActiveSkill and FixedUpdate all use what is built here, so none of them may run before
	/// Start.
	/// </summary>
	void Start ()
	{
		activeSkillListList_ = new List<GameObject>();
		playerActiveSkillList_ = new List<GameObject>();
		enemyActiveSkillList_ = new List<GameObject>();
		
		playerUsePunishUnitIndex_ = 0;
		enemyUsePunishUnitIndex_ = 0;
		
		playerUsePunishUnitAttackPoint_ = 0;
		enemyUsePunishUnitAttackPoint_ = 0;
		
		playerUsePunishSlotIndex_ = 0;
		enemyUsePunishSlotIndex_ = 0;
		
		quakeAttackLifeTime_ = new float[2];
		bQuakeAttackState_ = new bool[2];
		quakeAttackPoint_ = new int[2];
		
		for(int i=0; i < 2; i++)
		{
			// The hit timer starts counting right away, and casting a quake does not restart it,
			// so if more than Active_Skill_Hit_Time has already passed, the first damage tick of a
			// new quake comes on its first FixedUpdate.
			quakeAttackTimer_[i] = gameObject.AddComponent<SimpleTimer>();
			quakeAttackTimer_[i].Start();
			
			// Life timers are added but not started; CreateActiveSkillAttackType starts one when a
			// quake begins.
			quakeAttackLifeTimer_[i] = gameObject.AddComponent<SimpleTimer>();
			
			quakeAttackLifeTime_[i] = 0.0f;
			bQuakeAttackState_[i] = false;
			
			quakeAttackPoint_[i] = 0;
		}
		

		
		// Added last and not started here; the speed-up state check in FixedUpdate reads it.
		mpGageSpeedUpTimer_ =  gameObject.AddComponent<SimpleTimer>();
	}
	
	/// <summary>
	/// Does nothing until the field manager reports the battle started. After that it ends the MP
	/// speed-up state when its time is up and runs each side's quake: once the life timer passes
	/// the quake's life time the flag clears, otherwise every Active_Skill_Hit_Time the hit timer
	/// restarts and each living opposing unit takes the stored damage. FixedUpdate runs at a fixed
	/// rate, so ticks are checked at that rate and not per rendered frame.
	/// </summary>
	void 	FixedUpdate()
	{
		if(fieldManager_.bStart_ == false)
			return;
		
		if(bMpGageSpeedUpState_ == true)
		{
			if (mpGageSpeedUpTimer_.GetCurrentTime() >= mpGageSpeedUpLifeTime_)
			{
				bMpGageSpeedUpState_ = false;
			}
		}
		
		// Player-cast quake hitting enemyList_. The life check uses strictly greater, so a quake
		// with a life time of 5 still ticks when exactly 5 has elapsed and stops on the first
		// check after that.
		if(bQuakeAttackState_[0] == true)
		{
			if (quakeAttackLifeTimer_[0].GetCurrentTime() > quakeAttackLifeTime_[0])
			{
				bQuakeAttackState_[0] = false;
			}
			else
			{
				if(quakeAttackTimer_[0].GetCurrentTime() >= GlobalScript.Active_Skill_Hit_Time)
				{
					// Restarting here measures the next interval from this tick, so time past the
					// threshold is not carried over and tick spacing can only stretch, never
					// shrink.
					quakeAttackTimer_[0].Start ();
					
					for(int i=0; i < fieldManager_.enemyList_.Count; i++)
					{
						UnitControl 	enemy = fieldManager_.enemyList_[i];
						
						// Null entries and units with no troops left are skipped, so destroyed or
						// defeated units take no further quake damage.
						if(enemy == null)
							continue;
						
						if(enemy.unitInfo_.troopsPoint_ <= 0)
							continue;
						
						enemy.HitActiveSkillDamage(quakeAttackPoint_[0], false);
					}
				}
			}
		}
		
		// Enemy-cast quake: the same steps against playerList_ using slot 1.
		if(bQuakeAttackState_[1] == true)
		{
			if (quakeAttackLifeTimer_[1].GetCurrentTime() > quakeAttackLifeTime_[1])
			{
				bQuakeAttackState_[1] = false;
			}
			else
			{
				if(quakeAttackTimer_[1].GetCurrentTime() >= GlobalScript.Active_Skill_Hit_Time)
				{
					quakeAttackTimer_[1].Start ();
					
					for(int i=0; i < fieldManager_.playerList_.Count; i++)
					{
						UnitControl 	player = fieldManager_.playerList_[i];
						
						if(player == null)
							continue;
						
						if(player.unitInfo_.troopsPoint_ <= 0)
							continue;
						
						player.HitActiveSkillDamage(quakeAttackPoint_[1], false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Tears down every spawned effect. DestroyImmediate removes each object at once instead of at
	/// the end of the frame, so code that runs right after this call no longer finds effects from
	/// the old battle.
	/// </summary>
	public void 	ClearActiveSkill()
	{
		for(int i=0; i < activeSkillListList_.Count; i++)
		{
			GameObject obj = activeSkillListList_[i];
			
			if (obj != null) 
			{  
				DestroyImmediate(obj); 
				// Slots are nulled before the final Clear. Objects Unity has already destroyed
				// elsewhere compare equal to null, so they are skipped rather than destroyed
				// twice.
				activeSkillListList_[i] = null;
			} 
		}
		
		for(int i=0; i < playerActiveSkillList_.Count; i++)
		{
			GameObject obj = playerActiveSkillList_[i];
			
			if (obj != null) 
			{  
				DestroyImmediate(obj); 
				playerActiveSkillList_[i] = null;
			} 
		}
		
		for(int i=0; i < enemyActiveSkillList_.Count; i++)
		{
			GameObject obj = enemyActiveSkillList_[i];
			
			if (obj != null) 
			{  
				DestroyImmediate(obj); 
				enemyActiveSkillList_[i] = null;
			} 
		}
		
		activeSkillListList_.Clear();
		
		playerActiveSkillList_.Clear();
		enemyActiveSkillList_.Clear();
		
		// Zeroing the life times makes a quake still flagged active end at its next FixedUpdate
		// check, as soon as its life timer reads above zero.
		quakeAttackLifeTime_[0] = 0.0f;
		quakeAttackLifeTime_[1] = 0.0f;
		
		// iTween.Stop with no arguments stops every running iTween, which ends a quake camera
		// shake still in progress.
		iTween.Stop();
	}

	/// <summary>
	/// Ends every effect of one tag on the unit whose index_ equals index, searching only the side
	/// list chosen by bPlayer. Three tags are handled; an object whose tag matches any other string
	/// is left alone. Objects stay in the list, and ending each one is left to OnDestroyActiveSkill
	/// on its control.
	/// </summary>
	public void 	DestroyActiveSkill(bool bPlayer, string skillType, int index)
	{
		if(bPlayer == true)
		{
			for(int i=0; i < playerActiveSkillList_.Count; i++)
			{
				GameObject obj = playerActiveSkillList_[i];
				
				if (obj != null) 
				{  
					// The tag check comes first so only objects of the requested kind are asked
					// for that kind's control component; a defense object is never asked for a
					// state control.
					if(obj.CompareTag(skillType))
					{
						// Each tag maps to its own control type, and the unit is identified
						// through the UnitControl on the control's target object.
						if(skillType == "SkillDefenseUpType")
						{
							ASkillDefenseControl skillDefenseControlScript =  obj.GetComponent<ASkillDefenseControl>();
							
							if(skillDefenseControlScript.targetUnit_.GetComponent<UnitControl>().index_ == index)
							{
								skillDefenseControlScript.OnDestroyActiveSkill();
								
								Debug.Log ("OnDestroyActiveSkill !!!!");
							}
						}
						else if(skillType == "SkillBuildUpType")
						{
							ASkillBuildUpControl skillBuildUpControlScript =  obj.GetComponent<ASkillBuildUpControl>();
							
							if(skillBuildUpControlScript.targetUnit_.GetComponent<UnitControl>().index_ == index)
							{
								skillBuildUpControlScript.OnDestroyActiveSkill();
								
								Debug.Log ("OnDestroyActiveSkill !!!!");
							}
						}
						else if(skillType == "SkillStateType")
						{
							ASkillStateControl skillStateControlScript =  obj.GetComponent<ASkillStateControl>();
							
							if(skillStateControlScript.targetUnit_.GetComponent<UnitControl>().index_ == index)
							{
								skillStateControlScript.OnDestroyActiveSkill();
								
								Debug.Log ("OnDestroyActiveSkill !!!!");
							}
						}
					}
				}
			}
		}
		else
		{
			// Enemy side: the same search over enemyActiveSkillList_.
			for(int i=0; i < enemyActiveSkillList_.Count; i++)
			{
				GameObject obj = enemyActiveSkillList_[i];
				
				if (obj != null) 
				{  
					if(obj.CompareTag(skillType))
					{
						if(skillType == "SkillDefenseUpType")
						{
							ASkillDefenseControl skillDefenseControlScript =  obj.GetComponent<ASkillDefenseControl>();
							
							if(skillDefenseControlScript.targetUnit_.GetComponent<UnitControl>().index_ == index)
							{
								skillDefenseControlScript.OnDestroyActiveSkill();
							}
						}
						else if(skillType == "SkillBuildUpType")
						{
							ASkillBuildUpControl skillBuildUpControlScript =  obj.GetComponent<ASkillBuildUpControl>();
							
							if(skillBuildUpControlScript.targetUnit_.GetComponent<UnitControl>().index_ == index)
							{
								skillBuildUpControlScript.OnDestroyActiveSkill();
								
								Debug.Log ("OnDestroyActiveSkill !!!!");
							}
						}
						else if(skillType == "SkillStateType")
						{
							ASkillStateControl skillStateControlScript =  obj.GetComponent<ASkillStateControl>();
							
							if(skillStateControlScript.targetUnit_.GetComponent<UnitControl>().index_ == index)
							{
								skillStateControlScript.OnDestroyActiveSkill();
								
								Debug.Log ("OnDestroyActiveSkill !!!!");
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Like DestroyActiveSkill but also requires skillId_ to match, so it ends only an earlier cast
	/// of the same skill on that unit. The defense, build-up and state Create methods call it
	/// before spawning, which makes a recast replace the old effect instead of stacking, while
	/// effects of other skills on the unit stay.
	/// </summary>
	public void 	DestroySameActiveSkill(bool bPlayer, string skillType, int index, int skillId)
	{
		if(bPlayer == true)
		{
			for(int i=0; i < playerActiveSkillList_.Count; i++)
			{
				GameObject obj = playerActiveSkillList_[i];
				
				if (obj != null) 
				{  
					if(obj.CompareTag(skillType))
					{
						if(skillType == "SkillDefenseUpType")
						{
							ASkillDefenseControl skillDefenseControlScript =  obj.GetComponent<ASkillDefenseControl>();
							
							if(skillDefenseControlScript.targetUnit_.GetComponent<UnitControl>().index_ == index && skillDefenseControlScript.skillId_ == skillId)
							{
								skillDefenseControlScript.OnDestroyActiveSkill();
								
								Debug.Log ("OnDestroyActiveSkill !!!!");
							}
						}
						else if(skillType == "SkillBuildUpType")
						{
							ASkillBuildUpControl skillBuildUpControlScript =  obj.GetComponent<ASkillBuildUpControl>();
							
							if(skillBuildUpControlScript.targetUnit_.GetComponent<UnitControl>().index_ == index && skillBuildUpControlScript.skillId_ == skillId)
							{
								skillBuildUpControlScript.OnDestroyActiveSkill();
								
								Debug.Log ("OnDestroyActiveSkill !!!!");
							}
						}
						else if(skillType == "SkillStateType")
						{
							ASkillStateControl skillStateControlScript =  obj.GetComponent<ASkillStateControl>();
							
							if(skillStateControlScript.targetUnit_.GetComponent<UnitControl>().index_ == index && skillStateControlScript.skillId_ == skillId)
							{
								skillStateControlScript.OnDestroyActiveSkill();
								
								Debug.Log ("OnDestroyActiveSkill !!!!");
							}
						}
					}
				}
			}
		}
		else
		{
			// Enemy side: the same search with the extra skill id check over
			// enemyActiveSkillList_.
			for(int i=0; i < enemyActiveSkillList_.Count; i++)
			{
				GameObject obj = enemyActiveSkillList_[i];
				
				if (obj != null) 
				{  
					if(obj.CompareTag(skillType))
					{
						if(skillType == "SkillDefenseUpType")
						{
							ASkillDefenseControl skillDefenseControlScript =  obj.GetComponent<ASkillDefenseControl>();
							
							if(skillDefenseControlScript.targetUnit_.GetComponent<UnitControl>().index_ == index && skillDefenseControlScript.skillId_ == skillId)
							{
								skillDefenseControlScript.OnDestroyActiveSkill();
							}
						}
						else if(skillType == "SkillBuildUpType")
						{
							ASkillBuildUpControl skillBuildUpControlScript =  obj.GetComponent<ASkillBuildUpControl>();
							
							if(skillBuildUpControlScript.targetUnit_.GetComponent<UnitControl>().index_ == index && skillBuildUpControlScript.skillId_ == skillId)
							{
								skillBuildUpControlScript.OnDestroyActiveSkill();
								
								Debug.Log ("OnDestroyActiveSkill !!!!");
							}
						}
						else if(skillType == "SkillStateType")
						{
							ASkillStateControl skillStateControlScript =  obj.GetComponent<ASkillStateControl>();
							
							if(skillStateControlScript.targetUnit_.GetComponent<UnitControl>().index_ == index && skillStateControlScript.skillId_ == skillId)
							{
								skillStateControlScript.OnDestroyActiveSkill();
								
								Debug.Log ("OnDestroyActiveSkill !!!!");
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Spawns one move effect per unit in unitList at that unit's position, sets its duration and
	/// then its kind. Move 1 ids add cloaking and extra time; move 2 and move 3 ids add a speed-up
	/// whose size depends on skillScale_; other ids get a timed effect with no mode switched on.
	/// </summary>
	public void		CreateActiveSkillMoveType(ActiveSkillInfo skillInfo, UnitInfo unitInfo, List<UnitControl>	unitList)
	{
		// Five consecutive ability values starting at Ability_Leadership. A timeType_ of 1 to 5
		// picks entry 0 to 4 for the duration formula, and GetSkillAttackPoint takes all five in
		// this order; the other Create methods build the same array.
		int[] ability_new = new int[5];
		
		for(int i=0; i < 5; i++)
		{
			ability_new[i] = unitInfo.totalAbility_[GlobalScript.Ability_Leadership + i];
		}
		
		// Every move skill uses the same prefab, whatever its effectType_.
		int objectIndex = Object_Active_Skill_Move;
		
		for(int i=0; i < unitList.Count; i++)
		{
			GameObject activeSkillObj = (GameObject)Instantiate(activeSkillObject_[objectIndex]);
			
			ASkillMoveControl skillMoveControlScript = activeSkillObj.GetComponent<ASkillMoveControl>();
	
			skillMoveControlScript.targetUnit_ = unitList[i].gameObject;
			
			activeSkillObj.transform.position = unitList[i].myTransform_.position;
			
			// timeType_ 0 uses the table duration from GetActiveSkillLifeTime as is, with no
			// clamp. Otherwise the chosen ability is divided by that value and clamped to 1.1 to
			// 20: an ability of 80 over 10 gives 8 and stays 8, 300 over 10 gives 30 and becomes
			// 20, and 5 over 10 falls below 1.1 and becomes 1.1.
			if(skillInfo.timeType_ == 0)
			{
				skillMoveControlScript.lifeTime_ = GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitInfo.activeSkillLevel_);
			}
			else
			{
				skillMoveControlScript.lifeTime_ = ability_new[skillInfo.timeType_ -1] / GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitInfo.activeSkillLevel_);
			
				if(skillMoveControlScript.lifeTime_ <= 1.1f)
					skillMoveControlScript.lifeTime_ = 1.1f;
			
				if(skillMoveControlScript.lifeTime_ >= 20.0f)
					skillMoveControlScript.lifeTime_ = 20.0f;
			}

			
			if(skillInfo.id_ == GlobalScript.Active_Skill_Move_1_Special ||
				skillInfo.id_ == GlobalScript.Active_Skill_Move_1_Big || 
				skillInfo.id_ == GlobalScript.Active_Skill_Move_1_Medium ||
				skillInfo.id_ == GlobalScript.Active_Skill_Move_1_Small)
			{
				// Added after the clamp, so a move 1 duration from the ability formula ends
				// between 8.1 and 27.
				skillMoveControlScript.lifeTime_ += 7.0f;
				skillMoveControlScript.EnableSkillMoveCloaking();
				
				Debug.Log ("skillMoveControlScript.lifeTime_ : " + skillMoveControlScript.lifeTime_);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Move_2_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Move_2_Big || 
					skillInfo.id_ == GlobalScript.Active_Skill_Move_2_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Move_2_Small)
			{
				// skillScale_ 3, 2, 1 and 0 give 3.0, 2.5, 2.0 and 1.5; any other scale leaves 0,
				// and that 0 is still passed to EnableSkillMoveSpeedUp.
				float speedFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					speedFactor = 3.0f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					speedFactor = 2.5f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					speedFactor = 2.0f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					speedFactor = 1.5f;
				}
				skillMoveControlScript.EnableSkillMoveSpeedUp(speedFactor);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Move_3_Special ||  
					skillInfo.id_ == GlobalScript.Active_Skill_Move_3_Big || 
					skillInfo.id_ == GlobalScript.Active_Skill_Move_3_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Move_3_Small)
			{
				// Move 3 uses the same scale table and the same speed-up call as move 2.
				float speedFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					speedFactor = 3.0f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					speedFactor = 2.5f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					speedFactor = 2.0f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					speedFactor = 1.5f;
				}
				skillMoveControlScript.EnableSkillMoveSpeedUp(speedFactor);
			}
			
			// Move effects go to the shared list, so ClearActiveSkill removes them but the
			// per-unit Destroy searches do not.
			activeSkillListList_.Add(activeSkillObj);
		}
	}
	
	/// <summary>
	/// Spawns a single patrol-prefab effect at a fixed point near the field origin, tied to no
	/// unit, and gives it a duration by the same timeType_ rule and 1.1 to 20 clamp as the move
	/// effect.
	/// </summary>
	public void		CreateActiveSkillEnvironment(	ActiveSkillInfo skillInfo, UnitInfo unitInfo)
	{
		Vector3	spawnPosition;
		
		int[] ability_new = new int[5];
		
		for(int i=0; i < 5; i++)
		{
			ability_new[i] = unitInfo.totalAbility_[GlobalScript.Ability_Leadership + i];
		}
		
		GameObject activeSkillObj = (GameObject)Instantiate(activeSkillObject_[Object_Active_Skill_Patrol]);
		
		activeSkillListList_.Add(activeSkillObj);
		
		ASkillEnvironmentControl skillEnvironmentControlScript = activeSkillObj.GetComponent<ASkillEnvironmentControl>();
  
		// The position is fixed and does not depend on the caster or on any target.
		spawnPosition= new Vector3(0.0f, 0.1f, 0.0f);
        activeSkillObj.transform.position = spawnPosition;
		
		if(skillInfo.timeType_ == 0)
		{
			skillEnvironmentControlScript.lifeTime_ = GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitInfo.activeSkillLevel_);
		}
		else
		{
			skillEnvironmentControlScript.lifeTime_ = ability_new[skillInfo.timeType_ -1] / GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitInfo.activeSkillLevel_);

			if(skillEnvironmentControlScript.lifeTime_ <= 1.1f)
				skillEnvironmentControlScript.lifeTime_ = 1.1f;
			
			if(skillEnvironmentControlScript.lifeTime_ >= 20.0f)
				skillEnvironmentControlScript.lifeTime_ = 20.0f;
		}
	}
	
	/// <summary>
	/// Finds the caster side's base building with HP left, plays the defense-up prefab on it with a
	/// fixed lifetime of 2 and passes a heal factor to the building. The factor is a base that
	/// rises from Small to Special plus the level bonus: a Medium id with a level bonus of 0.05
	/// gives 0.5 + 0.05 = 0.55.
	/// </summary>
	public void		CreateActiveSkillEnvironmentBuildingHeal(	ActiveSkillInfo skillInfo, UnitInfo unitInfo, bool bPlayer)
	{
		BuildingControl 	buildingControl = null;
		
		if(bPlayer == true)
		{
			for(int i=0; i < fieldManager_.playerBuildingList_.Count; ++i)
			{
				buildingControl = fieldManager_.playerBuildingList_[i];
				
				// The loop stops at the first base building whose HP is above zero.
				if(buildingControl.buildingType_ == GlobalScript.BUILDING_TYPE_Base && buildingControl.buildingHP_ > 0)
					break;
			}
		}
		else
		{
			for(int i=0; i < fieldManager_.enemyBuildingList_.Count; ++i)
			{
				buildingControl = fieldManager_.enemyBuildingList_[i];
				
				if(buildingControl.buildingType_ == GlobalScript.BUILDING_TYPE_Base && buildingControl.buildingHP_ > 0)
					break;
			}
		}
		
		// Returns without spawning anything when the side's building list is empty.
		if(buildingControl == null)
			return;
		
		int[] ability_new = new int[5];
		
		for(int i=0; i < 5; i++)
		{
			ability_new[i] = unitInfo.totalAbility_[GlobalScript.Ability_Leadership + i];
		}
		
		GameObject activeSkillObj = (GameObject)Instantiate(activeSkillObject_[Object_Active_Skill_DefenseUp]);
		
		activeSkillListList_.Add(activeSkillObj);
		
		ASkillDefenseControl skillDefenseControlScript = activeSkillObj.GetComponent<ASkillDefenseControl>();
		
		// Fixed short lifetime; the heal itself is applied at once below through SetBuildingHpAdd,
		// not over this lifetime.
		skillDefenseControlScript.lifeTime_ = 2.0f;
		
		// targetUnit_ is left null here, unlike the supply version; the effect is placed on the
		// building by position only.
		skillDefenseControlScript.targetUnit_ = null;
	
		
		float hpFactor = 0.0f;
		
		if(skillInfo.id_ == GlobalScript.Active_Skill_Environment_2_Special)
		{
			// levelEffectValueList_ is indexed by level minus one, so level 1 reads entry 0 and
			// activeSkillLevel_ must be at least 1 when this runs.
			hpFactor = 0.8f + skillInfo.levelEffectValueList_[unitInfo.activeSkillLevel_ -1];
		}
		else if(skillInfo.id_ == GlobalScript.Active_Skill_Environment_2_Big)
		{
			hpFactor = 0.65f + skillInfo.levelEffectValueList_[unitInfo.activeSkillLevel_ -1];
		}
		else if(skillInfo.id_ == GlobalScript.Active_Skill_Environment_2_Medium)
		{
			hpFactor = 0.5f + skillInfo.levelEffectValueList_[unitInfo.activeSkillLevel_ -1];
		}
		else if(skillInfo.id_ == GlobalScript.Active_Skill_Environment_2_Small)
		{
			hpFactor = 0.35f + skillInfo.levelEffectValueList_[unitInfo.activeSkillLevel_ -1];
		}
		
		// An id outside the four listed leaves hpFactor at 0, and SetBuildingHpAdd is still called
		// with it.
		buildingControl.SetBuildingHpAdd(hpFactor);
		activeSkillObj.transform.position = buildingControl.myTransform_.position;
	}
	
	/// <summary>
	/// Uses the same base-building search as the heal method, then shows the defense-up prefab on
	/// that base for a lifetime of 2 with the building as its target and calls
	/// SetBuildingSupplyReset. Nothing here depends on the caster's abilities, the skill level or
	/// the skill id.
	/// </summary>
	public void		CreateActiveSkillEnvironmentBuildingSupply(	ActiveSkillInfo skillInfo, bool bPlayer)
	{
		BuildingControl 	buildingControl = null;
		
		if(bPlayer == true)
		{
			for(int i=0; i < fieldManager_.playerBuildingList_.Count; ++i)
			{
				buildingControl = fieldManager_.playerBuildingList_[i];
				
				if(buildingControl.buildingType_ == GlobalScript.BUILDING_TYPE_Base && buildingControl.buildingHP_ > 0)
					break;
			}
		}
		else
		{
			for(int i=0; i < fieldManager_.enemyBuildingList_.Count; ++i)
			{
				buildingControl = fieldManager_.enemyBuildingList_[i];
				
				if(buildingControl.buildingType_ == GlobalScript.BUILDING_TYPE_Base && buildingControl.buildingHP_ > 0)
					break;
			}
		}
		
		if(buildingControl == null)
			return;
		
		GameObject activeSkillObj = (GameObject)Instantiate(activeSkillObject_[Object_Active_Skill_DefenseUp]);
		
		activeSkillListList_.Add(activeSkillObj);
		
		ASkillDefenseControl skillDefenseControlScript = activeSkillObj.GetComponent<ASkillDefenseControl>();
		
		skillDefenseControlScript.lifeTime_ = 2.0f;
		
		skillDefenseControlScript.targetUnit_ = buildingControl.gameObject;
		
		buildingControl.SetBuildingSupplyReset();

		activeSkillObj.transform.position = buildingControl.myTransform_.position;
	}
	/// <summary>
	/// Puts a building-prefab environment effect on the caster side's living base and switches on
	/// its no-damage mode. With a non-zero timeType_, the ability-based duration is first raised by
	/// the side's third internal-affairs value times 0.005 and then clamped: a base of 8 with a
	/// value of 20 becomes 8 + 8 × 0.1 = 8.8.
	/// </summary>
	public void		CreateActiveSkillEnvironmentBuildingNoDemage(ActiveSkillInfo skillInfo, UnitInfo unitInfo, bool bPlayer)
	{
		int[] ability_new = new int[5];
		
		for(int i=0; i < 5; i++)
		{
			ability_new[i] = unitInfo.totalAbility_[GlobalScript.Ability_Leadership + i];
		}
		
		BuildingControl 	buildingControl = null;
		
		if(bPlayer == true)
		{
			for(int i=0; i < fieldManager_.playerBuildingList_.Count; ++i)
			{
				buildingControl = fieldManager_.playerBuildingList_[i];
				
				if(buildingControl.buildingType_ == GlobalScript.BUILDING_TYPE_Base && buildingControl.buildingHP_ > 0)
					break;
			}
		}
		else
		{
			for(int i=0; i < fieldManager_.enemyBuildingList_.Count; ++i)
			{
				buildingControl = fieldManager_.enemyBuildingList_[i];
				
				if(buildingControl.buildingType_ == GlobalScript.BUILDING_TYPE_Base && buildingControl.buildingHP_ > 0)
					break;
			}
		}
		
		if(buildingControl == null)
			return;
		
		GameObject activeSkillObj = (GameObject)Instantiate(activeSkillObject_[Object_Active_Skill_Building]);
		
		activeSkillListList_.Add(activeSkillObj);
		
		ASkillEnvironmentControl skillEnvironmentControlScript = activeSkillObj.GetComponent<ASkillEnvironmentControl>();
		
		if(skillInfo.timeType_ == 0)
		{
			skillEnvironmentControlScript.lifeTime_ = GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitInfo.activeSkillLevel_);
		}
		else
		{
			skillEnvironmentControlScript.lifeTime_ = ability_new[skillInfo.timeType_ -1] / GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitInfo.activeSkillLevel_);
		
			// bPlayer chooses which internal-affairs table applies: the world info for the player
			// side, the enemy world info otherwise.
			if(bPlayer == true)
			{
				skillEnvironmentControlScript.lifeTime_ += skillEnvironmentControlScript.lifeTime_ * GlobalManager.Instance.worldInternalAffairsInfo_g.internalAffairs_[2] * 0.005f;
			}
			else
			{
				skillEnvironmentControlScript.lifeTime_ += skillEnvironmentControlScript.lifeTime_ * GlobalManager.Instance.worldEnemyInternalAffairsInfo_g.internalAffairs_[2] * 0.005f;
			}
	
			
			if(skillEnvironmentControlScript.lifeTime_ <= 1.1f)
				skillEnvironmentControlScript.lifeTime_ = 1.1f;
			
			if(skillEnvironmentControlScript.lifeTime_ >= 20.0f)
				skillEnvironmentControlScript.lifeTime_ = 20.0f;
		}
		
		// The building, not a unit, becomes the effect's target, so the no-damage mode follows
		// that building.
		skillEnvironmentControlScript.targetUnit_ = buildingControl.gameObject;
		
		skillEnvironmentControlScript.EnableSkillNoDemage();

		activeSkillObj.transform.position = buildingControl.myTransform_.position;
	}
	
	/// <summary>
	/// For each target unit, removes an earlier cast of the same skill, spawns a defense-up effect,
	/// links the unit to it through activeSkillDefenseControl_ and switches on one protection mode
	/// picked by the skill id group. Groups 9 and 10 share the skill-block mode and groups 11 and
	/// 12 the long skill-block mode; an id in no group gets a timed effect with no mode switched
	/// on.
	/// </summary>
	public void		CreateActiveSkillDefenseType(	ActiveSkillInfo skillInfo,  UnitInfo unitInfo, List<UnitControl> 	unitList)
	{
		int[] ability_new = new int[5];
		
		for(int i=0; i < 5; i++)
		{
			ability_new[i] = unitInfo.totalAbility_[GlobalScript.Ability_Leadership + i];
		}
		
		Debug.Log ("CreateActiveSkillDefenseType unitList.Count : " + unitList.Count);
		
		for(int i=0; i < unitList.Count; i++)
		{
			// Runs before the new object is in the side list and before its skillId_ is set;
			// called afterwards, the search would match the effect just created and end it too.
			DestroySameActiveSkill(unitList[i].bPlayer_, "SkillDefenseUpType", unitList[i].index_, skillInfo.id_);
			
			GameObject activeSkillObj = (GameObject)Instantiate(activeSkillObject_[Object_Active_Skill_DefenseUp]);
			
			ASkillDefenseControl skillDefenseControlScript = activeSkillObj.GetComponent<ASkillDefenseControl>();
			
			skillDefenseControlScript.skillId_ = skillInfo.id_;
			skillDefenseControlScript.targetUnit_ = unitList[i].gameObject;
			
			// The unit keeps a reference to its newest defense control only; effects from other
			// defense skills on it stay in the side list and keep running.
			unitList[i].activeSkillDefenseControl_ = skillDefenseControlScript;
			
			if(skillInfo.timeType_ == 0)
			{
				skillDefenseControlScript.lifeTime_ = GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitInfo.activeSkillLevel_);
			}
			else
			{
				// Same ability-over-table duration and 1.1 to 20 clamp as the move effect, with no
				// internal-affairs bonus.
				skillDefenseControlScript.lifeTime_ = ability_new[skillInfo.timeType_ -1] / GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitInfo.activeSkillLevel_);
			
				if(skillDefenseControlScript.lifeTime_ <= 1.1f)
					skillDefenseControlScript.lifeTime_ = 1.1f;
				
				if(skillDefenseControlScript.lifeTime_ >= 20.0f)
					skillDefenseControlScript.lifeTime_ = 20.0f;
			}
			
			Debug.Log ("skillDefenseControlScript.lifeTime_ : " + skillDefenseControlScript.lifeTime_);
			
			// Groups 1 to 5 each guard against one troop type, 6 and 7 against melee or ranged
			// damage, and 8 against all damage, going by the names of the methods they call.
			if(skillInfo.id_ == GlobalScript.Active_Skill_Defense_1_Special ||
				skillInfo.id_ == GlobalScript.Active_Skill_Defense_1_Big ||
				skillInfo.id_ == GlobalScript.Active_Skill_Defense_1_Medium ||
				skillInfo.id_ == GlobalScript.Active_Skill_Defense_1_Small)
			{
				skillDefenseControlScript.EnableSkillDefenseSoldierTypeNoDemage();
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Defense_2_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_2_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_2_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_2_Small)
			{
				skillDefenseControlScript.EnableSkillDefenseCavalryTypeNoDemage();
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Defense_3_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_3_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_3_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_3_Small)
			{
				skillDefenseControlScript.EnableSkillDefenseArcherTypeNoDemage();
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Defense_4_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_4_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_4_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_4_Small)
			{
				skillDefenseControlScript.EnableSkillDefenseChocoTypeNoDemage();
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Defense_5_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_5_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_5_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_5_Small)
			{
				skillDefenseControlScript.EnableSkillDefenseSiegeTypeNoDemage();
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Defense_6_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_6_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_6_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_6_Small)
			{
				skillDefenseControlScript.EnableSkillDefenseMeleNoDemage();
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Defense_7_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_7_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_7_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_7_Small)
			{
				skillDefenseControlScript.EnableSkillDefenseRangeNoDemage();
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Defense_8_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_8_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_8_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_8_Small)
			{
				skillDefenseControlScript.EnableSkillDefenseAllNoDemage();
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Defense_9_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_9_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_9_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_9_Small ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_10_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_10_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_10_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_10_Small)
			{
				skillDefenseControlScript.EnableSkillDefenseBlockSkill();
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Defense_11_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_11_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_11_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_11_Small ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_12_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_12_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_12_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Defense_12_Small)
			{
				skillDefenseControlScript.EnableSkillDefenseBlockSkillLongTime();
			}
			
			activeSkillObj.transform.position = unitList[i].myTransform_.position;
			
			// The list follows the target's bPlayer_, not the caster's side, which is the side
			// DestroyActiveSkill must later be told to search.
			if(unitList[i].bPlayer_)
			{
				playerActiveSkillList_.Add(activeSkillObj);
			}
			else
			{
				enemyActiveSkillList_.Add(activeSkillObj);
			}
		}
	}
	
	/// <summary>
	/// Returns false and spawns nothing for an empty list; otherwise spawns the effectType_ prefab
	/// on each unit, sets a heal or state-clear mode and returns true. For groups 3 to 8 the heal
	/// fraction is a per-scale base, plus the level bonus when skillType_ is 4, plus ability5
	/// divided by 600, capped at 1.0. Groups 9 to 11 pass their fraction to both the resurrection
	/// call and the recover call.
	/// </summary>
	public bool 		CreateActiveSkillRecoverType(	ActiveSkillInfo skillInfo, int skillLevel, int ability5, List<UnitControl> 	unitList)
	{		
		if(unitList.Count <= 0)
			return false;
		
		// Clamped so levelEffectValueList_[skillLevel - 1] never reads index -1; a level of 0 or
		// below uses the level 1 entry.
		if(skillLevel < 1)
		{ 
			skillLevel = 1;
		}
		
		float recoverFactor= 0.0f;
		
		// An ability5 of 120 adds 120 / 600 = 0.2 to every heal fraction in groups 3 to 8; the
		// float cast keeps this from being cut to 0 by integer division.
		recoverFactor = (float)ability5 / 600.0f;
		
		for(int i=0; i < unitList.Count; i++)
		{
			GameObject activeSkillObj;
			
			// The prefab comes from the skill table, so each recover skill can show its own
			// effect.
			activeSkillObj = (GameObject)Instantiate(activeSkillObject_[skillInfo.effectType_]);
			
			// Recover effects go to the shared list, so only ClearActiveSkill removes them early.
			activeSkillListList_.Add(activeSkillObj);
			
			ASkillRecoverControl skillRecoverControlScript = activeSkillObj.GetComponent<ASkillRecoverControl>();

			skillRecoverControlScript.targetUnit_ = unitList[i].gameObject;
			
			
			// Groups 1 and 2 only clear state effects and heal nothing.
			if(skillInfo.id_ == GlobalScript.Active_Skill_Recover_1_Special ||
				skillInfo.id_ == GlobalScript.Active_Skill_Recover_1_Big ||
				skillInfo.id_ == GlobalScript.Active_Skill_Recover_1_Medium ||
				skillInfo.id_ == GlobalScript.Active_Skill_Recover_1_Small ||
				skillInfo.id_ == GlobalScript.Active_Skill_Recover_2_Special ||
				skillInfo.id_ == GlobalScript.Active_Skill_Recover_2_Big ||
				skillInfo.id_ == GlobalScript.Active_Skill_Recover_2_Medium ||
				skillInfo.id_ == GlobalScript.Active_Skill_Recover_2_Small)
			{
				skillRecoverControlScript.lifeTime_ = 2.0f;
				skillRecoverControlScript.EnableClearStateSkillEffect();
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Recover_3_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_3_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_3_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_3_Small)
			{
				// Scale 2 with skillType_ 4, a level bonus of 0.05 and ability5 of 120 gives 0.15
				// + 0.05 + 0.2 = 0.4; a total of 1.3 would be cut to 1.0. Any scale other than 0
				// to 3 leaves the base at 0, so only the bonuses count.
				float recoverHealthFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					recoverHealthFactor = 0.2f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					recoverHealthFactor = 0.15f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					recoverHealthFactor = 0.1f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					recoverHealthFactor = 0.05f;
				}
				
				if(skillInfo.skillType_ == 4)
				{
					recoverHealthFactor += skillInfo.levelEffectValueList_[skillLevel -1];
				}
				recoverHealthFactor += recoverFactor;
				if(recoverHealthFactor >= 1.0f)
				{
					recoverHealthFactor = 1.0f;
				}
				
				skillRecoverControlScript.lifeTime_ = 1.5f;
				skillRecoverControlScript.EnableRecoverSkill(recoverHealthFactor, false);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Recover_4_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_4_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_4_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_4_Small)
			{
				// Group 4 uses the higher bases of 0.25 to 0.4 and otherwise follows the group 3
				// steps.
				float recoverHealthFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					recoverHealthFactor = 0.4f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					recoverHealthFactor = 0.35f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					recoverHealthFactor = 0.3f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					recoverHealthFactor = 0.25f;
				}
				
				if(skillInfo.skillType_ == 4)
				{
					recoverHealthFactor += skillInfo.levelEffectValueList_[skillLevel -1];
				}
				
				recoverHealthFactor += recoverFactor;
				if(recoverHealthFactor >= 1.0f)
				{
					recoverHealthFactor = 1.0f;
				}
				
				skillRecoverControlScript.lifeTime_ = 1.5f;
				skillRecoverControlScript.EnableRecoverSkill(recoverHealthFactor, false);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Recover_5_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_5_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_5_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_5_Small)
			{
				// Group 5 uses bases of 0.35 to 0.5 and, unlike groups 3 and 4, also clears state
				// effects before healing.
				float recoverHealthFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					recoverHealthFactor = 0.5f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					recoverHealthFactor = 0.45f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					recoverHealthFactor = 0.4f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					recoverHealthFactor = 0.35f;
				}
				
				if(skillInfo.skillType_ == 4)
				{
					recoverHealthFactor += skillInfo.levelEffectValueList_[skillLevel -1];
				}
				
				recoverHealthFactor += recoverFactor;
				if(recoverHealthFactor >= 1.0f)
				{
					recoverHealthFactor = 1.0f;
				}
				skillRecoverControlScript.lifeTime_ = 1.5f;
				skillRecoverControlScript.EnableClearStateSkillEffect();
				skillRecoverControlScript.EnableRecoverSkill(recoverHealthFactor, false);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Recover_6_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_6_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_6_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_6_Small)
			{
				// Group 6 uses the same bases and steps as group 3.
				float recoverHealthFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					recoverHealthFactor = 0.2f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					recoverHealthFactor = 0.15f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					recoverHealthFactor = 0.1f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					recoverHealthFactor = 0.05f;
				}
				
				if(skillInfo.skillType_ == 4)
				{
					recoverHealthFactor += skillInfo.levelEffectValueList_[skillLevel -1];
				}
				
				recoverHealthFactor += recoverFactor;
				if(recoverHealthFactor >= 1.0f)
				{
					recoverHealthFactor = 1.0f;
				}
				
				skillRecoverControlScript.lifeTime_ = 1.5f;
				skillRecoverControlScript.EnableRecoverSkill(recoverHealthFactor, false);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Recover_7_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_7_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_7_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_7_Small)
			{
				// Group 7 uses the same bases and steps as group 4.
				float recoverHealthFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					recoverHealthFactor = 0.4f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					recoverHealthFactor = 0.35f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					recoverHealthFactor = 0.3f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					recoverHealthFactor = 0.25f;
				}
				
				if(skillInfo.skillType_ == 4)
				{
					recoverHealthFactor += skillInfo.levelEffectValueList_[skillLevel -1];
				}
				
				recoverHealthFactor += recoverFactor;
				if(recoverHealthFactor >= 1.0f)
				{
					recoverHealthFactor = 1.0f;
				}
				
				skillRecoverControlScript.lifeTime_ = 1.5f;
				skillRecoverControlScript.EnableRecoverSkill(recoverHealthFactor, false);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Recover_8_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_8_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_8_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_8_Small)
			{
				// Group 8 uses the group 5 bases and also clears state effects, but adds no level
				// bonus, only the ability5 share.
				float recoverHealthFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					recoverHealthFactor = 0.5f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					recoverHealthFactor = 0.45f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					recoverHealthFactor = 0.4f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					recoverHealthFactor = 0.35f;
				}
				
				recoverHealthFactor += recoverFactor;
				if(recoverHealthFactor >= 1.0f)
				{
					recoverHealthFactor = 1.0f;
				}
				
				skillRecoverControlScript.lifeTime_ = 1.5f;
				skillRecoverControlScript.EnableClearStateSkillEffect();
				skillRecoverControlScript.EnableRecoverSkill(recoverHealthFactor, false);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Recover_9_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_9_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_9_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_9_Small)
			{
				// Starts at 1.0, so an unlisted scale gives a full fraction; the listed scales
				// give 0.1 to 0.4 with no level or ability bonus, which leaves the 1.0 cap
				// reachable only by that default.
				float recoverHealthFactor = 1.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					recoverHealthFactor = 0.4f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					recoverHealthFactor = 0.3f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					recoverHealthFactor = 0.2f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					recoverHealthFactor = 0.1f;
				}
				
				if(recoverHealthFactor >= 1.0f)
				{
					recoverHealthFactor = 1.0f;
				}
				
				skillRecoverControlScript.lifeTime_ = 2.0f;
				// Group 9 passes true as the second recover argument, as group 10 does, while
				// group 11 passes false.
				skillRecoverControlScript.EnableRecoverSkillResurrection(recoverHealthFactor);
				skillRecoverControlScript.EnableRecoverSkill(recoverHealthFactor, true);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Recover_10_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_10_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_10_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_10_Small)
			{
				// Group 10 goes from 0.25 at scale 0 up to the full 1.0 at scale 3, again with no
				// level or ability bonus.
				float recoverHealthFactor = 1.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					recoverHealthFactor = 1.0f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					recoverHealthFactor = 0.75f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					recoverHealthFactor = 0.5f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					recoverHealthFactor = 0.25f;
				}
				
				if(recoverHealthFactor >= 1.0f)
				{
					recoverHealthFactor = 1.0f;
				}
				
				skillRecoverControlScript.lifeTime_ = 2.0f;
				skillRecoverControlScript.EnableRecoverSkillResurrection(recoverHealthFactor);
				skillRecoverControlScript.EnableRecoverSkill(recoverHealthFactor, true);
			
				// Returns from inside the loop, so group 10 handles only the first unit in
				// unitList and the remaining units get no effect.
				activeSkillObj.transform.position = unitList[i].transform.position;
				
				return true;
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Recover_11_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_11_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_11_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Recover_11_Small)
			{
				float recoverHealthFactor = 1.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					recoverHealthFactor = 0.8f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					recoverHealthFactor = 0.6f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					recoverHealthFactor = 0.4f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					recoverHealthFactor = 0.2f;
				}
				
				// Group 11 adds the level bonus without checking skillType_ and adds no ability5
				// share: scale 1 with a bonus of 0.1 gives 0.4 + 0.1 = 0.5.
				recoverHealthFactor += skillInfo.levelEffectValueList_[skillLevel -1];
				if(recoverHealthFactor >= 1.0f)
				{
					recoverHealthFactor = 1.0f;
				}
				
				skillRecoverControlScript.lifeTime_ = 2.0f;
				skillRecoverControlScript.EnableRecoverSkillResurrection(recoverHealthFactor);
				skillRecoverControlScript.EnableRecoverSkill(recoverHealthFactor, false);
			}
			
			// Placed after the mode is set; every group except 10 reaches this line for each unit.
			activeSkillObj.transform.position = unitList[i].transform.position;
		}
		
		return true;
	}
	
	/// <summary>
	/// Per target unit: ends an earlier cast of the same skill, spawns the effectType_ prefab and
	/// switches on one stat mode picked by the id group, with a factor picked by skillScale_.
	/// Timing follows the common timeType_ rule and clamp; groups 5 and 10 then raise the duration
	/// to at least 3.5 and group 9 to at least 1.5. Effects go to the target's side list so
	/// DestroyActiveSkill can end them.
	/// </summary>
	public void		CreateActiveSkillBuildUpType(	ActiveSkillInfo skillInfo,  UnitInfo unitInfo, List<UnitControl>	unitList)
	{
		int[] ability_new = new int[5];
		
		for(int i=0; i < 5; i++)
		{
			ability_new[i] = unitInfo.totalAbility_[GlobalScript.Ability_Leadership + i];
		}
		
		for(int i=0; i < unitList.Count; i++)
		{
			// Runs before the new object exists, so only the earlier cast of this skill on this
			// unit is ended.
			DestroySameActiveSkill(unitList[i].bPlayer_, "SkillBuildUpType", unitList[i].index_, skillInfo.id_);
			
			GameObject activeSkillObj = (GameObject)Instantiate(activeSkillObject_[skillInfo.effectType_]);
			
			ASkillBuildUpControl skillBuildUpControlScript = activeSkillObj.GetComponent<ASkillBuildUpControl>();
			
			// skillId_ is what DestroySameActiveSkill compares when this skill is cast on the unit
			// again.
			skillBuildUpControlScript.skillId_ = skillInfo.id_;
			skillBuildUpControlScript.targetUnit_ = unitList[i].gameObject;
			
			if(skillInfo.timeType_ == 0)
			{
				skillBuildUpControlScript.lifeTime_ = GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitInfo.activeSkillLevel_);
			}
			else
			{
				skillBuildUpControlScript.lifeTime_ = ability_new[skillInfo.timeType_ -1] / GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitInfo.activeSkillLevel_);
			
				if(skillBuildUpControlScript.lifeTime_ <= 1.1f)
					skillBuildUpControlScript.lifeTime_ = 1.1f;
				
				if(skillBuildUpControlScript.lifeTime_ >= 20.0f)
					skillBuildUpControlScript.lifeTime_ = 20.0f;
			}
			
			Debug.Log ("skillBulidUpControlScript.lifeTime_ : " + skillBuildUpControlScript.lifeTime_);
			
			if(skillInfo.id_ == GlobalScript.Active_Skill_Up_3_Special ||
				skillInfo.id_ == GlobalScript.Active_Skill_Up_3_Big ||
				skillInfo.id_ == GlobalScript.Active_Skill_Up_3_Medium ||
				skillInfo.id_ == GlobalScript.Active_Skill_Up_3_Small)
			{
				// Starts at 1.0 and falls as the scale rises, from 0.8 at scale 0 to 0.2 at scale
				// 3, so a larger scale passes a smaller factor; an unlisted scale passes 1.0.
				float attackSpeedFactor = 1.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					attackSpeedFactor = 0.2f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					attackSpeedFactor = 0.4f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					attackSpeedFactor = 0.6f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					attackSpeedFactor = 0.8f;
				}
				
				skillBuildUpControlScript.EnableSkillAttackSpeedUp(attackSpeedFactor);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Up_4_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_4_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_4_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_4_Small)
			{
				// Melee attack factor by scale: 0.25, 0.5, 1.0 and 1.5 for scales 0 to 3, and 0
				// for any other scale.
				float attackFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					attackFactor = 1.5f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					attackFactor = 1.0f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					attackFactor = 0.5f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					attackFactor = 0.25f;
				}
				
				skillBuildUpControlScript.EnableSkillAttackMelePointUp(attackFactor);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Up_5_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_5_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_5_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_5_Small)
			{
				// Applied after the general 1.1 floor, so a computed 2.0 becomes 3.5 while 5.0
				// stays 5.0.
				if(skillBuildUpControlScript.lifeTime_ <= 3.5f)
					skillBuildUpControlScript.lifeTime_ = 3.5f;
				
				// Ranged attack factor by scale: 0.5, 1.0, 1.5 and 2.0 for scales 0 to 3.
				float attackFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					attackFactor = 2.0f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					attackFactor = 1.5f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					attackFactor = 1.0f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					attackFactor = 0.5f;
				}
				
				skillBuildUpControlScript.EnableSkillAttackRangePointUp(attackFactor);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Up_6_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_6_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_6_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_6_Small)
			{
				// Defense factors fall as the scale rises: 0.85, 0.7, 0.55 and 0.4 for scales 0 to
				// 3. Groups 6 and 7 pass them to the melee defense mode, groups 1 and 2 to the
				// ranged one.
				float defenseFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					defenseFactor = 0.4f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					defenseFactor = 0.55f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					defenseFactor = 0.7f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					defenseFactor = 0.85f;
				}
				
				skillBuildUpControlScript.EnableSkillMeleDefenseUp(defenseFactor);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Up_7_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_7_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_7_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_7_Small)
			{
				float defenseFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					defenseFactor = 0.4f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					defenseFactor = 0.55f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					defenseFactor = 0.7f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					defenseFactor = 0.85f;
				}
				
				skillBuildUpControlScript.EnableSkillMeleDefenseUp(defenseFactor);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Up_1_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_1_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_1_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_1_Small)
			{
				float defenseFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					defenseFactor = 0.4f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					defenseFactor = 0.55f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					defenseFactor = 0.7f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					defenseFactor = 0.85f;
				}
				
				skillBuildUpControlScript.EnableSkillRangeDefenseUp(defenseFactor);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Up_2_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_2_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_2_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_2_Small)
			{
				float defenseFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					defenseFactor = 0.4f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					defenseFactor = 0.55f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					defenseFactor = 0.7f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					defenseFactor = 0.85f;
				}
				
				skillBuildUpControlScript.EnableSkillRangeDefenseUp(defenseFactor);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Up_8_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_8_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_8_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_8_Small)
			{
				// Sight factor by scale: 1.5, 2.0, 2.5 and 3.0 for scales 0 to 3.
				float attackFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					attackFactor = 3.0f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					attackFactor = 2.5f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					attackFactor = 2.0f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					attackFactor = 1.5f;
				}
				
				skillBuildUpControlScript.EnableSkillBuildUpSightUp(attackFactor);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Up_9_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_9_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_9_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_9_Small)
			{
				// Group 9 takes no factor; only its duration is raised to at least 1.5.
				if(skillBuildUpControlScript.lifeTime_ <= 1.5f)
						skillBuildUpControlScript.lifeTime_ = 1.5f;
				
				skillBuildUpControlScript.EnableSkillBuildUpMeleNoDefensePoint();
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Up_10_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_10_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_10_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_10_Small)
			{
				// Group 10 takes no factor and shares the 3.5 minimum with group 5.
				if(skillBuildUpControlScript.lifeTime_ <= 3.5f)
					skillBuildUpControlScript.lifeTime_ = 3.5f;
				
				skillBuildUpControlScript.EnableSkillBuildUpRangeNoDefensePoint();
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Up_15_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_15_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_15_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_15_Small)
			{
				// Groups 15, 11 and 12 switch on a mode with no factor and keep the common
				// duration.
				skillBuildUpControlScript.EnableSkillBuildUpAllNoDemage();
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Up_11_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_11_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_11_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_11_Small)
			{
				skillBuildUpControlScript.EnableSkillBuildUpAttackAllCritical();
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Up_12_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_12_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_12_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_12_Small)
			{
				skillBuildUpControlScript.EnableSkillBuildUpFireArrow();
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Up_13_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_13_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_13_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_13_Small)
			{
				// Health steal factor by scale: 0.25, 0.5, 0.75 and 1.0 for scales 0 to 3.
				float attackFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					attackFactor = 1.0f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					attackFactor = 0.75f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					attackFactor = 0.5f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					attackFactor = 0.25f;
				}
				
				skillBuildUpControlScript.EnableSkillBuildUpHpSteal(attackFactor);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_Up_14_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_14_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_14_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Up_14_Small)
			{
				// All-attack factor uses the same table as group 5: 0.5 to 2.0.
				float attackFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					attackFactor = 2.0f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					attackFactor = 1.5f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					attackFactor = 1.0f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					attackFactor = 0.5f;
				}
				
				skillBuildUpControlScript.EnableSkillAttackAllPointUp(attackFactor);
			}
			
			activeSkillObj.transform.position = unitList[i].myTransform_.position;
			
			// As with defense effects, the side list follows the target's bPlayer_.
			if(unitList[i].bPlayer_)
			{
				playerActiveSkillList_.Add(activeSkillObj);
			}
			else
			{
				enemyActiveSkillList_.Add(activeSkillObj);
			}
		}
	}

	/// <summary>
	/// Applies a harmful state to each unit in unitList, replacing an earlier cast of the same
	/// skill, and links each unit to the new control through activeSkillStateControl_. The prefab
	/// is the confuse effect unless the id is in the first list below, which uses the skill's
	/// effectType_ prefab. Most modes take a factor by skillScale_; confusion, immobility, return
	/// home, skill-defense block and single-target attack take none.
	/// </summary>
	public void		CreateActiveSkillStateType(	ActiveSkillInfo skillInfo,  UnitInfo unitInfo, int useUnitSlot, List<UnitControl>	unitList)
	{
		int[] ability_new = new int[5];
		
		for(int i=0; i < 5; i++)
		{
			ability_new[i] = unitInfo.totalAbility_[GlobalScript.Ability_Leadership + i];
		}
		
		int activeSkillObjectIndex = Object_Active_Skill_Confuse;
		
		// Ids of groups 2, 5, 9, 12 and 14 to 19 are not in this list and keep the confuse prefab.
		if(skillInfo.id_ == GlobalScript.Active_Skill_State_Conflict_Special ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_Conflict_Big ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_Conflict_Medium ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_Conflict_Small ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_3_Special ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_3_Big ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_3_Medium ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_3_Small ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_4_Special ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_4_Big ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_4_Medium ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_4_Small ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_6_Special ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_6_Big ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_6_Medium ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_6_Small ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_7_Special ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_7_Big ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_7_Medium ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_7_Small ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_8_Special ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_8_Big ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_8_Medium ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_8_Small ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_10_Special ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_10_Big ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_10_Medium ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_10_Small ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_11_Special ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_11_Big ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_11_Medium ||
			skillInfo.id_ == GlobalScript.Active_Skill_State_11_Small)
			activeSkillObjectIndex = skillInfo.effectType_;
		
		for(int i=0; i < unitList.Count; i++)
		{
			// Runs before the new object is created, so only the earlier cast is ended.
			DestroySameActiveSkill(unitList[i].bPlayer_, "SkillStateType", unitList[i].index_, skillInfo.id_);
			
			GameObject activeSkillObj = (GameObject)Instantiate(activeSkillObject_[activeSkillObjectIndex]);
			
			ASkillStateControl skillStateControlScript = activeSkillObj.GetComponent<ASkillStateControl>();
			
			skillStateControlScript.skillId_ = skillInfo.id_;
			skillStateControlScript.targetUnit_ = unitList[i].gameObject;
			
			// The unit keeps a reference to its newest state control only; older ones from other
			// skills stay in the side list.
			unitList[i].activeSkillStateControl_ = skillStateControlScript;
			
			activeSkillObj.transform.position = unitList[i].myTransform_.position;
			
			if(skillInfo.timeType_ == 0)
			{
				skillStateControlScript.lifeTime_ = GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitInfo.activeSkillLevel_);
			}
			else
			{
				// Same ability-over-table duration and 1.1 to 20 clamp as the other unit effects,
				// with no internal-affairs bonus.
				skillStateControlScript.lifeTime_ = ability_new[skillInfo.timeType_ -1] / GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitInfo.activeSkillLevel_);
			
				if(skillStateControlScript.lifeTime_ <= 1.1f)
					skillStateControlScript.lifeTime_ = 1.1f;
				
				if(skillStateControlScript.lifeTime_ >= 20.0f)
					skillStateControlScript.lifeTime_ = 20.0f;
			}
			
			Debug.Log ("skillStateControlScript.lifeTime_ : " + skillStateControlScript.lifeTime_);
			
			if(skillInfo.id_ == GlobalScript.Active_Skill_State_Conflict_Special ||
				skillInfo.id_ == GlobalScript.Active_Skill_State_Conflict_Big ||
				skillInfo.id_ == GlobalScript.Active_Skill_State_Conflict_Medium ||
				skillInfo.id_ == GlobalScript.Active_Skill_State_Conflict_Small)
			{
				// Factors rise with scale: 0.2, 0.4, 0.6 and 0.8 for scales 0 to 3, and any other
				// scale passes 0. The defense-down groups 3 and 7, offense-down groups 4 and 8 and
				// slow-move groups 6 and 11 use the same table.
				float slowAttackFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					slowAttackFactor = 0.8f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					slowAttackFactor = 0.6f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					slowAttackFactor = 0.4f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					slowAttackFactor = 0.2f;
				}
				
				skillStateControlScript.EnableSkillSlowAttack(slowAttackFactor);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_State_2_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_2_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_2_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_2_Small)
			{
				skillStateControlScript.EnableSkillDontMove();
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_State_3_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_3_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_3_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_3_Small)
			{
				float defenseDownFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					defenseDownFactor = 0.8f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					defenseDownFactor = 0.6f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					defenseDownFactor = 0.4f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					defenseDownFactor = 0.2f;
				}
				
				skillStateControlScript.EnableSkillDefenseDown(defenseDownFactor);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_State_7_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_7_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_7_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_7_Small)
			{
				float defenseDownFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					defenseDownFactor = 0.8f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					defenseDownFactor = 0.6f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					defenseDownFactor = 0.4f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					defenseDownFactor = 0.2f;
				}
				
				skillStateControlScript.EnableSkillDefenseDown(defenseDownFactor);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_State_4_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_4_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_4_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_4_Small)
			{
				float offenseDownFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					offenseDownFactor = 0.8f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					offenseDownFactor = 0.6f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					offenseDownFactor = 0.4f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					offenseDownFactor = 0.2f;
				}
				
				skillStateControlScript.EnableSkillOffenseDown(offenseDownFactor);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_State_8_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_8_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_8_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_8_Small)
			{
				float offenseDownFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					offenseDownFactor = 0.8f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					offenseDownFactor = 0.6f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					offenseDownFactor = 0.4f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					offenseDownFactor = 0.2f;
				}
				
				skillStateControlScript.EnableSkillOffenseDown(offenseDownFactor);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_State_5_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_5_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_5_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_5_Small)
			{
				// Groups 5, 9, 14 and 15 all end in the same confused state.
				skillStateControlScript.EnableSkillConfused();
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_State_9_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_9_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_9_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_9_Small)
			{
				skillStateControlScript.EnableSkillConfused();
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_State_14_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_14_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_14_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_14_Small ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_15_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_15_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_15_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_15_Small)
			{
				skillStateControlScript.EnableSkillConfused();
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_State_6_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_6_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_6_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_6_Small)
			{
				float slowMoveFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					slowMoveFactor = 0.8f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					slowMoveFactor = 0.6f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					slowMoveFactor = 0.4f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					slowMoveFactor = 0.2f;
				}
				
				skillStateControlScript.EnableSkillSlowMove(slowMoveFactor);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_State_11_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_11_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_11_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_11_Small)
			{
				float slowMoveFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					slowMoveFactor = 0.8f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					slowMoveFactor = 0.6f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					slowMoveFactor = 0.4f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					slowMoveFactor = 0.2f;
				}
				
				skillStateControlScript.EnableSkillSlowMove(slowMoveFactor);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_State_10_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_10_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_10_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_10_Small)
			{
				// Group 10 lowers both stats with its own higher table, 0.5 to 0.9 for scales 0 to
				// 3, and passes the defense factor first, then the offense factor.
				float offenseDownFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					offenseDownFactor = 0.9f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					offenseDownFactor = 0.75f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					offenseDownFactor = 0.6f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					offenseDownFactor = 0.5f;
				}
				
				float defenseDownFactor = 0.0f;
				
				if(skillInfo.skillScale_ == 3)
				{
					defenseDownFactor = 0.9f;
				}
				else if(skillInfo.skillScale_ == 2)
				{
					defenseDownFactor = 0.75f;
				}
				else if(skillInfo.skillScale_ == 1)
				{
					defenseDownFactor = 0.6f;
				}
				else if(skillInfo.skillScale_ == 0)
				{
					defenseDownFactor = 0.5f;
				}
				
				skillStateControlScript.EnableSkillDefenseAndOffenseDown(defenseDownFactor, offenseDownFactor);
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_State_12_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_12_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_12_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_12_Small)
			{
				skillStateControlScript.EnableSkillGoHome();
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_State_16_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_16_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_16_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_16_Small ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_17_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_17_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_17_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_17_Small)
			{
				skillStateControlScript.EnableSkillDontSkillDefense();
			}
			else if(skillInfo.id_ == GlobalScript.Active_Skill_State_18_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_18_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_18_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_18_Small ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_19_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_19_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_19_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_State_19_Small)
			{
				// The unit handed to this mode is always read from playerList_ at useUnitSlot,
				// whichever side the targets are on, so useUnitSlot must be a valid index into
				// that list.
				skillStateControlScript.EnableSkillAttackOnlyOne(fieldManager_.playerList_[useUnitSlot]);
			}
			
			// The side list follows the target's bPlayer_.
			if(unitList[i].bPlayer_)
			{
				playerActiveSkillList_.Add(activeSkillObj);
			}
			else
			{
				enemyActiveSkillList_.Add(activeSkillObj);
			}
		}
	}

	/// <summary>
	/// Puts a confuse-prefab effect on each building in the list and switches on the no-attack
	/// mode, with the usual timeType_ duration and clamp. No skillId_ is set and the objects go to
	/// the shared list, so neither Destroy search finds them.
	/// </summary>
	public void		CreateActiveSkillStateTypeForBuilding(	ActiveSkillInfo skillInfo,  UnitInfo unitInfo, List<BuildingControl> buildingList)
	{
		int[] ability_new = new int[5];
		
		for(int i=0; i < 5; i++)
		{
			ability_new[i] = unitInfo.totalAbility_[GlobalScript.Ability_Leadership + i];
		}
		
		int activeSkillObjectIndex = Object_Active_Skill_Confuse;
		
		for(int i=0; i < buildingList.Count; i++)
		{
			GameObject activeSkillObj = (GameObject)Instantiate(activeSkillObject_[activeSkillObjectIndex]);
			
			activeSkillListList_.Add(activeSkillObj);
			
			ASkillStateControl skillStateControlScript = activeSkillObj.GetComponent<ASkillStateControl>();
			
			skillStateControlScript.targetUnit_ = buildingList[i].gameObject;
			
			activeSkillObj.transform.position = buildingList[i].myTransform_.position;
			
			if(skillInfo.timeType_ == 0)
			{
				skillStateControlScript.lifeTime_ = GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitInfo.activeSkillLevel_);
			}
			else
			{
				skillStateControlScript.lifeTime_ = ability_new[skillInfo.timeType_ -1] / GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitInfo.activeSkillLevel_);
			
				if(skillStateControlScript.lifeTime_ <= 1.1f)
					skillStateControlScript.lifeTime_ = 1.1f;
				
				if(skillStateControlScript.lifeTime_ >= 20.0f)
					skillStateControlScript.lifeTime_ = 20.0f;
			}
			
			Debug.Log ("skillStateControlScript.lifeTime_ : " + skillStateControlScript.lifeTime_);
			
			skillStateControlScript.EnableSkillDontAttack();
		}
	}
	
	/// <summary>
	/// Handles four attack families by skill id. Quake stores tick damage and a life time that
	/// FixedUpdate uses, and shakes the camera; epidemic, fear and gravity spawn a timed type-2
	/// attack object on each target; assassination marks a single target; every other id spawns a
	/// type-1 attack object at each target's position. Returns false only when assassination finds
	/// no target whose index_ is other than 0.
	/// </summary>
	public bool		CreateActiveSkillAttackType(	ActiveSkillInfo skillInfo, UnitInfo unitInfo, List<UnitControl>	targetUnitList, bool bPlayer)
	{
		int[] ability_new = new int[5];
		
		for(int i=0; i < 5; i++)
		{
			ability_new[i] = unitInfo.totalAbility_[GlobalScript.Ability_Leadership + i];
		}
		
		Debug.Log ("skillInfo.effectType_ : " + skillInfo.effectType_);
		Debug.Log ("skillInfo.id_ : " + skillInfo.id_);
		
		if(skillInfo.id_ == GlobalScript.Active_Skill_Attack_Quake_Special ||
			skillInfo.id_ == GlobalScript.Active_Skill_Attack_Quake_Big ||
			skillInfo.id_ == GlobalScript.Active_Skill_Attack_Quake_Medium ||
			skillInfo.id_ == GlobalScript.Active_Skill_Attack_Quake_Small)
		{
			// Reset to the saved origin first so each new shake starts from rest and repeated
			// shakes do not shift the camera.
			fieldCamera_.transform.position = cameraOriginPos_;
			
			// The shake lasts the ability-based duration with no internal-affairs bonus and no
			// clamp, so it can run shorter or longer than the quake damage life time set below.
			iTween.ShakePosition(fieldCamera_, iTween.Hash("x", 0.015f, "y", 0.015f, "z", 0.0f, "time", ability_new[skillInfo.timeType_ -1] / GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitInfo.activeSkillLevel_), "easetype", iTween.EaseType.easeInOutCirc));
			
			if(bPlayer == true)
			{
				// Player-side tick damage is the attack point raised by the caster's two skill
				// attack factors: 200 with factors 0.1 and 0.05 becomes 200 + (int)(200 × 0.15) =
				// 230. The enemy branch below stores its attack point as it is.
				quakeAttackPoint_[0] = GetSkillAttackPoint(skillInfo, unitInfo.activeSkillLevel_, ability_new[0], ability_new[1], ability_new[2], ability_new[3], ability_new[4], unitInfo.skillAttackItemFactor_, bPlayer);
				
				float skillAttackFactor1 = unitInfo.skillAttackFactor1_;
				float skillAttackFactor2 = unitInfo.skillAttackFactor2_;
				
				quakeAttackPoint_[0] += (int)(quakeAttackPoint_[0] * (skillAttackFactor1 + skillAttackFactor2));
				// The life time uses the chosen ability over the table value, then the
				// internal-affairs bonus, as for other timed attacks.
				quakeAttackLifeTime_[0] = ability_new[skillInfo.timeType_ -1] / GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitInfo.activeSkillLevel_);
				
				if(bPlayer == true)
				{
					quakeAttackLifeTime_[0] += quakeAttackLifeTime_[0] * GlobalManager.Instance.worldInternalAffairsInfo_g.internalAffairs_[2] * 0.005f;
				}
				else
				{
					quakeAttackLifeTime_[0] += quakeAttackLifeTime_[0] * GlobalManager.Instance.worldEnemyInternalAffairsInfo_g.internalAffairs_[2] * 0.005f;
				}
				
				
				// Only the upper bound of 20 applies to a quake's life time; there is no 1.1 floor
				// here.
				if(quakeAttackLifeTime_[0] >= 20.0f)
					quakeAttackLifeTime_[0] = 20.0f;
				
				bQuakeAttackState_[0] = true;
				
				// Starting the life timer opens the quake window; the hit timer keeps running from
				// Start or from its last tick.
				quakeAttackLifeTimer_[0].Start();
			}
			else
			{
				// Slot 1 holds the enemy-cast quake, which FixedUpdate applies to playerList_.
				quakeAttackPoint_[1] = GetSkillAttackPoint(skillInfo, unitInfo.activeSkillLevel_, ability_new[0], ability_new[1], ability_new[2], ability_new[3], ability_new[4], unitInfo.skillAttackItemFactor_, bPlayer);
				quakeAttackLifeTime_[1] = ability_new[skillInfo.timeType_ -1] / GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitInfo.activeSkillLevel_);
				
				if(bPlayer == true)
				{
					quakeAttackLifeTime_[1] += quakeAttackLifeTime_[1] * GlobalManager.Instance.worldInternalAffairsInfo_g.internalAffairs_[2] * 0.005f;
				}
				else
				{
					quakeAttackLifeTime_[1] += quakeAttackLifeTime_[1] * GlobalManager.Instance.worldEnemyInternalAffairsInfo_g.internalAffairs_[2] * 0.005f;
				}
				if(quakeAttackLifeTime_[1] >= 20.0f)
					quakeAttackLifeTime_[1] = 20.0f;
				
				bQuakeAttackState_[1] = true;
				
				quakeAttackLifeTimer_[1].Start();
			}
		}
		else if(skillInfo.id_ == GlobalScript.Active_Skill_Attack_Epidemic_Special ||
				skillInfo.id_ == GlobalScript.Active_Skill_Attack_Epidemic_Big ||
				skillInfo.id_ == GlobalScript.Active_Skill_Attack_Epidemic_Medium ||
				skillInfo.id_ == GlobalScript.Active_Skill_Attack_Epidemic_Small ||
				skillInfo.id_ == GlobalScript.Active_Skill_Attack_Fear_Special ||
				skillInfo.id_ == GlobalScript.Active_Skill_Attack_Fear_Big ||
				skillInfo.id_ == GlobalScript.Active_Skill_Attack_Fear_Medium ||
				skillInfo.id_ == GlobalScript.Active_Skill_Attack_Fear_Small ||
				skillInfo.id_ == GlobalScript.Active_Skill_Attack_Gravity_Range_Special ||
				skillInfo.id_ == GlobalScript.Active_Skill_Attack_Gravity_Range_Big ||
				skillInfo.id_ == GlobalScript.Active_Skill_Attack_Gravity_Range_Medium ||
				skillInfo.id_ == GlobalScript.Active_Skill_Attack_Gravity_Range_Small ||
				skillInfo.id_ == GlobalScript.Active_Skill_Attack_Gravity_All_Special ||
				skillInfo.id_ == GlobalScript.Active_Skill_Attack_Gravity_All_Big ||
				skillInfo.id_ == GlobalScript.Active_Skill_Attack_Gravity_All_Medium ||
				skillInfo.id_ == GlobalScript.Active_Skill_Attack_Gravity_All_Small)
		{
			for(int i=0; i < targetUnitList.Count; i++)
			{
				// One object per target, each with its own lifetime and damage, all added to the
				// shared list.
				GameObject activeSkillObj = (GameObject)Instantiate(activeSkillObject_[skillInfo.effectType_]);
				
				activeSkillListList_.Add(activeSkillObj);
				
				ASkillAttackType2Control skillAttackControlScript = activeSkillObj.GetComponent<ASkillAttackType2Control>();
				
				if(skillInfo.timeType_ == 0)
				{
					skillAttackControlScript.lifeTime_ = GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitInfo.activeSkillLevel_);
				}
				else
				{
					// Ability-based duration, raised by the caster side's third internal-affairs
					// value times 0.005, then clamped to 1.1 to 20.
					skillAttackControlScript.lifeTime_ = ability_new[skillInfo.timeType_ -1] / GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitInfo.activeSkillLevel_);
				
					if(bPlayer == true)
					{
						skillAttackControlScript.lifeTime_ += skillAttackControlScript.lifeTime_ * GlobalManager.Instance.worldInternalAffairsInfo_g.internalAffairs_[2] * 0.005f;
					}
					else
					{
						skillAttackControlScript.lifeTime_ += skillAttackControlScript.lifeTime_ * GlobalManager.Instance.worldEnemyInternalAffairsInfo_g.internalAffairs_[2] * 0.005f;
					}
					
					if(skillAttackControlScript.lifeTime_ <= 1.1f)
						skillAttackControlScript.lifeTime_ = 1.1f;
					
					if(skillAttackControlScript.lifeTime_ >= 20.0f)
						skillAttackControlScript.lifeTime_ = 20.0f;
				}
				
				// Base damage for epidemic and fear; gravity ids overwrite it below with a share
				// of the target's troops.
				skillAttackControlScript.attackPoint_ = GetSkillAttackPoint(skillInfo, unitInfo.activeSkillLevel_, ability_new[0], ability_new[1], ability_new[2], ability_new[3], ability_new[4], unitInfo.skillAttackItemFactor_, bPlayer);
				
				float skillAttackFactor1 = unitInfo.skillAttackFactor1_;
				float skillAttackFactor2 = unitInfo.skillAttackFactor2_;
				
				skillAttackControlScript.attackPoint_ += (int)(skillAttackControlScript.attackPoint_ * (skillAttackFactor1 + skillAttackFactor2));
				
				if(skillInfo.id_ == GlobalScript.Active_Skill_Attack_Gravity_Range_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Attack_Gravity_Range_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Attack_Gravity_Range_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Attack_Gravity_Range_Small ||
					skillInfo.id_ == GlobalScript.Active_Skill_Attack_Gravity_All_Special ||
					skillInfo.id_ == GlobalScript.Active_Skill_Attack_Gravity_All_Big ||
					skillInfo.id_ == GlobalScript.Active_Skill_Attack_Gravity_All_Medium ||
					skillInfo.id_ == GlobalScript.Active_Skill_Attack_Gravity_All_Small)
				{
					// Read once per target; level 1 uses entry 0.
					float levelEffect = skillInfo.levelEffectValueList_[unitInfo.activeSkillLevel_ - 1];
					
					if(skillInfo.id_ == GlobalScript.Active_Skill_Attack_Gravity_Range_Special ||
						skillInfo.id_ == GlobalScript.Active_Skill_Attack_Gravity_All_Special)
					{
						Debug.Log ("targetUnitList[i].unitInfo_.troopsPoint_ : " + targetUnitList[i].unitInfo_.troopsPoint_);
						// Gravity damage is a share of the target's current troops, not of the
						// caster's abilities: 1000 troops with a level bonus of 0.05 gives 1000 ×
						// (0.25 + 0.05) = 300 for a Special id. bNoDefense_ is set only for these
						// ids.
						skillAttackControlScript.attackPoint_ = (int)((float)targetUnitList[i].unitInfo_.troopsPoint_ * (0.25f + levelEffect));
					}
					else if(skillInfo.id_ == GlobalScript.Active_Skill_Attack_Gravity_Range_Big ||
							skillInfo.id_ == GlobalScript.Active_Skill_Attack_Gravity_All_Big)
					{
						skillAttackControlScript.attackPoint_ = (int)((float)targetUnitList[i].unitInfo_.troopsPoint_ * (0.2f + levelEffect));
					}
					else if(skillInfo.id_ == GlobalScript.Active_Skill_Attack_Gravity_Range_Medium ||
							skillInfo.id_ == GlobalScript.Active_Skill_Attack_Gravity_All_Medium)
					{
						skillAttackControlScript.attackPoint_ = (int)((float)targetUnitList[i].unitInfo_.troopsPoint_ * (0.15f + levelEffect));
					}
					else if(skillInfo.id_ == GlobalScript.Active_Skill_Attack_Gravity_Range_Small ||
							skillInfo.id_ == GlobalScript.Active_Skill_Attack_Gravity_All_Small)
					{
						skillAttackControlScript.attackPoint_ = (int)((float)targetUnitList[i].unitInfo_.troopsPoint_ * (0.1f + levelEffect));
					}
					
					skillAttackControlScript.bNoDefense_ = true;
				}
				
				Debug.Log ("skillAttackControlScript.attackPoint_ : " + skillAttackControlScript.attackPoint_);
				
				// The object is placed at the target when cast and also given the target, so its
				// control can follow that unit.
				activeSkillObj.transform.position = targetUnitList[i].myTransform_.position;
				
				skillAttackControlScript.targetUnit_ = targetUnitList[i].gameObject;
				
				skillAttackControlScript.targetUnitControl_ = targetUnitList[i];
			}
		}
		else if(skillInfo.id_ == GlobalScript.Active_Skill_Attack_Assassination_Special ||
				skillInfo.id_ == GlobalScript.Active_Skill_Attack_Assassination_Big ||
				skillInfo.id_ == GlobalScript.Active_Skill_Attack_Assassination_Medium ||
				skillInfo.id_ == GlobalScript.Active_Skill_Attack_Assassination_Small)
		{
			for(int i=0; i < targetUnitList.Count; i++)
			{
				// Targets with index_ 0 are skipped and cannot be assassinated.
				if(targetUnitList[i].index_ == 0)
					continue;
				
				GameObject activeSkillObj = (GameObject)Instantiate(activeSkillObject_[Object_Active_Skill_Kill]);
				
				activeSkillListList_.Add(activeSkillObj);
				
				ASkillAttackKillControl skillAttackKillControlScript = activeSkillObj.GetComponent<ASkillAttackKillControl>();
				
				// Takes the table duration with no ability, internal-affairs or clamp step.
				skillAttackKillControlScript.lifeTime_ = GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitInfo.activeSkillLevel_);
				// Damage equals the target's whole current troop count at cast time.
				skillAttackKillControlScript.attackPoint_ = targetUnitList[i].unitInfo_.troopsPoint_;
				
				
				activeSkillObj.transform.position = targetUnitList[i].myTransform_.position;
				
				skillAttackKillControlScript.targetUnit_ = targetUnitList[i].gameObject;
				skillAttackKillControlScript.targetUnitControl_ = targetUnitList[i];
				
				// Returns after the first eligible target, so at most one unit is marked per cast.
				return true;
			}
			
			return false;
		}
		else
		{
			for(int i=0; i < targetUnitList.Count; i++)
			{
				// Default branch: attack objects are only placed at target positions with no
				// target unit assigned, and bUsePlayer_ tells each control which side cast it.
				GameObject skillObj = (GameObject)Instantiate(activeSkillObject_[skillInfo.effectType_]);
				
				activeSkillListList_.Add(skillObj);
				
				ASkillAttackType1Control skillAttackControlScript = skillObj.GetComponent<ASkillAttackType1Control>();
				
				skillAttackControlScript.bUsePlayer_ = bPlayer;
				
				Debug.Log("skillInfo.timeType_ : " + skillInfo.timeType_);
				if(skillInfo.timeType_ == 0)
				{
					skillAttackControlScript.lifeTime_ = GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitInfo.activeSkillLevel_);
				}
				else
				{
					// Same timing rule as the epidemic branch: ability over table value,
					// internal-affairs bonus, then clamp to 1.1 to 20.
					skillAttackControlScript.lifeTime_ = ability_new[skillInfo.timeType_ -1] / GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitInfo.activeSkillLevel_);
				
					if(bPlayer == true)
					{
						skillAttackControlScript.lifeTime_ += skillAttackControlScript.lifeTime_ * GlobalManager.Instance.worldInternalAffairsInfo_g.internalAffairs_[2] * 0.005f;
					}
					else
					{
						skillAttackControlScript.lifeTime_ += skillAttackControlScript.lifeTime_ * GlobalManager.Instance.worldEnemyInternalAffairsInfo_g.internalAffairs_[2] * 0.005f;
					}
		
					
					if(skillAttackControlScript.lifeTime_ <= 1.1f)
						skillAttackControlScript.lifeTime_ = 1.1f;
					
					if(skillAttackControlScript.lifeTime_ >= 20.0f)
						skillAttackControlScript.lifeTime_ = 20.0f;
				}
				
				skillAttackControlScript.attackPoint_ = GetSkillAttackPoint(skillInfo, unitInfo.activeSkillLevel_, ability_new[0], ability_new[1], ability_new[2], ability_new[3], ability_new[4], unitInfo.skillAttackItemFactor_, bPlayer);
				
				float skillAttackFactor1 = unitInfo.skillAttackFactor1_;
				float skillAttackFactor2 = unitInfo.skillAttackFactor2_;
				
				// The two skill attack factors add to each other before scaling, so factors of 0.1
				// and 0.2 raise the damage by 30%.
				skillAttackControlScript.attackPoint_ += (int)(skillAttackControlScript.attackPoint_ * (skillAttackFactor1 + skillAttackFactor2));
				
				skillObj.transform.position = targetUnitList[i].myTransform_.position;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Spawns the fire-arrow prefab at a chosen point rather than on a unit, with the same
	/// duration, internal-affairs and damage rules as the default branch of
	/// CreateActiveSkillAttackType.
	/// </summary>
	public void		CreateActiveSkillAttackFire(	ActiveSkillInfo skillInfo, UnitInfo unitInfo, Vector3 targetPosition, bool bPlayer)
	{
		int[] ability_new = new int[5];
		
		for(int i=0; i < 5; i++)
		{
			ability_new[i] = unitInfo.totalAbility_[GlobalScript.Ability_Leadership + i];
		}
				
		// Index 0 is the same index as Object_Active_Skill_Fire.
		GameObject skillObj = (GameObject)Instantiate(activeSkillObject_[0]);
		
		activeSkillListList_.Add(skillObj);
		
		ASkillAttackType1Control skillAttackControlScript = skillObj.GetComponent<ASkillAttackType1Control>();
		
		skillAttackControlScript.bUsePlayer_ = bPlayer;
		
		if(skillInfo.timeType_ == 0)
		{
			skillAttackControlScript.lifeTime_ = GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitInfo.activeSkillLevel_);
		}
		else
		{
			skillAttackControlScript.lifeTime_ = ability_new[skillInfo.timeType_ -1] / GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitInfo.activeSkillLevel_);
		
			if(bPlayer == true)
			{
				skillAttackControlScript.lifeTime_ += skillAttackControlScript.lifeTime_ * GlobalManager.Instance.worldInternalAffairsInfo_g.internalAffairs_[2] * 0.005f;
			}
			else
			{
				skillAttackControlScript.lifeTime_ += skillAttackControlScript.lifeTime_ * GlobalManager.Instance.worldEnemyInternalAffairsInfo_g.internalAffairs_[2] * 0.005f;
			}
		
			
			if(skillAttackControlScript.lifeTime_ <= 1.1f)
				skillAttackControlScript.lifeTime_ = 1.1f;
			
			if(skillAttackControlScript.lifeTime_ >= 20.0f)
				skillAttackControlScript.lifeTime_ = 20.0f;
		}

		skillAttackControlScript.attackPoint_ = GetSkillAttackPoint(skillInfo, unitInfo.activeSkillLevel_, ability_new[0], ability_new[1], ability_new[2], ability_new[3], ability_new[4], unitInfo.skillAttackItemFactor_, bPlayer);
		
		float skillAttackFactor1 = unitInfo.skillAttackFactor1_;
		float skillAttackFactor2 = unitInfo.skillAttackFactor2_;
		
		skillAttackControlScript.attackPoint_ += (int)(skillAttackControlScript.attackPoint_ * (skillAttackFactor1 + skillAttackFactor2));
	    skillObj.transform.position = targetPosition;
	}
	
	/// <summary>
	/// Plays the bomb effect at the caster, puts a type-2 attack object on every target with damage
	/// scaled from the caster's troops, then deals the caster that many troops in damage. Targets
	/// take 3, 2.5, 2.0 or 1.5 times the caster's troops for scales 3 to 0: 400 troops at scale 2
	/// gives 1000 to each target.
	/// </summary>
	public void		CreateActiveSkillAttackTypeSuicideBomb(	ActiveSkillInfo skillInfo, UnitControl unitControl, List<UnitControl>	targetUnitList, bool bPlayer)
	{
		int[] ability_new = new int[5];
		
		for(int i=0; i < 5; i++)
		{
			ability_new[i] = unitControl.unitInfo_.totalAbility_[GlobalScript.Ability_Leadership + i];
		}
		
		GameObject skillObj = (GameObject)Instantiate(activeSkillObject_[skillInfo.effectType_]);
		
		activeSkillListList_.Add(skillObj);
		
		ASkillAttackType4Control skillBombControlScript = skillObj.GetComponent<ASkillAttackType4Control>();

		// Table duration only; the caster's abilities are copied but not used for timing or
		// damage.
		skillBombControlScript.lifeTime_ =  GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitControl.unitInfo_.activeSkillLevel_);
		
		skillObj.transform.position = unitControl.myTransform_.position;
		
		for(int i=0; i < targetUnitList.Count; i++)
		{
			GameObject activeSkillObj2 = (GameObject)Instantiate(activeSkillObject_[Object_Active_Skill_Suicide]);
			
			activeSkillListList_.Add(activeSkillObj2);
			
			ASkillAttackType2Control skillAttackControlScript = activeSkillObj2.GetComponent<ASkillAttackType2Control>();
			
			skillAttackControlScript.lifeTime_ = GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitControl.unitInfo_.activeSkillLevel_);
		
			
			// Troops are read here, before the self damage below, so every target is scaled from
			// the caster's troop count before the blast; an unlisted scale leaves the prefab's
			// attack point.
			if(skillInfo.skillScale_ == 3)
			{
				skillAttackControlScript.attackPoint_ = unitControl.unitInfo_.troopsPoint_ * 3;
			}
			else if(skillInfo.skillScale_ == 2)
			{
				skillAttackControlScript.attackPoint_ = (int)(unitControl.unitInfo_.troopsPoint_ * 2.5f);
			}
			else if(skillInfo.skillScale_ == 1)
			{
				skillAttackControlScript.attackPoint_ = (int)(unitControl.unitInfo_.troopsPoint_ * 2.0f);
			}
			else if(skillInfo.skillScale_ == 0)
			{
				skillAttackControlScript.attackPoint_ = (int)(unitControl.unitInfo_.troopsPoint_ * 1.5f);
			}
			
			Debug.Log ("skillAttackControlScript.attackPoint_ : " + skillAttackControlScript.attackPoint_);
			
			activeSkillObj2.transform.position = targetUnitList[i].myTransform_.position;
			
			skillAttackControlScript.targetUnit_ = targetUnitList[i].gameObject;
			
			skillAttackControlScript.targetUnitControl_ = targetUnitList[i];
		}
		
		// The damage applied to the caster equals the caster's own troops.
		int selfDamage = unitControl.unitInfo_.troopsPoint_;
		
		if(bPlayer == true)
		{
			// The caster is looked up again in its side's list by index_, so index_ must equal its
			// position in that list.
			fieldManager_.playerList_[unitControl.index_].HitActiveSkillDamage(selfDamage, false);
		}
		else
		{
			fieldManager_.enemyList_[unitControl.index_].HitActiveSkillDamage(selfDamage, false);
		}
	}
	
	/// <summary>
	/// Places a trap at the caster's position with damage from GetSkillAttackPoint plus the skill
	/// attack factors. Its ability-based duration has a floor of 2.1 instead of the usual 1.1. Only
	/// trap and poison trap ids set bPoison_; any other id leaves the prefab's value.
	/// </summary>
	public void		CreateActiveSkillAttackTrap(	ActiveSkillInfo skillInfo, UnitControl unitControl, bool bPlayer)
	{
		int[] ability_new = new int[5];
		
		for(int i=0; i < 5; i++)
		{
			ability_new[i] = unitControl.unitInfo_.totalAbility_[GlobalScript.Ability_Leadership + i];
		}
		
		GameObject skillObj = (GameObject)Instantiate(activeSkillObject_[Object_Active_Skill_Trap]);
		
		activeSkillListList_.Add(skillObj);
		
		ASkillAttackTrapControl skillAttackControlScript = skillObj.GetComponent<ASkillAttackTrapControl>();

		skillObj.transform.position = unitControl.myTransform_.position;
		
		skillAttackControlScript.bUsePlayer_ = bPlayer;
		
		skillAttackControlScript.attackPoint_ = GetSkillAttackPoint(skillInfo, unitControl.unitInfo_.activeSkillLevel_, ability_new[0], ability_new[1], ability_new[2], ability_new[3], ability_new[4], unitControl.unitInfo_.skillAttackItemFactor_, bPlayer);
		
		float skillAttackFactor1 = unitControl.unitInfo_.skillAttackFactor1_;
		float skillAttackFactor2 = unitControl.unitInfo_.skillAttackFactor2_;
		
		// Damage is fixed at cast time, before the duration is worked out.
		skillAttackControlScript.attackPoint_ += (int)(skillAttackControlScript.attackPoint_ * (skillAttackFactor1 + skillAttackFactor2));
		if(skillInfo.timeType_ == 0)
		{
			skillAttackControlScript.lifeTime_ = GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitControl.unitInfo_.activeSkillLevel_);
		}
		else
		{
			skillAttackControlScript.lifeTime_ = ability_new[skillInfo.timeType_ -1] / GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo, unitControl.unitInfo_.activeSkillLevel_);
		
			if(bPlayer == true)
			{
				skillAttackControlScript.lifeTime_ += skillAttackControlScript.lifeTime_ * GlobalManager.Instance.worldInternalAffairsInfo_g.internalAffairs_[2] * 0.005f;
			}
			else
			{
				skillAttackControlScript.lifeTime_ += skillAttackControlScript.lifeTime_ * GlobalManager.Instance.worldEnemyInternalAffairsInfo_g.internalAffairs_[2] * 0.005f;
			}
		
			
			if(skillAttackControlScript.lifeTime_ <= 2.1f)
				skillAttackControlScript.lifeTime_ = 2.1f;
			
			if(skillAttackControlScript.lifeTime_ >= 20.0f)
				skillAttackControlScript.lifeTime_ = 20.0f;
		}

		if(skillInfo.id_ == GlobalScript.Active_Skill_Attack_Trap_Special ||
				skillInfo.id_ == GlobalScript.Active_Skill_Attack_Trap_Big ||
				skillInfo.id_ == GlobalScript.Active_Skill_Attack_Trap_Medium ||
				skillInfo.id_ == GlobalScript.Active_Skill_Attack_Trap_Small)
		{
			skillAttackControlScript.bPoison_ = false;
		}	
		else if(skillInfo.id_ == GlobalScript.Active_Skill_Attack_PoisonTrap_Special ||
				skillInfo.id_ == GlobalScript.Active_Skill_Attack_PoisonTrap_Big ||
				skillInfo.id_ == GlobalScript.Active_Skill_Attack_PoisonTrap_Medium ||
				skillInfo.id_ == GlobalScript.Active_Skill_Attack_PoisonTrap_Small)
		{
			skillAttackControlScript.bPoison_ = true;
		}
	}
	
	/// <summary>
	/// Saves the targets, attack point and slot for the caster's side, then schedules one delayed
	/// strike per target with Invoke at 0, 0.1, 0.2 seconds and so on. Each strike reads the saved
	/// state, hits the target at the current index and advances it, so targets are struck in list
	/// order. A new punish cast on the same side before earlier strikes finish replaces the saved
	/// list and resets the index.
	/// </summary>
	public void		CreateActiveSkillAttackTypePunish(	ActiveSkillInfo skillInfo, UnitInfo unitInfo, List<UnitControl> unitList, bool bPlayer)
	{
		int[] ability_new = new int[5];
		
		for(int i=0; i < 5; i++)
		{
			ability_new[i] = unitInfo.totalAbility_[GlobalScript.Ability_Leadership + i];
			
			if(bPlayer == true)
			{
				// The list itself is kept, not copied, so changes the caller makes to it later are
				// seen by strikes still pending.
				playerUsePunishUnitList_ = unitList;
				playerUsePunishUnitIndex_ = 0;
				playerUsePunishUnitAttackPoint_ = GetSkillAttackPoint(skillInfo, unitInfo.activeSkillLevel_, ability_new[0], ability_new[1], ability_new[2], ability_new[3], ability_new[4], unitInfo.skillAttackItemFactor_, bPlayer);
				// Slot used by each player strike to read the caster's skill attack factors from
				// playerList_.
				playerUsePunishSlotIndex_ = unitInfo.teamPositionIndex_[GlobalManager.Instance.myAvatarInfo_g.selectedTeamSlotIndex_];
			}
			else
			{
				enemyUsePunishUnitList_ = unitList;
				enemyUsePunishUnitIndex_ = 0;
				// Enemy casts pass 0 as the item factor and later get no skill attack factors.
				enemyUsePunishUnitAttackPoint_ = GetSkillAttackPoint(skillInfo, unitInfo.activeSkillLevel_, ability_new[0], ability_new[1], ability_new[2], ability_new[3], ability_new[4], 0.0f, bPlayer);
				enemyUsePunishSlotIndex_ = 0;
			}
		}
		
		skillLevel_ = unitInfo.activeSkillLevel_;
		skillInfo_ = skillInfo;
		// The third copied ability sets the duration of every delayed strike.
		abilityJi_ = ability_new[2];
		
		for(int i=0; i < unitList.Count; i++)
		{
			if(bPlayer == true)
			{
				// Invoke calls the method by name, so renaming CreatePlayerUsePunishSkill or
				// CreateEnemyUsePunishSkill breaks the schedule without a compile error.
				Invoke("CreatePlayerUsePunishSkill",  i * 0.1f);
			}
			else
			{
				Invoke("CreateEnemyUsePunishSkill", i * 0.1f);
			}
		}
	}
	
	/// <summary>
	/// Spawns the rush effect at the caster's position and facing, with a fixed lifetime of 10 and
	/// damage from GetSkillAttackPoint plus the skill attack factors; bPlayer_ records which side
	/// cast it.
	/// </summary>
	public void 	CreateActiveSkillAttackTypeRush(	ActiveSkillInfo skillInfo, UnitInfo unitInfo, UnitControl startObject, bool bPlayer)
	{
		int[] ability_new = new int[5];
		
		for(int i=0; i < 5; i++)
		{
			ability_new[i] = unitInfo.totalAbility_[GlobalScript.Ability_Leadership + i];
		}
		
		GameObject skillObj = (GameObject)Instantiate(activeSkillObject_[Object_Active_Skill_Rush]);
	
		activeSkillListList_.Add(skillObj);
		
		ASkillAttackType3Control skillAttackControlScript = skillObj.GetComponent<ASkillAttackType3Control>();
		
		skillAttackControlScript.lifeTime_ = 10.0f;
			
		skillAttackControlScript.attackPoint_ = GetSkillAttackPoint(skillInfo, unitInfo.activeSkillLevel_, ability_new[0], ability_new[1], ability_new[2], ability_new[3], ability_new[4], unitInfo.skillAttackItemFactor_, bPlayer);
		
		float skillAttackFactor1 = unitInfo.skillAttackFactor1_;
		float skillAttackFactor2 = unitInfo.skillAttackFactor2_;
		
		skillAttackControlScript.attackPoint_ += (int)(skillAttackControlScript.attackPoint_ * (skillAttackFactor1 + skillAttackFactor2));
		skillAttackControlScript.bPlayer_ = bPlayer;
		
		skillObj.transform.position = startObject.myTransform_.position;
		
		// Copying the rotation gives the effect the caster's facing at cast time.
		skillObj.transform.rotation = startObject.myTransform_.rotation;
	}
	
	/// <summary>
	/// Linear search of the global skill table; an id that is not found costs 0 MP.
	/// </summary>
	public int	GetSkillUseMp(int skillId)
	{
		foreach(ActiveSkillInfo skillInfo in GlobalScript.activeSkillTable_g)
		{
			if(skillInfo.id_ == skillId)
			{
				return skillInfo.useMp_;
			}
		}
		
		return 0;
	}
	
	/// <summary>
	/// Runs once per scheduled Invoke. The guard skips targets that are out of range, null or out
	/// of troops, but the index still advances, so the next call moves to the next target. The
	/// lifetime is the saved ability over the table value, raised by the player's internal-affairs
	/// bonus and clamped to 1.1 to 20.
	/// </summary>
	private void	CreatePlayerUsePunishSkill()
	{
		if(playerUsePunishUnitIndex_ < playerUsePunishUnitList_.Count && playerUsePunishUnitList_[playerUsePunishUnitIndex_] != null && playerUsePunishUnitList_[playerUsePunishUnitIndex_].unitInfo_.troopsPoint_ > 0)
		{
			// Index 1 is the same index as Object_Active_Skill_Thunder, used for every punish
			// strike.
			GameObject skillObj = (GameObject)Instantiate(activeSkillObject_[1]);
		
			activeSkillListList_.Add(skillObj);
			
			ASkillAttackType1Control skillAttackControlScript = skillObj.GetComponent<ASkillAttackType1Control>();
		
			skillAttackControlScript.lifeTime_ = abilityJi_ / GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo_, skillLevel_);
			skillAttackControlScript.lifeTime_ +=  skillAttackControlScript.lifeTime_ * GlobalManager.Instance.worldInternalAffairsInfo_g.internalAffairs_[2] * 0.005f;
			
			if(skillAttackControlScript.lifeTime_ <= 1.1f)
				skillAttackControlScript.lifeTime_ = 1.1f;
			
			if(skillAttackControlScript.lifeTime_ >= 20.0f)
				skillAttackControlScript.lifeTime_ = 20.0f;
			
			Debug.Log ("skillAttackControlScript.lifeTime_ : " + skillAttackControlScript.lifeTime_);
			
			skillAttackControlScript.attackPoint_ = playerUsePunishUnitAttackPoint_;
			skillAttackControlScript.bUsePlayer_ = true;
			
			// The saved damage is raised by the skill attack factors of the caster's slot at the
			// time of each strike, not at cast time.
			float skillAttackFactor1 = fieldManager_.playerList_[playerUsePunishSlotIndex_].unitInfo_.skillAttackFactor1_;
			float skillAttackFactor2 = fieldManager_.playerList_[playerUsePunishSlotIndex_].unitInfo_.skillAttackFactor2_;
			
			skillAttackControlScript.attackPoint_ += (int)(skillAttackControlScript.attackPoint_ * (skillAttackFactor1 + skillAttackFactor2));
			
			skillObj.transform.position = playerUsePunishUnitList_[playerUsePunishUnitIndex_].transform.position;
		}
		
		// Advanced outside the guard so a skipped target still uses up its scheduled call.
		playerUsePunishUnitIndex_++;
	}
	
	/// <summary>
	/// Same as the player version, but with the enemy internal-affairs table and no skill attack
	/// factors.
	/// </summary>
	private void	CreateEnemyUsePunishSkill()
	{

		if(enemyUsePunishUnitIndex_ < enemyUsePunishUnitList_.Count && enemyUsePunishUnitList_[enemyUsePunishUnitIndex_] != null && enemyUsePunishUnitList_[enemyUsePunishUnitIndex_].unitInfo_.troopsPoint_ > 0)
		{
			GameObject skillObj = (GameObject)Instantiate(activeSkillObject_[1]);
		
			activeSkillListList_.Add(skillObj);
			
			ASkillAttackType1Control skillAttackControlScript = skillObj.GetComponent<ASkillAttackType1Control>();
		
			skillAttackControlScript.lifeTime_ = abilityJi_ / GlobalManager.Instance.GetActiveSkillLifeTime(skillInfo_, skillLevel_);
			skillAttackControlScript.lifeTime_ +=  skillAttackControlScript.lifeTime_ * GlobalManager.Instance.worldEnemyInternalAffairsInfo_g.internalAffairs_[2] * 0.005f;
			
			if(skillAttackControlScript.lifeTime_ <= 1.1f)
				skillAttackControlScript.lifeTime_ = 1.1f;
			
			if(skillAttackControlScript.lifeTime_ >= 20.0f)
				skillAttackControlScript.lifeTime_ = 20.0f;
			
			Debug.Log ("skillAttackControlScript.lifeTime_ : " + skillAttackControlScript.lifeTime_);
			
			skillAttackControlScript.attackPoint_ = enemyUsePunishUnitAttackPoint_;
			skillAttackControlScript.bUsePlayer_ = false;
			
			skillObj.transform.position = enemyUsePunishUnitList_[enemyUsePunishUnitIndex_].transform.position;
		}
		
		// Advanced whether or not a strike was spawned, keeping one call per target.
		enemyUsePunishUnitIndex_++;
	}
	
    /// <summary>
    /// Works out skill damage in four steps, truncating to int after each. With weights {1, 0, 0.5,
    /// 0, 0} and abilities 100 and 80 in the first and third places, the sum is 100 + 40 = 140; an
    /// item factor of 10 adds 14 for 154; a level bonus of 0.1 adds 15 for 169; in a world battle
    /// an internal-affairs value of 20 adds 16 for 185.
    /// </summary>
    private int GetSkillAttackPoint(ActiveSkillInfo skillInfo, int skillLevel, int ability1, int ability2, int ability3, int ability4, int ability5, float skillAttackPointItemFactor, bool bPlayer)
	{
		// Clamped so the level bonus lookup never reads index -1.
		if(skillLevel <= 0)
		{ 
			skillLevel = 1;
		}
		
		// abilityValueList_ must hold five weights; the weighted sum is truncated to int once.
		int skillAttackPoint = (int)(skillInfo.abilityValueList_[0] * ability1 +
			skillInfo.abilityValueList_[1] * ability2 +
			skillInfo.abilityValueList_[2] * ability3 +
			skillInfo.abilityValueList_[3] * ability4 +
			skillInfo.abilityValueList_[4] * ability5);
		
		// The item factor is a percentage: 10 adds 10% of the sum.
		skillAttackPoint += (int)(skillAttackPoint * skillAttackPointItemFactor * 0.01f);
		
		// The level bonus applies only when levelEffectType_ is 1.
		if(skillInfo.levelEffectType_ == 1)
		{
			skillAttackPoint += (int)(skillAttackPoint * skillInfo.levelEffectValueList_[skillLevel - 1]);
		}
		
		// The world-battle bonus adds the side's third internal-affairs value times 0.5% and
		// applies only while the UI manager reports a world battle.
		if(fieldManager_.gameUIManager_.bWorldBattleState_ == true)
		{
			if(bPlayer == true)
			{
				skillAttackPoint += (int)((float)skillAttackPoint * (float)GlobalManager.Instance.worldInternalAffairsInfo_g.internalAffairs_[2] * 0.005f);
			}
			else
			{
				skillAttackPoint += (int)((float)skillAttackPoint * (float)GlobalManager.Instance.worldEnemyInternalAffairsInfo_g.internalAffairs_[2] * 0.005f);
			}
		}
		
		return skillAttackPoint;
	}
}
