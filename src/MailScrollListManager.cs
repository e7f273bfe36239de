/*
 * Builds the scrolling mail list. SetItemList copies the mail ids from GlobalManager.mailList_g,
 * and 0.1 s later ShowList resets seven pooled rows and the scroll position. SetItemData fills
 * each row, both directly and whenever UIWrapContent recycles one. Rows use non-positive real
 * indices (0, -1, -2, ...), which SetItemData flips into list positions. Positions past the end
 * are blanked and their images made fully transparent.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailScrollListManager : MonoBehaviour
{	
	public GameUIManager gameUIManager_;
	public UIWrapContent listWrapContent_;	
	public MailUIControl mailUIReceiver_;		
	
	public UIPlayTween listTween_;
	public UIScrollView listPanel_;	
	
	/// <summary>
	/// Keeps the mailList_g order from the last SetItemList call. Rows look up their MailInfo by
	/// these ids.
	/// </summary>
	public List<long> itemUIdList_ = new List<long>();
	/// <summary>
	/// Needs at least seven entries, since ShowList indexes 0 to 6.
	/// </summary>
	public GameObject[] itemObj_;
	
	Vector3 listPosition_ = new Vector3(0, 0, 0);
	Vector2 offSetPosition_ = new Vector2(0.0f, 0.0f);
			
	Color enableColor_ = new Color(1.0f, 1.0f, 1.0f, 1.0f);	
	Color enableColorRed_ = new Color(1.0f, 0.0f, 0.0f, 1.0f);		
	/// <summary>
	/// Zero alpha hides a row's images without deactivating the row.
	/// </summary>
	Color disableColor_ = new Color(1.0f, 1.0f, 1.0f, 0.0f);		
		
	void Awake()
	{
		// UIWrapContent calls SetItemData with (row, wrap index, real index) as it reuses rows
		// while scrolling.
		listWrapContent_.onInitializeItem = SetItemData;
	}
	
	public void SetItemList()
	{
		itemUIdList_.Clear();
		
	    for(int i = 0; i < GlobalManager.Instance.mailList_g.Count; i++ )
		{
			MailInfo mailInfo = GlobalManager.Instance.mailList_g[i];
			
			itemUIdList_.Add(mailInfo.mailId_);
		}
		
		Invoke("ShowList", 0.1f);
	}

	void ShowList()
	{	
		Debug.Log("itemUIdList_.Count : " + itemUIdList_.Count);
		
		listTween_.Play(true);		
		
		if(itemUIdList_.Count > 0)
		{
			// The list grows toward negative indices: 5 mails give minIndex -5. An empty list uses
			// -1 instead of 0.
			listWrapContent_.minIndex = itemUIdList_.Count * (-1);
		}
		else
		{
			listWrapContent_.minIndex = -1;
		}
		
		for(int i = 0; i < 7; ++i)
		{
			gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
			// Renames the rows "00" to "06" so that SortAlphabetically puts them back in slot
			// order.
			itemObj_[i].name = gameUIManager_.stringBuilder_.AppendFormat("0{0}", i).ToString();
		}
		
		listWrapContent_.SortAlphabetically();
		listWrapContent_.WrapContent();
				
		// Scroll, panel position and clip offset all go back to zero, so the first mail sits in
		// row 0.
		listPanel_.Scroll(0);
		listPanel_.gameObject.transform.localPosition = listPosition_;
		listPanel_.panel.clipOffset = offSetPosition_;
		
		for(int i = 0; i < 7; ++i)
		{
			// Fills the rows for real indices 0 to -6 directly, so the first page shows content
			// right after the reset.
			SetItemData(itemObj_[i], i, i * -1);
		}
	}
	
	public void DismissUI()
	{
		listTween_.Play(false);
	}	
		
	void SetItemData(GameObject go, int wrapIndex, int realIndex)
	{
		Debug.Log("go : " + go.name + ", wrapIndex : " + wrapIndex + ", realIndex : " + realIndex);
		
		// realIndex -2 becomes position 2. A positive realIndex (a row above the top) turns
		// negative and is skipped.
		int realIndex2 = realIndex * (-1);
		if(realIndex2 < 0)
		{
			return;
		}
				
		MailItemControl mailItem = go.GetComponent<MailItemControl>();
		if(mailItem == null)
		{
			return;
		}
		
		// Rows beyond the snapshot are emptied and made invisible instead of being disabled.
		if(realIndex2 >= itemUIdList_.Count)
		{
			mailItem.headText_.text = string.Empty;
			mailItem.slotInfoText1_.text = string.Empty;			
			mailItem.slotInfoText2_.text = string.Empty;				
			
			mailItem.headSlotImage_.color = disableColor_;
			mailItem.slotImage_.color = disableColor_;
			mailItem.rewardBgImage_.color = disableColor_;
			mailItem.rewardIcon_.color = disableColor_;				
		}
		else
		{
			mailItem.headSlotImage_.color = enableColor_;
			mailItem.slotImage_.color = enableColor_;
			mailItem.rewardBgImage_.color = enableColor_;
			mailItem.rewardIcon_.color = enableColor_;						
			
			MailInfo mailInfo = GlobalManager.Instance.GetMailInfo(itemUIdList_[realIndex2]);
			mailItem.pReceiver_ = mailUIReceiver_;
			
			string strHeadText = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_TYPE_EVENT_REWARD + mailInfo.mailType_ - 1);
			
			string strSlotInfo = string.Empty;
			// Slot text stays empty unless the gain type is nonzero. In that case it uses the same
			// TEXT_MAIL_REWARD_GOLD offset as the read popup.
			if(mailInfo.mailType_ == 2 &&
			    mailInfo.gainType_ == 0)
			{
				strSlotInfo = string.Empty;
			}
			else if(mailInfo.gainType_ != 0)
			{
				strSlotInfo = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_REWARD_GOLD + mailInfo.gainType_ - 1);
			}

			// Type 3 mail shows the achievement's name and description, parsed from mailMsg_ as in
			// the read popup.
			if(mailInfo.mailType_ == 3)
			{
				int achievementId = System.Convert.ToInt32(mailInfo.mailMsg_);
				
				gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
				strHeadText = gameUIManager_.stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.achievementTable_g[achievementId].name_).ToString();
				
				gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
				strSlotInfo = gameUIManager_.stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.achievementTable_g[achievementId].desc_).ToString();
			}
			
			mailItem.SetSlotInfo(realIndex2, mailInfo.mailId_, strHeadText, strSlotInfo, mailInfo.gainType_);
		}
	}
}
