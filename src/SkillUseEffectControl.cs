/*
 * Pops up a skill name. SetUseSkill activates the object at three times scale, and each
 * FixedUpdate eases x and y toward 1 with SmoothDamp over about 0.2 seconds. An Invoke hides the
 * object after one second. Awake hides it at load, so it stays off until the first SetUseSkill.
 */
using UnityEngine;

public class SkillUseEffectControl : MonoBehaviour {
	
	public UILabel skillNameText_;
	public Transform myTransform_;
	
	private Vector3 startScale_ = new Vector3(3.0f, 3.0f, 1.0f);
	private Vector3 endScale_ = new Vector3(1.0f, 1.0f, 1.0f);
	
	private float targetScale_;
    private Vector3 currentScale_;
    private float yVelocity_;
    private float smoothTime_ = 0.2f;
	
	// Use this for initialization
	void Awake() {
		myTransform_ = transform;
		this.gameObject.SetActive(false);
	}
	
	void FixedUpdate() {
		currentScale_.x = Mathf.SmoothDamp(myTransform_.localScale.x, targetScale_, ref yVelocity_, smoothTime_);
		currentScale_.y = Mathf.SmoothDamp(myTransform_.localScale.y, targetScale_, ref yVelocity_, smoothTime_);
		myTransform_.localScale = currentScale_;
	}
	
	public void SetUseSkill(string skillName) {
		targetScale_ = endScale_.x;
		myTransform_.localScale = startScale_;
		
		Debug.Log("skillName : " + skillName);
		
		skillNameText_.text = skillName;
		this.gameObject.SetActive(true);
		
		Invoke("DestroyMe", 1.0f);
	}
	
	private void DestroyMe() {
		this.gameObject.SetActive(false);
	}
}
