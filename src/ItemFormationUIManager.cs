/*
 * Drives the item equip flow for one general. ShowItemFormationUI records the unit, the general id
 * and the filter, then opens the item list 0.1 s later. Picking an item hides the list and builds
 * a preview unit with that item swapped in for the equip popup. OnEquipItem sends the request, and
 * RecvItemEquipSuccess writes the result into the global item and unit data, then closes the
 * screen 0.2 s later. The selected item and general ids are shared between these steps, so an item
 * must be picked before OnEquipItem is called.
 */
using UnityEngine;

public class ItemFormationUIManager : MonoBehaviour
{
	public GameUIManager	gameUIManager_;
	public ItemFormationScrollListManagerEx	itemScrollManagerEx_;
	public ItemEquipPopupControl	itemEquipPopupControl_;
	public UIPlayTween	itemListUITween_;
	public UIPlayTween	backBlockTween_;
	public GeneralInfoRemakeControl	pReceiver_;
	/// <summary>
	/// Set by OnSelectItemFormationListSlot and read later by OnEquipItem and RecvItemEquipSuccess.
	/// It keeps the last picked item until a new pick replaces it.
	/// </summary>
	public long	currentSelectedItemDbId_;
	public long	currentSelectedGeneralDbId_;
	UnitInfo	currentUnitInfo_;
	/// <summary>
	/// True from the delayed show until the delayed hide that follows an item pick.
	/// </summary>
	public bool	bEnabledUI_;
	int		currentFilter_;

	// Use this for initialization
	void Awake ()
	{
		bEnabledUI_ = false;
	}
	void Start ()
	{
	}
	public void ShowItemFormationUI(UnitInfo currentUnitInfo, long generalDbId, int filter)
	{
		currentFilter_ = filter;
		currentUnitInfo_ = currentUnitInfo;
		gameUIManager_.menuState_ = GameUIManager.MenuState.ItemFormationUI;
		currentSelectedGeneralDbId_ = generalDbId;
		// The list is filled and tweened in only 0.1 s later, in WaitShowItemFormationUI, which
		// uses the filter stored above.
		Invoke( "WaitShowItemFormationUI", 0.1f );
	}
	void WaitShowItemFormationUI()
	{
		bEnabledUI_ = true;
		itemListUITween_.Play( true );
		backBlockTween_.Play( true );
		itemScrollManagerEx_.SetItemList( currentFilter_ );
	}
	void WaitShowOffItemFormationUI()
	{
		bEnabledUI_ = false;
		itemListUITween_.Play( false );
	}

	public void DisableItemList()
	{
		itemListUITween_.Play( false );
		backBlockTween_.Play( false );
		pReceiver_.DismissItemEquipUI();
	}

