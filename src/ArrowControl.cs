/*
 * A short-lived hit marker holding attacker, side and damage; Create clears the hit flags and
 * deactivates the object after 0.1 seconds.
 */
using UnityEngine;

public class ArrowControl : MonoBehaviour 
{
	public GameObject attacker_;
	public bool isPlayerAttack_;
	public bool isHitted_;
	public bool bCritical_;
	public int attackPoint_;
	
	public Transform myTransform_;
	
	void Awake()
	{
		myTransform_ = transform;
	}
	
	public void Create()
	{
		isHitted_ = false;
		bCritical_ = false;
		
		Invoke("CleanUp", 0.1f);
	}
	
	public void CleanUp()
	{
		gameObject.SetActive(false);
	}
}
