/*
 * Pulses the projector material red. Each FixedUpdate sets red to Time.time ping-ponged between 0
 * and 0.5, with green and blue 0 and alpha 1.
 */
using UnityEngine;

public class TargettingEffectControl : MonoBehaviour {
	
	public Projector effectObj_;
	private Color effectColor_;
	
	private float fRed_ = 0.0f;
	private float fGreen_ = 0.0f;
	private float fBlue_ = 0.0f;
	
	void Start() {
	}
	
	private void FixedUpdate() {
		fRed_ = Mathf.PingPong(Time.time, 0.5f);
		effectColor_.r = fRed_;
		effectColor_.g = 0.0f;
		effectColor_.b = 0.0f;
		effectColor_.a = 1.0f;
		effectObj_.material.color = effectColor_;
	}
}
