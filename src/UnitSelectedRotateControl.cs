using UnityEngine;

public class UnitSelectedRotateControl : MonoBehaviour {

	public Projector effectObj_;


	private Transform myTransform_;

	// Use this for initialization
	void Awake () {
		myTransform_ = transform;	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins the object about its own vertical axis at 10 degrees per second, scaled by frame
		// time so the rate holds at any frame rate.
		myTransform_.RotateAround (myTransform_.position, Vector3.up, 10 * Time.deltaTime);
	}
}
