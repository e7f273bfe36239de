using UnityEngine;

/// <summary>
/// Heal effect on a slot that destroys itself two seconds after it starts.
/// </summary>
public class EffectSlotHealControl : MonoBehaviour {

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
