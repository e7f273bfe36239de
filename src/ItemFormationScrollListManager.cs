/*
 * Builds the list of items that can be equipped by creating one prefab row for each entry in
 * GlobalManager's item list that matches the filter and has no usedGeneralDbId_. The rows are
 * placed under grid_ and kept in equipItemList_, and each row's clicks go to
 * itemFormationUIManager_. RemoveItem destroys the rows and sets the read offset back to zero, so
 * it must run before AddEquipItem if a different filter should replace the current rows. Awake
 * sorts the global list by grade before any of it is read by index.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class ItemFormationScrollListManager : MonoBehaviour
{
	/// <summary>
	/// loadPosition_ grows by this amount after each AddEquipItem call.
	/// </summary>
	public const int MAX_LOADING_CNT						= 50;
	public ItemFormationUIManager	itemFormationUIManager_	= null; 
	public StringBuilder			stringBuilder_			= new StringBuilder();
	public GameObject				equipItem_				= null;
	public UIGrid					grid_					= null;
	public UIScrollView				itemListPanel_			= null;

	public UIScrollBar				scrollBar_				= null;

	/// <summary>
	/// This list holds every row created by AddEquipItem; RemoveItem destroys them all and clears
	/// it.
	/// </summary>
	public List<GameObject>		equipItemList_		= new List<GameObject>();

	public GameObject			closeButton_		= null;

	public UILabel				titleText_			= null;
	public UILabel				noticeText_			= null;

	/// <summary>
	/// The index in myItemList_g where AddEquipItem starts reading.
	/// </summary>
	int loadPosition_				= 0;
	int currentSelectedSlotIndex_	= 0;
	long currentSelectedItemDbId_	= 0;

	public int currentFilter_		= 0;

	bool bDisableButton_			= false;

	// Use this for initialization
	void Awake () 
	{
		loadPosition_ 				= 0;
		currentSelectedSlotIndex_	= 0;
		currentSelectedItemDbId_	= 0;

		itemListPanel_.onDragFinished = OnDragFinished;

		UIEventListener.Get(closeButton_).onClick += CloseButton;

		GlobalManager.Instance.SortItemListByGrade();

		bDisableButton_ = false;

		noticeText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ITEM_WEAR_NOTICE);

		currentFilter_ = 0;
	}

	private void OnDragFinished()
	{
		// The sign of the y offset shows which edge the content was dragged past: positive is
		// logged as top and negative as bottom.
		Vector3 constraint = itemListPanel_.panel.CalculateConstrainOffset(itemListPanel_.bounds.min, itemListPanel_.bounds.max);

		if (constraint.y > 0f)
		{
			print("top!!!");
		}
		else if (constraint.y < 0f)
		{
			print("Bottom!!!");
			// Once loadPosition_ has reached the item count, every item has already been read and
			// the handler stops here.
			if (GlobalManager.Instance.myItemList_g.Count <= loadPosition_)
			{
				return;
			}
		}
	}

	public void CloseButton(GameObject button)
	{
		itemFormationUIManager_.DisableItemList();
	}
	
	public void AddEquipItem(int filter)
	{
		currentFilter_ = filter;

		print("filter : " + filter);

		// Only the weapon, armor and vehicle filters set a title; any other filter leaves the
		// previous title in place.
		if(filter == (int)ITEM_TYPE.ITEM_TYPE_WEAPON)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			titleText_.text = stringBuilder_.AppendFormat("{0} {1}", 
			                                              GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CORP_ON_EQUIP), 
			                                              GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ITEM_WEAPON)).ToString();
		}
		else if(filter == (int)ITEM_TYPE.ITEM_TYPE_ARMOR)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			titleText_.text = stringBuilder_.AppendFormat("{0} {1}", 
			                                              GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CORP_ON_EQUIP), 
			                                              GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ITEM_SHIELD)).ToString();
		}
		else if(filter == (int)ITEM_TYPE.ITEM_TYPE_VEHICLE)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			titleText_.text = stringBuilder_.AppendFormat("{0} {1}", 
			                                              GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CORP_ON_EQUIP), 
			                                              GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ITEM_VEHICLE)).ToString();
		}

		int slotIndex = 0;

		for(int i=0; i<GlobalManager.Instance.myItemList_g.Count; ++i)
		{
			// The loop stops once loadPosition_ + i goes past the end of the list. For example,
			// with 10 items and loadPosition_ 0 it reads indices 0 to 9.
			if(GlobalManager.Instance.myItemList_g.Count <= loadPosition_ + i)
			{
				break;
			}

			ItemInfo itemInfo = GlobalManager.Instance.myItemList_g[loadPosition_ + i];

			// The NABILITY filter keeps only items with a setId_ above zero, whatever their type;
			// every other filter needs itemType_ to match exactly.
			if(filter == (int)ITEM_TYPE.ITEM_TYPE_NABILITY)
			{
				if(itemInfo.setId_ > 0)
				{

				}
				else
				{
					continue;
				}
			}
			else if(filter != itemInfo.itemType_)
			{
				continue;
			}

			// Items whose usedGeneralDbId_ is above zero are skipped, so only items without such
			// an id get a row.
			if(itemInfo.usedGeneralDbId_ > 0)
			{
				continue;
			}

			GameObject newObj = (GameObject)Instantiate(equipItem_, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
			newObj.transform.parent = grid_.transform;
			// The scale is set back to 1 after reparenting because changing the parent keeps the
			// world scale and would otherwise leave a scaled local size.
			newObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

			ItemFormationListItemControl itemControl = newObj.GetComponent<ItemFormationListItemControl>();
			itemControl.pReceiver_ = itemFormationUIManager_;

			int itemSpec = 0;

			// A positive base stat gets buildUp_ times grade_ added, while zero or negative values
			// are shown as they are. For example, a base of 20 with buildUp_ 3 and grade_ 2 shows
			// 26.
			if(itemInfo.itemSpecs_[0] > 0)
			{
				itemSpec = itemInfo.itemSpecs_[0] + (itemInfo.buildUp_ * itemInfo.grade_);
			}
			else
			{
				itemSpec = itemInfo.itemSpecs_[0];
			}

			stringBuilder_.Remove(0, stringBuilder_.Length);
			string ability1 = stringBuilder_.AppendFormat("{0}:{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHORT_TONG), itemSpec).ToString();

			if(itemInfo.itemSpecs_[1] > 0)
			{
				itemSpec = itemInfo.itemSpecs_[1] + (itemInfo.buildUp_ * itemInfo.grade_);
			}
			else
			{
				itemSpec = itemInfo.itemSpecs_[1];
			}

			stringBuilder_.Remove(0, stringBuilder_.Length);
			string ability2 = stringBuilder_.AppendFormat("{0}:{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHORT_MU), itemSpec).ToString();

			if(itemInfo.itemSpecs_[2] > 0)
			{
				itemSpec = itemInfo.itemSpecs_[2] + (itemInfo.buildUp_ * itemInfo.grade_);
			}
			else
			{
				itemSpec = itemInfo.itemSpecs_[2];
			}

			stringBuilder_.Remove(0, stringBuilder_.Length);
			string ability3 = stringBuilder_.AppendFormat("{0}:{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHORT_JI), itemSpec).ToString();

			if(itemInfo.itemSpecs_[3] > 0)
			{
				itemSpec = itemInfo.itemSpecs_[3] + (itemInfo.buildUp_ * itemInfo.grade_);
			}
			else
			{
				itemSpec = itemInfo.itemSpecs_[3];
			}

			stringBuilder_.Remove(0, stringBuilder_.Length);
			string ability4 = stringBuilder_.AppendFormat("{0}:{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHORT_JUNG), itemSpec).ToString();

			if(itemInfo.itemSpecs_[4] > 0)
			{
				itemSpec = itemInfo.itemSpecs_[4] + (itemInfo.buildUp_ * itemInfo.grade_);
			}
			else
			{
				itemSpec = itemInfo.itemSpecs_[4];
			}

			stringBuilder_.Remove(0, stringBuilder_.Length);
			string ability5 = stringBuilder_.AppendFormat("{0}:{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHORT_MA), itemSpec).ToString();

			stringBuilder_.Remove(0, stringBuilder_.Length);
			// Gives a name such as "Sword (+3)".
			string itemName = stringBuilder_.AppendFormat("{0} (+{1})", itemInfo.name_, itemInfo.buildUp_).ToString();

			itemControl.SetSlotInfo(slotIndex, 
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

			// slotIndex counts only the rows actually created, so it can differ from the item's
			// index in the global list.
			slotIndex++;

			equipItemList_.Add(newObj);
		}

		// The offset grows by MAX_LOADING_CNT no matter how many rows this call added.
		loadPosition_ += MAX_LOADING_CNT;

		// Reposition lays out the new rows, and then the panel and the scroll bar are put back at
		// the start.
		grid_.Reposition();
		itemListPanel_.ResetPosition();
		scrollBar_.value = 0.0f;
	}


	/// <summary>
	/// Clears the selection and lays the grid out again without destroying any rows.
	/// </summary>
	public void ResetUI()
	{
		currentSelectedSlotIndex_ = 0;
		currentSelectedItemDbId_ = 0;
		grid_.Reposition();
	}

	public void RemoveItem()
	{
		loadPosition_				= 0;
		currentSelectedSlotIndex_	= 0;
		currentSelectedItemDbId_	= 0;

		for(int i=0; i<equipItemList_.Count; ++i)
		{
			// DestroyImmediate removes the rows at once, so the Reposition below no longer counts
			// them as grid children; Destroy would wait until the end of the frame.
			DestroyImmediate(equipItemList_[i]);
			equipItemList_[i] = null;
		}

		equipItemList_.Clear();

		grid_.Reposition();
		itemListPanel_.ResetPosition();
		scrollBar_.value = 0.0f;
	}

	void EnableButton()
	{
		bDisableButton_ = false;
	}
}
