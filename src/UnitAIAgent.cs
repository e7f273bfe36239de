/*
 * Drives one unit's automatic behaviour on the battle field. SetAI must run after Awake has
 * created the two timers and after unitManager_ and unitControl_ are assigned. From then on,
 * FixedUpdate does one of two jobs. For the enemy unit whose index matches the manager's
 * skill-leader index, it periodically picks the configured active skill and schedules
 * UseActiveSkill three seconds later. For player units under auto-play, it chooses every half
 * second between retreating to a supplied base, rushing a visible enemy, or rushing a default
 * target. The private finder helpers share one scratch list of indices.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitAIAgent : MonoBehaviour {

	public const int MIN_AI_FACTOR = 10;
	public const int MAX_INTERVAL_FACTOR = 300;

	public UnitManager unitManager_;
	public UnitControl unitControl_;

	public SimpleTimer dicisionTimer_;
	public SimpleTimer skillDicisionTimer_;

	/// <summary>
	/// Seconds between auto-play decisions for player units; SetAI fixes it at 0.5.
	/// </summary>
	private float dicisionInterval_;
	/// <summary>
	/// Seconds between enemy skill decisions, taken from unitInfo.skillTime_ or forced to 30 in
	/// world battle. A value of zero or less turns the enemy skill branch off.
	/// </summary>
	private float skillDicisionInterval_;

	private int aiFactorJiAbility_;

	/// <summary>
	/// Skill the enemy leader uses; SetAI resolves it from useSkillId_, falling back to id 201 when
	/// the lookup returns null.
	/// </summary>
	public ActiveSkillInfo selectedSkillInfo_;

	public bool bEnableUseSkill_;


	/// <summary>
	/// Troop ratio below which an auto-played player unit heads back to a base; chosen from a saved
	/// preference in SetAI.
	/// </summary>
	private float returnHpSetting_;

	/// <summary>
	/// Reusable buffer of candidate indices; GetRndPlayerTarget and GetStateOnUnit each clear and
	/// refill it.
	/// </summary>
	private List<int> findIndexList_ = new List<int>();

	/// <summary>
	/// Both timers are added here, so SetAI, which starts them, must not run before Awake.
	/// </summary>
	void Awake(){
		dicisionTimer_ = this.gameObject.AddComponent<SimpleTimer>();
		skillDicisionTimer_ = this.gameObject.AddComponent<SimpleTimer>();
	}

	void FixedUpdate(){
		// Nothing is decided until the field has started or while this unit has no troops left.
		if (!unitManager_.fieldManager_.bStart_) {
			return;
		}

		//stop When Player Troop Dead
		if( unitControl_.unitInfo_.troopsPoint_ <= 0){
			return;
		}

		//스킬 결정은 적 첫번째 놈만 결정, 실제로 사용되는 타임은 스킬에서 결정
		if (!unitControl_.bPlayer_ && !unitManager_.fieldManager_.fieldUIManager_.bTurorial_ && skillDicisionInterval_ > 0 ) {
			if(unitManager_.enemyAISkillLeaderActivateIndex_ == unitControl_.index_ && skillDicisionTimer_.GetCurrentTime() >= skillDicisionInterval_ &&  bEnableUseSkill_ && unitControl_.unitInfo_.useSkillId_ > 0 && unitControl_.bSkillStateConfused_ == false){

				//suicide skill is disable
				if(selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Suicide_Special
				   || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Suicide_Big
				   || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Suicide_Medium
				   || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Suicide_Small){
					Debug.Log("Dont use Suicide");
				}
				//trap skill is disable
				else if(selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Trap_Special
				        || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Trap_Big
				        || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Trap_Medium
				        || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_Trap_Small
				        || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_PoisonTrap_Special
				        || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_PoisonTrap_Big
				        || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_PoisonTrap_Medium
				        || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Attack_PoisonTrap_Small){
					Debug.Log("Dont use Trap");
				}
				//dont use state_13
				else if(selectedSkillInfo_.id_ == GlobalScript.Active_Skill_State_13_Special
				        || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_State_13_Big
				        || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_State_13_Medium
				        || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_State_13_Small){
					Debug.Log("Dont use State_13");
					
				}else if(selectedSkillInfo_.id_==GlobalScript.Active_Skill_State_12_Special
				         || selectedSkillInfo_.id_==GlobalScript.Active_Skill_State_12_Big
				         || selectedSkillInfo_.id_==GlobalScript.Active_Skill_State_12_Medium
				         || selectedSkillInfo_.id_==GlobalScript.Active_Skill_State_12_Small){
					Debug.Log("Dont use State_12");
				}
				else if(selectedSkillInfo_.id_==GlobalScript.Active_Skill_Recover_11_Special
				        || selectedSkillInfo_.id_==GlobalScript.Active_Skill_Recover_11_Big
				        || selectedSkillInfo_.id_==GlobalScript.Active_Skill_Recover_11_Medium
				        || selectedSkillInfo_.id_==GlobalScript.Active_Skill_Recover_11_Small){
					Debug.Log("Dont use Recover_11");
					
				}else if(selectedSkillInfo_.id_==GlobalScript.Active_Skill_Move_1_Special
				         || selectedSkillInfo_.id_==GlobalScript.Active_Skill_Move_1_Big
				         || selectedSkillInfo_.id_==GlobalScript.Active_Skill_Move_1_Medium
				         || selectedSkillInfo_.id_==GlobalScript.Active_Skill_Move_1_Small){
					Debug.Log("Dont use Move_1");
				}
				else {
					Debug.Log("after 3 seconde enemy use selectedSkillInfo_.id_ : " + selectedSkillInfo_.id_);

					// The UI is warned first, and the skill fires three seconds later through
					// Invoke, which looks the method up by its name string. Renaming
					// UseActiveSkill breaks this call without a compile error.
					unitManager_.fieldManager_.fieldUIManager_.SetEnemySkillUseReady();
					Invoke("UseActiveSkill", 3f);
				}
				
				// Restarting here, after any branch, spaces every skill decision by at least
				// skillDicisionInterval_.
				skillDicisionTimer_.Start();
			}
			return;
		}

		if (unitControl_.bPlayer_ == false) {
			return;
		}

		// The timer is restarted before the early returns below, so a blocked decision still waits
		// a full 0.5 s before the next try.
		if (unitManager_.isAutoPlay_ && dicisionTimer_.GetCurrentTime () >= dicisionInterval_) {
			dicisionTimer_.Start();

			if(unitControl_.unitBehaviourState_ == 5){
				return;
			}

			if(unitControl_.bSkillMoveCloaking_){
				return;
			}

			if(unitControl_.bSkillStateConfused_){
				return;
			}

			// Retreat has first priority. For example, with setting 1 (0.4), 39 of 100 troops
			// gives 0.39 and the unit heads back, while 40 gives 0.4 and it stays. Retreat happens
			// only if a base with supply is found.
			float hpRate = (float)unitControl_.unitInfo_.troopsPoint_/(float)unitControl_.unitInfo_.maxTroopsPoint_;
			if(hpRate < returnHpSetting_){
				BuildingControl myBaseBuilding = unitManager_.GetPlayerBaseInMinDistanceAndHaveSupply(unitControl_.myTransform_);
				
				if(myBaseBuilding != null){
					unitControl_.SetCommandBack(myBaseBuilding.myTransform_.position);
					return;
				}
			}

			// Units in behaviour state 2 skip the search for a visible enemy. Each issued command
			// returns, so only one command is given per decision.
			if(unitControl_.unitBehaviourState_ != 2){
				//enemy in sight
				UnitControl enemyUnitInSight = unitManager_.GetEnemyInMinDistanceAndInSight(unitControl_.myTransform_);

				if(enemyUnitInSight != null){
					unitControl_.SetCommandRush(enemyUnitInSight.myTransform_.position);
					return;
				}
			}

			//TargetNpc
			if(unitControl_.unitBehaviourState_ == 0){
				if(unitControl_.myTransform_.position.z > 0){
					unitControl_.SetCommandRush(unitManager_.fieldManager_.buildingPosition_[9].transform.position);
					
				}else{
					unitControl_.SetCommandRush(unitManager_.fieldManager_.npcPosition_[unitControl_.index_].transform.position);
				}
			}

	
		}

	}

	/// <summary>
	/// Configures the agent from a unit's stats. It must be called before the agent's decisions are
	/// used.
	/// </summary>
	public void SetAI(UnitInfo unitInfo, bool bEnableUseSkill){
		bEnableUseSkill_ = bEnableUseSkill;

		selectedSkillInfo_ = GlobalManager.Instance.GetActiveSkillInfo (unitInfo.useSkillId_);
		if (selectedSkillInfo_ == null) {
			selectedSkillInfo_ = GlobalManager.Instance.GetActiveSkillInfo(201);
		}

		dicisionInterval_ = 0.5f;

		// This value is clamped at zero; for example, with ability 320 it becomes 0 rather than
		// -20.
		int aiIntervalFactor = MAX_INTERVAL_FACTOR - unitInfo.totalAbility_[2];
		if (aiIntervalFactor < 0) {
			aiIntervalFactor = 0;
		}

		skillDicisionInterval_ =unitInfo.skillTime_;

		returnHpSetting_ = 0.5f;
		// PlayerPrefs.GetInt returns 0 for a missing key, so the default is 0.5. Values 1 to 4
		// lower the threshold down to 0, and with 0 the ratio check never passes because units
		// with no troops already returned earlier. Any other stored value keeps 0.5.
		int unitReturnSettingResult = PlayerPrefs.GetInt ("UnitReturnSetting");

		if (unitReturnSettingResult == 0) {
			returnHpSetting_ = 0.5f;
		} else if (unitReturnSettingResult == 1) {
			returnHpSetting_ = 0.4f;
		} else if (unitReturnSettingResult == 2) {
			returnHpSetting_ = 0.3f;
		} else if (unitReturnSettingResult == 3) {
			returnHpSetting_ = 0.2f;
		} else if (unitReturnSettingResult == 4) {
			returnHpSetting_ = 0f;
		}

		dicisionTimer_.Start ();
		
		skillDicisionTimer_.Start ();

		// Applied after the timers start; that is harmless because FixedUpdate reads the interval
		// on every step.
		if (unitManager_.fieldManager_.gameUIManager_.bWorldBattleState_ ) {
			skillDicisionInterval_ = 30f;
		}


	}

	/// <summary>
	/// Counts unitCategory_ 3 units among the first five enemyList_ slots, skipping null ones. It
	/// then adds bossCount * 3 + 15 seconds to the skill timer, for example 21 seconds for two such
	/// units.
	/// </summary>
	public void SetFirstSkillTime(){
		int bossCount = 0;

		for(int i = 0; i < 5; i ++){
			if( unitManager_.fieldManager_.enemyList_[i] != null){
				if(unitManager_.fieldManager_.enemyList_[i].unitInfo_.unitCategory_ == 3){
					bossCount++;

				}
			}

		}

		skillDicisionTimer_.AddTime (bossCount*3f + 15f);

	}

	/// <summary>
	/// Runs three seconds after FixedUpdate schedules it, so the start and troop checks are
	/// repeated in case the battle ended or the unit died meanwhile. The caster is enemyList_ at
	/// the leader index read now, not when the call was scheduled. The method dispatches on
	/// skillType_ 0 to 6 and then always reports the skill to the UI, even when a branch only
	/// logged.
	/// </summary>
	void UseActiveSkill()
	{

		if (!unitManager_.fieldManager_.bStart_) {
			return;
		}

		//stop When Player Troop Dead
		if( unitControl_.unitInfo_.troopsPoint_ <= 0){
			return;
		}

		if (selectedSkillInfo_.skillType_ == 0) {

			//rush, suicide, trap


			//Rush
			if (selectedSkillInfo_.useType_ == 2
			    || selectedSkillInfo_.useType_ == 6) {

				//just rush
				if(selectedSkillInfo_.id_==GlobalScript.Active_Skill_Attack_Rush_Special
				   || selectedSkillInfo_.id_==GlobalScript.Active_Skill_Attack_Rush_Big
				   || selectedSkillInfo_.id_==GlobalScript.Active_Skill_Attack_Rush_Medium
				   || selectedSkillInfo_.id_==GlobalScript.Active_Skill_Attack_Rush_Small)
				{
					unitManager_.fieldManager_.fieldUIManager_.activeSkillManager_.CreateActiveSkillAttackTypeRush(selectedSkillInfo_, unitManager_.fieldManager_.enemyList_[unitManager_.enemyAISkillLeaderActivateIndex_].unitInfo_, unitManager_.fieldManager_.enemyList_[unitManager_.enemyAISkillLeaderActivateIndex_], false);
				}
				//Suicide
				else if(selectedSkillInfo_.id_==GlobalScript.Active_Skill_Attack_Suicide_Special
				        || selectedSkillInfo_.id_==GlobalScript.Active_Skill_Attack_Suicide_Big
				        || selectedSkillInfo_.id_==GlobalScript.Active_Skill_Attack_Suicide_Medium
				        || selectedSkillInfo_.id_==GlobalScript.Active_Skill_Attack_Suicide_Small)
				{
					Debug.Log("Dont use");

				}else{

					// Non-rush, non-suicide attacks of this use type hit the player units that
					// GetPlayerInMySkillRange finds around the caster, using the skill's own range
					// type.
					List<UnitControl> targetList = unitManager_.GetPlayerInMySkillRange(unitManager_.fieldManager_.enemyList_[unitManager_.enemyAISkillLeaderActivateIndex_].myTransform_.position, selectedSkillInfo_.rangeType_, 0);
					unitManager_.fieldManager_.fieldUIManager_.activeSkillManager_.CreateActiveSkillAttackType(selectedSkillInfo_, unitManager_.fieldManager_.enemyList_[unitManager_.enemyAISkillLeaderActivateIndex_].unitInfo_, targetList, false);
				}
						
				
				//Punish
			}else if (selectedSkillInfo_.useType_ == 5)
			{

				// Punish ignores the skill's range type and always passes 4.
				List<UnitControl> targetList = unitManager_.GetPlayerInMySkillRange(unitManager_.fieldManager_.enemyList_[unitManager_.enemyAISkillLeaderActivateIndex_].myTransform_.position, 4, 0);
				unitManager_.fieldManager_.fieldUIManager_.activeSkillManager_.CreateActiveSkillAttackTypePunish(selectedSkillInfo_, unitManager_.fieldManager_.enemyList_[unitManager_.enemyAISkillLeaderActivateIndex_].unitInfo_, targetList, false);
			}


			//Trap
			else if (selectedSkillInfo_.id_==GlobalScript.Active_Skill_Attack_Trap_Special
			         || selectedSkillInfo_.id_==GlobalScript.Active_Skill_Attack_Trap_Big
			         || selectedSkillInfo_.id_==GlobalScript.Active_Skill_Attack_Trap_Medium
			         || selectedSkillInfo_.id_==GlobalScript.Active_Skill_Attack_Trap_Small
			         || selectedSkillInfo_.id_==GlobalScript.Active_Skill_Attack_PoisonTrap_Special
			         || selectedSkillInfo_.id_==GlobalScript.Active_Skill_Attack_PoisonTrap_Big
			         || selectedSkillInfo_.id_==GlobalScript.Active_Skill_Attack_PoisonTrap_Medium
			         || selectedSkillInfo_.id_==GlobalScript.Active_Skill_Attack_PoisonTrap_Small)
			{
				Debug.Log("Dont use Trap");
			}			

		}


		//State
		else if(selectedSkillInfo_.skillType_ == 1){

			//SpeedDown Only
			if(selectedSkillInfo_.id_==GlobalScript.Active_Skill_State_13_Special
			   || selectedSkillInfo_.id_==GlobalScript.Active_Skill_State_13_Big
			   || selectedSkillInfo_.id_==GlobalScript.Active_Skill_State_13_Medium
			   || selectedSkillInfo_.id_==GlobalScript.Active_Skill_State_13_Small){
				Debug.Log("Dont use State_13");
			}
			else if(selectedSkillInfo_.id_==GlobalScript.Active_Skill_State_12_Special
			        || selectedSkillInfo_.id_==GlobalScript.Active_Skill_State_12_Big
			        || selectedSkillInfo_.id_==GlobalScript.Active_Skill_State_12_Medium
			        || selectedSkillInfo_.id_==GlobalScript.Active_Skill_State_12_Small){
				Debug.Log("Dont use State_12");
			}
			else {
				List<UnitControl> targetList = unitManager_.GetPlayerInMySkillRange(unitManager_.fieldManager_.enemyList_[unitManager_.enemyAISkillLeaderActivateIndex_].myTransform_.position, selectedSkillInfo_.rangeType_, 0);
				unitManager_.fieldManager_.fieldUIManager_.activeSkillManager_.CreateActiveSkillStateType(selectedSkillInfo_, unitManager_.fieldManager_.enemyList_[unitManager_.enemyAISkillLeaderActivateIndex_].unitInfo_, 0, targetList);
			}



		//BuildUp Type
		}else if(selectedSkillInfo_.skillType_ == 2) {

			// Buff, recover, defense and move skills target the caster's own side through
			// GetEnemyInMySkillRange, while attack and state skills use GetPlayerInMySkillRange.
			List<UnitControl> targetList = unitManager_.GetEnemyInMySkillRange(unitManager_.fieldManager_.enemyList_[unitManager_.enemyAISkillLeaderActivateIndex_].myTransform_.position, selectedSkillInfo_.rangeType_, 0);
			unitManager_.fieldManager_.fieldUIManager_.activeSkillManager_.CreateActiveSkillBuildUpType(selectedSkillInfo_, unitManager_.fieldManager_.enemyList_[unitManager_.enemyAISkillLeaderActivateIndex_].unitInfo_, targetList);

		//Recover Type
		}else if(selectedSkillInfo_.skillType_ == 3) {
			
			//recover == disband
			//disband only general skill
			if(selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_9_Special
			   || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_9_Big
			   || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_9_Medium
			   || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_9_Small
			   ||selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_10_Special
			   || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_10_Big
			   || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_10_Medium
			   || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_10_Small){

				// Recover 9 and 10 differ from other recover skills only in passing 1 instead of 0
				// as the last search argument. Both pass the caster's skill level and
				// totalAbility_[4].
				List<UnitControl> targetList = unitManager_.GetEnemyInMySkillRange(unitManager_.fieldManager_.enemyList_[unitManager_.enemyAISkillLeaderActivateIndex_].myTransform_.position, selectedSkillInfo_.rangeType_, 1);
				unitManager_.fieldManager_.fieldUIManager_.activeSkillManager_.CreateActiveSkillRecoverType(selectedSkillInfo_, unitManager_.fieldManager_.enemyList_[unitManager_.enemyAISkillLeaderActivateIndex_].unitInfo_.activeSkillLevel_, unitManager_.fieldManager_.enemyList_[unitManager_.enemyAISkillLeaderActivateIndex_].unitInfo_.totalAbility_[4], targetList);
			}
			else if(selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_11_Special
			        || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_11_Big
			        || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_11_Medium
			        || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Recover_11_Small){

				Debug.Log("Dont use Recover_11");
			}

			else{

				List<UnitControl> targetList = unitManager_.GetEnemyInMySkillRange(unitManager_.fieldManager_.enemyList_[unitManager_.enemyAISkillLeaderActivateIndex_].myTransform_.position, selectedSkillInfo_.rangeType_, 0);
				unitManager_.fieldManager_.fieldUIManager_.activeSkillManager_.CreateActiveSkillRecoverType(selectedSkillInfo_, unitManager_.fieldManager_.enemyList_[unitManager_.enemyAISkillLeaderActivateIndex_].unitInfo_.activeSkillLevel_, unitManager_.fieldManager_.enemyList_[unitManager_.enemyAISkillLeaderActivateIndex_].unitInfo_.totalAbility_[4], targetList);

			}

		}

		//defense Type
		else if(selectedSkillInfo_.skillType_ == 4){
			List<UnitControl> targetList = unitManager_.GetEnemyInMySkillRange(unitManager_.fieldManager_.enemyList_[unitManager_.enemyAISkillLeaderActivateIndex_].myTransform_.position, selectedSkillInfo_.rangeType_, 0);
			unitManager_.fieldManager_.fieldUIManager_.activeSkillManager_.CreateActiveSkillDefenseType(selectedSkillInfo_, unitManager_.fieldManager_.enemyList_[unitManager_.enemyAISkillLeaderActivateIndex_].unitInfo_, targetList);

		}

		//environment
		else if (selectedSkillInfo_.skillType_ == 5) {



			//Target Base All Enemy
			if(selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_2_Special
			   || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_2_Big
			   || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_2_Medium
			   || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_2_Small){

				// Environment skills 2 and 4 take the caster's info. Skill 3 needs only the skill
				// itself, and other environment ids do nothing here.
				unitManager_.fieldManager_.fieldUIManager_.activeSkillManager_.CreateActiveSkillEnvironmentBuildingHeal(selectedSkillInfo_, unitManager_.fieldManager_.enemyList_[unitManager_.enemyAISkillLeaderActivateIndex_].unitInfo_, false);
			}

			//SupplyTroop ALwasys
			else if(selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_3_Special
			   || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_3_Big
			   || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_3_Medium
			   || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_3_Small){

				unitManager_.fieldManager_.fieldUIManager_.activeSkillManager_.CreateActiveSkillEnvironmentBuildingSupply(selectedSkillInfo_, false);
			}

			else if(selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_4_Special
			        || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_4_Big
			        || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_4_Medium
			        || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Environment_4_Small){
				
				unitManager_.fieldManager_.fieldUIManager_.activeSkillManager_.CreateActiveSkillEnvironmentBuildingNoDemage(selectedSkillInfo_, unitManager_.fieldManager_.enemyList_[unitManager_.enemyAISkillLeaderActivateIndex_].unitInfo_, false);
			}


		}

		//move
		else if (selectedSkillInfo_.skillType_ == 6) {

			if(selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Move_1_Special
			         || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Move_1_Big
			         || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Move_1_Medium
			         || selectedSkillInfo_.id_ == GlobalScript.Active_Skill_Move_1_Small){
				Debug.Log("Dont use Move_1");
			}else {

				List<UnitControl> targetList = unitManager_.GetEnemyInMySkillRange(unitManager_.fieldManager_.enemyList_[unitManager_.enemyAISkillLeaderActivateIndex_].myTransform_.position, selectedSkillInfo_.rangeType_, 0);
				unitManager_.fieldManager_.fieldUIManager_.activeSkillManager_.CreateActiveSkillMoveType(selectedSkillInfo_, unitManager_.fieldManager_.enemyList_[unitManager_.enemyAISkillLeaderActivateIndex_].unitInfo_, targetList);

			}


		}
		// Reached after every branch, including those that only log and skill types with no
		// matching branch.
		unitManager_.fieldManager_.fieldUIManager_.SetEnemySkillUse (selectedSkillInfo_);

	}

	/// <summary>
	/// Collects living, in-sight player indices and returns one at random, or -1 if none.
	/// Random.Range with int bounds excludes the maximum, so every collected index can be picked.
	/// </summary>
	private int GetRndPlayerTarget()
	{
		//rush Type Find Target
		findIndexList_.Clear ();
		for (int i = 0; i < unitManager_.fieldManager_.playerList_.Count; i++) {

			if(unitManager_.fieldManager_.playerList_[i].unitInfo_.troopsPoint_ > 0){

				if(unitManager_.fieldManager_.playerList_[i].unitInfo_.bInSight_ == true){
					findIndexList_.Add(i);
				}
			}
		}
		
		if(findIndexList_.Count <= 0){
			return -1;
		}
		int rndIndex = findIndexList_[Random.Range (0, findIndexList_.Count)];

		return rndIndex;
	}

	/// <summary>
	/// Returns a random index of a living enemy carrying any of five state flags (offense down,
	/// slow move, no move, defense down, confused), or -1 if none qualify.
	/// </summary>
	private int GetStateOnUnit(){

		findIndexList_.Clear ();
		for (int i = 0; i < unitManager_.fieldManager_.enemyList_.Count; i++) {

			if(unitManager_.fieldManager_.enemyList_[i].bSkillStateOffenseDown_ || unitManager_.fieldManager_.enemyList_[i].bSkillStateSlowMove_  || unitManager_.fieldManager_.enemyList_[i].bSkillStateDontMove_ || unitManager_.fieldManager_.enemyList_[i].bSkillStateDefenseDown_ || unitManager_.fieldManager_.enemyList_[i].bSkillStateConfused_){

				if(unitManager_.fieldManager_.enemyList_[i].unitInfo_.troopsPoint_ > 0){
					findIndexList_.Add(i);
				}
			}
		}

		if(findIndexList_.Count == 0){
			return -1;
		}



		int rndIndex = findIndexList_[Random.Range (0, findIndexList_.Count)];
		
		return rndIndex;
		
	}

	/// <summary>
	/// True as soon as any enemy's troop ratio is under lowHpRate. Dead units count, since their
	/// ratio is 0. For example, 30 of 100 is 0.3, which is below 0.35.
	/// </summary>
	private bool IsLowHpUnit(float lowHpRate)
	{

		//target must be lower

		for (int i = 0; i < unitManager_.fieldManager_.enemyList_.Count; i++) {
			
			float playerHpRate = (float)unitManager_.fieldManager_.enemyList_[i].unitInfo_.troopsPoint_/(float)unitManager_.fieldManager_.enemyList_[i].unitInfo_.maxTroopsPoint_;
			
			if(playerHpRate < lowHpRate ){
				
				return true;
			}
		}

		return false;
		
	}

	/// <summary>
	/// Returns the first enemy index with no troops left, or -1 when every enemy is alive.
	/// </summary>
	private int GetDieUnit(){
		
		for (int i = 0; i < unitManager_.fieldManager_.enemyList_.Count; i++) {
			
			if(unitManager_.fieldManager_.enemyList_[i].unitInfo_.troopsPoint_ <= 0){
				return i;
			}
		}
		
		return -1;
	}

	/// <summary>
	/// True if any player unit is flagged in sight, whether or not it still has troops.
	/// </summary>
	bool IsPlayerInSight(){
		foreach (UnitControl uc in unitManager_.fieldManager_.playerList_) {

			if(uc.unitInfo_.bInSight_){
				return true;
			}
				
		}
		

		return false;
	}
}
