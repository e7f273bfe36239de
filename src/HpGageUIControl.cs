/*
 * Sets the HP slider to the current fraction of maximum; both setters compute the same value, so
 * 30 of 120 gives 0.25.
 */
using UnityEngine;

public class HpGageUIControl : MonoBehaviour {

	public UISlider hpGageFront_;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	void FixedUpdate () 
	{
	
	}
	
	public void SetHpUp(int currentHp, int maxHp)
	{
		float setHpValue = (float)currentHp / (float)maxHp;
		hpGageFront_.value = setHpValue;
	}
	
	public void SetHpDown(int currentHp, int maxHp)
	{
		float setHpValue = (float)currentHp / (float)maxHp;
		hpGageFront_.value = setHpValue;
	}
}
