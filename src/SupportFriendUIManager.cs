/*
 * Runs the support-friend selection screen. ShowSupportFriendUI sets this object as the network
 * handler and asks for a recommendation list. RecvFriendListSuccess then loads friend unit status,
 * chooses the free (network) or pay (NPC) list, labels and wires the two side buttons, and fills
 * the scroll list. When a slot is picked, the callback stores the choice, dismisses the screen and
 * opens the battle-ready screen 0.5 s later; a paid NPC pick first shows a confirm popup.
 * bFreeList_ decides which list is shown and which slot callback is accepted.
 */
using UnityEngine;
using System.Collections.Generic;

public class SupportFriendUIManager : MonoBehaviour {

	public GameUIManager gameUIManager_;
	public FriendScrollListManager scrollListManager_;
	public PopupControl popuControl_;
	public GeneralInfoRemakeControl generalFullInfoControl_;
	public UIPlayTween leftSideTween_;
	public UIPlayTween rightSideTween_;
	public GameObject leftSideButton_;
	public GameObject rightSideButton_;
	public UILabel leftSideText_;
	public UILabel rightSideText_;
	public UILabel debugText1_;
	/// <summary>
	/// Set true once a list has been received and false by DismissUI; Update reacts to Escape only
	/// while it is true.
	/// </summary>
	bool bEnabledUI_;
	/// <summary>
	/// Debounce for Escape: set when Escape triggers Back and cleared 0.3 s later by EnableButton.
	/// </summary>
	bool bDisableButton_;
	/// <summary>
	/// True while the network (free) list is shown, false for the NPC (pay) list; each slot
	/// callback returns early when its list is not the one shown.
	/// </summary>
	public bool bFreeList_;

	public long selectedFriendUId_;
	public long selectedFriendDbId_;
	public string selectedUserName_;

	public int selectedGeneralId_;

	/// <summary>
	/// Cost of the chosen NPC general, kept so OnConfirmButton can compare it with the avatar's
	/// cash and money.
	/// </summary>
	int friendCash_;
	int friendMoney_;

	/// <summary>
	/// True for a network pick whose status is not 3, false otherwise; bSelectedMyFriend_ below is
	/// set to the opposite for network picks.
	/// </summary>
	public bool autoAddFriend_;
	public bool bSelectedMyFriend_;
	/// <summary>
	/// True while the not-enough-funds popup is up, so a confirm from that popup does nothing.
	/// </summary>
	private bool bCashMoneyNotice_;

