/*
 * Drives an enemy unit each physics step through a small state machine (wander, move, pursuit,
 * battle, supply retreat, home, die) stored in currentState_ and read by other code through the
 * public field. FixedUpdate picks a speed, handles a single-target focus, sends badly hurt units
 * back to a base for resupply, finds or chases targets, deals melee damage or schedules arrow
 * volleys, then walks the unit along a short waypoint list that can bend around buildings. The
 * public methods (SetTargetPosition, AttackOnlyOne, BackToHomePosition, GoHome and the skill
 * toggles) only rewrite the destination, state and animation, and the next FixedUpdate acts on
 * them. Start must run before any of them, since it allocates the waypoint array and fetches
 * UnitControl.
 */
using UnityEngine;

/// <summary>
/// Works alongside the UnitControl on the same GameObject, reading its stats and skill flags and
/// writing its target, attacker and speed fields.
/// </summary>
public class UnitSteeringBehaviorsControl : MonoBehaviour 
{
	/// <summary>
	/// Holds one of the GlobalScript.AI_STATE_* values; Start sets it to wander.
	/// </summary>
	public int currentState_;
	public float moveSpeed_;
	/// <summary>
	/// FixedUpdate runs its logic only when this is true, so for units without it this component
	/// does nothing each step.
	/// </summary>
	public bool bEnemy_;
	
	public GameObject targetEnemy_;
	public UnitControl targetEnemyUnitControl_;
	public BuildingControl targetEnemyBuildingControl_;	
	/// <summary>
	/// Start overwrites this with GlobalScript.AI_Offense, so a value set in the inspector does not
	/// survive.
	/// </summary>
	public int aiId_ = 0;
		
	private UnitControl unitControl_;
	/// <summary>
	/// Counts detours added since the last new destination; reaching 6 makes the unit stop where it
	/// is.
	/// </summary>
	private int addByPassWayCnt_;
	/// <summary>
	/// Allows one new detour to be built; cleared when a detour is built, set again when the unit
	/// reaches index 0 or gets a new destination.
	/// </summary>
	private bool bAddByPassWayPoint_;
	/// <summary>
	/// Index 0 is the final destination; indices 1 to 6 hold detour points that are walked from 6
	/// down to 1 before heading to 0.
	/// </summary>
	private Vector3[] destinationPosition_;
	/// <summary>
	/// Index into destinationPosition_ of the point currently walked toward; 0 means heading
	/// straight for the final destination.
	/// </summary>
	private int destinationCnt_;
	private Transform  myTransform_;
	private float destinationDistance_;
	/// <summary>
	/// One-shot flag: when set and the unit reaches its destination, the Wait animation plays once
	/// and the run dust is scheduled off.
	/// </summary>
	private bool bPlayOnceWaitAni_;
	/// <summary>
	/// Last accepted move order, so SetTargetPosition can ignore repeats of the same position.
	/// </summary>
	private Vector3 prevTargetPosition_ = Vector3.zero;
	private bool bSkillStateDontMove_;
	private bool bSkillStateConfused_;
	
