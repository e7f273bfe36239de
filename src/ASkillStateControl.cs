/*
 * Carries a timed debuff on one unit or building: an Enable method records the kind in stateType_
 * and applies it through the target's UnitControl, or through the first BuildingControl under it
 * for the don't-attack state. On expiry the chain in FixedUpdate calls the matching Disable method
 * once and removes the object 0.1 seconds later; OnDestroyActiveSkill removes it at once with no
 * Disable call. The object follows the target each step while the target exists.
 */
using UnityEngine;

/*
 * 유닛에게 능력치 변화 스킬을 주는 경우
 */
public class ASkillStateControl : MonoBehaviour {

	public SimpleTimer lifeTimer_;					// 수명 타이머
	public float lifeTime_;							// 공중에서 떠있는 시간
	public int skillId_;//레벨
	public GameObject targetUnit_;					// 공격 대상 유닛
	/// <summary>
	/// Set by the last Enable call; the expiry chain compares it against the
	/// GlobalScript.Active_Skill_State_ values.
	/// </summary>
	public int stateType_;
	private bool bDie_;								// 소멸했는지
	// Use this for initialization
	void Awake () 
	{
		lifeTime_ = 100.0f;
		bDie_ = false;
	}

	void Start () 
	{
		lifeTimer_ = gameObject.AddComponent<SimpleTimer> ();
		lifeTimer_.Start ();
	}

	void FixedUpdate () 
	{
		// When the lifetime ends the effect is removed; the debuff is undone only while the
		// target still exists.
		if (lifeTimer_.GetCurrentTime () >= lifeTime_ && bDie_ == false) {
			bDie_ = true;
			if (targetUnit_ != null) {

			if(stateType_ == GlobalScript.Active_Skill_State_Dont_Move)
				targetUnit_.GetComponent<UnitControl>().DisableSkillDontMove();
			else if(stateType_ == GlobalScript.Active_Skill_State_Slow_Move)
				targetUnit_.GetComponent<UnitControl>().DisableSkillSlowMove();
			else if(stateType_ == GlobalScript.Active_Skill_State_Offense_Down)
				targetUnit_.GetComponent<UnitControl>().DisableSkillOffenseDown();
			else if(stateType_ == GlobalScript.Active_Skill_State_Defense_Down)
				targetUnit_.GetComponent<UnitControl>().DisableSkillDefenseDown();
			else if(stateType_ == GlobalScript.Active_Skill_State_Confused)
				targetUnit_.GetComponent<UnitControl>().DisableSkillConfused();
			else if(stateType_ == GlobalScript.Active_Skill_State_Slow_Attack)
				targetUnit_.GetComponent<UnitControl>().DisableSkillSlowAttack();
			else if(stateType_ == GlobalScript.Active_Skill_State_Dont_Attack_Building)
				targetUnit_.GetComponentInChildren<BuildingControl>().DisableSkillDontAttack();
			else if(stateType_ == GlobalScript.Active_Skill_State_DefenseAndOffense_Down)
			{
				// The combined debuff was applied as two effects, so both are turned off.
				targetUnit_.GetComponent<UnitControl>().DisableSkillDefenseDown();
				targetUnit_.GetComponent<UnitControl>().DisableSkillOffenseDown();
			}
			else if(stateType_ == GlobalScript.Active_Skill_State_Dont_Skill_Defense)
			{
				targetUnit_.GetComponent<UnitControl>().DisableSkillStateDontSkillDefense();
			}
			else if(stateType_ == GlobalScript.Active_Skill_State_Attack_Only_One)
			{
				targetUnit_.GetComponent<UnitControl>().DisableSkillStateAttackOnlyOne();
			}
			}
			// Removal is scheduled whether or not the target still exists.
			Destroy(gameObject,0.1f);
		}
		if(targetUnit_ != null)
			transform.position = targetUnit_.transform.position;
	}

	// 강제로 없애는 경우
	public void OnDestroyActiveSkill()
	{
		// bDie_ stops the expiry block, so no Disable method runs for this effect.
		bDie_ = true;
		Destroy (gameObject);
	}

	/// <summary>
	/// Each Enable method reads targetUnit_, so it must be set before the call; the last Enable
	/// call decides the single Disable on expiry.
	/// </summary>
	public void EnableSkillDontMove()
	{
		stateType_ = GlobalScript.Active_Skill_State_Dont_Move;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillDontMove ();
	}

	public void EnableSkillDefenseDown(float defenseDownFactor)
	{
		stateType_ = GlobalScript.Active_Skill_State_Defense_Down;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillDefenseDown (defenseDownFactor);
	}
	public void EnableSkillConfused()
	{
		stateType_ = GlobalScript.Active_Skill_State_Confused;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillConfused ();
	}

	public void EnableSkillOffenseDown(float offenseDownFactor)
	{
		stateType_ = GlobalScript.Active_Skill_State_Offense_Down;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillOffenseDown (offenseDownFactor);
	}

	public void EnableSkillDefenseAndOffenseDown(float defenseDownFactor, float offenseDownFactor)
	{
		stateType_ = GlobalScript.Active_Skill_State_DefenseAndOffense_Down;
		// Both debuffs are applied under the one combined stateType_, which the expiry chain
		// undoes with two Disable calls.
		targetUnit_.GetComponent<UnitControl> ().EnableSkillDefenseDown (defenseDownFactor);
		targetUnit_.GetComponent<UnitControl> ().EnableSkillOffenseDown (offenseDownFactor);
	}

	public void EnableSkillSlowMove(float slowDownFactor)
	{
		stateType_ = GlobalScript.Active_Skill_State_Slow_Move;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillSlowMove (slowDownFactor);
	}
	public void EnableSkillSlowAttack(float fSlowAttackFactor)
	{
		stateType_ = GlobalScript.Active_Skill_State_Slow_Attack;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillSlowAttack (fSlowAttackFactor);
	}
	public void EnableSkillGoHome()
	{
		// Go-home is recorded as Active_Skill_State_Slow_Attack, so on expiry
		// DisableSkillSlowAttack is called for the target.
		stateType_ = GlobalScript.Active_Skill_State_Slow_Attack;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillGoHome ();
	}
	public void EnableSkillDontAttack()
	{
		stateType_ = GlobalScript.Active_Skill_State_Dont_Attack_Building;
		// Unlike the other states this goes through the first BuildingControl on the target or its
		// children, and expiry uses the same lookup.
		targetUnit_.GetComponentInChildren<BuildingControl> ().EnableSkillDontAttack ();
	}

	public void EnableSkillDontSkillDefense()
	{
		stateType_ = GlobalScript.Active_Skill_State_Dont_Skill_Defense;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillStateDontSkillDefense ();
	}

	public void EnableSkillAttackOnlyOne(UnitControl targetUnit)
	{
		stateType_ = GlobalScript.Active_Skill_State_Attack_Only_One;
		// targetUnit is another unit handed to the debuffed unit; only targetUnit_ receives the
		// state and has it undone on expiry.
		targetUnit_.GetComponent<UnitControl> ().EnableSkillStateAttackOnlyOne (targetUnit);
	}
}
