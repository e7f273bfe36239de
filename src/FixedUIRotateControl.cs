using UnityEngine;

/// <summary>
/// Holds labels flat facing up every frame, whatever the parent's rotation.
/// </summary>
public class FixedUIRotateControl : MonoBehaviour 
{

	// Update is called once per frame
	void Update () 
	{
		transform.eulerAngles = new Vector3(90,0,0);
	}
}