	/// <summary>
	/// Caches the transform once so the per-step code does not fetch it again.
	/// </summary>
	void  Awake ()
	{
		myTransform_ = transform;
	}
	void Start()
	{
		bPlayOnceWaitAni_ = false;		
		// Seven slots: the destination plus six detour points, see destinationPosition_.
		destinationPosition_ = new Vector3[7];
		destinationPosition_[0] = myTransform_.position;
		bAddByPassWayPoint_ = false;
		destinationCnt_ = 0;
		addByPassWayCnt_ = 0;
		currentState_ = GlobalScript.AI_STATE_Wander;
		unitControl_ = GetComponent<UnitControl>();
		
		aiId_ = GlobalScript.AI_Offense;
		
		bSkillStateDontMove_ = false;
		bSkillStateConfused_ = false;
	}
	/// <summary>
	/// Runs the whole AI each physics step; nothing happens until the field has started or after
	/// the unit has died.
	/// </summary>
	void FixedUpdate()
	{
		if(unitControl_.unitManager_.fieldManager_.bStart_ == false)
			return;
		if(currentState_ == GlobalScript.AI_STATE_Die)
			return;

		// While confused the whole block is skipped, so the unit neither moves, retargets nor
		// attacks.
		if(bEnemy_ == true && !bSkillStateConfused_)
		{
			// Measured to the final destination, not to the current detour point, so this decides
			// whether the unit is moving at all.
			destinationDistance_ = Vector3.Distance(destinationPosition_[0], myTransform_.position);
			if(destinationDistance_ < 0.01f)
			{
				moveSpeed_ = 0.0f;
				unitControl_.moveSpeed_ = moveSpeed_;
				if(bPlayOnceWaitAni_ == true)
				{
					bPlayOnceWaitAni_ = false;
					if(currentState_ != GlobalScript.AI_STATE_SupplyMove) 
						currentState_ = GlobalScript.AI_STATE_Wander;
					unitControl_.PlayUnitAni("Wait");
					Invoke("RunEffectDisable", 0.5f);
				}
			}
			else if(destinationDistance_ >= 0.01f)
			{
				// Base velocity plus terrain factor, capped at MAX_MOVE_SPEED before the skill
				// modifiers apply.
				moveSpeed_ = unitControl_.unitInfo_.moveVelocity_ + unitControl_.moveLandFactor_;
				if(moveSpeed_ >= GlobalScript.MAX_MOVE_SPEED)
					moveSpeed_ = GlobalScript.MAX_MOVE_SPEED;
				if(unitControl_.bSkillStateSlowMove_ == true)
				{
					// Slow reduces speed by a fraction: 0.4 with factor 0.25 becomes 0.4 - 0.1 =
					// 0.3.
					moveSpeed_ = moveSpeed_ - (moveSpeed_ * unitControl_.fSkillStateMoveDownFactor_);
				}
				if(unitControl_.bSkillMoveSpeedUp_ == true)
				{				
					// Speed-up multiplies after any slow, then the cap is applied again; slow
					// alone needs no second cap because it only lowers speed.
					moveSpeed_ *= unitControl_.speedFactor_;
					if(moveSpeed_ >= GlobalScript.MAX_MOVE_SPEED)
						moveSpeed_ = GlobalScript.MAX_MOVE_SPEED;
				}
				unitControl_.moveSpeed_ = moveSpeed_;
			}
			// Drops the single-target focus once that target has no troops left, clearing the
			// skill effect and in-range effects 0 to 4.
			if(unitControl_.targetOnlyOne_ != null)
			{
				if(unitControl_.targetOnlyOne_.unitInfo_.troopsPoint_ <= 0)
				{
					unitControl_.targetOnlyOne_ = null;
					unitControl_.bSkillStateAttackOnlyOne_ = false;
					unitControl_.ClearStateActiveSkillEffect();
					for(int i = 0; i < 5; i++)
					{
						unitControl_.unitManager_.fieldManager_.fieldUIManager_.DisableInRangeEffect(i);
					}
				}
			}
			
			// Retreat rule: below half the starting troops (integer division, so a start of 101
			// triggers at 49 or fewer), head for the base returned by GetEnemyBaseInMinDistance to
			// resupply.
			if(currentState_ != GlobalScript.AI_STATE_SupplyMove &&
				currentState_ != GlobalScript.AI_STATE_Die &&
				unitControl_.bSkillStateAttackOnlyOne_ == false &&
				unitControl_.unitInfo_.troopsPoint_ < (unitControl_.unitInfo_.startTroopsPoint_/2))
			{	
				BuildingControl bc = unitControl_.unitManager_.GetEnemyBaseInMinDistance(myTransform_);
				if(bc != null)
				{
					Vector3 bcPos = bc.myTransform_.position;
					// Random.Range with ints returns 0 to 3, so the destination is moved 0.1 along
					// +x, -x, +z or -z from the base position.
					int randCnt = Random.Range(0, 4);
					if(randCnt == 0)
					{
						bcPos.x += 0.1f;
					}
					else if(randCnt == 1)
					{
						bcPos.x -= 0.1f;
					}
					else if(randCnt == 2)
					{
						bcPos.z += 0.1f;
					}
					else if(randCnt == 3)
					{
						bcPos.z -= 0.1f;
					}
					destinationPosition_[0] = bcPos;
					destinationCnt_ = 0;
					addByPassWayCnt_ = 0;
					bAddByPassWayPoint_ = true;
					Vector3 targetDir = bcPos - myTransform_.position;
					// LookRotation is skipped for a zero direction because there is nothing to
					// face.
					if(targetDir != Vector3.zero)
					{
						Quaternion targetRoation = Quaternion.LookRotation(bcPos - myTransform_.position);
						myTransform_.rotation = targetRoation;
					}
					currentState_ = GlobalScript.AI_STATE_SupplyMove;
					unitControl_.PlayUnitAni("Run");
					bPlayOnceWaitAni_ = true;
					CancelInvoke("RunEffectDisable");
					unitControl_.runDustEffect_.emit = true;
					// Clears the old target's attackerObject_ so that unit no longer records this
					// one as its attacker.
					if(targetEnemy_ != null)
					{
						if(targetEnemy_.CompareTag("Player") == true)
						{
							targetEnemy_.GetComponent<UnitControl>().attackerObject_ = null;
						}
					}
					targetEnemy_ = null;
					unitControl_.targetEnemy_ = null;
				}
			}
			
			// In idle, moving or pursuing states, look for something to attack within
			// attackRange_.
			if(currentState_ == GlobalScript.AI_STATE_Wander ||
				currentState_ == GlobalScript.AI_STATE_Move ||
					currentState_ == GlobalScript.AI_STATE_Pursuit)
			{
				if(unitControl_.unitInfo_.troopsPoint_ > 0)
				{
					// Passes the current player target's index_, or -1 when there is none or it is
					// a building.
					int tIndex = -1;
					if(targetEnemy_ != null)
					{
						if(targetEnemy_.CompareTag("Player") == true)
						{
							tIndex = targetEnemy_.GetComponent<UnitControl>().index_;
						}
					}
					GameObject targetObject = unitControl_.unitManager_.GetPlayerInMyAttackRange(myTransform_, tIndex, unitControl_.unitInfo_.attackRange_, true);				
					// With a focus target set, buildings are always ignored, and other units are
					// ignored only while the focus skill is active.
					if(unitControl_.targetOnlyOne_ != null && targetObject != null)
					{
						if(targetObject.CompareTag("Player") == true)
						{
							if(unitControl_.targetOnlyOne_.index_ != targetObject.GetComponent<UnitControl>().index_)
							{
								if(unitControl_.bSkillStateAttackOnlyOne_ == true)
								{
									targetObject = null;
								}
							}
						}
						else if(targetObject.CompareTag("Building") == true)
						{
							targetObject = null;
						}
					}
					// Entering battle stops the unit by making its current position the
					// destination and resetting the detour state.
					if(targetObject != null)
					{
						currentState_ = GlobalScript.AI_STATE_Battle;
						destinationPosition_[0] = myTransform_.position;
						prevTargetPosition_ = myTransform_.position;
						destinationCnt_ = 0;
						addByPassWayCnt_ = 0;
						bAddByPassWayPoint_ = true;
						myTransform_.LookAt(targetObject.transform);
						// Class 10 does not get the Attack animation here.
						if(unitControl_.unitInfo_.unitClass_ != 10)
							unitControl_.PlayUnitAni("Attack");
						unitControl_.attackerObject_ = null;
					
						targetEnemy_ = targetObject;
						if(targetObject.CompareTag("Building") == true)
						{
							targetEnemyBuildingControl_ = targetEnemy_.GetComponentInChildren<BuildingControl>();
							unitControl_.targetEnemyBuildingControl_ = targetEnemyBuildingControl_;
						}
						else if(targetObject.CompareTag("Player") == true)
						{
							targetEnemyUnitControl_ = targetEnemy_.GetComponent<UnitControl>();
							unitControl_.targetEnemyUnitControl_ = targetEnemyUnitControl_;
						}
						unitControl_.targetEnemy_ = targetObject;
					}
					else
					{
						// A cloaked unit forgets its attacker, so it does not start a pursuit.
						if(unitControl_.bSkillMoveCloaking_ == true)
						{
							unitControl_.attackerObject_ = null;
						}
						
						// An active focus skill makes the focus target act as the attacker, so the
						// pursuit below chases it.
						if(unitControl_.targetOnlyOne_ != null)
						{
							if(unitControl_.bSkillStateAttackOnlyOne_ == true)
							{
								unitControl_.attackerObject_ = unitControl_.targetOnlyOne_.gameObject;
							}
						}
						
						if(unitControl_.attackerObject_ != null)
						{
							if(bSkillStateDontMove_ == false)
							{
								// Pursuit only happens when the attacker still has hit points; a
								// cloaked attacking unit counts as 0 and is dropped.
								int hpPoint = 0;
								if(unitControl_.attackerObject_.CompareTag("Building") == true)
								{
									BuildingControl bc = unitControl_.attackerObject_.GetComponentInChildren<BuildingControl>();
									if(bc != null)
									{
										hpPoint = bc.buildingHP_;
									}
								}
								else
								{
									UnitControl uc = unitControl_.attackerObject_.GetComponent<UnitControl>();
									if(uc != null)
									{
										hpPoint = uc.unitInfo_.troopsPoint_;
									}
									if(unitControl_.attackerObject_.GetComponent<UnitControl>().bSkillMoveCloaking_ == true)
									{
										hpPoint = 0;
									}
								}
								if(hpPoint > 0)
								{
									// The first frame of a pursuit schedules ClearAttackerObject
									// to end it; later frames only re-aim at the attacker's
									// current position.
									if(currentState_ != GlobalScript.AI_STATE_Pursuit)
									{										
										CancelInvoke("ClearAttackerObject");
										// Faster units give up sooner: moveSpeed_ 0.3 gives 10 - 3
										// = 7 seconds.
										float ti = 10.0f - (moveSpeed_*10);
										Invoke("ClearAttackerObject", ti);
										bPlayOnceWaitAni_ = true;
										currentState_ = GlobalScript.AI_STATE_Pursuit;
										myTransform_.LookAt(unitControl_.attackerObject_.transform);
										destinationPosition_[0] = unitControl_.attackerObject_.transform.position;
										destinationCnt_ = 0;
										addByPassWayCnt_ = 0;
										bAddByPassWayPoint_ = true;
										unitControl_.PlayUnitAni("Run");
										CancelInvoke("RunEffectDisable");							
										unitControl_.runDustEffect_.emit = true;
									}
									else
									{
										myTransform_.LookAt(unitControl_.attackerObject_.transform);
										destinationPosition_[0] = unitControl_.attackerObject_.transform.position;
									}
								}
								else
								{
									unitControl_.attackerObject_ = null;
								}
							}
						}
					}
				}
			}
			else if(currentState_ == GlobalScript.AI_STATE_SupplyMove)
			{
				// Asks for up to a full starting troop count from a base in range; any gain is
				// added and capped at the start value.
				if(unitControl_.unitInfo_.troopsPoint_ < unitControl_.unitInfo_.startTroopsPoint_)
				{
					int supply = unitControl_.unitInfo_.startTroopsPoint_;
					supply = unitControl_.unitManager_.GetSupplyPointFromBaseInRange(myTransform_, false, supply);
					if(supply > 0)
					{						
						// For example start 100, troops 40, supply 100: 140 is capped to 100.
						unitControl_.unitInfo_.troopsPoint_ += supply;
						if(unitControl_.unitInfo_.troopsPoint_ > unitControl_.unitInfo_.startTroopsPoint_)
						{
							unitControl_.unitInfo_.troopsPoint_ = unitControl_.unitInfo_.startTroopsPoint_;
						}
						unitControl_.unitUIControl_.SetHpUp(unitControl_.unitInfo_.troopsPoint_, unitControl_.unitInfo_.startTroopsPoint_);
						unitControl_.unitManager_.fieldManager_.fieldUIManager_.UpdateEnemyHp(unitControl_.index_, unitControl_.unitInfo_.troopsPoint_, supply, transform.position, false, unitControl_.bPlayer_, false, 1);	

					}
					else
					{
						// No supply while stopped means the unit reached the base and got nothing,
						// so it returns to wandering.
						if(moveSpeed_ == 0)
						{
							currentState_ = GlobalScript.AI_STATE_Wander;
						}
					}
				}
				else
				{
					currentState_ = GlobalScript.AI_STATE_Wander;
				}
				
				// A resupplying unit keeps no target or attacker.
				targetEnemy_ = null;
				unitControl_.targetEnemy_ = null;
				unitControl_.attackerObject_ = null;
			}
			else if(currentState_ == GlobalScript.AI_STATE_Battle)
			{
				int hpPoint = 0;
				if(targetEnemy_.CompareTag("Player"))
				{
					hpPoint = targetEnemyUnitControl_.unitInfo_.troopsPoint_;
				}
				else if(targetEnemy_.CompareTag("Building"))
				{
					hpPoint = targetEnemyBuildingControl_.buildingHP_;
				}
				if(hpPoint > 0 && unitControl_.unitInfo_.troopsPoint_ > 0)
				{
					// An attack happens once the timer reaches attackVelocity_; restarting the
					// timer begins the next interval.
					if(unitControl_.attackTimer_.GetCurrentTime() >= unitControl_.unitInfo_.attackVelocity_)
					{
						unitControl_.attackTimer_.Start();
						// These classes deal damage at once; the siege class and every other class
						// fire delayed arrows instead.
						if(unitControl_.unitInfo_.unitClass_ == 1 ||
							unitControl_.unitInfo_.unitClass_ == 2 ||
								unitControl_.unitInfo_.unitClass_ == 4 ||
									unitControl_.unitInfo_.unitClass_ == 5 ||
										unitControl_.unitInfo_.unitClass_ == 6 ||
											unitControl_.unitInfo_.unitClass_ == 7 ||
												unitControl_.unitInfo_.unitClass_ == 9)
						{
							int attackPoint = unitControl_.unitInfo_.attackPoint_;
							bool isCritical = false;
							int rand = Random.Range(0, 100);
							// Random.Range(0, 100) gives 0 to 99, so with criticalRate_ 10 the
							// rolls 0 through 10 crit, 11 of the 100 outcomes.
							if(rand <= unitControl_.unitInfo_.criticalRate_)
							{
								isCritical = true;
								attackPoint = unitControl_.unitManager_.fieldManager_.statusManager_.GetCriticalAddAttackPoint(attackPoint, unitControl_.unitInfo_.unitGrade_);
							}
							if(unitControl_.bSkillStateOffenseDown_ == true)
							{
								attackPoint -= (int)(attackPoint * unitControl_.fSkillStateOffenseDownFactor_);
							}
								
							if(targetEnemy_.CompareTag("Player"))
							{
								// The attacker's position in the target's local space; positive z
								// means it stands in front of the target, otherwise behind.
								Vector3 hv =  targetEnemy_.transform.InverseTransformPoint(myTransform_.position);		
								if(hv.z > 0)//Head
								{
								}
								else//Back
								{
									// Hits from behind deal half again as much: 20 becomes 30.
									attackPoint = (int)(attackPoint * 1.5f);
								}
								targetEnemyUnitControl_.HitMeleDamage(attackPoint, transform.position, isCritical, unitControl_.unitInfo_.unitNation_, unitControl_.unitInfo_.unitGrade_, unitControl_.unitInfo_.unitClass_, unitControl_.bSkillBuildUpMeleNoDefensePoint_);
								// Records this unit as the target's attacker when it has none,
								// which is what the target's pursuit logic reads.
								if(targetEnemyUnitControl_.attackerObject_ == null)
								{
									targetEnemyUnitControl_.attackerObject_ = gameObject;
								}
								if(unitControl_.bSkillBuildUpHpSteal_ == true)
								{
									// Life steal is the cast-down fraction of the damage: 30 with
									// factor 0.1 heals 3, capped at the starting troops.
									int hpSteal = (int)(attackPoint * unitControl_.fSkillBuildUpHpStealFactor_);
									unitControl_.unitInfo_.troopsPoint_ += hpSteal;
									if(unitControl_.unitInfo_.troopsPoint_ > unitControl_.unitInfo_.startTroopsPoint_)
									{
										unitControl_.unitInfo_.troopsPoint_ = unitControl_.unitInfo_.startTroopsPoint_;
									}
									unitControl_.unitUIControl_.SetHpUp(unitControl_.unitInfo_.troopsPoint_, unitControl_.unitInfo_.startTroopsPoint_);
									unitControl_.unitManager_.fieldManager_.fieldUIManager_.UpdateEnemyHp(unitControl_.index_, unitControl_.unitInfo_.troopsPoint_, hpSteal, myTransform_.position, false, false, false, 1);	
								}
							}
							else if(targetEnemy_.CompareTag("Building"))
							{
								targetEnemyBuildingControl_.HitMeleDamage(attackPoint, unitControl_.unitInfo_.unitClass_, transform.position, isCritical);
							}
						}
						else if(unitControl_.unitInfo_.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
						{						
							unitControl_.unitAnimation_[0].animation.Play("Attack");
							unitControl_.unitAnimation_[0].animation.PlayQueued("Wait");							
							// arrowCnt_ is reset before each volley so the scheduled ShootArrow
							// calls count from zero.
							unitControl_.arrowCnt_ = 0;
							// The siege class fires one shot after Siege_Attack_Timeing, then
							// GenerateArrowControl runs after the flight time on top of that.
							Invoke("ShootArrow", GlobalScript.Siege_Attack_Timeing);
							Invoke("GenerateArrowControl", unitControl_.unitInfo_.attackFlyVelocity_ + GlobalScript.Siege_Attack_Timeing);
						}
						else
						{
							unitControl_.arrowCnt_ = 0;
							// Six ShootArrow calls at 0, 0.05, 0.1, 0.15, 0.2 and 0.25 seconds.
							for(int i = 0; i < 6; i++)
							{
								Invoke("ShootArrow", i * 0.05f);
							}
							Invoke("GenerateArrowControl", unitControl_.unitInfo_.attackFlyVelocity_ + 0.05f);
						}
					}				
				}
				else
				{
					// The target or this unit is out of troops, so the fight ends.
					currentState_ = GlobalScript.AI_STATE_Wander;
					unitControl_.PlayUnitAni("Wait");
					targetEnemy_ = null;
					unitControl_.targetEnemy_ = null;
				}
				// Checked before retargeting so a unit that just died does not pick a new target.
				ProcessDieUnit();
				// After each battle step, look again for something in range, possibly switching
				// targets.
				if(currentState_ != GlobalScript.AI_STATE_Pursuit
						&& currentState_ != GlobalScript.AI_STATE_Die)
				{
					int tIndex = -1;
					if(targetEnemy_ != null)
					{
						if(targetEnemy_.CompareTag("Player") == true)
						{
							tIndex = targetEnemy_.GetComponent<UnitControl>().index_;
						}
					}
					GameObject targetObject = unitControl_.unitManager_.GetPlayerInMyAttackRange(myTransform_, tIndex, unitControl_.unitInfo_.attackRange_, true);
					if(targetObject == null)
					{
						// With nothing in range, an active focus skill walks toward the focus
						// target; with no focus set the unit goes back to wandering.
						if(unitControl_.targetOnlyOne_ != null)
						{
							if(unitControl_.bSkillStateAttackOnlyOne_ == true)
							{
								AttackOnlyOne();
							}
						}
						else
						{
							targetEnemy_ = null;
							unitControl_.targetEnemy_ = null;
							currentState_ = GlobalScript.AI_STATE_Wander;
							unitControl_.PlayUnitAni("Wait");
							Invoke("RunEffectDisable", 0.5f);
						}
					}
					else
					{
						if(unitControl_.targetOnlyOne_ != null)
						{
							if(targetObject.CompareTag("Player") == true)
							{
								if(unitControl_.targetOnlyOne_.index_ != targetObject.GetComponent<UnitControl>().index_)
								{
									if(unitControl_.bSkillStateAttackOnlyOne_ == true)
									{
										targetObject = null;
										AttackOnlyOne();
									}
								}
							}
							else if(targetObject.CompareTag("Building") == true)
							{
								if(unitControl_.bSkillStateAttackOnlyOne_ == true)
								{
									targetObject = null;
									AttackOnlyOne();
								}
							}
						}
						else
						{
							// The state can be wander here when the previous target just died, so
							// battle restarts with the new target.
							if(currentState_ == GlobalScript.AI_STATE_Wander)
							{
								currentState_ = GlobalScript.AI_STATE_Battle;
								if(unitControl_.unitInfo_.unitClass_ != 10)
									unitControl_.PlayUnitAni("Attack");
							}
							targetEnemy_ = targetObject;
							unitControl_.targetEnemy_ = targetObject;
							
							if(targetObject.CompareTag("Building") == true )
							{
								targetEnemyBuildingControl_ = targetEnemy_.GetComponentInChildren<BuildingControl>();
								unitControl_.targetEnemyBuildingControl_ = targetEnemyBuildingControl_;
								myTransform_.LookAt(targetEnemyBuildingControl_.myTransform_);
							}
							else if(targetObject.CompareTag("Player") == true )
							{
								targetEnemyUnitControl_ = targetEnemy_.GetComponent<UnitControl>();
								unitControl_.targetEnemyUnitControl_ = targetEnemyUnitControl_;
								myTransform_.LookAt(targetEnemyUnitControl_.myTransform_);
							}
						}
					}
				}
			}
			
			// Steps toward the current waypoint; in FixedUpdate Time.deltaTime returns the fixed
			// step length.
			if(destinationDistance_ > 0.01f)
			{
				myTransform_.position = Vector3.MoveTowards(myTransform_.position, destinationPosition_[destinationCnt_], moveSpeed_ * Time.deltaTime);
			}
		
			// On reaching a detour point, move to the next lower index and face it; reaching index
			// 0 allows another detour.
			if(destinationCnt_ > 0)
			{
				if(Vector3.Distance(myTransform_.position, destinationPosition_[destinationCnt_]) < 0.01f)
				{
					destinationCnt_--;
					Quaternion targetRoation = Quaternion.LookRotation(destinationPosition_[destinationCnt_] - myTransform_.position);							
					myTransform_.rotation = targetRoation;
					if(destinationCnt_ == 0)
					{
						bAddByPassWayPoint_ = true;
					}
				}
			}
			
			// Detours are only built while moving or resupplying, and at most six times per
			// destination.
			if(addByPassWayCnt_ < 6)
			{				
				if(moveSpeed_ > 0.0f)
				{
					if(currentState_ == GlobalScript.AI_STATE_Move ||
							currentState_ == GlobalScript.AI_STATE_SupplyMove)
					{
						// A result of 1 or 2 picks the side to go around; any positive value
						// counts as blocked.
						int check = unitControl_.unitManager_.CheckByPassBuilding(myTransform_, unitControl_.index_, -1);
						if(check > 0)
						{
							// Blocked within 0.1 of the final destination: treat it as arrived and
							// stop.
							if(Vector3.Distance(myTransform_.position, destinationPosition_[0]) <= 0.1f)
							{
								destinationPosition_[0] = myTransform_.position;
								prevTargetPosition_ = myTransform_.position;
								destinationCnt_ = 0;
								addByPassWayCnt_ = 0;
								bAddByPassWayPoint_ = true;
								if(currentState_ != GlobalScript.AI_STATE_SupplyMove) 
									currentState_ = GlobalScript.AI_STATE_Wander;
								unitControl_.PlayUnitAni("Wait");
								Invoke("RunEffectDisable", 0.5f);
							}
							else if(check == 1)
							{
								if(bAddByPassWayPoint_ == true)
								{
									addByPassWayCnt_++;
									bAddByPassWayPoint_ = false;
									destinationCnt_ = 6;
									// Six points curve forward and to the left (minus right), from
									// 0.0035 forward at index 6 out to 0.1 forward at index 1,
									// walked 6 down to 1.
									destinationPosition_[6] = myTransform_.position + (myTransform_.forward * 0.0035f);
									destinationPosition_[6] -= myTransform_.right *  unitControl_.GetCrossDistance(0.0258f);
									destinationPosition_[5] = myTransform_.position + (myTransform_.forward * 0.014f);
									destinationPosition_[5] -= myTransform_.right *  unitControl_.GetCrossDistance(0.05f);
									destinationPosition_[4] = myTransform_.position + (myTransform_.forward * 0.03f);
									destinationPosition_[4] -= myTransform_.right *  unitControl_.GetCrossDistance(0.07f);
									destinationPosition_[3] = myTransform_.position + (myTransform_.forward * 0.05f);
									destinationPosition_[3] -= myTransform_.right *  unitControl_.GetCrossDistance(0.086f);
									destinationPosition_[2] = myTransform_.position + (myTransform_.forward * 0.0742f);
									destinationPosition_[2] -= myTransform_.right *  unitControl_.GetCrossDistance(0.0965f);
									destinationPosition_[1] = myTransform_.position + (myTransform_.forward * 0.1f);
									destinationPosition_[1] -= myTransform_.right *  unitControl_.GetCrossDistance(0.1f);							
									
									Quaternion targetRoation = Quaternion.LookRotation(destinationPosition_[destinationCnt_] - myTransform_.position);							
									myTransform_.rotation = targetRoation;
								}
							}
							else if(check == 2)
							{
								if(bAddByPassWayPoint_ == true)
								{
									addByPassWayCnt_++;
									bAddByPassWayPoint_ = false;
									destinationCnt_ = 6;
									// Same curve as check 1 but bending to the right.
									destinationPosition_[6] = myTransform_.position + (myTransform_.forward * 0.0035f);		
									destinationPosition_[6] += myTransform_.right *  unitControl_.GetCrossDistance(0.0258f);
									destinationPosition_[5] = myTransform_.position + (myTransform_.forward * 0.014f);
									destinationPosition_[5] += myTransform_.right *  unitControl_.GetCrossDistance(0.05f);
									destinationPosition_[4] = myTransform_.position + (myTransform_.forward * 0.03f);
									destinationPosition_[4] += myTransform_.right *  unitControl_.GetCrossDistance(0.07f);
									destinationPosition_[3] = myTransform_.position + (myTransform_.forward * 0.05f);
									destinationPosition_[3] += myTransform_.right *  unitControl_.GetCrossDistance(0.086f);
									destinationPosition_[2] = myTransform_.position + (myTransform_.forward * 0.0742f);
									destinationPosition_[2] += myTransform_.right *  unitControl_.GetCrossDistance(0.0965f);
									destinationPosition_[1] = myTransform_.position + (myTransform_.forward * 0.1f);
									destinationPosition_[1] += myTransform_.right *  unitControl_.GetCrossDistance(0.1f);	
									
									Quaternion targetRoation = Quaternion.LookRotation(destinationPosition_[destinationCnt_] - myTransform_.position);							
									myTransform_.rotation = targetRoation;
								}
							}
						}
					}
				}				
			}
			else
			{
				// Six detours used without getting through, so the unit gives up and stops in
				// place.
				destinationPosition_[0] = myTransform_.position;
				prevTargetPosition_ = myTransform_.position;
				destinationCnt_ = 0;
				addByPassWayCnt_ = 0;
				bAddByPassWayPoint_ = true;
				if(currentState_ != GlobalScript.AI_STATE_SupplyMove) 
					currentState_ = GlobalScript.AI_STATE_Wander;
				unitControl_.PlayUnitAni("Wait");
				Invoke("RunEffectDisable", 0.5f);
			}
			
			// Second death check so a unit that lost its troops during this step stops at once.
			ProcessDieUnit();
		}
	}
	
	/// <summary>
	/// Move order; ignored while fighting, going home, resupplying, pursuing, dead, rooted,
	/// confused, focused, or when repeating the last accepted position.
	/// </summary>
	public void SetTargetPosition(Vector3 targetPosition)
	{
		if(currentState_ == GlobalScript.AI_STATE_Battle ||
			currentState_ == GlobalScript.AI_STATE_Home ||
				currentState_ == GlobalScript.AI_STATE_SupplyMove ||
					currentState_ == GlobalScript.AI_STATE_Pursuit ||
						unitControl_.unitInfo_.troopsPoint_  <= 0)
		{
			return;
		}
		if(bSkillStateDontMove_ == true)
		{
			return;
		}
		if(bSkillStateConfused_ == true)
		{
			return;
		}		
		// Unity's Vector3 equality is approximate, so positions that are nearly the same also
		// count as a repeat.
		if(prevTargetPosition_ == targetPosition)
		{
			return;
		}
		if(unitControl_.bSkillStateAttackOnlyOne_ == true)
		{
			return;
		}
		prevTargetPosition_ = targetPosition;
		currentState_ = GlobalScript.AI_STATE_Move;
		destinationPosition_[0] = targetPosition;
		bAddByPassWayPoint_ = true;
		destinationCnt_ = 0;
		addByPassWayCnt_ = 0;
		Vector3 targetDir = targetPosition - myTransform_.position;
		// Run animation and dust start only when the target differs from the current position.
		if(targetDir != Vector3.zero)
		{
			Quaternion targetRoation = Quaternion.LookRotation(targetPosition - myTransform_.position);							
			myTransform_.rotation = targetRoation;
			unitControl_.PlayUnitAni("Run");
			bPlayOnceWaitAni_ = true;
			CancelInvoke("RunEffectDisable");
			unitControl_.runDustEffect_.emit = true;
		}
	}
	
	/// <summary>
	/// Sends the unit toward targetOnlyOne_'s current position without the guards of
	/// SetTargetPosition; targetOnlyOne_ must be non-null.
	/// </summary>
	public void AttackOnlyOne()
	{	
		Vector3 targetPosition = unitControl_.targetOnlyOne_.myTransform_.position;
		currentState_ = GlobalScript.AI_STATE_Move;
		destinationPosition_[0] = targetPosition;
		bAddByPassWayPoint_ = true;
		destinationCnt_ = 0;
		addByPassWayCnt_ = 0;
		Vector3 targetDir = targetPosition - myTransform_.position;
		if(targetDir != Vector3.zero)
		{
			Quaternion targetRoation = Quaternion.LookRotation(targetPosition - myTransform_.position);							
			myTransform_.rotation = targetRoation;
			unitControl_.PlayUnitAni("Run");
			bPlayOnceWaitAni_ = true;
			CancelInvoke("RunEffectDisable");
			unitControl_.runDustEffect_.emit = true;
		}
	}
	
	/// <summary>
	/// Unconditional move order; unlike SetTargetPosition it plays Run even when already at the
	/// target.
	/// </summary>
	public void BackToHomePosition(Vector3 targetPosition)
	{
		prevTargetPosition_ = targetPosition;
		currentState_ = GlobalScript.AI_STATE_Move;
		destinationPosition_[0] = targetPosition;
		bAddByPassWayPoint_ = true;
		destinationCnt_ = 0;
		addByPassWayCnt_ = 0;
		Vector3 targetDir = targetPosition - myTransform_.position;
		if(targetDir != Vector3.zero)
		{
			Quaternion targetRoation = Quaternion.LookRotation(targetPosition - myTransform_.position);							
			myTransform_.rotation = targetRoation;
		}
		unitControl_.PlayUnitAni("Run");
		bPlayOnceWaitAni_ = true;
		CancelInvoke("RunEffectDisable");
		unitControl_.runDustEffect_.emit = true;
	}
	
	/// <summary>
	/// One-way switch to the die state; FixedUpdate returns early from then on.
	/// </summary>
	public void ProcessDieUnit()
	{
		if(currentState_ != GlobalScript.AI_STATE_Die)
		{
			if(unitControl_.unitInfo_.troopsPoint_ <= 0)
			{
				currentState_ = GlobalScript.AI_STATE_Die;
				destinationPosition_[0] = myTransform_.position;
				prevTargetPosition_ = myTransform_.position;
				destinationCnt_ = 0;
				addByPassWayCnt_ = 0;
				bAddByPassWayPoint_ = true;
				unitControl_.PlayUnitAni("Die");
			}
		}
	}
	
	/// <summary>
	/// Stops the unit in place; the flag is checked by SetTargetPosition and the pursuit step.
	/// </summary>
	public void EnableSkillDontMove()
	{
		bSkillStateDontMove_ = true; 
		destinationPosition_[0] = myTransform_.position;
		prevTargetPosition_ = myTransform_.position;
		destinationCnt_ = 0;
		addByPassWayCnt_ = 0;
		bAddByPassWayPoint_ = true;
		// Outside battle, the Wait animation plays once on the next step because the unit is
		// already at its destination.
		if(currentState_ != GlobalScript.AI_STATE_Battle)
		{
			bPlayOnceWaitAni_ = true;
		}
	}
	
	public void DisableSkillDontMove()
	{
		bSkillStateDontMove_ = false; 
	}
	
	/// <summary>
	/// Stops the unit and sets it to wander; FixedUpdate skips the AI until DisableSkillConfused
	/// runs.
	/// </summary>
	public void EnableSkillConfused()
	{
		bSkillStateConfused_ = true; 
		destinationPosition_[0] = myTransform_.position;
		prevTargetPosition_ = myTransform_.position;
		destinationCnt_ = 0;
		addByPassWayCnt_ = 0;
		bAddByPassWayPoint_ = true;
		currentState_ = GlobalScript.AI_STATE_Wander;
		unitControl_.PlayUnitAni("Wait");
	}
	
	public void DisableSkillConfused()
	{
		bSkillStateConfused_ = false; 
	}
	
	/// <summary>
	/// Scheduled by the pursuit start; ends a pursuit still running when the time expires,
	/// otherwise only forgets the attacker.
	/// </summary>
	void ClearAttackerObject()
	{
		unitControl_.attackerObject_ = null;
		if(currentState_ == GlobalScript.AI_STATE_Pursuit)
		{
			currentState_ = GlobalScript.AI_STATE_Wander;
			destinationPosition_[0] = myTransform_.position;
			prevTargetPosition_ = myTransform_.position;
			destinationCnt_ = 0;
			addByPassWayCnt_ = 0;
			unitControl_.PlayUnitAni("Wait");
			Invoke("RunEffectDisable", 0.5f);
		}
	}
	
	/// <summary>
	/// Invoke calls methods on this component by name, so these wrappers let UnitControl's methods
	/// be scheduled.
	/// </summary>
	void ShootArrow()
	{
		unitControl_.ShootArrow();
	}
	
	void GenerateArrowControl()
	{
		unitControl_.GenerateArrowControl();
	}	

	/// <summary>
	/// Scheduled 0.5 seconds after stopping; each start of a run cancels the pending call so the
	/// dust is not turned off mid-run.
	/// </summary>
	void RunEffectDisable()
	{
		unitControl_.runDustEffect_.emit = false;
	}

	/// <summary>
	/// Sends the unit to 0.1 below the z of buildingPosition_[9]; the home state blocks
	/// SetTargetPosition and gets no detours.
	/// </summary>
	public void GoHome()
	{
		Vector3 targetPosition = unitControl_.unitManager_.fieldManager_.buildingPosition_[9].transform.position;
		targetPosition.z -= 0.1f;
		Debug.Log("targetPosition.x : " + targetPosition.x);
		Debug.Log("targetPosition.y : " + targetPosition.y);
		Debug.Log("targetPosition.z : " + targetPosition.z);
		destinationPosition_[0] = targetPosition;
		destinationCnt_ = 0;
		addByPassWayCnt_ = 0;
		bAddByPassWayPoint_ = true;
		Vector3 targetDir = targetPosition - myTransform_.position;
		if(targetDir != Vector3.zero)
		{
			Quaternion targetRoation = Quaternion.LookRotation(targetPosition - myTransform_.position);
			myTransform_.rotation = targetRoation;
		}
		currentState_ = GlobalScript.AI_STATE_Home;
		unitControl_.PlayUnitAni("Run");
		bPlayOnceWaitAni_ = true;
		CancelInvoke("RunEffectDisable");
		unitControl_.runDustEffect_.emit = true;
		if(targetEnemy_ != null)
		{
			if(targetEnemy_.CompareTag("Player") == true)
			{
				targetEnemy_.GetComponent<UnitControl>().attackerObject_ = null;
			}
		}
		targetEnemy_ = null;
		unitControl_.targetEnemy_ = null;
	}	
}
