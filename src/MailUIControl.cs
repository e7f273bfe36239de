/*
 * Drives the mail screen. ShowMailUI empties the cached mail list and asks the server for it;
 * RecvMailListSuccess wires and shows the side buttons and fills the list. Choosing a mail opens
 * MailReadPopup. The "get all" path runs AllGetButton (confirm popup), then OnAllGetConfirm
 * (request), then RecvMailAllGetSuccess, which clears the mail, general and item caches and
 * requests the item list. RecvGeneralListSuccess rebuilds team membership and shows the summary.
 * bAllGetNetworkState_ blocks a second get-all from confirmation until RecvGeneralListSuccess.
 */
using UnityEngine;

public class MailUIControl : MonoBehaviour 
{
	public GameUIManager gameUIManager_;
	public MailReadPopup mailReadPopup_;
		
	public MailScrollListManager mailList_;	
	public MailAllGetControl popupControl_;		
	public PopupControl confirmPopupControl_;
		
	public UIPlayTween leftSideTween_;
	public UIPlayTween rightSideTween_;	
	
	public GameObject leftSideButton_;
	public GameObject rightSideButton_;
	
	public UILabel leftSideText_;
	public UILabel rightSideText_;

	public UILabel noneListText_;
	
	/// <summary>
	/// Read by MenuFriendMailUIManager.DismissUI to decide whether this screen needs dismissing.
	/// </summary>
	public bool bEnabledUI_;
	bool bDisableButton_;
	
	long selectedMailId_;
	
	/// <summary>
	/// True from OnAllGetConfirm until RecvGeneralListSuccess. Reset in ShowMailUI.
	/// </summary>
	bool bAllGetNetworkState_;
	
    void Awake() 
	{ 
		bEnabledUI_ = false;
		bDisableButton_ = false;

		noneListText_.text = string.Empty;
	}

	public void ShowMailUI()
	{
		bEnabledUI_ = true;
		gameUIManager_.networkManager_.SetHandler(gameObject);

		noneListText_.text = string.Empty;

		// The cache is emptied before SendMailList(0), so no stale mails remain.
		GlobalManager.Instance.mailList_g.Clear();

		gameUIManager_.networkManager_.SendMailList(0);
		
		bAllGetNetworkState_ = false;
	}
	
	public void RecvMailListSuccess(int result)
	{
		Debug.Log("RecvMailListSuccess : " + result);
		
		// A nonzero result leaves the side buttons and list hidden.
		if(result == 0)
		{
			leftSideText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_LIST);
			rightSideText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_ALL_GET);

			// RecvMailListSuccess runs every time the screen opens. Nulling the handler first
			// keeps each button at a single handler.
			UIEventListener.Get(leftSideButton_).onClick = null;
			UIEventListener.Get(leftSideButton_).onClick += BackButton;		
			UIEventListener.Get(rightSideButton_).onClick = null;
			UIEventListener.Get(rightSideButton_).onClick += AllGetButton;

			leftSideTween_.Play(true);
			rightSideTween_.Play(true);
			
			SetMailList();
		}
	}
	
	public void SetMailList()
	{
		mailList_.SetItemList();
	}
	
	public void BackButton(GameObject button)
	{
		DismissUI();
		
		// Waits 0.5 s before re-enabling the friend/mail menu through SetUIEnable.
		Invoke("ShowFriendMailUI", 0.5f);
	}
	
	void ShowFriendMailUI()
	{
		gameUIManager_.friendUIManager_.SetUIEnable(true);
	}

	public void DismissUI()
	{
		bEnabledUI_ = false;
		
		noneListText_.text = string.Empty;
		
		mailList_.DismissUI();
		
		leftSideTween_.Play(false);
		rightSideTween_.Play(false);
	}
	
	public void AllGetButton(GameObject button)
	{
		Debug.Log("AllGetButton");
		
		// The 0.5 s lock is taken before the empty and in-progress checks, so even a rejected
		// click locks both this button and mail selection.
		if(bDisableButton_)
		{
			return;
		}
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		if(GlobalManager.Instance.mailList_g.Count == 0)
		{
			return;
		}		
		
		if(bAllGetNetworkState_)
		{
			return;
		}		
		
		// The popup receives this GameObject and the callback names as strings, so renaming
		// OnAllGetConfirm or OnAllGetCancel breaks the link.
		confirmPopupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_ALL_GET), 
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_ALL_GET_CONFIRM_DESC), 
			gameObject, false, 
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), 
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), 
			"OnAllGetConfirm", "OnAllGetCancel");
	}	
	
	public void OnAllGetConfirm() 
	{
		bAllGetNetworkState_ = true;
		// Re-registers this object because MailReadPopup.SetMailInfo may have made itself the
		// handler.
		gameUIManager_.networkManager_.SetHandler(gameObject);
		gameUIManager_.networkManager_.SendMailAllGet();
	}
	
	public void OnAllGetCancel() 
	{
	}	
	
	public void RecvMailAllGetSuccess()
	{
		// Stays true until RecvGeneralListSuccess clears it.
		GlobalManager.Instance.bAllGetState_ = true;
		
		gameUIManager_.myInfoManager_.UpdateCash();
		gameUIManager_.myInfoManager_.UpdateMoney();	

		GlobalManager.Instance.mailList_g.Clear();
		SetMailList();
		
		// The general and item caches are cleared before SendItemList(0), so only server data
		// refills them.
		GlobalManager.Instance.networkGeneralUnitList_g.Clear();
		GlobalManager.Instance.myItemList_g.Clear();
		
		gameUIManager_.networkManager_.SendItemList(0);
	}
	
	public void RecvGeneralListSuccess()
	{
		bAllGetNetworkState_ = false;
		GlobalManager.Instance.bAllGetState_ = false;
		
		gameUIManager_.gameFieldManager_.statusManager_.SetMyGeneralUnitStatus();
		
		long generalDbId = 0;
		// Each team has four positions. A general in team 0, position 2 gets teamIndex_[0] = 1
		// (one-based) and teamPositionIndex_[0] = 2. Ids with no unit info are skipped.
		for(int i = 0; i < GlobalManager.Instance.myAvatarInfo_g.teamSlotCnt_; i++)
		{
			for(int j = 0; j < 4; j++)
			{			
				generalDbId = GlobalManager.Instance.myAvatarInfo_g.teamFormations_[i].generalDbIds_[j];
				UnitInfo unitInfo_ = GlobalManager.Instance.GetGeneralUnitInfo(generalDbId);

				if(unitInfo_ != null)
				{
					unitInfo_.teamIndex_[i] = i + 1;
					unitInfo_.teamPositionIndex_[i] = j;
				}
			}
		}
		
		popupControl_.ShowAllGetUI();
	}
	
    public void OnConfirmButton() 
	{
	}	
	
    public void OnCancelButton() 
	{
	}			
	
	/// <summary>
	/// Shares bDisableButton_ with AllGetButton, so either click blocks the other for 0.5 s. An id
	/// with no MailInfo opens nothing.
	/// </summary>
	public void OnSelectMailItem(int slotIndex, long mailId)
	{
		if(bDisableButton_)
		{
			return;
		}
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		selectedMailId_ = mailId;
		
		MailInfo mailInfo = GlobalManager.Instance.GetMailInfo(mailId);
		if(mailInfo != null)
		{
			mailReadPopup_.SetMailInfo(mailInfo, mailInfo.mailType_, mailInfo.gainType_, mailInfo.gainValue_, mailInfo.mailMsg_);
		}
	}
	
	private void EnableButton()
	{
		bDisableButton_ = false;
	}
}
