/*
 * Shows the same equip candidates through a UIWrapContent that reuses a fixed set of eight row
 * objects instead of creating one row per item. SetItemList collects the db ids of the matching
 * items, and 0.1 s later ShowGeneralList opens the list, sets the index range, resets the scroll
 * and fills the rows. As the user scrolls, the wrap content calls SetItemData for each reused row;
 * that method turns the negative realIndex into a position in itemDbIdList_ and either fills the
 * row or blanks it. Closing reverses the tween and asks itemFormationUIManager_ to disable the
 * list 0.2 s later.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemFormationScrollListManagerEx : MonoBehaviour
{
	public GameUIManager			gameUIManager_			= null;

	public UIWrapContent		generalWrapContent_		= null;
	
	public UIPlayTween			generalListTween_		= null;
	public UIScrollView			generalListPanel_		= null;

	/// <summary>
	/// ShowGeneralList renames and fills entries 0 to 7, so this array needs at least eight rows.
	/// </summary>
	public GameObject[]			itemObj_				= null;
	
	public GameObject			closeButton_			= null;
	
	public UILabel				titleText_				= null;
	public UILabel				noticeText_				= null;

	public ItemFormationUIManager	itemFormationUIManager_	= null;

	/// <summary>
	/// Only db ids are stored here; SetItemData looks each item up again when its row is drawn, so
	/// rows show the item data as it is at that moment.
	/// </summary>
	public List<long>		itemDbIdList_			= new List<long>();

	/// <summary>
	/// ShowGeneralList puts this position and offSetPosition_ back on the panel each time the list
	/// opens, which undoes any earlier scrolling.
	/// </summary>
	Vector3		listPosition_		= new Vector3(0, -70, 0);
	
	Vector2		offSetPosition_		= new Vector2(0, 0);
	
	Color		enableColor_		= new Color(1.0f, 1.0f, 1.0f, 1.0f);
	Color		enableColorRed_		= new Color(1.0f, 0.0f, 0.0f, 1.0f);
	/// <summary>
	/// Alpha 0 hides a sprite while leaving its GameObject active.
	/// </summary>
	Color		disableColor_		= new Color(1.0f, 1.0f, 1.0f, 0.0f);

	// Use this for initialization
	void Awake () 
	{
		// The wrap content calls SetItemData whenever it moves a row to a new index.
		generalWrapContent_.onInitializeItem = SetItemData;

		noticeText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ITEM_WEAR_NOTICE);

		UIEventListener.Get(closeButton_).onClick += CloseButton;
	}

	public void SetItemList(int filter)
	{
		// The list is cleared on each call so ids from the previous filter do not stay behind.
		itemDbIdList_.Clear();

		if(filter == (int)ITEM_TYPE.ITEM_TYPE_WEAPON)
		{
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			titleText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", 
			                                   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CORP_ON_EQUIP), 
			                                   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ITEM_WEAPON)).ToString();
		}
		else if(filter == (int)ITEM_TYPE.ITEM_TYPE_ARMOR)
		{
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			titleText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", 
			                                   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CORP_ON_EQUIP), 
			                                   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ITEM_SHIELD)).ToString();
		}
		else if(filter == (int)ITEM_TYPE.ITEM_TYPE_VEHICLE)
		{
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			titleText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", 
			                                   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CORP_ON_EQUIP), 
			                                   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ITEM_VEHICLE)).ToString();
		}

		ItemInfo itemInfo = null;

		for(int i=0; i<GlobalManager.Instance.myItemList_g.Count; ++i)
		{
			itemInfo = GlobalManager.Instance.myItemList_g[i];
			
			// Null entries are skipped, and unlike AddEquipItem there is no special set-item
			// filter: itemType_ must equal the filter exactly.
			if(itemInfo != null)
			{
				if(filter != itemInfo.itemType_)
				{
					continue;					
				}

				if(itemInfo.usedGeneralDbId_ > 0)
				{
					continue;
				}
			}
			else
			{
				continue;
			}

			itemDbIdList_.Add(itemInfo.dbId_);
		}

		// Filling the rows is deferred by 0.1 s through a name-based Invoke, so renaming
		// ShowGeneralList would break it.
		Invoke("ShowGeneralList", 0.1f);
	}

	void ShowGeneralList()
	{
		print("itemDbIdList_.Count : " + itemDbIdList_.Count);

		generalListTween_.Play(true);

		if(itemDbIdList_.Count > 0)
		{
			// Scrolling moves realIndex from 0 down to minIndex. With 5 items minIndex is -5, so
			// realIndex -5 maps to index 5, which is past the end and is drawn as an empty row. An
			// empty list uses -1, which gives two blank rows.
			generalWrapContent_.minIndex = itemDbIdList_.Count * -1;
		}
		else
		{
			generalWrapContent_.minIndex = -1;
		}

		// The rows are renamed "00" to "07" so that SortAlphabetically puts them in itemObj_
		// order; this holds only because each index is a single digit.
		for(int i=0; i<8; ++i)
		{
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			itemObj_[i].name = gameUIManager_.stringBuilder_.AppendFormat("0{0}", i).ToString();
		}

		generalWrapContent_.SortAlphabetically();
		generalWrapContent_.WrapContent();

		// The scroll, the panel position and the clip offset are reset together so the list opens
		// at its first row.
		generalListPanel_.Scroll(0.0f);
		
		generalListPanel_.gameObject.transform.localPosition = listPosition_;
		generalListPanel_.panel.clipOffset = offSetPosition_;

		// The first eight rows are filled directly with realIndex 0, -1, ... -7 instead of waiting
		// for the wrap callback.
		for(int i=0; i<8; ++i)
		{
			SetItemData(itemObj_[i], i, i * -1);
		}
	}

	public void CloseButton(GameObject button)
	{
		generalListTween_.Play(false);

		// DisableItemList runs 0.2 s after the reverse tween has started, through a name-based
		// Invoke.
		Invoke("WaitDisableItemList", 0.2f);
	}

	void WaitDisableItemList()
	{
		itemFormationUIManager_.DisableItemList();
	}	

	/// <summary>
	/// Hides the list without calling DisableItemList.
	/// </summary>
	public void DismissUI()
	{
		generalListTween_.Play(false);
	}

	void SetItemData(GameObject go, int wrapIndex, int realIndex)
	{
		print("go : " + go.name + ", wrapIndex : " + wrapIndex + ", realIndex : " + realIndex);

		// realIndex is negated to give an index into itemDbIdList_; a positive realIndex gives a
		// negative value, and that row is returned from without being changed.
		int realIndex_i = realIndex * -1;

		if(realIndex_i < 0)
		{
			return;
		}

		ItemFormationListItemControl listItemControl = go.GetComponent<ItemFormationListItemControl>();

		if(listItemControl == null)
		{
			return;
		}

		// Rows past the end of the list get an "Empty" placeholder, a white-grade frame, no state
		// text and transparent state and slot-bar sprites.
		if(realIndex_i >= itemDbIdList_.Count)
		{
			listItemControl.SetSlotInfo(0,0,(int)GRADE.GRADE_WHITE, "Empty", "Empty", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
			listItemControl.itemStateText_.text = string.Empty;
			listItemControl.stateImage_.color = disableColor_;
			listItemControl.slotBarImage_.color = disableColor_;
		}
		else
		{
			// If an id no longer resolves to an item, the row is blanked the same way as a row
			// past the end.
			ItemInfo itemInfo = GlobalManager.Instance.GetMyItemInfo(itemDbIdList_[realIndex_i]);

			if(itemInfo == null)
			{
				listItemControl.SetSlotInfo(0,0,(int)GRADE.GRADE_WHITE, "Empty", "Empty", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				listItemControl.itemStateText_.text = string.Empty;
				listItemControl.stateImage_.color = disableColor_;
				listItemControl.slotBarImage_.color = disableColor_;
			}
			else
			{
				// Rows are reused, so the receiver and the opaque colors are set again on each
				// fill, which undoes an earlier blanking.
				listItemControl.pReceiver_ = itemFormationUIManager_;
				listItemControl.stateImage_.color = enableColorRed_;
				listItemControl.slotBarImage_.color = enableColor_;

				int itemSpec = 0;

				// Same stat rule as the non-wrapping list: a positive base gets buildUp_ times
				// grade_ added. For example, a base of 15 with buildUp_ 2 and grade_ 3 shows 21.
				if(itemInfo.itemSpecs_[0] > 0)
				{
					itemSpec = itemInfo.itemSpecs_[0] + (itemInfo.buildUp_ * itemInfo.grade_);
				}
				else
				{
					itemSpec = itemInfo.itemSpecs_[0];
				}

				gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
				string ability1 = gameUIManager_.stringBuilder_.AppendFormat("{0}:{1}", 
				                                  GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHORT_TONG), 
				                                  itemSpec).ToString();

				if(itemInfo.itemSpecs_[1] > 0)
				{
					itemSpec = itemInfo.itemSpecs_[1] + (itemInfo.buildUp_ * itemInfo.grade_);
				}
				else
				{
					itemSpec = itemInfo.itemSpecs_[1];
				}

				gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
				string ability2 = gameUIManager_.stringBuilder_.AppendFormat("{0}:{1}", 
				                                  GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHORT_MU), 
				                                  itemSpec).ToString();

				if(itemInfo.itemSpecs_[2] > 0)
				{
					itemSpec = itemInfo.itemSpecs_[2] + (itemInfo.buildUp_ * itemInfo.grade_);
				}
				else
				{
					itemSpec = itemInfo.itemSpecs_[2];
				}

				gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
				string ability3 = gameUIManager_.stringBuilder_.AppendFormat("{0}:{1}", 
				                                   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHORT_JI), 
				                                   itemSpec).ToString();

				if(itemInfo.itemSpecs_[3] > 0)
				{
					itemSpec = itemInfo.itemSpecs_[3] + (itemInfo.buildUp_ * itemInfo.grade_);
				}
				else
				{
					itemSpec = itemInfo.itemSpecs_[3];
				}

				gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
				string ability4 = gameUIManager_.stringBuilder_.AppendFormat("{0}:{1}", 
				                                   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHORT_JUNG), 
				                                   itemSpec).ToString();
			

				if(itemInfo.itemSpecs_[4] > 0)
				{
					itemSpec = itemInfo.itemSpecs_[4] + (itemInfo.buildUp_ * itemInfo.grade_);
				}
				else
				{
					itemSpec = itemInfo.itemSpecs_[4];
				}

				gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
				string ability5 = gameUIManager_.stringBuilder_.AppendFormat("{0}:{1}", 
				                                   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHORT_MA), 
				                                   itemSpec).ToString();
			
				gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
				string itemName = gameUIManager_.stringBuilder_.AppendFormat("{0} (+{1})", itemInfo.name_, itemInfo.buildUp_).ToString();

				// The row's slot index is its position in itemDbIdList_, not the position of the
				// reused row object.
				listItemControl.SetSlotInfo(realIndex_i, 
				                        itemInfo.dbId_, 
				                        itemInfo.grade_, 
				                        GlobalManager.Instance.GetItemIconFileName(itemInfo.id_), 
				                        itemName, 
				                        ability1, 
				                        ability2, 
				                        ability3, 
				                        ability4, 
				                        ability5
				                        );
			}
		}
	}
}
