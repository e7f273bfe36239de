/*
 * Runs a defensive building that shoots at units of the opposing side and takes damage from arrows
 * and melee hits. After the field starts, each FixedUpdate looks for a unit in attackRange_. Once
 * attackTimer_ passes attackVelocity_, it schedules nine staggered visual arrows from a pooled
 * block, then places one ArrowControl marker after the flight time. Both damage paths share one
 * formula, and the HP rate switches on fire and smoke effects that the field UI holds at index_.
 * At zero HP the building and its UI are hidden, the broken model for its position is shown and a
 * sound plays.
 */
using UnityEngine;

public class BuildingControl : MonoBehaviour
{
	public GameObject		parentUI_;
	public UnitManager		unitManager_;
	public GameObject arrowObject_;
	public GameObject	arrowControl_;
	public UnitUIControl	buildingUIControl_;
	public BuildingRangeRotate	rangeEffectControl_;

	public Transform myTransform_;

	public bool bPlayerBuilding_;
	public bool	bInSight_;
	
	public int buildingId_;
	public int buildingType_;
	public int index_;
	public int positionIndex_;
	public int buildingHP_;
	/// <summary>
	/// Copied from buildingHP_ in Start. It is the denominator of every HP rate and the cap for
	/// healing.
	/// </summary>
	private int maxBuildingHP_;
	public int	supplyPoint_;
	public int	maxSupplyPoint_;
	public float byPassRange_;
	public float sightRange_;
	public float supplyRange_;
	public float attackRange_;
	public int attackPoint_;
	/// <summary>
	/// Minimum seconds between volleys, compared with attackTimer_'s elapsed time.
	/// </summary>
	public float attackVelocity_;
	/// <summary>
	/// Arrow flight time in seconds. It is each arrow's moveTime_, and the marker is placed 0.05 s
	/// after it.
	/// </summary>
	public float attackFlyVelocity_;
	
	public int meleDefensePoint_;
	public int rangeDefensePoint_;
	
	public int battlePower_;

	/// <summary>
	/// Slot of the next arrow within this building's block of nine pooled arrows; reset to 0 at
	/// each volley.
	/// </summary>
	private int arrowCnt_;
	
	/// <summary>
	/// While set, each hit deals 0 damage but still updates HP effects and the gauge, and shows a 0
	/// damage text.
	/// </summary>
	public bool bSkillEnvironmentNoDemage_;
	
	private SimpleTimer attackTimer_;
	
	public GameObject targetEnemy_;
	public UnitControl targetEnemyUnitControl_;
	/// <summary>
	/// Target position sampled by the latest ShootArrow without jitter; GenerateArrowControl places
	/// the marker here.
	/// </summary>
	private Vector3 rangeAttackTargetPosition_;
	private Vector3 normalVector_ = new Vector3(1, 1, 1);
	/// <summary>
	/// FixedUpdate does nothing while this is true; destruction clears it.
	/// </summary>
	private bool bSkillStateDontAttack_;

	void Awake()
	{
		myTransform_ = gameObject.transform;
		bSkillEnvironmentNoDemage_ = false;
	}
	
	void Start()
	{
		bInSight_ = false;
		bSkillStateDontAttack_ = false;
		arrowCnt_ = 0;
		
		// The first volley can fire once attackVelocity_ seconds have passed since this start.
		attackTimer_ = gameObject.AddComponent<SimpleTimer>();
		attackTimer_.Start();
				
		// The HP gauge is green for the player's side and red for the enemy's; enemy bases hide
		// their range effect.
		if(bPlayerBuilding_)
		{
			buildingUIControl_.gageImage_.color = new Color(0.0f, 1.0f, 0.0f, 1.0f);

		}
		else
		{
			buildingUIControl_.gageImage_.color = new Color(1.0f, 0.0f, 0.0f, 1.0f);
			
			if(buildingType_ == GlobalScript.BUILDING_TYPE_Base)
			{
				rangeEffectControl_.gameObject.SetActive(false);
			}
		}
		
		// The starting HP becomes the maximum, so buildingHP_ must hold full health before Start
		// runs.
		maxBuildingHP_ = buildingHP_;
		
		buildingUIControl_.SetHpUp(buildingHP_, maxBuildingHP_);
		
		// A player base starts at full tint, 0.5, the same value SetSupply gives at full supply.
		if(bPlayerBuilding_ && buildingType_ == GlobalScript.BUILDING_TYPE_Base)
		{
			rangeEffectControl_.SetColor(0.5f);
		}
	}	
	
