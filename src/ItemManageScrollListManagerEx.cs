/*
 * Shows the player's items in a recycling list of eight pooled rows driven by UIWrapContent.
 * SetGeneralList filters the global item list into itemDbIdList_, and 0.1 s later ShowGeneralList
 * sizes the wrap range, resets scroll and position, and fills the eight rows. As the user scrolls,
 * the wrap content calls SetItemData, which maps its negative real index to a list position and
 * either fills or blanks the row. SetSlotSelected and the sale manager's slot check toggle each
 * row's selected bar.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemManageScrollListManagerEx : MonoBehaviour
{
	public const int	Normal = 0;	// 일반 아이템
	public const int	SpendItem = 1;	// 제련용
	public const int	Sale = 2;	// 판매용

	public GameUIManager	gameUIManager_;
	public UIWrapContent	generalWrapContent_;
	public UIPlayTween		generalListTween_;
	public UIScrollView		generalListPanel_;

	/// <summary>
	/// Exactly eight rows are used, so at least eight objects are needed here.
	/// </summary>
	public GameObject[]		itemObj_;

	bool					isShow_;
	/// <summary>
	/// Item ids in display order. SetItemData looks each id up again when a row is filled, so rows
	/// show the current item data.
	/// </summary>
	public List<long>				itemDbIdList_ = new List<long>();

	Vector3				listPosition_ = new Vector3(0.0f, 0.0f, 0.0f);
	Vector2				offSetPosition_ = new Vector2(0.0f, 0.0f);

	Color				enableColor_ = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	Color				enableColorRed_ = new Color(1.0f, 0, 0, 1.0f);

	/// <summary>
	/// Fully transparent; used to hide bars on empty rows and on unselected slots.
	/// </summary>
	Color				disableColor_ = new Color(1.0f, 1.0f, 1.0f, 0.0f);

	long				exceptDbId_;
	int					listState_;	// 아이템 리스트 상태

	public GameObject	pReceiver_;

	void Awake()
	{
		isShow_ = false;
		// Registered in Awake so that every wrap of a row refills it through SetItemData.
		generalWrapContent_.onInitializeItem = SetItemData;
	}
	public void SetGeneralList(int state, long exceptDbId, int filter, GameObject pReciver)
	{
		listState_ = state;
		exceptDbId_ = exceptDbId;
		pReceiver_ = pReciver;

		// The list is rebuilt from scratch on every call.
		itemDbIdList_.Clear();

		for(int i = 0;i < GlobalManager.Instance.myItemList_g.Count;i++)
		{
			ItemInfo	itemInfo = GlobalManager.Instance.myItemList_g[i];
			if(itemInfo != null)
			{
				if((filter != 0) && (filter != (itemInfo.itemType_ + 1))) {
					continue;
				}
				if(exceptDbId == itemInfo.dbId_) {
					continue;
				}
				if((listState_ == Sale) && (itemInfo.usedGeneralDbId_ > 0))	// 팔기선택에서 착용중인건 보낸다.
				{
					continue;
				}

				itemDbIdList_.Add(itemInfo.dbId_);
			}
		}
		// The rows are shown and filled only after 0.1 s.
		Invoke( "ShowGeneralList", 0.1f );
	}
	void ShowGeneralList()
	{
		Debug.Log( "itemDbIdList_.Count : " + itemDbIdList_.Count );
		generalListTween_.Play(true);

		if(itemDbIdList_.Count > 0) {
			// Wrapped rows use real indexes 0, -1, -2 and lower, so the lower limit is minus the
			// count: 12 items give a minIndex of -12. An empty list uses -1.
			generalWrapContent_.minIndex = (itemDbIdList_.Count * -1);
		} else {
			generalWrapContent_.minIndex = -1;
		}
		for(int i = 0;i < 8;i++) {
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			// Rows are renamed 00 to 07 so that SortAlphabetically puts them in pool order before
			// wrapping.
			itemObj_[i].name = gameUIManager_.stringBuilder_.AppendFormat( "0{0}", i ).ToString();
		}
		generalWrapContent_.SortAlphabetically();
		generalWrapContent_.WrapContent();
		generalListPanel_.Scroll(0);
		// Scroll offset, panel position and clip offset are all reset so the list starts at the
		// top each time it opens.
		generalListPanel_.gameObject.transform.localPosition = listPosition_;
		generalListPanel_.panel.clipOffset = offSetPosition_;
		
		isShow_ = true;
		// The real index for row i is -i, so row 0 shows item 0 and row 7 shows item 7.
		for(int i = 0;i < 8;i++) {
			SetItemData(itemObj_[i], i, (i * -1));
		}
	}
	public void DismissUI()
	{
		// The hide tween plays only while the list is shown, so repeated calls do nothing.
		if(isShow_) {
			isShow_ = false;
			generalListTween_.Play(false);
		}
	}
	void SetItemData( GameObject go, int wrapIndex, int realIndex )
	{
		// Indexes grow downward as negative values, so real index -5 becomes list position 5. Any
		// positive real index is ignored.
		int			index = (realIndex * -1);
		if(index < 0) {
			return;
		}

		ItemManageListItemControl	ex_control = go.GetComponent<ItemManageListItemControl>();
		if(ex_control == null) {
			return;
		}
		// Positions past the end, and ids that are no longer found, get an empty row with id 0 and
		// hidden bars, which the row's click check ignores.
		if(index >= itemDbIdList_.Count) {
			ex_control.SetSlotInfo(0, 0, 1, "Empty", "Empty",
			                       string.Empty,
			                       string.Empty,
			                       string.Empty,
			                       string.Empty,
			                       string.Empty
			                       );
			ex_control.itemStateText_.text = string.Empty;
			ex_control.stateImage_.color = disableColor_;
			ex_control.slotBarImage_.color = disableColor_;
			ex_control.selectedBarImage_.color = disableColor_;
		} else {
			ItemInfo	itemInfo = GlobalManager.Instance.GetMyItemInfo(itemDbIdList_[index]);
			if(itemInfo == null) {
				ex_control.SetSlotInfo(0, 0, 1, "Empty", "Empty",
				                       string.Empty,
				                       string.Empty,
				                       string.Empty,
				                       string.Empty,
				                       string.Empty
				                       );
				ex_control.itemStateText_.text = string.Empty;
				ex_control.stateImage_.color = disableColor_;
				ex_control.slotBarImage_.color = disableColor_;
				ex_control.selectedBarImage_.color = disableColor_;
			} else {
			
				ex_control.pReceiver_ = pReceiver_;

				// All state color initialize;
				ex_control.itemStateText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SORT_BUILD_UP);
				// Every filled row first gets default colors and text, because a pooled row may
				// still show values from the item it held before.
				ex_control.stateImage_.color = enableColorRed_;
				ex_control.slotBarImage_.color = enableColor_;
				if(listState_ == Sale) {
					// In the sale state, the selected bar follows whether the sale manager holds
					// this list position.
					if(gameUIManager_.menuCorpsUIManager_.itemSaleUIManager_.IsHaveSlot(index)) {						
						ex_control.selectedBarImage_.color = enableColor_;
					} else {
						ex_control.selectedBarImage_.color = disableColor_;
					}
				} else {
					ex_control.selectedBarImage_.color = disableColor_;
				}
			
				int						itemAbility = 0;
				if(itemInfo.itemSpecs_[0] > 0) {
					// Same bonus rule as elsewhere: a positive spec adds buildUp_ * grade_, for
					// example 8 + 2 * 3 = 14, while zero or negative specs are kept.
					itemAbility = itemInfo.itemSpecs_[0] + (itemInfo.buildUp_ * itemInfo.grade_);
				} else {
					itemAbility = itemInfo.itemSpecs_[0];
				}
				gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
				string				ability1 = gameUIManager_.stringBuilder_.AppendFormat( "{0}:{1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SHORT_TONG ), itemAbility ).ToString();
					
				if(itemInfo.itemSpecs_[1] > 0) {
					itemAbility = itemInfo.itemSpecs_[1] + (itemInfo.buildUp_ * itemInfo.grade_);
				} else {
					itemAbility = itemInfo.itemSpecs_[1];
				}
				gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
				string				ability2 = gameUIManager_.stringBuilder_.AppendFormat( "{0}:{1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SHORT_MU ), itemAbility ).ToString();
					
				if(itemInfo.itemSpecs_[2] > 0) {
					itemAbility = itemInfo.itemSpecs_[2] + (itemInfo.buildUp_ * itemInfo.grade_);
				} else {
					itemAbility = itemInfo.itemSpecs_[2];
				}
				gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
				string				ability3 = gameUIManager_.stringBuilder_.AppendFormat( "{0}:{1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SHORT_JI ), itemAbility ).ToString();
					
				if(itemInfo.itemSpecs_[3] > 0) {
					itemAbility = itemInfo.itemSpecs_[3] + (itemInfo.buildUp_ * itemInfo.grade_);
				} else {
					itemAbility = itemInfo.itemSpecs_[3];
				}
				gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
				string				ability4 = gameUIManager_.stringBuilder_.AppendFormat( "{0}:{1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SHORT_JUNG ), itemAbility ).ToString();
					
				if(itemInfo.itemSpecs_[4] > 0) {
					itemAbility = itemInfo.itemSpecs_[4] + (itemInfo.buildUp_ * itemInfo.grade_);
				} else {
					itemAbility = itemInfo.itemSpecs_[4];
				}
				gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
				string				ability5 = gameUIManager_.stringBuilder_.AppendFormat( "{0}:{1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SHORT_MA ), itemAbility ).ToString();
				gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
				string				itemName;
				if(itemInfo.itemType_ < 3) {
					itemName = gameUIManager_.stringBuilder_.AppendFormat( "{0} (+{1})", itemInfo.name_, itemInfo.buildUp_ ).ToString();
				} else {
					itemName = gameUIManager_.stringBuilder_.AppendFormat( "{0}", itemInfo.name_ ).ToString();
				}
				if(itemInfo.usedGeneralDbId_ > 0) {
					UnitInfo			tempInfo = GlobalManager.Instance.GetGeneralUnitInfo(itemInfo.usedGeneralDbId_);
					if(tempInfo != null) {
						// Appends to the name still held in the shared builder, giving the item
						// name followed by the general's name, the star text and the grade.
						itemName = gameUIManager_.stringBuilder_.AppendFormat( " {0}{1}{2}", tempInfo.generalName_, GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_STAR ), tempInfo.unitGrade_ ).ToString();
						ex_control.stateImage_.color = UnityEngine.Color.green;

						gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
						ex_control.itemStateText_.text = gameUIManager_.stringBuilder_.AppendFormat( "{0}{1}",GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_ITEM_WEAR), GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SORT_BUILD_UP ) ).ToString();
					}
				}
				// The row's slot index is the list position, so a click reports the same position
				// that SetSlotSelected and the sale check use.
				ex_control.SetSlotInfo(index, itemInfo.dbId_, itemInfo.grade_, GlobalManager.Instance.GetItemIconFileName(itemInfo.id_), itemName, ability1, ability2, ability3, ability4, ability5);
				if(listState_ == Sale)
				{
					ex_control.itemStateText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SUPPORT_FRIEND_START);
				}
			}
		}
	}
	public void SetSlotSelected( int index, bool bEnable )
	{
		// select item slot
		ItemManageListItemControl[]	controlItems = generalWrapContent_.GetComponentsInChildren<ItemManageListItemControl>();
		Debug.Log( "index : " + index );
		int	realIndex = index;
		// Positions above 7 fold into the eight rows, so 10 % 8 = 2. The row is then taken by that
		// position from the array that GetComponentsInChildren returned.
		if(realIndex > 7) {
			realIndex = realIndex % 8;
		}

		if(bEnable) {
			controlItems[realIndex].selectedBarImage_.color = enableColor_;
		} else {
			controlItems[realIndex].selectedBarImage_.color = disableColor_;
			
		}

	}
}
