/*
 * Drives the friend list screen. ShowFriendUI empties the global friend list and requests it from
 * the server, with this object as network handler; RecvFriendListSuccess then refreshes friend
 * unit status, schedules the row rebuild and shows the side bar with a friend count. Rows call the
 * OnSelect handlers, which store the chosen friend's dbId and uid and open a popup whose buttons
 * call back by name into the accept, deny or delete senders. Each success reply empties the list
 * and requests it again, so the screen rebuilds after every change.
 */
using UnityEngine;

public class FriendUIControl : MonoBehaviour {
	public GameUIManager			gameUIManager_;
	public FriendManageScrollListManager	friendListEx_;

	public PopupControl				popuControl_;

	public UIPlayTween				leftSideTween_;
	public GameObject				leftSideButton_;
	public UILabel					leftSideText_;

	public UILabel					noneListText_;
	
	public bool						bEnabledUI_;

	long							selectedfriendDbId_;
	long							selectedfriendUId_;

	void Awake () {
		bEnabledUI_ 		= false;

		noneListText_.text	= string.Empty;
	}

	public void ShowFriendUI () {
		bEnabledUI_	= true;

		gameUIManager_.networkManager_.SetHandler (gameObject);

		noneListText_.text	= string.Empty;

		// The list is emptied before every request, here and in the three success handlers.
		GlobalManager.Instance.networkFriendList_g.Clear ();
        gameUIManager_.networkManager_.SendFriendList (0);
	}

	public void RecvFriendListSuccess (int result) {
		Debug.Log ("RecvFriendListSuccess : " + result);

		// A nonzero result leaves the screen with no rows and no side bar.
		if (result == 0) {
			gameUIManager_.gameFieldManager_.statusManager_.SetFriendGeneralUnitStatusFromNetwork ();
			// The rows are rebuilt 0.1 s later rather than at once.
			Invoke ("SetFriendList", 0.1f);

			// Only entries with status_ 3 count toward the shown total, so pending requests are
			// left out.
			int		friendCnt	= 0;
			for (int i = 0; i < GlobalManager.Instance.networkFriendList_g.Count; i++) {
				if (GlobalManager.Instance.networkFriendList_g[i].status_ == 3) {
					friendCnt ++;
				}
			}

			gameUIManager_.stringBuilder_.Remove (0, gameUIManager_.stringBuilder_.Length);
			// Example: with 4 friends and a friendSlotCnt_ of 20, the bar shows the localized
			// title followed by (4/20).
			leftSideText_.text = gameUIManager_.stringBuilder_.AppendFormat ("{0}({1}/{2})", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FRIEND_LIST), friendCnt, GlobalManager.Instance.myAvatarInfo_g.friendSlotCnt_).ToString();

			UIEventListener.Get( leftSideButton_ ).onClick = null;                           
			UIEventListener.Get( leftSideButton_ ).onClick += BackButton;

			leftSideTween_.Play(true);
		}
	}

	void SetFriendList () {
		GlobalManager.Instance.SortFriendListByNoFriend ();

		friendListEx_.SetItemList ();
	}
	//--------------------------------------------------------------------------------------------------------------
	#region 버튼
	//--------------------------------------------------------------------------------------------------------------
	public void OnSelectFriendItemAcceptConfirm (int slotIndex, long friendDbId, long friendUId) {
		// The popup callbacks send these stored ids, so the most recently selected row is the one
		// acted on.
		selectedfriendDbId_	= friendDbId;
		selectedfriendUId_	= friendUId;
		popuControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FRIEND_MANAGE), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FRIEND_DESC_ACCEPT), gameObject, false, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FRIEND_ACCEPT), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FRIEND_DENY), "OnAcceptConfirm", "OnAcceptDeny");
	}

	public void OnSelectFriendItemCancel (int slotIndex, long friendDbId, long friendUId) {
		selectedfriendDbId_	= friendDbId;
		selectedfriendUId_	= friendUId;
		// Cancelling a pending request reuses OnDelConfirm and sends the same delete message as
		// removing a friend.
		popuControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FRIEND_MANAGE), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FRIEND_DESC_CANCEL), gameObject, false, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FRIEND_CANCEL), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLOSE), "OnDelConfirm", "OnCancelButton");
	}

	public void OnSelectFriendItemDel (int slotIndex, long friendDbId, long friendUId) {
		selectedfriendDbId_	= friendDbId;
		selectedfriendUId_	= friendUId;
		popuControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FRIEND_MANAGE), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FRIEND_DESC_DEL), gameObject, false, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FRIEND_DEL), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnDelConfirm", "OnCancelButton");
	}

	public void OnSelectFriendGeneralInfoSlot (int slotIndex) {
		Debug.Log ("OnSelectFriendGeneralInfoSlot : " + slotIndex);
	}

	public void OnAcceptConfirm () {
		// The accept request goes out 0.1 s after the button press, while deny and delete are sent
		// at once.
		Invoke ("FriendAccept", 0.1f);
	}

	void FriendAccept () {
		gameUIManager_.networkManager_.SendFriendAccept (selectedfriendDbId_, selectedfriendUId_);
	}

	public void OnAcceptDeny () {
		gameUIManager_.networkManager_.SendFriendDeny (selectedfriendDbId_, selectedfriendUId_);
	}

	public void OnDelConfirm () {
		gameUIManager_.networkManager_.SendFriendDel (selectedfriendDbId_, selectedfriendUId_);
	}

	public void RecvFriendAcceptSuccess () {
		GlobalManager.Instance.networkFriendList_g.Clear ();
        gameUIManager_.networkManager_.SendFriendList (0);
	}

	public void RecvFriendDenySuccess () {
		GlobalManager.Instance.networkFriendList_g.Clear ();
        gameUIManager_.networkManager_.SendFriendList (0);
	}

	public void RecvFriendDelSuccess () {
		GlobalManager.Instance.networkFriendList_g.Clear ();
        gameUIManager_.networkManager_.SendFriendList (0);
	}

	public void OnCancelButton () {
	}

	/// <summary>
	/// Back hides this screen and re-enables the friend mail UI 0.5 s later.
	/// </summary>
	public void BackButton (GameObject button) {
		DismissUI ();
		Invoke ("ShowFriendMailUI", 0.5f);
	}

	void ShowFriendMailUI () {
		gameUIManager_.friendUIManager_.SetUIEnable(true);
	}

	public void DismissUI () {
		bEnabledUI_ 		= false;
		noneListText_.text	= string.Empty;

		friendListEx_.DismissUI ();
		leftSideTween_.Play(false);
	}
	#endregion
}
