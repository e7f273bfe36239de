/*
 * Shows the friend list for friendly matches. SetEnableUI clears the shared networkFriendList_g
 * and requests it. RecvFriendListSuccess with result 0 turns on friendly-match mode, sets the menu
 * state, tweens the panels in and, 0.1 seconds later, fills the list with eligible friends, then
 * resets its position after another 0.1 seconds. Back, from the button or from Escape, sets the
 * menu state back to WorldMenu and reopens the world map UI half a second later.
 */
using UnityEngine;

public class WorldFriendlyMatchUIControl : MonoBehaviour 
{
	public GameUIManager gameUIManager_;
	public SupportFriendListManager supportFriendList_;
	public PopupControl popupControl_;
	public GeneralInfoRemakeControl generalFullInfoControl_;

	public UIPlayTween friendListTween_;
	public UIPlayTween leftSideTween_;
	
	public GameObject leftSideButton_;
	public UILabel leftSideText_;

	private bool bEnabledUI_;
	private bool bDisableButton_;
	public long selectedFriendUId_;
	public long selectedFriendDbId_;
	public string selectedUserName_;
	public int selectedGeneralId_;

	void Awake()
	{
		bDisableButton_ = false;
		bEnabledUI_ = false;
	}
	
	void Update () 
	{
		// Escape acts only while this panel is open and no popup is showing. A 0.3-second lock
		// drops repeated presses.
		if(Input.GetKeyDown(KeyCode.Escape) && bEnabledUI_ == true
		   && popupControl_.bShow_ == false)
		{
			Debug.Log("this~~~~~~~~");

			if(bDisableButton_ == true)
			{
				return;
			}
			
			bDisableButton_ = true;
			Invoke("EnableButton", 0.3f);
			
			BackButton(null);
		}
	}
	
	void EnableButton()
	{
		bDisableButton_ = false;
	}

	public void SetEnableUI()
	{
		GlobalManager.Instance.networkFriendList_g.Clear();
		gameUIManager_.networkManager_.SetHandler(gameObject);
		gameUIManager_.networkManager_.SendFriendList(0);
	}

	public void RecvFriendListSuccess(int result)
	{
		Debug.Log ("RecvFriendListSuccess : "+result);
		if(result == 0)
		{
			gameUIManager_.bFriendlyMacth_ = true;
			gameUIManager_.supportFriendUIManager_.bFreeList_ = true;

			gameUIManager_.gameFieldManager_.statusManager_.SetFriendGeneralUnitStatusFromNetwork();

			bEnabledUI_ = true;

			gameUIManager_.menuState_ = GameUIManager.MenuState.FriendsSelectUI;

			leftSideText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_FRIEND_BATTLE);
			UIEventListener.Get(leftSideButton_).onClick = null;
			UIEventListener.Get(leftSideButton_).onClick += BackButton;
			
			friendListTween_.Play(true);
			leftSideTween_.Play(true);
			// The list is filled through WaitSetFriendList 0.1 seconds after the panels start to
			// tween in.
			Invoke("WaitSetFriendList", 0.1f);
		}
	}

	void WaitSetFriendList()
	{
		SetFriendList();
	}

	void SetFriendList()
	{
		GlobalManager.Instance.SortFriendListByMyFriend();
		System.Collections.Generic.List<SupportFriendItemInfo> supportFriendList = new System.Collections.Generic.List<SupportFriendItemInfo>();
		for(int i = 0; i < GlobalManager.Instance.networkFriendList_g.Count; i ++)
		{
			// Friends with status 1 or 2 are left out, as are friends whose used_ is 1.
			if(GlobalManager.Instance.networkFriendList_g[i].status_ == 1 || GlobalManager.Instance.networkFriendList_g[i].status_ == 2)
			{
				//친구 배척 o,x
				continue;
			}
			
			if(GlobalManager.Instance.networkFriendList_g[i].used_ == 1)
			{
				//4명이 출전한 친구는 대전불가
				continue;
			}

			SupportFriendItemInfo supportFriendInfo = new SupportFriendItemInfo();
			supportFriendInfo.friendDbId_ = GlobalManager.Instance.networkFriendList_g[i].friendDbId_;
			supportFriendInfo.friendUId_ = GlobalManager.Instance.networkFriendList_g[i].friendUId_;
			supportFriendInfo.generalDbId_ = GlobalManager.Instance.networkFriendList_g[i].generalId_;
			supportFriendInfo.generalId_ = GlobalManager.Instance.networkFriendList_g[i].generalId_;
			supportFriendInfo.userId_ = GlobalManager.Instance.networkFriendList_g[i].userName_;
			supportFriendInfo.generalLevel_ = GlobalManager.Instance.networkFriendList_g[i].level_;
			supportFriendInfo.generalClass_ = GlobalManager.Instance.networkFriendList_g[i].class_;
			supportFriendInfo.status_ = GlobalManager.Instance.networkFriendList_g[i].status_;
			// Status 3 earns 20 friend points; any other status kept here, such as 0, earns 5.
			if(GlobalManager.Instance.networkFriendList_g[i].status_ == 3)
			{
				supportFriendInfo.getFriendPoint_ = 20;
			}
			else
			{
				supportFriendInfo.getFriendPoint_ = 5;
			}

			supportFriendList.Add(supportFriendInfo);
		}
		supportFriendList_.AddFriendListItem(supportFriendList, true);
		Invoke("ResetPosition", 0.1f);
	}

	public void BackButton(GameObject button)
	{
		DismissUI();
		// The world map UI is reopened 0.5 seconds after the panels start to tween out.
		Invoke("ShowWorldStateMapUI", 0.5f);
	}

	void ShowWorldStateMapUI()
	{
		gameUIManager_.worldMainUIManager_.SetUIEnable(true);
	}

	void ResetPosition()
	{
		supportFriendList_.ResetPosition();
	}

	public void DismissUI()
	{
		bEnabledUI_ = false;

		gameUIManager_.menuState_ = GameUIManager.MenuState.WorldMenu;
		friendListTween_.Play(false);
		leftSideTween_.Play(false);
	}

	public void OnSelectSupportFriendGeneralInfoSlot(int slotIndex)
	{
		// The slot index is turned into a friend uid by supportFriendList_. If there is no unit
		// info for that friend, nothing is shown.
		UnitInfo unitInfo = GlobalManager.Instance.GetFriendNetworkGeneralUnitInfo(supportFriendList_.GetFriendUId(slotIndex));
		
		if(unitInfo != null)
		{
			// pReceiver_ is cleared before the info panel opens, so it carries no receiver from an
			// earlier use.
			generalFullInfoControl_.pReceiver_ = null;
			generalFullInfoControl_.ShowGeneralFullInfoGuideUI(0,true,unitInfo);
		}
	}
}
