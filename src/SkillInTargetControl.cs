/*
 * Exposes a Projector field for the Inspector; its Start and FixedUpdate have empty bodies.
 */
using UnityEngine;

public class SkillInTargetControl : MonoBehaviour {
	
	public Projector effectObj_;
	private Color effectColor_;
	
	private float fRed_ = 0.0f;
	private float fGreen_ = 0.0f;
	private float fBlue_ = 0.0f;
	
	void Start() {
	}
	
	void FixedUpdate() {
	}
}
