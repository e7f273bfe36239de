/*
 * Carries a timed damage-immunity or skill-block state on one unit: an Enable method records the
 * kind in stateType_ and turns it on through the target's UnitControl, and when the life timer
 * reaches lifeTime_ the matching Disable method runs once if the target still exists. The object
 * then removes itself 0.1 seconds later through Invoke of its own parameterless Destroy method,
 * and it follows the target each step as long as the target exists.
 */
using UnityEngine;

/*
 * 유닛에게 방어 스킬을 주는 경우
 */
public class ASkillDefenseControl : MonoBehaviour {

	public SimpleTimer lifeTimer_;					// 수명 타이머
	public float lifeTime_;							// 공중에서 떠있는 시간
	public int skillId_;//레벨
	public GameObject targetUnit_;					// 공격 대상 유닛
	/// <summary>
	/// Holds the GlobalScript.Active_Skill_Defense_ value recorded by the last Enable call and
	/// chooses the Disable method on expiry.
	/// </summary>
	public int stateType_;
	private bool bDie_;								// 소멸했는지
	public float gapTime_;							// 요새화 모션 후 대미지 무시 시간의 차이
	// Use this for initialization
	void Awake () 
	{
		lifeTime_ = 100.0f;
		gapTime_ = 1.45f;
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

			// A destroyed Unity object compares equal to null, so when the target is gone no
			// Disable call is attempted and the object is still removed.
			if(targetUnit_ != null) {
			if(stateType_ == GlobalScript.Active_Skill_Defense_SoldierTypeNoDemage)
				targetUnit_.GetComponent<UnitControl>().DisableSkillDefenseSoldierTypeNoDemage();
			else if(stateType_ == GlobalScript.Active_Skill_Defense_CavalryTypeNoDemage)
				targetUnit_.GetComponent<UnitControl>().DisableSkillDefenseCavalryTypeNoDemage();
			else if(stateType_ == GlobalScript.Active_Skill_Defense_ArcherTypeNoDemage)
				targetUnit_.GetComponent<UnitControl>().DisableSkillDefenseArcherTypeNoDemage();
			else if(stateType_ == GlobalScript.Active_Skill_Defense_ChocoTypeNoDemage)
				targetUnit_.GetComponent<UnitControl>().DisableSkillDefenseChocoTypeNoDemage();
			else if(stateType_ == GlobalScript.Active_Skill_Defense_SiegeTypeNoDemage)
				targetUnit_.GetComponent<UnitControl>().DisableSkillDefenseSiegeTypeNoDemage();
			else if(stateType_ == GlobalScript.Active_Skill_Defense_MeleNoDemage)
				targetUnit_.GetComponent<UnitControl>().DisableSkillDefenseMeleNoDemage();
			else if(stateType_ == GlobalScript.Active_Skill_Defense_RangeNoDemage)
				targetUnit_.GetComponent<UnitControl>().DisableSkillDefenseRangeNoDemage();
			else if(stateType_ == GlobalScript.Active_Skill_Defense_AllNoDemage)
				targetUnit_.GetComponent<UnitControl>().DisableSkillDefenseAllNoDemage();
			else if(stateType_ == GlobalScript.Active_Skill_Defense_BlockSkill)
				targetUnit_.GetComponent<UnitControl>().DisableSkillDefenseBlockSkill();
			else if(stateType_ == GlobalScript.Active_Skill_Defense_BlockSkillLongTime)
				targetUnit_.GetComponent<UnitControl>().DisableSkillDefenseBlockSkillLongTime();
			}

			bDie_ = true;
			// Invoke finds the method by its name string, so renaming the private Destroy method
			// below would stop this removal without a compile error.
			Invoke("Destroy", 0.1f);
		}
		// Without a target the object keeps its last position until it is removed.
		if(targetUnit_ != null)
			transform.position = targetUnit_.transform.position;
	}

	// 강제로 없애는 경우
	public void OnDestroyActiveSkill()
	{
		// No Disable method runs on this path; bDie_ keeps the expiry block from running in any
		// fixed steps before removal takes effect.
		bDie_ = true;
		Destroy (gameObject);
	}

	/// <summary>
	/// This is the target of the Invoke call in FixedUpdate; inside it, Destroy(gameObject)
	/// resolves to UnityEngine.Object.Destroy.
	/// </summary>
	void Destroy()
	{
		Destroy (gameObject);
	}

	/// <summary>
	/// Each Enable method sets stateType_ before switching the state on, so the last call made on
	/// this object decides which single Disable runs on expiry.
	/// </summary>
	public void EnableSkillDefenseSoldierTypeNoDemage()
	{
		stateType_ = GlobalScript.Active_Skill_Defense_SoldierTypeNoDemage;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillDefenseSoldierTypeNoDemage ();
	}
	public void EnableSkillDefenseCavalryTypeNoDemage()
	{
		stateType_ = GlobalScript.Active_Skill_Defense_CavalryTypeNoDemage;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillDefenseCavalryTypeNoDemage ();
	}
	public void EnableSkillDefenseArcherTypeNoDemage()
	{
		stateType_ = GlobalScript.Active_Skill_Defense_ArcherTypeNoDemage;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillDefenseArcherTypeNoDemage ();
	}
	public void EnableSkillDefenseChocoTypeNoDemage()
	{
		stateType_ = GlobalScript.Active_Skill_Defense_ChocoTypeNoDemage;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillDefenseChocoTypeNoDemage ();
	}
	public void EnableSkillDefenseSiegeTypeNoDemage()
	{
		stateType_ = GlobalScript.Active_Skill_Defense_SiegeTypeNoDemage;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillDefenseSiegeTypeNoDemage ();
	}
	public void EnableSkillDefenseMeleNoDemage()
	{
		stateType_ = GlobalScript.Active_Skill_Defense_MeleNoDemage;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillDefenseMeleNoDemage ();
	}
	public void EnableSkillDefenseRangeNoDemage()
	{
		stateType_ = GlobalScript.Active_Skill_Defense_RangeNoDemage;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillDefenseRangeNoDemage ();
	}
	public void EnableSkillDefenseAllNoDemage()
	{
		stateType_ = GlobalScript.Active_Skill_Defense_AllNoDemage;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillDefenseAllNoDemage ();
	}
	public void EnableSkillDefenseBlockSkill()
	{
		stateType_ = GlobalScript.Active_Skill_Defense_BlockSkill;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillDefenseBlockSkill ();
	}
	public void EnableSkillDefenseBlockSkillLongTime()
	{
		stateType_ = GlobalScript.Active_Skill_Defense_BlockSkillLongTime;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillDefenseBlockSkillLongTime ();
	}
}
