using UnityEngine;

/// <summary>
/// Effect on a slot that destroys itself two seconds after it starts.
/// </summary>
public class EffectSlotLifeControl : MonoBehaviour {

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
