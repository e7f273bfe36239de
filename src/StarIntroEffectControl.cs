/*
 * Plays a star pop-in: SetStarImage places the star, sets its sprite, starts it at 4x scale and
 * activates it, and FixedUpdate then eases the x and y scale toward 1 with SmoothDamp over roughly
 * 0.15 s.
 */
using UnityEngine;

public class StarIntroEffectControl : MonoBehaviour {
	public UISprite		starImage_;
	public Transform  	myTransform_;

	private float		targetScale_;

	private Vector3		startScale_		= new Vector3 (4.0f, 4.0f, 1.0f);
	private Vector3		originScale_	= new Vector3 (1.0f, 1.0f, 1.0f);
	private Vector3		currentScale_;

	private float		yVelocity_;
	private float		smoothTime_		= 0.15f;

	void Awake () {

	}

	void FixedUpdate () {
		currentScale_.x = Mathf.SmoothDamp (myTransform_.localScale.x, targetScale_, ref yVelocity_, smoothTime_);
		currentScale_.y = Mathf.SmoothDamp (myTransform_.localScale.y, targetScale_, ref yVelocity_, smoothTime_);
		myTransform_.localScale = currentScale_;
	}

	public void SetStarImage (string starImageName, Vector3 position) {
		myTransform_.localPosition = position;

		// Only originScale_.x is used, so both axes aim at the same value.
		targetScale_	= originScale_.x;
		myTransform_.localScale = startScale_;


		starImage_.spriteName = starImageName;
		gameObject.SetActive (true);
	}

	public void Disable () {
		gameObject.SetActive(false);
	}
}
