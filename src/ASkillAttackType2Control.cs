/*
 * Damages one target unit once per GlobalScript.Active_Skill_Hit_Time while following its
 * position; the effect ends when its life timer reaches lifeTime_ or when the target's
 * troopsPoint_ falls to zero or below.
 */
using UnityEngine;

/*
 * 흑마법사 스킬
 */
public class ASkillAttackType2Control : MonoBehaviour {

	public SimpleTimer lifeTimer_;					// 수명 타이머
	public SimpleTimer attackTimer_;
	public float lifeTime_;							// 공중에서 떠있는 시간
	public int attackPoint_;						// 공격력
	public GameObject targetUnit_;					// 공격 대상 유닛
	public UnitControl targetUnitControl_;
	private bool bDie_;								// 소멸했는지
	private float intervalTime_;
	public bool bNoDefense_;
	void Awake () 
	{
		lifeTime_ = 100.0f;
		bDie_ = false;

		lifeTimer_ = gameObject.AddComponent<SimpleTimer> ();
		lifeTimer_.Start ();
		attackTimer_ = gameObject.AddComponent<SimpleTimer> ();
		attackTimer_.Start ();
		// A zero first interval makes the first FixedUpdate strike at once; later waits come from
		// GlobalScript.Active_Skill_Hit_Time.
		intervalTime_ = 0.0f;
		bNoDefense_ = false;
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
			intervalTime_ = GlobalScript.Active_Skill_Hit_Time;
			Debug.Log("attackPoint_ : " + attackPoint_);
			targetUnitControl_.HitActiveSkillDamage (attackPoint_, bNoDefense_);
		}
		if (targetUnitControl_.unitInfo_.troopsPoint_ <= 0) {
			bDie_ = true;
			// Destroy takes effect at the end of the frame, so the position update below still
			// runs on this step.
			Destroy(gameObject);
		}
		transform.position = targetUnit_.transform.position;
	}
}
