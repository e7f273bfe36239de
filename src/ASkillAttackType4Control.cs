using UnityEngine;

/*
 * 장로 스킬
 */
public class ASkillAttackType4Control : MonoBehaviour {

	public SimpleTimer lifeTimer_;					// 수명 타이머
	public float lifeTime_;							// 공중에서 떠있는 시간
	private bool bDie_;								// 소멸했는지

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
	
	/// <summary>
	/// Only counts its lifetime; it applies no effect to any unit.
	/// </summary>
	void FixedUpdate () 
	{	
		// 수명이 끝나면 소멸
		if (lifeTimer_.GetCurrentTime () >= lifeTime_ && bDie_ == false) {
			bDie_ = true;
			Destroy(gameObject);
		}
	}
}
