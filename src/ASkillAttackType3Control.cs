using UnityEngine;

/*
 * 우주 흑마법사 스킬
 */
public class ASkillAttackType3Control : MonoBehaviour {

	public SimpleTimer lifeTimer_;					// 수명 타이머
	public float lifeTime_;							// 공중에서 떠있는 시간
	public int attackPoint_;						// 공격력
	public bool bPlayer_;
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
			Destroy(gameObject);

		}

		// Moves forward along its own facing at 0.3 units per second, independent of the frame
		// rate.
		transform.Translate (Vector3.forward * Time.deltaTime * 0.3f);
	}
}
