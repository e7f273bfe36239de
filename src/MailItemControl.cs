/*
 * Backs one mail row: SetSlotInfo stores the slot index and mail id, fills the two text lines and
 * chooses a reward icon from rewardType. A click, limited to once per 0.5 s, passes the index and
 * id to MailUIControl.OnSelectMailItem.
 */
using UnityEngine;

public class MailItemControl : MonoBehaviour {
	public MailUIControl 	pReceiver_;

	public UILabel			headText_;
	public UILabel			slotInfoText1_;
	public UILabel			slotInfoText2_;

	public UISprite			rewardIcon_;

	public UISprite			headSlotImage_;
	public UISprite			slotImage_;
	public UISprite			rewardBgImage_;

	int						slotIndex_;
	long					mailId_;

	bool					bButtonEnable;

	void Awake () {
		bButtonEnable = true;
		headText_.text = GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_MAIL_REWARD_NOTICE);
	}

	void OnClick () {
		if (bButtonEnable == false) return;

		bButtonEnable = false;
		Invoke ("EnableButton", 0.5f);

		if (pReceiver_ != null) {
			pReceiver_.OnSelectMailItem (slotIndex_, mailId_);
		}
	}

	public void SetSlotInfo (int slotIndex, long mailId, string strInfo1, string strInfo2, int rewardType) {
		slotIndex_				= slotIndex;
		mailId_					= mailId;

		slotInfoText1_.text		= strInfo1;
		slotInfoText2_.text		= strInfo2;

		// The header is blanked first and only rewardType 0 restores the notice text, so every
		// other row shows no header.
		headText_.text			= string.Empty;

		// Types 0 and 5 show the "none" sprite, 6 and 10 share one icon, and any unlisted type
		// keeps the previous sprite.
		if (rewardType == 0) {
			headText_.text		= GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_MAIL_REWARD_NOTICE);
			rewardIcon_.spriteName = "none";
		}
		else if (rewardType == 1) {
			rewardIcon_.spriteName = "sp_money";
		}
		else if (rewardType == 2) {
			rewardIcon_.spriteName = "sp_silver";
		}
		else if (rewardType == 3) {
			rewardIcon_.spriteName = "FriendDrawIcon";
		}
		else if (rewardType == 4) {
			rewardIcon_.spriteName = "FreeDrawIcon";
		}
		else if (rewardType == 5) {
			rewardIcon_.spriteName = "none";
		}
		else if (rewardType == 6 || rewardType == 10) {
			rewardIcon_.spriteName = "get_item";
		}
		else if (rewardType == 7) {
			rewardIcon_.spriteName = "get_unit";
		}
		else if (rewardType == 8) {
			rewardIcon_.spriteName = "sp_food";
		}
	}

	void EnableButton () {
		bButtonEnable = true;
	}
}
