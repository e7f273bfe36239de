/*
 * Shows one read-only entry of the item guide list: SetSlotInfo fills the grade frame, icon, name
 * and five ability labels. A click only starts a 0.5 s lockout and sends nothing to pReceiver_.
 */
using UnityEngine;

public class ItemManageGuideItemControl : MonoBehaviour
{
	public GameObject	pReceiver_;
	public UISprite		itemSlotImage_;
	public UISprite		itemIconImage_;
	public UISprite		selectedBarImage_;
	public UILabel		itemNameText1_;
	public UILabel[]	itemAbilityText_;

	/// <summary>
	/// True while the 0.5 s click lockout runs; EnableButton clears it.
	/// </summary>
	bool		bButtonEnable;
	public int	slotIndex_;
	public long	itemDbId_;

	// Use this for initialization
	void Awake ()
	{
		bButtonEnable = false;
	}

	void OnClick()
	{
		if(bButtonEnable) {
			return;
		}
		bButtonEnable = true;
		Invoke( "EnableButton", 0.5f );
	}

	public void SetSlotInfo(int slotIndex, long itemDbId, int itemGrade, string itemIconName, string itemName, string ability1, string ability2, string ability3, string ability4, string ability5)
	{
		slotIndex_ = slotIndex;
		itemDbId_ = itemDbId;
		itemIconImage_.spriteName = itemIconName;
		itemSlotImage_.spriteName = GlobalScript.GetItemGradeSlotLayoutString(itemGrade);
		itemNameText1_.text = itemName;
		// itemAbilityText_ needs at least five labels, one for each ability string.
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