	/// <summary>
	/// Moves this building's fire and smoke effects onto it, then nudges them 0.1 up and 0.1 toward
	/// negative z.
	/// </summary>
	public void SetEffectPosition()
	{
		unitManager_.fieldManager_.fieldUIManager_.effectFireBuilding_[index_].transform.position = myTransform_.position;
		unitManager_.fieldManager_.fieldUIManager_.effectSmokeBuilding_[index_].transform.position = myTransform_.position;
	
		unitManager_.fieldManager_.fieldUIManager_.effectFireBuilding_[index_].transform.position += new Vector3(0.0f, 0.1f, -0.1f);
		unitManager_.fieldManager_.fieldUIManager_.effectSmokeBuilding_[index_].transform.position += new Vector3(0.0f, 0.1f, -0.1f);
	}

	void FixedUpdate()
	{		
		// Nothing happens until the field has started, or while the no-attack skill is active.
		if(!unitManager_.fieldManager_.bStart_)
		{
			return;
		}
		
		if(bSkillStateDontAttack_)
		{
			return;
		}
				
		//---------------attack---------------------
								
		GameObject enemy = null;
		
		if(bPlayerBuilding_)
		{	
			enemy = unitManager_.GetEnemyInMyAttackRange(myTransform_, attackRange_, false, -1, -1);
		}
		else
		{
			enemy = unitManager_.GetPlayerInMyAttackRange(myTransform_, -1, attackRange_, false);
		}
		
		// Only units are targeted; a building result counts as no target and clears targetEnemy_.
		if(enemy != null && !enemy.CompareTag("Building"))
		{	
			targetEnemyUnitControl_ = enemy.GetComponent<UnitControl>();
			
			// No volley starts if the found unit has no troops left or this building has no HP;
			// targetEnemy_ keeps its earlier value.
			if(targetEnemyUnitControl_.unitInfo_.troopsPoint_ <= 0 || buildingHP_ <= 0)
			{
				return;
			}
			
			targetEnemy_ = enemy;
			
			// On a volley the timer restarts and arrowCnt_ resets. Nine ShootArrow calls fire 0.05
			// s apart, from 0 to 0.4 s, and the marker follows at attackFlyVelocity_ + 0.05 s; a
			// 0.5 s flight gives 0.55 s.
			if(attackTimer_.GetCurrentTime() >= attackVelocity_)
			{
				attackTimer_.Start();
				
				arrowCnt_ = 0;

				for(int i = 0 ; i < 9 ; ++i)
				{
					Invoke("ShootArrow", i * 0.05f);
				}
	
				Invoke("GenerateArrowControl", attackFlyVelocity_ + 0.05f);
			}
		}
		else
		{
			// Once cleared, pending ShootArrow and GenerateArrowControl calls skip their work when
			// the target has left range.
			targetEnemy_ = null;
		}	
	}
	
	/// <summary>
	/// Toggles the zero-damage state that both hit methods read.
	/// </summary>
	public void EnableSkillNoDemage()
	{
		bSkillEnvironmentNoDemage_ = true;
	}
	
	public void DisableSkillNoDemage()
	{
		bSkillEnvironmentNoDemage_ = false;
	}
	
