/*
 * One slot of the player's item list. It shows an item's grade frame, icon, name, five ability
 * texts and a state label, and on click it reports its slot index and item id to pReceiver_, with
 * clicks debounced for 0.5 s.
 */
using UnityEngine;

public class ItemManageListItemControl : MonoBehaviour
{
	public GameObject	pReceiver_;
	public UISprite		itemSlotImage_;
	public UISprite		itemIconImage_;
	public UISprite		stateImage_;
	public UISprite		selectedBarImage_;
	public UISprite		slotBarImage_;
	public UILabel		itemNameText1_;
	public UILabel[]	itemAbilityText_;
	public UILabel 		itemStateText_;
	
	bool		bButtonEnable;
	public int	slotIndex_;
	public long	itemDbId_;

	// Use this for initialization
	void Awake ()
	{
		bButtonEnable = false;
		// Default state text, which the list managers overwrite for each item.
		itemStateText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SORT_BUILD_UP );
	}

	void OnClick()
	{
		if(bButtonEnable) {
			return;
		}
		bButtonEnable = true;
		Invoke( "EnableButton", 0.5f );

		// Empty slots are filled with item id 0, so clicks on them send nothing. The index message
		// is sent before the id message.
		if((pReceiver_ != null) && (itemDbId_ > 0)) {
			pReceiver_.SendMessage( "OnSelectListItemSlotIndex", slotIndex_ );
			pReceiver_.SendMessage( "OnSelectListItemSlotDbId", itemDbId_ );
		}
	}

	public void SetSlotInfo(int slotIndex, long itemDbId, int itemGrade, string itemIconName, string itemName, string ability1, string ability2, string ability3, string ability4, string ability5)
	{
		slotIndex_ = slotIndex;
		itemDbId_ = itemDbId;
		itemIconImage_.spriteName = itemIconName;
		// The frame sprite is chosen from the grade, while the icon name is used as given.
		itemSlotImage_.spriteName = GlobalScript.GetItemGradeSlotLayoutString(itemGrade);
		itemNameText1_.text = itemName;
		itemAbilityText_[0].text = ability1;
		itemAbilityText_[1].text = ability2;
		itemAbilityText_[2].text = ability3;
		itemAbilityText_[3].text = ability4;
		itemAbilityText_[4].text = ability5;
	}

	void EnableButton()
	{
		bButtonEnable = false;
	}
}
