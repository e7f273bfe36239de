/*
 * Applies recovery, resurrection or state clearing to one unit at once through its UnitControl,
 * then keeps the effect object on the unit until the life timer reaches lifeTime_ and removes it
 * 1.5 seconds later; nothing is undone on expiry.
 */
using UnityEngine;

/*
 * 유닛에게 회복 스킬을 주는 경우
 */
public class ASkillRecoverControl : MonoBehaviour {

	public SimpleTimer lifeTimer_;					// 수명 타이머
	public float lifeTime_;							// 공중에서 떠있는 시간
	public GameObject targetUnit_;					// 공격 대상 유닛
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

			// The 1.5 second delay keeps the effect on the unit, or at its last position if the
			// unit is gone, a little longer after expiry.
			Destroy(gameObject, 1.5f);
			
		}
		if (targetUnit_ != null)
			transform.position = targetUnit_.transform.position;
	}

	public void EnableClearStateSkillEffect()
	{
		targetUnit_.GetComponent<UnitControl> ().ClearStateActiveSkillEffect ();
	}

	public void EnableRecoverSkill(float recoverRate, bool bWait = false)
	{
		// bWait is passed through unchanged and defaults to false.
		targetUnit_.GetComponent<UnitControl> ().ActiveSkillRecover (recoverRate, bWait);
	}

	public void EnableRecoverSkillResurrection(float hpRate)
	{
		targetUnit_.GetComponent<UnitControl> ().ActiveSkillResurrection (hpRate);
	}
}
