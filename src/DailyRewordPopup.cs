using UnityEngine;

/// <summary>
/// Holds references to the reward notice labels and sprites; the shown code sets none of them.
/// </summary>
public class DailyRewordPopup : MonoBehaviour 
{
	public UILabel noticeText_;
	public UILabel generalName_;
	public UILabel itemName_;
	
	public UISprite generalImage_;
	
	public UISprite generalNationImage_;
	public UISprite generalClassImage_;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
