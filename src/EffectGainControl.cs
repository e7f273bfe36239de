using UnityEngine;

/// <summary>
/// Effect that destroys its own GameObject two seconds after it starts.
/// </summary>
public class EffectGainControl : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		Invoke("DestroyMe", 2.0f);
	}
	
	void DestroyMe()
	{
		GameObject.Destroy(gameObject);
	}
}
