/*
 * Tints the effect object's material through SetColor and destroys the whole object two seconds
 * after Start.
 */
using UnityEngine;

public class EffectHitControl : MonoBehaviour {

	public GameObject effectObj_;

	// Use this for initialization
	void Start ()
	{
		Invoke("DestroyMe", 2.0f);
	}

	public void SetColor( Color effectColor )
	{
		effectObj_.GetComponent<Renderer>().material.color = effectColor;
	}
	
	void DestroyMe()
	{
		GameObject.Destroy(gameObject);
	}
}
