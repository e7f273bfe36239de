/*
 * Moves an effect object up and down by 0.001 on alternate fixed steps and removes it 0.1 seconds
 * after its life timer reaches lifeTime_.
 */
using UnityEngine;

/*
 * 흑마법사 스킬
 */
public class ASkillAttackType1Control : MonoBehaviour {

	public SimpleTimer lifeTimer_;					// 수명 타이머
	public float lifeTime_;							// 공중에서 떠있는 시간
	public int attackPoint_;						// 공격력
	private bool bOffset_;
	public bool bUsePlayer_;
	private bool bDie_;								// 소멸했는지
	// Use this for initialization
	void Awake () 
	{
		lifeTime_ = 100.0f;
		bOffset_ = true;
		bDie_ = false;
		bUsePlayer_ = false;
	}

	void Start () 
	{
		// The timer starts in Start rather than Awake, so the lifetime is counted from the
		// object's first frame.
		lifeTimer_ = gameObject.AddComponent<SimpleTimer> ();
		lifeTimer_.Start ();
	}
	
	void FixedUpdate () 
	{
		// 수명이 끝나면 소멸
		if (lifeTimer_.GetCurrentTime () >= lifeTime_ && bDie_ == false) {
			bDie_ = true;
			Destroy(gameObject, 0.1f);
		}
		if (bOffset_) {
				bOffset_ = false;
				transform.position+= Vector3.up * 0.001f;
			} else {
				bOffset_ = true;
				transform.position-= Vector3.up * 0.001f;
			}
	}
	
}
