/*
 * Backs one row of the friend list: SetSlotInfo draws the face, grade frames and texts, and picks
 * the action label from status_, which must be set beforehand. A click, limited to once per
 * second, calls the matching FriendUIControl handler for accept, cancel or delete, while the
 * separate info button reports only the slot index.
 */
using UnityEngine;

public class FriendItemControl : MonoBehaviour {
	public FriendUIControl 	pReceiver_;

	public GameObject		generalInfoButton_;

	public UISprite			faceIconImage_;
	public UISprite			faceEdgeImage_;
	public UISprite			faceOutEdgeImage_;
	public UISprite			faceSlotImage_;
	public UISprite			startBoxImage_;
	public UISprite			slotBgImage_;
	public UILabel			slotInfoText1_;
	public UILabel			slotInfoText2_;
	public UILabel			selectText_;

	bool					bButtonEnable;
	public int				slotIndex_;
	public int				status_;		// 1 : 수락, 2 : 신청중, 3 : 친구
	public long				friendUId_;
	public long				friendDbId_;


	Color					enableColor_		= new Color (1.0f, 1.0f, 1.0f, 1.0f);
	/// <summary>
	/// Fully transparent white, used to hide the face slot frame.
	/// </summary>
	Color					disableColor_		= new Color (1.0f, 1.0f, 1.0f, 0.0f);

	void Start () {
		bButtonEnable = true;

		// Start runs once per component, so this handler is added only once even without clearing
		// onClick first.
		UIEventListener.Get( generalInfoButton_ ).onClick += GeneralInfoButton;
	}

	void OnClick () {
		if (bButtonEnable == false) return;

		bButtonEnable = false;
		Invoke ("EnableButton", 1.0f);

		if (pReceiver_ != null) {
			// Any status_ other than 1, 2 or 3 does nothing on click.
			if (status_ == 1) {
				pReceiver_.OnSelectFriendItemAcceptConfirm(slotIndex_, friendDbId_, friendUId_);
			}
			else if (status_ == 2) {
				pReceiver_.OnSelectFriendItemCancel(slotIndex_, friendDbId_, friendUId_);
			}
			else if (status_ == 3) {
				pReceiver_.OnSelectFriendItemDel(slotIndex_, friendDbId_, friendUId_);
			}
		}
	}

	public void SetSlotInfo (string faceIconName, int grade, int maxGrade, string className, string generalLevel, string infoText1, string infoText2) {
		// The literal name "Empty" blanks all three face sprites and hides the slot frame by
		// setting its alpha to 0.
		if (faceIconName == "Empty") {
			faceIconImage_.spriteName 			= "Empty";
			faceEdgeImage_.spriteName			= "Empty";
			faceOutEdgeImage_.spriteName		= "Empty";

			faceSlotImage_.color				= disableColor_;
		}
		else {
			faceIconImage_.spriteName 			= faceIconName;
			faceEdgeImage_.spriteName 			= GlobalScript.GetGradeSlotLayoutString (grade);
			faceOutEdgeImage_.spriteName		= GlobalScript.GetUnitFaceSlotOutEdgeString (maxGrade);

			faceSlotImage_.color				= enableColor_;
		}

		slotInfoText1_.text	= infoText1;
		slotInfoText2_.text	= infoText2;

		// For any other status_ value, selectText_ keeps whatever text it had before.
		if (status_ == 1) {
			selectText_.text					= GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_FRIEND_ACCEPT_CONFIRM);
		}
		else if (status_ == 2) {
			selectText_.text					= GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_FRIEND_CANCEL);
		}
		else if (status_ == 3) {
			selectText_.text					= GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_FRIEND_DEL);
		}
	}

	public void GeneralInfoButton (GameObject button) {
		if (pReceiver_ != null) {
			pReceiver_.OnSelectFriendGeneralInfoSlot (slotIndex_);
		}
	}

	void EnableButton () {
		bButtonEnable = true;
	}
}
