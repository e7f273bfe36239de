/*
 * Hits one target through its UnitControl and pins the effect to that unit's position each fixed
 * step, until the life timer reaches lifeTime_.
 */
using UnityEngine;

public class ASkillAttackKillControl : MonoBehaviour {

	public SimpleTimer lifeTimer_;					// 수명 타이머
	public SimpleTimer attackTimer_;
	public float lifeTime_;							// 공중에서 떠있는 시간
	public int attackPoint_;						// 공격력
	public GameObject targetUnit_;					// 공격 대상 유닛
	public UnitControl targetUnitControl_;
	private bool bDie_;								// 소멸했는지
	private float intervalTime_;
	// Use this for initialization
	void Awake () 
	{
		lifeTime_ = 100.0f;
		bDie_ = false;

		lifeTimer_ = gameObject.AddComponent<SimpleTimer> ();
		lifeTimer_.Start ();
		attackTimer_ = gameObject.AddComponent<SimpleTimer> ();
		attackTimer_.Start ();
		intervalTime_ = 0.0f;
	}
	void FixedUpdate () 
	{	
		// 수명이 끝나면 소멸
		if (lifeTimer_.GetCurrentTime () >= lifeTime_ && bDie_ == false) {
			bDie_ = true;
			Destroy(gameObject, 0.1f);
		}
				
			if(attackTimer_.GetCurrentTime() >= intervalTime_)
			{
				attackTimer_.Start();
				// After the first hit the wait becomes 1000, so with the default lifeTime_ of 100
				// only the first step deals damage.
				intervalTime_ = 1000.0f;
				Debug.Log("attackPoint_ : " + attackPoint_);
				targetUnitControl_.HitActiveSkillDamage (attackPoint_, true);
			}
			transform.position = targetUnit_.transform.position;
	}
}