	public void RecvItemSlotClearSuccess(int result)
	{
		// Only a result of 0 is logged; other values are ignored.
		if( result == 0 )
		{
			Debug.Log( "RecvItemSlotClearSuccess : " + result );
		}
	}
	public void OnSelectItemFormationListSlot(long itemDbId)
	{
		itemScrollManagerEx_.DismissUI();
		// The list tween is reversed 0.2 s later, after the scroll list has started its own
		// dismiss.
		Invoke( "WaitShowOffItemFormationUI", 0.2f );
		Debug.Log( "aaa itemDbId : " + itemDbId );
		currentSelectedItemDbId_ = itemDbId;

		// Slots with no item keep id 0 in this array.
		long[]	equipItems = new long[3];
		for(int i = 0; i < 3; i++)
		{
			if(currentUnitInfo_.equipItemInfos_[i] != null) {
				equipItems[i] = currentUnitInfo_.equipItemInfos_[i].dbId_;
			}
		}
		// First copy of the current unit, with its present equipment, level and five level points.
		// The original unit is passed as the last argument.
		UnitInfo	tempUnitInfo = gameUIManager_.gameFieldManager_.statusManager_.NewGeneralUnitInfo(	currentUnitInfo_.id_, currentUnitInfo_.dbId_, currentUnitInfo_.unitClass_,
		                                                                                                currentUnitInfo_.generalUpCnt_, currentUnitInfo_.level_,
										equipItems[0], equipItems[1], equipItems[2],
		                        currentUnitInfo_.levelPoint_[0], currentUnitInfo_.levelPoint_[1],
		                        currentUnitInfo_.levelPoint_[2], currentUnitInfo_.levelPoint_[3], currentUnitInfo_.levelPoint_[4], currentUnitInfo_);
		ItemInfo	newItemInfo = GlobalManager.Instance.GetMyItemInfo(itemDbId);
		if(newItemInfo != null)
		{
			// itemType_ is used as the slot index, so it must be 0, 1 or 2. For example, a type 1
			// item replaces the second slot and leaves the other two unchanged. If the item is not
			// found, the preview keeps the current equipment.
			tempUnitInfo.equipItemInfos_[newItemInfo.itemType_] = newItemInfo;
			equipItems[newItemInfo.itemType_] = newItemInfo.dbId_;
		}
		for(int i = 0; i < 3; i++)
		{
			if(tempUnitInfo.equipItemInfos_[i] != null) {
				equipItems[i] = tempUnitInfo.equipItemInfos_[i].dbId_;
			}
		}
		// The unit is built a second time so the preview comes from the swapped equipment ids,
		// which lets the popup compare it with currentUnitInfo_.
		tempUnitInfo = gameUIManager_.gameFieldManager_.statusManager_.NewGeneralUnitInfo( tempUnitInfo.id_, tempUnitInfo.dbId_, tempUnitInfo.unitClass_,
		                                      tempUnitInfo.generalUpCnt_, tempUnitInfo.level_,
		                                      equipItems[0], equipItems[1], equipItems[2],
									tempUnitInfo.levelPoint_[0], tempUnitInfo.levelPoint_[1], tempUnitInfo.levelPoint_[2],
		                        tempUnitInfo.levelPoint_[3], tempUnitInfo.levelPoint_[4], currentUnitInfo_);

		itemEquipPopupControl_.SetUnitInfo(tempUnitInfo, currentUnitInfo_, newItemInfo);
	}
	public void OnEquipItem()
	{
		// The handler is set before the request is sent.
		gameUIManager_.networkManager_.SetHandler(gameObject);
		gameUIManager_.networkManager_.SendItemEquip( currentSelectedGeneralDbId_, currentSelectedItemDbId_ );
	}
	public void RecvItemEquipSuccess()
	{
		ItemInfo	itemInfo = null;

		itemInfo = GlobalManager.Instance.GetMyItemInfo(currentSelectedItemDbId_);
		if(itemInfo != null)
		{
			// 새롭게 다른 장군에게 사용될 아이템은 , 해당되는 팀 장군을 DbId를 넣어준다.
			itemInfo.usedGeneralDbId_ = currentSelectedGeneralDbId_;
		}

		UnitInfo	unitInfo = GlobalManager.Instance.GetGeneralUnitInfo(currentSelectedGeneralDbId_);
		if(unitInfo != null)
		{
			// Items of type 3 or higher are recorded as used by the general but are placed in no
			// equipment slot.
			if((itemInfo != null) && (itemInfo.itemType_ < 3)) {
				unitInfo.equipItemInfos_[itemInfo.itemType_] = itemInfo;
			}
			// Recalculates the general's status now that its equipment has changed.
			gameUIManager_.gameFieldManager_.statusManager_.SetMyGeneralUnitStatus(unitInfo.dbId_, true, true);
		}
		Invoke( "WaitDismissItemEquipUI", 0.2f );
	}
	void WaitDismissItemEquipUI()
	{
		backBlockTween_.Play( false );
		pReceiver_.DismissItemEquipUI();
	}
	public void RecvTeamSelectSuccess(TeamFormationInfo teamInfo)
	{
	}
}
