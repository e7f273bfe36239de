/*
 * Drives the friend search panel: ShowFriendFindUI plays the tweens, registers this object as the
 * network handler and rebinds the buttons, and SearchButton sends the typed ID. The reply arrives
 * at RecvFindFriendSuccess, which allows adding only on a match; FriendAddButton then sends an add
 * request for the uid held in GlobalManager, and RecvAddFriendSuccess resets the form and shows a
 * confirmation popup. Both send buttons share one half-second lockout flag, and Back returns to
 * the friend mail UI after the hide tweens start.
 */
using UnityEngine;

public class FriendFindUIControl : MonoBehaviour {
	public GameUIManager	gameUIManager_;
	public PopupControl		popuControl_;


	public GameObject		searchButtonObject_;
	public GameObject		addFriendButtonObject_;
	public GameObject		leftSideButton_;

	public UILabel			idText_;
	public UILabel			desc1Text_;
	public UILabel			desc2Text_;


	public UILabel			searchButtonText_;
	public UILabel			addFriendButtonText_;
	public UILabel			leftSideText_;

	public UIPlayTween		friendFindTween_;
	public UIPlayTween		leftSideTween_;

	public bool				bEnabledUI_;
	bool					bAddFriendReady_;

	bool					bDisableButton_;


	void Awake () {
		bEnabledUI_ 		= false;

		bDisableButton_ 	= false;
		bAddFriendReady_	= false;

		desc2Text_.text		= string.Empty;
	}

	public void ShowFriendFindUI () {
		friendFindTween_.Play(true);

		bEnabledUI_			= true;
		// A freshly shown panel cannot add anyone until a new search succeeds.
		bAddFriendReady_	= false;

		gameUIManager_.networkManager_.SetHandler (gameObject);

		leftSideText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FRIEND_FIND);
		// Setting onClick to null before adding keeps repeated opens from stacking duplicate
		// handlers.
		UIEventListener.Get( leftSideButton_ ).onClick = null;                           
		UIEventListener.Get( leftSideButton_ ).onClick += BackButton;

		UIEventListener.Get( searchButtonObject_ ).onClick = null;                           
		UIEventListener.Get( searchButtonObject_ ).onClick += SearchButton;

		UIEventListener.Get( addFriendButtonObject_ ).onClick = null;                           		                             
		UIEventListener.Get( addFriendButtonObject_ ).onClick += FriendAddButton;

		idText_.text		= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIND_INPUT_ID);
		searchButtonText_.text	= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIND_ID_SEARCH);
		addFriendButtonText_.text	= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIND_ADD_FRIEND);
		desc1Text_.text		= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIND_DESC_1);

		leftSideTween_.Play(true);
	}

	//--------------------------------------------------------------------------------------------------------------
	#region 버튼
	//--------------------------------------------------------------------------------------------------------------
	public void BackButton (GameObject button) {
		DismissUI ();

		// The half-second delay lets the hide tweens start before the friend mail UI is enabled.
		Invoke ("ShowFriendMailUI", 0.5f);
	}

	void ShowFriendMailUI () {
		gameUIManager_.friendUIManager_.SetUIEnable(true);
	}

	public void SearchButton (GameObject button) {
		if (bDisableButton_ == true) return;
		// One flag guards both search and add, so pressing either blocks the other for 0.5 s.
		bDisableButton_ = true;
		Invoke ("EnableButton", 0.5f);

		// Sends whatever idText_ shows, which is still the localized prompt if nothing was typed.
		gameUIManager_.networkManager_.SendFindFriend (idText_.text);
	}

	public void RecvFindFriendSuccess (int result) {
		if (result == 0) 			// 일치 하는 유저가 있음
		{
			bAddFriendReady_	= true;
			desc2Text_.text 	= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIND_ADD_OK);
		}
		else {
			bAddFriendReady_	= false;
			desc2Text_.text 	= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIND_ADD_NONE);
		}
	}

	public void FriendAddButton (GameObject button) {
		if (bDisableButton_ == true) return;
		// Adding works only after a matching search, and the uid comes from GlobalManager rather
		// than from idText_.
		if (bAddFriendReady_ == false) return;
		bDisableButton_ = true;
		Invoke ("EnableButton", 0.5f);

		gameUIManager_.networkManager_.SendAddFriend (GlobalManager.Instance.networkFindFriendUId_g);
	}

	public void RecvAddFriendSuccess () {
		// Disarms adding, so the same user cannot be sent again without a new search.
		bAddFriendReady_	= false;

		idText_.text		= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIND_INPUT_ID);
		searchButtonText_.text		= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIND_ID_SEARCH);
		addFriendButtonText_.text		= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIND_ADD_FRIEND);
		desc1Text_.text		= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIND_DESC_1);
		desc2Text_.text 	= string.Empty;	

		// This object receives the popup's confirm and cancel callbacks by name; both handlers
		// below do nothing.
		popuControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIND_ADD_FRIEND), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIND_ADD_SUCCESS), gameObject, true, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnConfirmButton", "OnCancelButton");
	}

	public void OnConfirmButton () {}
	public void OnCancelButton () {}

	public void DismissUI () {
		bEnabledUI_ = false;

		friendFindTween_.Play(false);
		leftSideTween_.Play(false);
	}
	#endregion

	void EnableButton () {
		bDisableButton_ = false;
	}
}
