/*
 * A defender list row that shows a name, a rank point string and the castle state, with battle in
 * red and defending in blue. A click sends the stored uid_ to pReceiver_ through SendMessage
 * "OnSelectedDefensListItem".
 */
using UnityEngine;

public class WorldDefenseListItemControl : MonoBehaviour 
{
	public GameObject pReceiver_;
	public UILabel idText_;
	public UILabel rankPointText_;
	public UILabel	stateText_;
	public UILabel	buttonText_;

	/// <summary>
	/// Here true means the row is locked: a click sets it, and EnableButton clears it 0.5 seconds
	/// later.
	/// </summary>
	private bool		bButtonEnable;
	public long uid_;


	void Awake()
	{
		bButtonEnable = false;
		buttonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_ATTACK);
	}

	void OnClick()
	{
		if(bButtonEnable == true)
		{
			return;
		}
		
		bButtonEnable = true;
		Invoke("EnableButton", 0.5f);
		
		if(pReceiver_ != null)
		{
			pReceiver_.SendMessage("OnSelectedDefensListItem", uid_);
		}
	}
	
	public void SetRankHelpInfo(string id, string rankPoint, bool bBattleState, long uid)
	{
		idText_.text = id;
		rankPointText_.text = rankPoint;
		if (bBattleState) 
		{
			stateText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_BATTLE);	
			stateText_.color = Color.red;
		} 
		else 
		{
			stateText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_DEFENDING);
			stateText_.color = Color.blue;
		}
		uid_ = uid;
	}
	
	void EnableButton()
	{
		bButtonEnable = false;
	}
}
