/*
 * Banner that logs its openUrl when clicked, then ignores clicks for one second until EnableButton
 * runs.
 */
using UnityEngine;

public class BannerClickEventHandler : MonoBehaviour 
{
	public string openUrl;
	
	bool bButtonEnable;

	// Use this for initialization
	void Start () 
	{
		bButtonEnable = true;
	
	}
	
	void OnClick()
	{
		if(!bButtonEnable)
			return;
		
		bButtonEnable = false;
		
		Invoke("EnableButton", 1.0f);
		
		Debug.Log("Banner URL : " + openUrl);
	}
	
	void EnableButton()
	{
		bButtonEnable = true;
	}
}
