/*
 * Drives a formation panel with four slots, each of which can show a weapon, an armor and a
 * vehicle icon. SetItemIcon turns a type's background and icon sprites on or off for one slot and
 * sets the grade frame and icon name; SetItemSlotImage turns a slot's frame on or off. The
 * four-entry id arrays keep, for each slot index, the db ids of its unit and its three items.
 * OnConfirmButton sends the corps expansion request through the network manager, which it reaches
 * through itemFormationUIManager_.
 */
using UnityEngine;

public class ItemFormationSlotControl : MonoBehaviour
{	
	public ItemFormationUIManager	itemFormationUIManager_	= null;
	public PopupControl				popupControl_			= null;

	public GameObject[]				itemType1_				= null;
	public GameObject				itemType2_				= null;

	public CardDeckControl[]		cardDeck_				= null;

	public GameObject[]				itemChangeButton_		= null;
	public UILabel[]				itemChangeButtonText_	= null;

	public GameObject				expansionButton_		= null;

	public UILabel 					expansionButtonText_ 	= null;
	public UILabel 					expansionDescText_	 	= null;
	
	public UISprite[]				slotImage_				= null;
	public UISprite[]				weaponBgImage_			= null;
	public UISprite[]				armorBgImage_			= null;
	public UISprite[]				vehicleBgImage_			= null;
	public UISprite[]				weaponIconImage_		= null;
	public UISprite[]				armorIconImage_			= null;
	public UISprite[]				vehicleIconImage_		= null;

	bool bEnableButton_ = false;

	public int	slotIndex_ = 0;

	/// <summary>
	/// Each array has one entry per slot, indexed the same way as slotIndex in SetItemIcon.
	/// </summary>
	public long[]	slotGeneralDbIds_	= new long[4];
	public long[]	slotWeaponDbIds_	= new long[4];
	public long[]	slotArmorDbIds_		= new long[4];
	public long[]	slotVehicleDbIds_	= new long[4];



	void Start()
	{
		bEnableButton_ = false;

		// Start removes any click delegates from the expansion button and from the four item
		// change buttons, so itemChangeButton_ and itemChangeButtonText_ need at least four
		// entries.
		UIEventListener.Get(expansionButton_).onClick = null;

		for(int i=0; i<4; ++i)
		{
			UIEventListener.Get(itemChangeButton_[i]).onClick = null;
		}

		for(int i=0; i<4; ++i)
		{
			itemChangeButtonText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ITEM_CHANGE);
		}
	}

	public void OnConfirmButton()
	{
		// The request is sent straight away; this method does not handle any reply.
		itemFormationUIManager_.gameUIManager_.networkManager_.SendCorpsExpansion();
	}

	public void OnCancelButton()
	{
	}

	public void SetItemSlotImage(bool bShow, int slotIndex)
	{
		// slotIndex must be a valid index into slotImage_.
		slotImage_[slotIndex].gameObject.SetActive(bShow);
	}

	/// <summary>
	/// itemType 0, 1 and 2 select the weapon, armor and vehicle sprites, and any other value
	/// changes nothing. A null itemInfo hides both sprites for that type.
	/// </summary>
	public void SetItemIcon(ItemInfo itemInfo, int slotIndex, int itemType)
	{
		if(itemInfo == null)
		{
			if(itemType == 0)
			{
				weaponBgImage_[slotIndex].gameObject.SetActive(false);
				weaponIconImage_[slotIndex].gameObject.SetActive(false);
			}
			else if(itemType == 1)
			{
				armorBgImage_[slotIndex].gameObject.SetActive(false);
				armorIconImage_[slotIndex].gameObject.SetActive(false);
			}
			else if(itemType == 2)
			{
				vehicleBgImage_[slotIndex].gameObject.SetActive(false);
				vehicleIconImage_[slotIndex].gameObject.SetActive(false);
			}
		}
		else
		{
			if(itemType == 0)
			{
				weaponBgImage_[slotIndex].gameObject.SetActive(true);
				weaponIconImage_[slotIndex].gameObject.SetActive(true);

				// The background sprite name comes from the item's grade and the icon from its
				// iconFileName_.
				weaponBgImage_[slotIndex].spriteName = GlobalScript.GetItemGradeSlotLayoutString(itemInfo.grade_);
				weaponIconImage_[slotIndex].spriteName = itemInfo.iconFileName_;
			}
			else if(itemType == 1)
			{
				armorBgImage_[slotIndex].gameObject.SetActive(true);
				armorIconImage_[slotIndex].gameObject.SetActive(true);

				armorBgImage_[slotIndex].spriteName = GlobalScript.GetItemGradeSlotLayoutString(itemInfo.grade_);
				armorIconImage_[slotIndex].spriteName = itemInfo.iconFileName_;
			}
			else if(itemType == 2)
			{
				vehicleBgImage_[slotIndex].gameObject.SetActive(true);
				vehicleIconImage_[slotIndex].gameObject.SetActive(true);

				vehicleBgImage_[slotIndex].spriteName = GlobalScript.GetItemGradeSlotLayoutString(itemInfo.grade_);
				vehicleIconImage_[slotIndex].spriteName = itemInfo.iconFileName_;
			}
		}
	}

	void EnableButton()
	{
		bEnableButton_ = false;
	}
}