	/// <summary>
	/// Only arrows from the opposing side deal ranged damage, once per arrow via isHitted_. Every
	/// arrow that touches the building is deactivated, whichever side shot it.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.CompareTag("Arrow"))
		{
			ArrowControl arrowControl = collision.gameObject.GetComponent<ArrowControl>();
			
			// The shooter's unit class selects the damage formula.
			UnitControl unitTemp = arrowControl.attacker_.GetComponent<UnitControl>();
			
			if(bPlayerBuilding_ == true)
			{
				if(!arrowControl.isPlayerAttack_)
				{
					if(!arrowControl.isHitted_)
					{
						arrowControl.isHitted_ = true;
						HitRangeDamage(arrowControl.attackPoint_, unitTemp.unitInfo_.unitClass_, arrowControl.bCritical_);
					}
				}
			}
			else
			{
				if(arrowControl.isPlayerAttack_)
				{				
					if(!arrowControl.isHitted_)
					{
						arrowControl.isHitted_ = true;
						HitRangeDamage(arrowControl.attackPoint_, unitTemp.unitInfo_.unitClass_, arrowControl.bCritical_);
					}
				}
			}

			arrowControl.CleanUp();
		}
	}
	
	public void SetSupply()
	{
		if(bPlayerBuilding_ && buildingType_ == GlobalScript.BUILDING_TYPE_Base)
		{
			// Tint is the supply fraction times 0.5; 30 of 60 supply gives 0.25.
			float tempColor = (float)supplyPoint_ / (float)maxSupplyPoint_;
			
			tempColor *= 0.5f;
			
			rangeEffectControl_.SetColor(tempColor);
		}
	}
	
	public void HitRangeDamage(int attackPoiont, int unitClass, bool bCritical)
	{
		int tempDemage;
		
		// Classes 5 and 10 deal five times their attack and ignore defence; others deal half minus
		// rangeDefensePoint_, e.g. 30 attack with 5 defence gives 10.
		if(unitClass == 5 || unitClass == 10)
		{
			tempDemage = (int)(attackPoiont * 5.0f);
		}
		else
		{
			tempDemage = (int)(attackPoiont * 0.5f) - rangeDefensePoint_;
		}
		
		// A result of zero or less becomes 1, so each hit removes HP unless the no-damage skill
		// then forces 0.
		if(tempDemage <= 0)
		{
			tempDemage = 1;
		}

		if(bSkillEnvironmentNoDemage_)
		{
			tempDemage = 0;
		}
		
		buildingHP_ -= tempDemage;
		
		float buildingHpRate = (float)buildingHP_ / (float)maxBuildingHP_;
		
		// Below 0.7 of max HP fire shows, and below 0.5 smoke shows as well; 60 of 100 HP shows
		// fire. Hits only switch effects on.
		if(buildingHpRate < 0.7f && buildingHpRate >= 0.5f)
		{	
			unitManager_.fieldManager_.fieldUIManager_.effectFireBuilding_[index_].SetActive(true);
		}
		else if(buildingHpRate < 0.5f)
		{
			unitManager_.fieldManager_.fieldUIManager_.effectFireBuilding_[index_].SetActive(true);
			unitManager_.fieldManager_.fieldUIManager_.effectSmokeBuilding_[index_].SetActive(true);
		}
		
		// On destruction HP is clamped to 0, fire is hidden and smoke kept. The building and its
		// UI are deactivated and the broken model for positionIndex_ is shown.
		if(buildingHP_ <= 0)
		{
			buildingHP_ = 0;

			unitManager_.fieldManager_.fieldUIManager_.effectFireBuilding_[index_].SetActive(false);
			unitManager_.fieldManager_.fieldUIManager_.effectSmokeBuilding_[index_].SetActive(true);
		
			gameObject.SetActive(false);
			buildingUIControl_.gameObject.SetActive(false);
			
			if(bPlayerBuilding_)
			{
				unitManager_.fieldManager_.playerBuildingBrokenList_[unitManager_.fieldManager_.GetPlayerBuildingIndex(positionIndex_)].SetActive(true);
			}
			else
			{
				unitManager_.fieldManager_.enemyBuildingBrokenList_[unitManager_.fieldManager_.GetEnemyBuildingIndex(positionIndex_)].SetActive(true);
			}
			
			unitManager_.fieldManager_.audioManager_.PlaySound(4);
			
			bSkillStateDontAttack_ = false;
		}
		
		// The gauge and the damage text still update on the destroying hit.
		buildingUIControl_.SetHpDown(buildingHP_, maxBuildingHP_);	
	
		CreateDemageText(myTransform_.position, bPlayerBuilding_, bCritical, tempDemage);
	}
	
	/// <summary>
	/// Works like HitRangeDamage but subtracts meleDefensePoint_ and places the text near the
	/// attacker.
	/// </summary>
	public void HitMeleDamage(int attackPoiont, int unitClass, Vector3 position, bool bCritical)
	{
		int tempDemage;
		
		if(unitClass == 5 || unitClass == 10)
		{
			tempDemage = (int)(attackPoiont * 5.0f);
		}
		else
		{
			tempDemage = (int)(attackPoiont * 0.5f) - meleDefensePoint_;
		}
		
		if(tempDemage <= 0)
		{
			tempDemage = 1;
		}
		
		if(bSkillEnvironmentNoDemage_)
		{
			tempDemage = 0;
		}
		
		buildingHP_ -= tempDemage;
		
		float buildingHpRate = (float)buildingHP_ / (float)maxBuildingHP_;
		
		if(buildingHpRate < 0.7f && buildingHpRate >= 0.5f)
		{	
			unitManager_.fieldManager_.fieldUIManager_.effectFireBuilding_[index_].SetActive(true);
		}
		else if(buildingHpRate < 0.5f)
		{
			unitManager_.fieldManager_.fieldUIManager_.effectFireBuilding_[index_].SetActive(true);
			unitManager_.fieldManager_.fieldUIManager_.effectSmokeBuilding_[index_].SetActive(true);
		}
		
		if(buildingHP_ <= 0)
		{
			buildingHP_ = 0;

			unitManager_.fieldManager_.fieldUIManager_.effectFireBuilding_[index_].SetActive(false);
			unitManager_.fieldManager_.fieldUIManager_.effectSmokeBuilding_[index_].SetActive(true);
			
			gameObject.SetActive(false);
			buildingUIControl_.gameObject.SetActive(false);
			
			if(bPlayerBuilding_)
			{
				unitManager_.fieldManager_.playerBuildingBrokenList_[unitManager_.fieldManager_.GetPlayerBuildingIndex(positionIndex_)].SetActive(true);
			}
			else
			{
				unitManager_.fieldManager_.enemyBuildingBrokenList_[unitManager_.fieldManager_.GetEnemyBuildingIndex(positionIndex_)].SetActive(true);
			}
			
			unitManager_.fieldManager_.audioManager_.PlaySound(4);
			
			bSkillStateDontAttack_ = false;
		}
		
		buildingUIControl_.SetHpDown(buildingHP_, maxBuildingHP_);	

		// The text sits 80% of the way from the attacker to the building; attacker at x 0 and
		// building at x 10 gives x 8.
		Vector3 tempHitPosition = position + (myTransform_.position - position) * 0.8f;

		CreateDemageText(tempHitPosition, bPlayerBuilding_, bCritical, tempDemage);
	}
		
	/// <summary>
	/// Heals by a truncated fraction of max HP, capped at max; 0.25 of 200 adds 50. Unlike hits,
	/// this also switches fire and smoke off at 0.7 or above.
	/// </summary>
	public void SetBuildingHpAdd(float hpRate)
	{
		int addHP = 0;
		
		addHP = (int)(maxBuildingHP_ * hpRate);
		
		buildingHP_ += addHP;
		
		if(buildingHP_ > maxBuildingHP_)
		{
			buildingHP_ = maxBuildingHP_;
		}
		
		float buildingHpRate = (float)buildingHP_ / (float)maxBuildingHP_;
		
		if(buildingHpRate < 0.7f && buildingHpRate >= 0.5f)
		{	
			unitManager_.fieldManager_.fieldUIManager_.effectFireBuilding_[index_].SetActive(true);
		}
		else if(buildingHpRate < 0.5f)
		{
			unitManager_.fieldManager_.fieldUIManager_.effectFireBuilding_[index_].SetActive(true);
			unitManager_.fieldManager_.fieldUIManager_.effectSmokeBuilding_[index_].SetActive(true);
		}
		else
		{
			unitManager_.fieldManager_.fieldUIManager_.effectFireBuilding_[index_].SetActive(false);
			unitManager_.fieldManager_.fieldUIManager_.effectSmokeBuilding_[index_].SetActive(false);
		}
		
		buildingUIControl_.SetHpUp(buildingHP_, maxBuildingHP_);
	}
	
	/// <summary>
	/// Refills supply to the maximum and restores the player base tint to 0.5.
	/// </summary>
	public void SetBuildingSupplyReset()
	{
		if(bPlayerBuilding_ && buildingType_ == GlobalScript.BUILDING_TYPE_Base)
		{
			rangeEffectControl_.SetColor(0.5f);
		}
		
		supplyPoint_ = maxSupplyPoint_;
	}
	
	void CreateDemageText(Vector3 position, bool bPlayer, bool bCritical, int demage)
	{
		// Maps the world position onto the text plane: y becomes z times 0.707 plus 0.02 and z
		// becomes 0, so z 1.0 gives y 0.727.
		position.y = position.z * 0.707f;
		position.y += 0.02f;
		position.z = 0.0f;
		
		// Takes the next of 15 pooled building damage texts in round-robin order; all buildings
		// share them through the resources manager, and the sixteenth text reuses the first.
		DemageTextControl tempDamageTextControl = unitManager_.resourcesManager_.demageTextEffectForBuildings_[unitManager_.resourcesManager_.demageTextEffectActivateCntForBuilding_];
		
		unitManager_.resourcesManager_.demageTextEffectActivateCntForBuilding_++;
		
		if(unitManager_.resourcesManager_.demageTextEffectActivateCntForBuilding_ >= 15)
		{
			unitManager_.resourcesManager_.demageTextEffectActivateCntForBuilding_ = 0;
		}
		
		tempDamageTextControl.myTransform_.position = position;
		
		tempDamageTextControl.SetDemageText(bPlayer, bCritical, demage, true, normalVector_);
	}

	void ShootArrow()
	{
		if(targetEnemy_ != null)
		{
			// Arrows use pool slots positionIndex_ * 9 + arrowCnt_, so position 2 uses 18 to 26.
			// Without a target no slot is used and arrowCnt_ stays put.
			rangeAttackTargetPosition_ = targetEnemyUnitControl_.myTransform_.position;
			
			//ARROW
			PathMoveControl tempArrowPath = unitManager_.resourcesManager_.arrowForBuildings_[arrowCnt_ + positionIndex_ * 9];
			
			tempArrowPath.bDestroy_ = false;
			tempArrowPath.gameObject.SetActive(true);
			
			tempArrowPath.trailControl_.enabled = false;
			
			tempArrowPath.targetPosition_ = targetEnemyUnitControl_.myTransform_.position;
			// The target is jittered by up to 0.05 and the start by up to 0.03 on x and z,
			// spreading the nine arrows.
			tempArrowPath.targetPosition_.x += Random.Range(-0.05f, 0.05f);
			tempArrowPath.targetPosition_.z += Random.Range(-0.05f, 0.05f);
			
			tempArrowPath.rootPosition_ = myTransform_.position; 
			tempArrowPath.rootPosition_.x += Random.Range(-0.03f, 0.03f);
			tempArrowPath.rootPosition_.z += Random.Range(-0.03f, 0.03f);
			
			tempArrowPath.moveTime_ = attackFlyVelocity_;
			
			// The arrow lingers one second past its flight.
			tempArrowPath.delayTime_ = attackFlyVelocity_ + 1.0f;
			
			tempArrowPath.Create();
					
			arrowCnt_++;
		}
	}
	
	/// <summary>
	/// Activates this building's single pooled marker at the last aimed position, carrying this
	/// building as attacker, its side and attackPoint_; Create then clears its flags.
	/// </summary>
	void GenerateArrowControl()
	{
		if(targetEnemy_ != null)
		{
			GameObject tempArrow = unitManager_.resourcesManager_.arrowControlForBuildings_[positionIndex_];

			tempArrow.SetActive(true);
			
			ArrowControl tempArrowControl = tempArrow.GetComponent<ArrowControl>();
			
			tempArrowControl.attacker_ = gameObject;
			tempArrowControl.isPlayerAttack_ = bPlayerBuilding_;
			tempArrowControl.attackPoint_ = attackPoint_;
	
			tempArrowControl.myTransform_.position = rangeAttackTargetPosition_;
			
			tempArrowControl.Create();
		}
	}
	
	/// <summary>
	/// Stops targeting and volleys until disabled or the building is destroyed.
	/// </summary>
	public void EnableSkillDontAttack()
	{
		bSkillStateDontAttack_ = true;
	}
	
	public void DisableSkillDontAttack()
	{
		bSkillStateDontAttack_ = false;
	}
}
