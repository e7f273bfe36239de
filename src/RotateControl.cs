using UnityEngine;

public class RotateControl : MonoBehaviour 
{
	private Transform myTransform_;	
	
	// Use this for initialization
	void Awake()
	{
		myTransform_ = transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Turns ten degrees per second around the vertical axis, whatever the frame rate.
		myTransform_.RotateAround(myTransform_.localPosition, Vector3.up, 10.0f * Time.deltaTime);
	}
}
