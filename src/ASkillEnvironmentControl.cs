/*
 * Keeps a timed no-damage state on a building: EnableSkillNoDemage turns it on through the first
 * BuildingControl found on targetUnit_ or its children, and when the life timer reaches lifeTime_
 * it is turned off once and the object removed 0.1 seconds later.
 */
using UnityEngine;

public class ASkillEnvironmentControl : MonoBehaviour {

	public SimpleTimer lifeTimer_;					// 수명 타이머
	public float lifeTime_;							// 공중에서 떠있는 시간
	public GameObject targetUnit_;					// 공격 대상 건물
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
		// 수명이 끝나면 소멸
		if (lifeTimer_.GetCurrentTime () >= lifeTime_ && bDie_ == false) {
			bDie_ = true;

			if(stateType_ == GlobalScript.Active_Skill_Environment_Building_NoDemage)
				targetUnit_.GetComponentInChildren<BuildingControl>().DisableSkillNoDemage();
			Destroy(gameObject,0.1f);
		}
	}

	public void EnableSkillNoDemage()
	{
		stateType_ = GlobalScript.Active_Skill_Environment_Building_NoDemage;
		targetUnit_.GetComponentInChildren<BuildingControl> ().EnableSkillNoDemage ();
	}

}
