/*
 * Drives one row of the item list: the icon, the grade frame, the name and five ability strings,
 * plus the item's db id. A click passes itemDbId_ to the receiver and then blocks further clicks
 * for half a second.
 */
using UnityEngine;

public class ItemFormationListItemControl : MonoBehaviour
{
	public ItemFormationUIManager pReceiver_ = null;

	public UISprite			itemSlotImage_		= null;
	public UISprite			itemIconImage_		= null;
	public UISprite			slotBarImage_		= null;

	public UILabel			itemNameText1_		= null;
	public UILabel[]		itemAbilityText_	= null;
	public UILabel			itemStateText_		= null;
	public UISprite			stateImage_			= null;

	/// <summary>
	/// When this flag is true, clicks are being ignored; EnableButton sets it back to false.
	/// </summary>
	bool bButtonEnable = false;

	public int slotIndex_				= 0;
	public long itemDbId_				= 0;



	void Awake()
	{
		bButtonEnable = false;
	}


	void OnClick()
	{
		if(bButtonEnable)
		{
			return;
		}

		bButtonEnable = true;
		// Invoke looks the method up by its name string, so renaming EnableButton would quietly
		// stop the click lock from being released.
		Invoke("EnableButton", 0.5f);

		if(pReceiver_ != null)
		{
			pReceiver_.OnSelectItemFormationListSlot(itemDbId_);

		}
	}

	public void SetSlotInfo(int slotIndex, long itemDbId, int itemGrade, string itemIconName, string itemName, string ability1, string ability2, string ability3, string ability4, string ability5)
	{
		slotIndex_ = slotIndex;
		itemDbId_ = itemDbId;
		
		itemIconImage_.spriteName = itemIconName;
		itemSlotImage_.spriteName = GlobalScript.GetItemGradeSlotLayoutString(itemGrade);
		// The state text is always set to the equip text here, so callers that want a blank row
		// clear it after this call.
		itemStateText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CORP_ON_EQUIP);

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
