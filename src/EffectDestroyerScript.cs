/*
 * Removes its GameObject lifeTime_ seconds after Start, using DestroyImmediate.
 */
using UnityEngine;

public class EffectDestroyerScript : MonoBehaviour {
	public float lifeTime_;
	void Start () {
		Invoke ("DestroyMe", lifeTime_);
		
	}

	void DestroyMe()
	{
		DestroyImmediate (gameObject);
	}
}
