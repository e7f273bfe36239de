/*
 * Carries a timed stat buff on one unit: the spawner sets targetUnit_ and calls an Enable method,
 * which records the buff kind in stateType_ and turns the buff on through the target's
 * UnitControl. Each fixed step the effect object moves to the target, and when the life timer
 * reaches lifeTime_ the stateType_ chain calls the matching Disable method once and removes the
 * object 0.1 seconds later. OnDestroyActiveSkill removes the object at once without any Disable
 * call.
 */
using UnityEngine;

/*
 * 유닛에게 능력치 상승 스킬을 주는 경우
 */
public class ASkillBuildUpControl : MonoBehaviour {

	public SimpleTimer lifeTimer_;					// 수명 타이머
	public float lifeTime_;							// 공중에서 떠있는 시간
	public int skillId_;//레벨
	public GameObject targetUnit_;					// 공격 대상 유닛
	/// <summary>
	/// Holds one of the GlobalScript.Active_Skill_BuildUp_ values set by the last Enable call; it
	/// selects which Disable method runs on expiry.
	/// </summary>
	public int stateType_;
	/// <summary>
	/// Guards the expiry block so the Disable call and the delayed Destroy happen once, even though
	/// FixedUpdate keeps running during the 0.1 second delay.
	/// </summary>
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
		// 수명이 끝나면 소멸
		if (lifeTimer_.GetCurrentTime () >= lifeTime_ && bDie_ == false) {
			bDie_ = true;

			// Each branch undoes the buff its Enable method applied; the chain has no branch for
			// EnableSkillBuildUpFireArrow, which records no stateType_.
			if(stateType_ == GlobalScript.Active_Skill_BuildUp_AttackSpeedUp)
				targetUnit_.GetComponent<UnitControl>().DisableSkillAttackSpeedUp();
			else if(stateType_ == GlobalScript.Active_Skill_BuildUp_AttackPointUp)
				targetUnit_.GetComponent<UnitControl>().DisableSkillAttackPointUp();
			else if(stateType_ == GlobalScript.Active_Skill_BuildUp_AttackMelePointUp)
				targetUnit_.GetComponent<UnitControl>().DisableSkillAttackMelePointUp();
			else if(stateType_ == GlobalScript.Active_Skill_BuildUp_AttackRangePointUp)
				targetUnit_.GetComponent<UnitControl>().DisableSkillAttackRangePointUp();
			else if(stateType_ == GlobalScript.Active_Skill_BuildUp_MeleDefensePointUp)
				targetUnit_.GetComponent<UnitControl>().DisableSkillBuildUpMeleDefenseUp();
			else if(stateType_ == GlobalScript.Active_Skill_BuildUp_RangeDefensePointUp)
				targetUnit_.GetComponent<UnitControl>().DisableSkillBuildUpRangeDefenseUp();
			else if(stateType_ == GlobalScript.Active_Skill_BuildUp_SightUp)
				targetUnit_.GetComponent<UnitControl>().DisableSkillBuildUpSightUp();
			else if(stateType_ == GlobalScript.Active_Skill_BuildUp_MeleNoDefensePoint)
				targetUnit_.GetComponent<UnitControl>().DisableSkillBuildUpMeleNoDefensePoint();
			else if(stateType_ == GlobalScript.Active_Skill_BuildUp_RangeNoDefensePoint)
				targetUnit_.GetComponent<UnitControl>().DisableSkillBuildUpRangeNoDefensePoint();
			else if(stateType_ == GlobalScript.Active_Skill_BuildUp_AllNoDemage)
				targetUnit_.GetComponent<UnitControl>().DisableSkillBuildUpAllNoDemage();
			else if(stateType_ == GlobalScript.Active_Skill_BuildUp_AllCritical)
				targetUnit_.GetComponent<UnitControl>().DisableSkillBuildUpAttackAllCritical();
			else if(stateType_ == GlobalScript.Active_Skill_BuildUp_HpSteal)
				targetUnit_.GetComponent<UnitControl>().DisableSkillBuildUpHpSteal();

			Destroy(gameObject,0.1f);
		}
		// targetUnit_ is read here without a null check, so the target must still exist on every
		// step.
		transform.position = targetUnit_.transform.position;
	}

	// 강제로 없애는 경우
	public void OnDestroyActiveSkill()
	{
		// Setting bDie_ keeps the expiry block, and with it any Disable call, from running before
		// the object is gone at the end of the frame.
		bDie_ = true;
		Destroy (gameObject);
	}

	public void EnableSkillAttackSpeedUp(float attackSpeedUpFactor)
	{
		// Each Enable method records stateType_ before applying the buff and reads targetUnit_,
		// which must be set before the call.
		stateType_ = GlobalScript.Active_Skill_BuildUp_AttackSpeedUp;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillAttackSpeedUp (attackSpeedUpFactor);
	}

	public void EnableSkillAttackAllPointUp(float attackUpFactor)
	{
		// The all-attack buff is recorded under Active_Skill_BuildUp_AttackPointUp, so expiry
		// calls DisableSkillAttackPointUp for it.
		stateType_ = GlobalScript.Active_Skill_BuildUp_AttackPointUp;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillAttackAllPointUp (attackUpFactor);
	}

	public void EnableSkillAttackMelePointUp(float attackUpFactor)
	{
		stateType_ = GlobalScript.Active_Skill_BuildUp_AttackMelePointUp;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillAttackMelePointUp (attackUpFactor);
	}

	public void EnableSkillAttackRangePointUp(float attackUpFactor)
	{
		stateType_ = GlobalScript.Active_Skill_BuildUp_AttackRangePointUp;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillAttackRangePointUp (attackUpFactor);
	}

	public void EnableSkillMeleDefenseUp(float defenseUpFactor)
	{
		stateType_ = GlobalScript.Active_Skill_BuildUp_MeleDefensePointUp;
		// The UnitControl method here is EnableSkillBuildUpMeleDefenseUp, which expiry pairs with
		// DisableSkillBuildUpMeleDefenseUp.
		targetUnit_.GetComponent<UnitControl> ().EnableSkillBuildUpMeleDefenseUp (defenseUpFactor);
	}

	public void EnableSkillRangeDefenseUp(float defenseUpFactor)
	{
		stateType_ = GlobalScript.Active_Skill_BuildUp_RangeDefensePointUp;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillBuildUpRangeDefenseUp (defenseUpFactor);
	}

	public void EnableSkillBuildUpSightUp(float sightUpFactor)
	{
		stateType_ = GlobalScript.Active_Skill_BuildUp_SightUp;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillBuildUpSightUp (sightUpFactor);
	}

	public void EnableSkillBuildUpMeleNoDefensePoint()
	{
		stateType_ = GlobalScript.Active_Skill_BuildUp_MeleNoDefensePoint;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillBuildUpMeleNoDefensePoint ();
	}

	public void EnableSkillBuildUpRangeNoDefensePoint()
	{
		stateType_ = GlobalScript.Active_Skill_BuildUp_RangeNoDefensePoint;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillBuildUpRangeNoDefensePoint ();
	}
	public void EnableSkillBuildUpAllNoDemage()
	{
		stateType_ = GlobalScript.Active_Skill_BuildUp_AllNoDemage;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillBuildUpAllNoDemage ();
	}
	public void EnableSkillBuildUpAttackAllCritical()
	{
		stateType_ = GlobalScript.Active_Skill_BuildUp_AllCritical;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillBuildUpAttackAllCritical ();
	}
	public void EnableSkillBuildUpFireArrow()
	{
		// No stateType_ is recorded here, so the expiry chain calls no Disable method for this
		// buff; a stateType_ set by another Enable call on the same object still applies.
		targetUnit_.GetComponent<UnitControl> ().EnableSkillBuildUpFireArrow ();
	}
	public void EnableSkillBuildUpHpSteal(float hpStealFactor)
	{
		// Pairs with DisableSkillBuildUpHpSteal on expiry; hpStealFactor is passed through
		// unchanged.
		stateType_ = GlobalScript.Active_Skill_BuildUp_HpSteal;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillBuildUpHpSteal (hpStealFactor);
	}
}
