/*
 * A list row that shows one battle record: a win or loss label, a nation icon, a user name and any
 * rank points gained. A click forwards the stored record id to pReceiver_ through SendMessage
 * "OnSelectedBattleRecordItem". SetSlotInfo sets both the id and the receiver, so it must run
 * before clicks carry a meaningful id.
 */
using UnityEngine;

public class WorldBattleRecordListItemControl : MonoBehaviour 
{
	public GameObject pReceiver_;
	public UISprite nationIconImage_;
	public UILabel winLoseText_;
	public UILabel idText_;
	public UILabel gainText_;
	public UILabel detailText_;

	private bool bButtonEnable;
	private long battleRecordId_;

	void Awake()
	{
		bButtonEnable = true;
		detailText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_DETAIL);
	}
	
	void OnClick()
    {
		if(bButtonEnable == false)
		{
			return;
		}
		
		// Further clicks are dropped until EnableButton runs one second later through Invoke.
		bButtonEnable = false;
		Invoke("EnableButton", 1.0f);
		
		if(pReceiver_ != null)
		{
			pReceiver_.SendMessage("OnSelectedBattleRecordItem", battleRecordId_);
		}
    }

	public void SetSlotInfo(long battleId, int winLose, int nation, string userName, int gainPoint, GameObject pReceiver)
	{
		pReceiver_ = pReceiver;

		battleRecordId_ = battleId;
		// Only 0 counts as a loss in red; any other value shows the win text in blue.
		if(winLose == 0)
		{
			winLoseText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_LOSE);
			winLoseText_.color = Color.red;
		}
		else
		{
			winLoseText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_WIN);
			winLoseText_.color = Color.blue;
		}

		nationIconImage_.spriteName = GlobalScript.GetUnitNationIcon(nation);

		idText_.text = userName;

		// Zero or negative gains leave the label empty, while 15 shows the rank point text
		// followed by " +15".
		if(gainPoint > 0)
		{	
			gainText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_RANK_POINT)+" +"+gainPoint;
		}
		else
		{
			gainText_.text = string.Empty;
		}
	}

	void EnableButton()
	{
		bButtonEnable = true;
	}
}
