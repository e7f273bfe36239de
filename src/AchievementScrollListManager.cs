/*
 * Fills the achievement scroll list for one category. SetItemList collects the ids whose category
 * matches. ShowList runs 0.1 s later to reset the wrap content and scroll view and fill the seven
 * pooled row objects. UIWrapContent calls SetItemData as rows recycle during scrolling; rows carry
 * a negative real index that is turned back into a list index. Rows past the end are blanked and
 * made transparent rather than deactivated.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementScrollListManager : MonoBehaviour 
{
	public GameUIManager gameUIManager_;
	
	public UIWrapContent listWrapContent_;
	public AchievementUIManager achievementUIReceiver_;
	public UIPlayTween listTween_;
	public UIScrollView listPanel_;
	
	public GameObject[] itemObj_;
	
	/// <summary>
	/// Ids are kept in the table's iteration order; they are stored as long, so they are cast back
	/// to int when looked up.
	/// </summary>
	public List<long> itemUIdList_ = new List<long>();
	
	
	Vector3 listPosition_ = new Vector3(0f, 0f, 0f);
	Vector2 offSetPosition_ = new Vector2(0f, 0f);
	
	Color enableColor_ = new Color(1f, 1f, 1f, 1f);
	Color enableColorRed_ = new Color(1f, 0f, 0f, 1f);
	/// <summary>
	/// Alpha 0 hides an unused row's sprites while the row object stays in place for recycling.
	/// </summary>
	Color disableColor_ = new Color(1f, 1f, 1f, 0f);
	
	private void Awake() 
	{
		// The recycle callback is registered in Awake, so it is set before any list is shown.
		listWrapContent_.onInitializeItem = SetItemData;
	}
	
	public void SetItemList(int category)
	{
		// Clearing first makes a repeated call replace the list rather than append; a category
		// with no matches leaves it empty.
		itemUIdList_.Clear();
		
		foreach(KeyValuePair<int, AchievementInfo> pair in GlobalManager.Instance.achievementTable_g)
		{
			if(pair.Value.category_ == category)
			{
				itemUIdList_.Add(pair.Value.achievementId_);
			}
		}
		
		// ShowList reads itemUIdList_ as it stands when the 0.1 s delay expires.
		Invoke("ShowList", 0.1f);
	}
	
	private void ShowList()
	{
		Debug.Log("itemUIdList_.Count : " + itemUIdList_.Count);
		
		listTween_.Play(true);
		
		if(itemUIdList_.Count > 0)
		{
			// Rows run downward with negative indices: 5 ids give minIndex -5, and an empty list
			// uses -1.
			listWrapContent_.minIndex = (itemUIdList_.Count) * -1;
		}
		else
		{
			listWrapContent_.minIndex = -1;
		}
		
		// This expects exactly seven row objects. Naming them "00" to "06" lets SortAlphabetically
		// restore their order before WrapContent repositions them.
		for(int i = 0 ; i < 7 ; i++)
		{
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			itemObj_[i].name = gameUIManager_.stringBuilder_.AppendFormat("0{0}", i).ToString();
		}
		
		listWrapContent_.SortAlphabetically();
		listWrapContent_.WrapContent();
		
		// Scrolling to 0 and zeroing the position and clip offset return the list to the top for
		// the new category.
		listPanel_.Scroll(0);
		
		listPanel_.gameObject.transform.localPosition = listPosition_;
		listPanel_.panel.clipOffset = offSetPosition_;
		
		for(int i = 0 ; i < 7 ; i++)
		{
			// Passing -i as the real index matches the wrap content's negative indexing, so row i
			// shows list entry i.
			SetItemData(itemObj_[i], i, i * -1);
		}
	}
	
	public void DismissUI()
	{
		listTween_.Play(false);
	}
	
	private void SetItemData(GameObject go, int wrapIndex, int realIndex)
	{
		Debug.Log("go : " + go.name + ", wrapIndex : " + wrapIndex + ", realIndex : " + realIndex);
		// For example, realIndex -3 gives index 3; a positive realIndex gives a negative index and
		// the row is left untouched.
		int index = realIndex * -1;
		
		if(index < 0)
		{
			return;
		}
		
		AchievementItemControl item = go.GetComponent<AchievementItemControl>();
		
		if(item == null)
			return;
		
		// Rows beyond the end of the list are emptied and made transparent, so a short category
		// shows blank space.
		if(index >= itemUIdList_.Count)
		{
			item.headText_.text = string.Empty;
			item.rewardText_.text = string.Empty;
			item.slotInfoText1_.text = string.Empty;
			item.slotInfoText2_.text = string.Empty;
			
			item.clearImage_.SetActive(false);
			
			item.headSlotImage_.color = disableColor_;
			item.rewardSlotImage_.color = disableColor_;
			item.slotImage_.color = disableColor_;
			
			return;
		}
		
		item.headSlotImage_.color = enableColor_;
		item.rewardSlotImage_.color = enableColor_;
		item.slotImage_.color = enableColor_;
		
		AchievementInfo info = GlobalManager.Instance.achievementTable_g[(int)itemUIdList_[index]];
		item.pReceiver_ = achievementUIReceiver_;
		
		string strInfo1 = string.Empty;
		string strInfo2 = string.Empty;
		string rewardText = string.Empty;
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		strInfo1 = gameUIManager_.stringBuilder_.AppendFormat("{0}", info.name_).ToString();
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		strInfo2 = gameUIManager_.stringBuilder_.AppendFormat("{0}", info.desc_).ToString();
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		
		// Types 1–4 and 10 show the amount with a unit label, types 6 and 7 show the item or
		// general name, and type 8 shows only the stamina-charge text. Any other type leaves the
		// reward text empty.
		if(info.rewardType_ == 1)
		{
			rewardText = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", info.rewardValue_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_GOLD) ).ToString();
		}
		else if(info.rewardType_ == 2)
		{
			rewardText = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", info.rewardValue_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MONEY_SILVER) ).ToString();
		}
		else if(info.rewardType_ == 3)
		{
			rewardText = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", info.rewardValue_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FRIEND_POINT) ).ToString();
		}
		else if(info.rewardType_ == 4)
		{
			rewardText = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", info.rewardValue_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DRAW) ).ToString();
		}
		else if(info.rewardType_ == 6)
		{
			rewardText = gameUIManager_.stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetItemName(info.rewardValue_) ).ToString();
		}
		else if(info.rewardType_ == 7)
		{
			rewardText = gameUIManager_.stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetGeneralName(info.rewardValue_) ).ToString();
		}
		else if(info.rewardType_ == 8)
		{
			rewardText = gameUIManager_.stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_CHARGE_STAMINA ) ).ToString();
		}
		else if(info.rewardType_ == 10)
		{
			rewardText = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", info.rewardValue_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_PREMIUM_ITEM) ).ToString();
		}
		
		// The list index is passed as the slot index, and the row reports it back when clicked.
		item.SetSlotInfo(index, info.achievementId_, info.category_, strInfo1, strInfo2, rewardText, info.bClear_);
	}
}
