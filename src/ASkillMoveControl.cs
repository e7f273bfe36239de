/*
 * Applies cloaking, speed-up or a delayed teleport to one unit and follows it each step; at
 * lifetime end cloaking and speed-up are turned off and the teleport is carried out. A missing
 * target removes the object at once.
 */
using UnityEngine;

/*
 * 변신술을 부여한 마법사 스킬
 */
public class ASkillMoveControl : MonoBehaviour {

	public SimpleTimer lifeTimer_;					// 수명 타이머
	public float lifeTime_;							// 공중에서 떠있는 시간
	public GameObject targetUnit_;					// 공격 대상 유닛
	private Vector3 targetPosition_;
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
		// A destroyed target compares equal to null, so the early return keeps every step below
		// from touching it.
		if (targetUnit_ == null) {
			if (bDie_ == false) {
				bDie_ = true;
				Destroy(gameObject);
			}
			return;
		}

		// 수명이 끝나면 소멸
		if (lifeTimer_.GetCurrentTime () >= lifeTime_ && bDie_ == false) {
			bDie_ = true;

			Destroy(gameObject, 0.1f);
			if(stateType_ == GlobalScript.Active_Skill_Move_Cloaking)
				targetUnit_.GetComponent<UnitControl>().DisableSkillMoveCloaking();
			else if(stateType_ == GlobalScript.Active_Skill_Move_SpeedUp)
				targetUnit_.GetComponent<UnitControl>().DisableSkillMoveSpeedUp();
			else if(stateType_ == GlobalScript.Active_Skill_Move_Teleport)
			{
				// The teleport happens only at expiry: the unit is told through UnitControl, then
				// moved to the stored position, and the effect follows it there on the line below.
				targetUnit_.GetComponent<UnitControl>().EnableSkillMoveTeleport(targetPosition_);
				targetUnit_.transform.position = targetPosition_;
			}

		}

		transform.position = targetUnit_.transform.position;
	}

	public void EnableSkillMoveCloaking()
	{
		stateType_ = GlobalScript.Active_Skill_Move_Cloaking;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillMoveCloaking ();
		targetUnit_.GetComponent<UnitControl> ().activeSkillMoveControl_ = this;
	}

	public void EnableSkillMoveSpeedUp(float speedFactor)
	{
		stateType_ = GlobalScript.Active_Skill_Move_SpeedUp;
		targetUnit_.GetComponent<UnitControl> ().EnableSkillMoveSpeedUp (speedFactor);
	}

	public void EnableSkillMoveTeleport(Vector3 targetPosition)
	{
		stateType_ = GlobalScript.Active_Skill_Move_Teleport;
		// Only the destination is stored here; nothing moves until the life timer expires.
		targetPosition_ = targetPosition;
	}
}
