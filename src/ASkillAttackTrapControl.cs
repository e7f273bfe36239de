/*
 * Moves the object up and down by 0.001 on alternate fixed steps, so it returns to its start
 * height every two steps; DestroyMe removes it on request.
 */
using UnityEngine;

public class ASkillAttackTrapControl : MonoBehaviour {


	public int attackPoint_;
	public bool bUsePlayer_;
	public bool bPoison_;
	public float lifeTime_;

	private bool bOffset_;

	void Awake()
	{
		bOffset_ = true;
		bUsePlayer_ = false;
	}

	void FixedUpdate () {
		if (bOffset_) {
			bOffset_ = false;
			transform.position += Vector3.up * 0.001f;
		} else {
			bOffset_ = true;
			transform.position -= Vector3.up * 0.001f;
		}
		
	}

	public void DestroyMe()
	{
		Destroy (gameObject);
	}
}
