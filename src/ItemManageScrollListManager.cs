/*
 * Builds a scrolling grid of item entries by instantiating one prefab per item. AddEquipItem fills
 * it from the player's item list, skipping entries by type filter, by one excluded id and, in the
 * sale state, by whether a general is using them. AddEquipGuideItem fills it from the item table
 * for a single type, without upgrade bonuses. loadPosition_ is a paging offset shared by both
 * fills, and RemoveItem destroys every created entry and sets it back to zero. The state given to
 * SetReceiver decides the sale rules, so it should be set before filling.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class ItemManageScrollListManager : MonoBehaviour
{
	/// <summary>
	/// Page step added to loadPosition_ after each fill.
	/// </summary>
	public const int	MAX_LOADING_CNT = 500;
	
	public const int	Normal = 0;	// 일반 아이템
	public const int	SpendItem = 1;	// 제련용
	public const int	Sale = 2;	// 판매용

	public GameObject	pReceiver_;
	public GameObject	equipItem_;
	public GameObject	guideEquipItem_;
	public AlphaFadeControl	alphaControl_;

	public UIGrid		grid_;
	public UIScrollView	itemListPanel_;
	public UIScrollBar	scrollBar_;

	int			loadPosition_;
	/// <summary>
	/// Every instantiated entry is kept here so that RemoveItem can destroy it.
	/// </summary>
	public List<GameObject> equipItemList_ = new List<GameObject>();

	public int		currentFilter_;
	long			exceptDbId_;

	/// <summary>
	/// One builder is reused for every text. It is emptied before each format, except where a
	/// suffix is deliberately appended to the current name.
	/// </summary>
	public StringBuilder	stringBuilder_ = new StringBuilder();
	int				listState_;		// 아이템 리스트 상태

	void Awake()
	{
		loadPosition_ = 0;
		exceptDbId_ = 0;

		itemListPanel_.onDragFinished = OnDragFinished;

	}
	/// <summary>
	/// A positive y constrain offset means the content was dragged past the top, and a negative one
	/// past the bottom; either case is only logged.
	/// </summary>
	void OnDragFinished()
	{
		Vector3  contrain = itemListPanel_.panel.CalculateConstrainOffset(itemListPanel_.bounds.min, itemListPanel_.bounds.max);
		if(contrain.y > 0.0f) {
			
			Debug.Log( "top!!!" );
		} else if(contrain.y < 0.0f) {
			
			Debug.Log( "Bottom!!!" );
		}
		
	}
	public void SetReceiver( GameObject pReceiver, int state )
	{
		pReceiver_ = pReceiver;
		listState_ = state;
	}
	public void AddEquipItem( int filter, long exceptDbId)
	{
		currentFilter_ = filter;
		exceptDbId_ = exceptDbId;

		int				insertCnt = 0;
		
		// The index is loadPosition_ + i, so reading starts at the current page offset and the
		// break stops it at the list's end. For example, with 520 items and loadPosition_ at 500,
		// only items 500 to 519 are read.
		for(int i = 0;i < GlobalManager.Instance.myItemList_g.Count;i++)
		{
			if(GlobalManager.Instance.myItemList_g.Count <= (loadPosition_ + i)) {
				break;
			}
			ItemInfo	itemInfo = GlobalManager.Instance.myItemList_g[(loadPosition_ + i)];
			// Filter 0 keeps every type. Otherwise the filter must equal itemType_ + 1, so filter
			// 1 keeps type 0.
			if((filter != 0) && (filter != (itemInfo.itemType_ + 1))) {
				continue;
			}
			if(exceptDbId == itemInfo.dbId_) {
				continue;
			}
			// In the sale state, items that a general is using are left out.
			if((listState_ == Sale) && (itemInfo.usedGeneralDbId_ > 0))
			{
				continue;
			}
			GameObject			ico_obj = (GameObject)Instantiate(equipItem_, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
			ico_obj.transform.parent = grid_.transform;
			ico_obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			ItemManageListItemControl	subItemControl = ico_obj.GetComponent<ItemManageListItemControl>();
			subItemControl.pReceiver_ = pReceiver_;
			int							itemAbility = 0;
			// A positive base spec gets buildUp_ * grade_ added: base 10 with buildUp_ 3 and
			// grade_ 2 gives 16. Zero or negative specs are shown unchanged. The same rule repeats
			// for all five specs.
			if(itemInfo.itemSpecs_[0] > 0) {
				itemAbility = itemInfo.itemSpecs_[0] + (itemInfo.buildUp_ * itemInfo.grade_);
			} else {
				itemAbility = itemInfo.itemSpecs_[0];
			}
			stringBuilder_.Remove(0, stringBuilder_.Length);
			string				ability1 = stringBuilder_.AppendFormat( "{0}:{1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SHORT_TONG ), itemAbility ).ToString();

			if(itemInfo.itemSpecs_[1] > 0) {
				itemAbility = itemInfo.itemSpecs_[1] + (itemInfo.buildUp_ * itemInfo.grade_);
			} else {
				itemAbility = itemInfo.itemSpecs_[1];
			}
			stringBuilder_.Remove(0, stringBuilder_.Length);
			string				ability2 = stringBuilder_.AppendFormat( "{0}:{1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SHORT_MU ), itemAbility ).ToString();

			if(itemInfo.itemSpecs_[2] > 0) {
				itemAbility = itemInfo.itemSpecs_[2] + (itemInfo.buildUp_ * itemInfo.grade_);
			} else {
				itemAbility = itemInfo.itemSpecs_[2];
			}
			stringBuilder_.Remove(0, stringBuilder_.Length);
			string				ability3 = stringBuilder_.AppendFormat( "{0}:{1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SHORT_JI ), itemAbility ).ToString();

			if(itemInfo.itemSpecs_[3] > 0) {
				itemAbility = itemInfo.itemSpecs_[3] + (itemInfo.buildUp_ * itemInfo.grade_);
			} else {
				itemAbility = itemInfo.itemSpecs_[3];
			}
			stringBuilder_.Remove(0, stringBuilder_.Length);
			string				ability4 = stringBuilder_.AppendFormat( "{0}:{1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SHORT_JUNG ), itemAbility ).ToString();

			if(itemInfo.itemSpecs_[4] > 0) {
				itemAbility = itemInfo.itemSpecs_[4] + (itemInfo.buildUp_ * itemInfo.grade_);
			} else {
				itemAbility = itemInfo.itemSpecs_[4];
			}
			stringBuilder_.Remove(0, stringBuilder_.Length);
			string				ability5 = stringBuilder_.AppendFormat( "{0}:{1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SHORT_MA ), itemAbility ).ToString();
			stringBuilder_.Remove(0, stringBuilder_.Length);
			string				itemName;
			// Types 0 to 2 show their upgrade count, so a name with buildUp_ 3 becomes "name
			// (+3)". Other types show the plain name.
			if(itemInfo.itemType_ < 3) {
				itemName = stringBuilder_.AppendFormat( "{0} (+{1})", itemInfo.name_, itemInfo.buildUp_ ).ToString();
			} else {
				itemName = stringBuilder_.AppendFormat( "{0}", itemInfo.name_ ).ToString();
			}
			if(itemInfo.usedGeneralDbId_ > 0) {
				UnitInfo		tempInfo = GlobalManager.Instance.GetGeneralUnitInfo(itemInfo.usedGeneralDbId_);
				if(tempInfo != null) {
					// The builder still holds the name, so this appends the general's name, the
					// star text and the grade to it rather than replacing it.
					itemName = stringBuilder_.AppendFormat( " {0}{1}{2}", tempInfo.generalName_, GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_STAR ), tempInfo.unitGrade_ ).ToString();
					subItemControl.stateImage_.color = UnityEngine.Color.green;
					
					stringBuilder_.Remove(0, stringBuilder_.Length);
					subItemControl.itemStateText_.text = stringBuilder_.AppendFormat( "{0}{1}",GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_ITEM_WEAR), GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SORT_BUILD_UP ) ).ToString();
				}
			}
			// insertCnt counts only the entries actually created, so slot indexes stay consecutive
			// when items are skipped.
			subItemControl.SetSlotInfo(insertCnt, itemInfo.dbId_, itemInfo.grade_, GlobalManager.Instance.GetItemIconFileName(itemInfo.id_), itemName, ability1, ability2, ability3, ability4, ability5);
			if(listState_ == Sale)
			{
				// In the sale state, the state label is replaced after SetSlotInfo.
				subItemControl.itemStateText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SUPPORT_FRIEND_START);
			}
			insertCnt++;
			
			equipItemList_.Add(ico_obj);
		}
		
		// The offset grows by a whole page even when fewer items were added.
		loadPosition_ += MAX_LOADING_CNT;
		
		grid_.Reposition();
		itemListPanel_.ResetPosition();
		scrollBar_.value = 0.0f;
	}

	public void AddEquipGuideItem( int sortItem )
	{
		int				insertCnt = 0;
		
		foreach(KeyValuePair<int, ItemInfo> kvp in (GlobalManager.Instance.itemTable_g))
		{
			ItemInfo	itemInfo = kvp.Value;
			if(itemInfo == null) {
				continue;
			}
			// Unlike AddEquipItem, sortItem is compared with itemType_ directly, without the +1
			// filter shift.
			if(itemInfo.itemType_ != sortItem) {
				continue;
			}
			GameObject			ico_obj = (GameObject)Instantiate(guideEquipItem_, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
			ico_obj.transform.parent = grid_.transform;
			ico_obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

			ItemManageGuideItemControl	guideItemControl = ico_obj.GetComponent<ItemManageGuideItemControl>();
			guideItemControl.pReceiver_ = pReceiver_;

			stringBuilder_.Remove(0, stringBuilder_.Length);
			// Guide entries show the raw table specs with no upgrade bonus.
			string				ability1 = stringBuilder_.AppendFormat( "{0}:{1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SHORT_TONG ), itemInfo.itemSpecs_[0] ).ToString();
			stringBuilder_.Remove(0, stringBuilder_.Length);
			string				ability2 = stringBuilder_.AppendFormat( "{0}:{1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SHORT_MU ), itemInfo.itemSpecs_[1] ).ToString();
			stringBuilder_.Remove(0, stringBuilder_.Length);
			string				ability3 = stringBuilder_.AppendFormat( "{0}:{1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SHORT_JI ), itemInfo.itemSpecs_[2] ).ToString();
			stringBuilder_.Remove(0, stringBuilder_.Length);
			string				ability4 = stringBuilder_.AppendFormat( "{0}:{1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SHORT_JUNG ), itemInfo.itemSpecs_[3] ).ToString();
			stringBuilder_.Remove(0, stringBuilder_.Length);
			string				ability5 = stringBuilder_.AppendFormat( "{0}:{1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SHORT_MA ), itemInfo.itemSpecs_[4] ).ToString();
			stringBuilder_.Remove(0, stringBuilder_.Length);
			string				itemName = stringBuilder_.AppendFormat( "{0}", itemInfo.name_ ).ToString();
			guideItemControl.SetSlotInfo(insertCnt, itemInfo.dbId_, itemInfo.grade_, GlobalManager.Instance.GetItemIconFileName(itemInfo.id_), itemName, ability1, ability2, ability3, ability4, ability5);

			insertCnt++;
			
			equipItemList_.Add(ico_obj);
		}
		
		loadPosition_ += MAX_LOADING_CNT;
		
		grid_.Reposition();
		itemListPanel_.ResetPosition();
		scrollBar_.value = 0.0f;
		// Unlike AddEquipItem, the guide fill also starts the fade-off.
		alphaControl_.FadeOff();
	}
	public void ResetUI()
	{
		// Resets the paging offset and the scroll bar without destroying any entries.
		loadPosition_ = 0;
		grid_.Reposition();
		scrollBar_.value = 0.0f;
	}
	public void RemoveItem()
	{
		loadPosition_ = 0;
		for(int i = 0;i < equipItemList_.Count;i++) {
			// DestroyImmediate removes each entry at once, so the grid reposition below no longer
			// sees it.
			DestroyImmediate(equipItemList_[i]);
			equipItemList_[i] = null;
		}
		equipItemList_.Clear();
		
		grid_.Reposition();
		itemListPanel_.ResetPosition();
		scrollBar_.value = 0.0f;
	}
}
