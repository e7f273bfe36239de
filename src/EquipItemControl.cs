/*
 * Backs one tappable item slot: SetSlotInfo stores the icon, slot index and item, and each click
 * forwards them to the receiver, then ignores further clicks for one second.
 */
using UnityEngine;

public class EquipItemControl : MonoBehaviour {
	public GameObject 	pReceiver_;
	public UISprite		itemIconImage_;
	public UILabel		usedText_;
	public GameObject 	selectedImage_;

	bool				bButtonEnable_;
	public int			slotIndex_;

	public ItemInfo		itemInfo_;

	public int 			dbId_;

	void Start () {
		bButtonEnable_ = true;
	}

	void OnClick () {
		if (bButtonEnable_ == false) return;

		bButtonEnable_ = false;
		Invoke ("EnableButton", 1.0f);

		if (pReceiver_ != null) {
			// The receiver gets the item first and the slot index second, as two separate messages
			// per click.
			pReceiver_.SendMessage("OnItemClickItemId", itemInfo_);
			pReceiver_.SendMessage("OnItemClickIndex", slotIndex_);
		}
	}

	public void SetSlotInfo (string itemIconName, int slotIndex, ItemInfo itemInfo) {
		itemIconImage_.spriteName = itemIconName;
		slotIndex_ = slotIndex;

		itemInfo_ = itemInfo;
	}


	void EnableButton () {
		bButtonEnable_ = true;
	}
}
