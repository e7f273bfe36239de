/*
 * Builds and manages a scrolling grid of equip item slots from the global item list, which Awake
 * sorts by grade. AddGeneralItem creates slots in pages of up to MAX_LOADING_CNT source entries
 * and advances loadPosition_ on each call; RemoveItem destroys all slots and rewinds to the start.
 * Slot clicks arrive by SendMessage at OnItemClickItemId and OnItemClickIndex, which record the
 * selection, move the highlight and relay both messages to pReceiver_. currentSelectSlotIndex_
 * indexes equipItemList_, so it must stay within the slots already built.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EquipItemHorizontalScrollListManager : MonoBehaviour {
	public const int MAX_LOADING_CNT	= 50;

	public GameObject 	pReceiver_;
	public UIGrid 		grid_;
	public UIScrollView itemListPanel_;
	public GameObject	equipItem_;

	int					loadPosition_;
	int 				currentSelectSlotIndex_;
	long				currentSelectedItemDbId_;

	int					currentFilter_;

	public List<GameObject>		equipItemList_		= new List<GameObject>();

	void Awake () {
		loadPosition_ 				= 0;
		currentSelectSlotIndex_		= 0;
		currentSelectedItemDbId_	= 0;

		itemListPanel_.onDragFinished = OnDragFinished;

		GlobalManager.Instance.SortItemListByGrade ();
	}

	void OnDragFinished () {
		Vector3 constraint = itemListPanel_.panel.CalculateConstrainOffset(itemListPanel_.bounds.min, itemListPanel_.bounds.max);

		if (constraint.x > 0f) {
			Debug.Log ("Bottom!!!");
		} else if (constraint.x < 0f) {
			Debug.Log ("tp!!!");
		}
	}

	public void AddGeneralItem (int filter) {
		currentFilter_ = filter;

		// Each call scans a window of at most MAX_LOADING_CNT source entries, not a number of
		// built slots, so a page where few entries match the filter may create few or no slots.
		for (int i = 0; i < MAX_LOADING_CNT; i++) {
			if (GlobalManager.Instance.myItemList_g.Count <= loadPosition_ + i) {
				break;
			}

			ItemInfo itemInfo = GlobalManager.Instance.myItemList_g [loadPosition_ + i];
			// Filter 3 keeps only items with a positive setId_; any other filter value must equal
			// itemType_ exactly.
			if (filter == 3) {
				if (itemInfo.setId_ <= 0) continue;
			} else if (filter != itemInfo.itemType_) {
				continue;
			}

			GameObject item = Instantiate(equipItem_, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;	
			item.transform.parent = transform;
			item.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);

			EquipItemControl equipItemControl = item.GetComponent<EquipItemControl> ();
			equipItemControl.pReceiver_ = gameObject;
			equipItemControl.selectedImage_.SetActive (false);
			// The slot index is the position the slot is about to take in equipItemList_, so
			// indices stay consecutive across pages.
			equipItemControl.SetSlotInfo (GlobalManager.Instance.GetItemIconFileName (itemInfo.id_), equipItemList_.Count, itemInfo);
			equipItemControl.usedText_.text = string.Empty;

			equipItemList_.Add(item);
		}

		// Advances by a full page even when the source list ended early, so later calls add
		// nothing until RemoveItem resets the position.
		loadPosition_ += MAX_LOADING_CNT;
		
		grid_.Reposition ();
	}

	void SelectFirstItem () {
		if (equipItemList_.Count > 0) {
			EquipItemControl equipItemControl = equipItemList_[0].GetComponent<EquipItemControl>();
			OnItemClickItemId (equipItemControl.itemInfo_);
			OnItemClickIndex (0);
		}
	}

	public void ResetUI () {
		currentSelectSlotIndex_		= 0;
		currentSelectedItemDbId_	= 0;
		
		itemListPanel_.ResetPosition ();
	}

	public void RemoveItem () {
		loadPosition_	= 0;
		currentSelectSlotIndex_		= 0;
		currentSelectedItemDbId_	= 0;

		for (int i = 0; i < equipItemList_.Count; i++) {
			DestroyImmediate(equipItemList_[i]);
			equipItemList_[i] = null;
		}
		equipItemList_.Clear();

		grid_.Reposition ();
	}

	public void OnItemClickItemId (ItemInfo itemInfo) {
		currentSelectedItemDbId_ = itemInfo.dbId_;

		pReceiver_.SendMessage("OnItemClickItemId" , itemInfo);
	}

	public void OnItemClickIndex (int slotIndex) {
		pReceiver_.SendMessage("OnItemClickIndex", slotIndex);

		// Clears the old highlight before setting the new one; both indices must be within
		// equipItemList_, so at least one slot has to exist.
		equipItemList_[currentSelectSlotIndex_].GetComponent<EquipItemControl>().selectedImage_.SetActive(false);
		equipItemList_[slotIndex].GetComponent<EquipItemControl>().selectedImage_.SetActive(true);

		currentSelectSlotIndex_ = slotIndex;
	}

	public void SetEquipCurrentSelectedItem (long usedGeneralDbId) {
		equipItemList_[currentSelectSlotIndex_].GetComponent<EquipItemControl>().usedText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ITEM_USED_EQUIP);
	}

	public void SetOffEquipItem (long itemDbId) {
		for (int i = 0; i < equipItemList_.Count; i++) {
			EquipItemControl equipItemControl = equipItemList_[i].GetComponent<EquipItemControl>();
			// Only the first slot whose item dbId_ matches is cleared; any later match keeps its
			// label.
			if (equipItemControl.itemInfo_.dbId_ == itemDbId) {
				equipItemControl.usedText_.text = string.Empty;
				break;
			}
		}
	}
}