	void Awake()
	{
		bDisableButton_ = false;
	}
	// Use this for initialization
	void Start () {
		
		bSelectedMyFriend_ = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Escape only acts while the list is up and no popup is visible.
		if (Input.GetKeyDown(KeyCode.Escape) && bEnabledUI_ && !popuControl_.bShow_) 
		{
			Debug.Log("this~~~~~~~~");
			if(bDisableButton_)
				return;
			
			bDisableButton_ = true;
			// EnableButton is called by name through Invoke, so renaming it silently breaks the
			// unlock.
			this.Invoke("EnableButton", 0.3f);
			BackButton(null);
		}
	}
	void EnableButton()
	{		
		bDisableButton_ = false;
	}
	public void ShowSupportFriendUI()
	{

		// Network replies are routed to this GameObject, so the handler must be set before the
		// request is sent.
		gameUIManager_.networkManager_.SetHandler(gameObject);
		gameUIManager_.networkManager_.SendFriendRecommendList();
	}
	public void RecvFriendListSuccess(int result)
	{
		Debug.Log("RecvFriendListSuccess : " + result);
		// Any nonzero result leaves the UI untouched and bEnabledUI_ unchanged.
		if(result == 0)
		{
			bFreeList_ = true;
			gameUIManager_.gameFieldManager_.statusManager_.SetFriendGeneralUnitStatusFromNetwork();
			gameUIManager_.gameFieldManager_.statusManager_.SetFriendGeneralUnitStatusFromNpc();


			// With an empty network list the NPC (pay) list is shown instead.
			if(GlobalManager.Instance.networkFriendList_g.Count == 0)
				bFreeList_ = false;

			bEnabledUI_ = true;

			gameUIManager_.menuState_ = GameUIManager.MenuState.FriendsSelectUI;
			leftSideText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SUPPORTER_LIST);
			
			if(bFreeList_)
			{
				int count = 0;
				for(int i=0;i<GlobalManager.Instance.networkFriendList_g.Count;i++)
				{
					// Entries with status_ 3 are counted; with two such entries and friendSlotCnt_
					// 5 the label reads "<list text>(2/5)".
					if(GlobalManager.Instance.networkFriendList_g[i].status_ == 3)
					{
						count ++;
					}
				}
				// stringBuilder_ is shared through gameUIManager_, so it is emptied before each
				// use to keep earlier text out.
				gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
				leftSideText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}({1}/{2})", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SUPPORTER_LIST), count, GlobalManager.Instance.myAvatarInfo_g.friendSlotCnt_).ToString();

				rightSideText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_PAY_SUPPORT_FRIEND);
			}
			else
			{
				rightSideText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FREE_SUPPORT_FRIEND);
			}

			// onClick is cleared before adding, so reopening the screen does not stack duplicate
			// handlers.
			UIEventListener.Get(leftSideButton_).onClick = null;
			UIEventListener.Get(leftSideButton_).onClick += BackButton;

			UIEventListener.Get(rightSideButton_).onClick = null;
			UIEventListener.Get(rightSideButton_).onClick += FreePayToggleButton;

			leftSideTween_.Play(true);
			rightSideTween_.Play(true);

			// Sorting has to happen before SetItemList so the shown order reflects it.
			GlobalManager.Instance.SortFriendListByMyFriend();


			scrollListManager_.SetItemList(bFreeList_);
		}
	}
	public void BackButton(GameObject button)
	{
		DismissUI();
		this.Invoke("ShowMissionUI", 0.5f);
	}
	public void FreePayToggleButton(GameObject button)
	{
		// The right button always names the list you would switch to, and the count label is shown
		// only on the free list.
		if(bFreeList_) // free -> pay
		{
			bFreeList_ = false;
			rightSideText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FREE_SUPPORT_FRIEND);
			leftSideText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SUPPORTER_LIST);
		}
		else // pay -> free
		{
			bFreeList_ = true;
			rightSideText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_PAY_SUPPORT_FRIEND);
			int count = 0;
			for(int i=0;i<GlobalManager.Instance.networkFriendList_g.Count;i++)
			{
				if(GlobalManager.Instance.networkFriendList_g[i].status_ == 3)
				{
					count ++;
				}
			}
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			leftSideText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}({1}/{2})", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SUPPORTER_LIST), count, GlobalManager.Instance.myAvatarInfo_g.friendSlotCnt_).ToString();
		}
		scrollListManager_.SetItemList(bFreeList_);
	}
	public void GameStart()
	{
	}
	public void OnSelectSupportFriendNetworkSlot(int slotIndex, long friendDbId, long friendUId, string userName_, int status)
	{
		// Network slots are ignored while the NPC list is shown.
		if(!bFreeList_)
			return;
		
		selectedFriendDbId_ = friendDbId;
		selectedFriendUId_ = friendUId;
		selectedUserName_ = userName_;
		// Status 3 marks the player's own friend (not auto-added); any other status sets
		// autoAddFriend_.
		if(status != 3) // buddy
		{
			autoAddFriend_ = true;
			bSelectedMyFriend_ = false;
		}
		else
		{
			autoAddFriend_ = false;	
			bSelectedMyFriend_ = true;
		}

		// Network picks set bAutoStartFirst_ true, NPC picks set it false.
		gameUIManager_.battleReadyUIManager_.bAutoStartFirst_ = true;
		Debug.Log("selectedFriendDbId_ : " + selectedFriendDbId_);
		Debug.Log("selectedFriendUId_ : " + selectedFriendUId_);
		Debug.Log("selectedUserName_ : " + selectedUserName_);
		// The same selection is copied into the friendly match control, which keeps its own
		// fields.
		gameUIManager_.worldMainUIManager_.worldFriendlyMatchUIControl_.selectedFriendDbId_ = selectedFriendDbId_;
		gameUIManager_.worldMainUIManager_.worldFriendlyMatchUIControl_.selectedFriendUId_ = selectedFriendUId_;
		gameUIManager_.worldMainUIManager_.worldFriendlyMatchUIControl_.selectedUserName_ = selectedUserName_;

		DismissUI();
		this.Invoke("ShowBattleReadyUI", 0.5f);
	}
	public void OnSelectSupportFriendNPCSlot(int slotIndex, int generalId, int cash, int money)
	{
		if(bFreeList_)
			return;

		selectedGeneralId_ = generalId;
		friendCash_ = cash;
		friendMoney_ = money;

		autoAddFriend_ = false;	
		gameUIManager_.battleReadyUIManager_.bAutoStartFirst_ = false;
		bSelectedMyFriend_ = true;
		// Cash wins over money when both are positive: cash 10 and money 500 shows only the
		// cash-10 message. The popup calls OnConfirmButton or OnCancelButton on this object by
		// name.
		if(cash > 0 || money > 0)
		{
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			string msg;
			if(cash > 0)
				msg = gameUIManager_.stringBuilder_.AppendFormat("{0}{1}{2}\n{3}", cash, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_GOLD), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_PAY_SUPPORT_DESC), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_PAY_FRIEND_CONFIRM)).ToString();
			else
				msg = gameUIManager_.stringBuilder_.AppendFormat("{0}{1}{2}\n{3}", money, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MONEY_SILVER), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_PAY_SUPPORT_DESC), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_PAY_FRIEND_CONFIRM)).ToString();

			// Reset so OnConfirmButton acts on this cost popup.
			bCashMoneyNotice_ = false;
			popuControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_PAY_FRIEND_TITLE), msg, gameObject, false,
									  GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnConfirmButton", "OnCancelButton");
		}
		else
		{
			DismissUI();
			this.Invoke("ShowBattleReadyUI", 0.5f);
		}
	}
	void ShowBattleReadyUI()
	{
		gameUIManager_.battleReadyUIManager_.ShowBattleReadyUI();
	}
	void ShowMissionUI()
	{
		gameUIManager_.menuMissionUIManager_.ShowPrevMissionUI();
	}
	public void DismissUI()
	{
		bEnabledUI_ = false;
		scrollListManager_.DismissUI();
		leftSideTween_.Play(false);
		rightSideTween_.Play(false);
	}
	public void OnConfirmButton()
	{
		if(bCashMoneyNotice_)
			return;

		// Only one currency is checked, in the same cash-first order; e.g. cash_ 5 against
		// friendCash_ 10 shows the no-cash popup and the screen stays open. No amount is deducted
		// here.
		if(friendCash_ > 0)
		{
			if(GlobalManager.Instance.myAvatarInfo_g.cash_ < friendCash_)
			{
				bCashMoneyNotice_ = true;
				popuControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_PAY_FRIEND_TITLE), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_PAY_FRIEND_NONE_CASH), gameObject, true,
										  GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnConfirmButton", "OnCancelButton");
			}
			else
			{
				DismissUI();
				this.Invoke("ShowBattleReadyUI", 0.5f);
			}
		}
		else if(friendMoney_ > 0)
		{
			if(GlobalManager.Instance.myAvatarInfo_g.money_ < friendMoney_)
			{
				bCashMoneyNotice_ = true;
				popuControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_PAY_FRIEND_TITLE), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_PAY_FRIEND_NONE_MONEY), gameObject, true,
										  GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnConfirmButton", "OnCancelButton");
			}
			else
			{
				DismissUI();
				this.Invoke("ShowBattleReadyUI", 0.5f);
			}
		}
		else
		{
			// Reached when neither cost is positive.
			DismissUI();
			this.Invoke("ShowBattleReadyUI", 0.5f);
		}
	}
	/// <summary>
	/// Does nothing, so the selection screen stays up after a cancel.
	/// </summary>
	public void OnCancelButton()
	{


	}
	public void OnSelectSupportFriendGeneralInfoSlot(int slotIndex)
	{
		UnitInfo unit;

		// The slot index is resolved through the list now shown: friend UId for network entries,
		// general id for NPC entries.
		if(bFreeList_)
			unit = GlobalManager.Instance.GetFriendNetworkGeneralUnitInfo(scrollListManager_.GetFriendUId(slotIndex));
		else
			unit = GlobalManager.Instance.GetFriendNpcGeneralUnitInfo(scrollListManager_.GetGeneralId(slotIndex));

		if(unit != null)
		{
			// The receiver is cleared here, unlike TeamFormationSlotControl, which sets itself as
			// receiver.
			generalFullInfoControl_.pReceiver_ = null;
			generalFullInfoControl_.ShowGeneralFullInfoGuideUI(0, true, unit);
		}
	}
}
