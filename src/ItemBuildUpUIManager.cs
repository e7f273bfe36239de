/*
 * Runs the item list side of the build-up menu and hands the picked item to ItemBuildUpUIControl.
 * SetUIEnable shows the side bar and, after 0.1 s, a filtered list built by
 * itemManageListManagerEx_. Picking an item closes the list and, after 0.3 s, opens the build-up
 * panel for it. The side button opens a filter popup whose choice rebuilds the list. The control's
 * isShow_ flag decides whether selections and the back button go to the open panel or to a new
 * one.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemBuildUpUIManager : MonoBehaviour
{
	public GameUIManager gameUIManager_;
	public ItemManageScrollListManagerEx itemManageListManagerEx_;
	public ScrollPopupControl scrollPopupControl_;
	public ItemBuildUpUIControl itemBuildUpUIControl_;

	public GameObject sideBackButtonObj_;
	public GameObject sideButtonObj_;
	
	public UIPlayTween sideBarType2_;
	public UIPlayTween sideButton_;
	public UIPlayTween popupList_;
	public UIPlayTween backBlockHalfTween_;
	
	public UILabel sideBarNameType2_;
	public UILabel sideButtonName_;

	public bool bEnabledUI_;
	
	bool bShowList_;
	public int currentFilter_;
	bool bDisableButton_;

	ItemInfo selectedItemInfo_;
	long exceptId_;

	void Awake()
	{
		bEnabledUI_		= false;
		bShowList_		= true;
		bDisableButton_ = false;
		// The starting filter is 1, not 0 (the TEXT_ITEM_ALL entry), so the first list opens
		// already filtered.
		currentFilter_	= 1;
	} // end Awake();


	public void SetUIEnable(bool bEnable)
	{
		bEnabledUI_ = bEnable;
		// Stays false until ShowItemList runs, so a DismissUI called within that 0.1 s delay
		// leaves the side bar alone.
		bShowList_	= false;

		UIEventListener.Get( sideBackButtonObj_ ).onClick = null;
		UIEventListener.Get( sideBackButtonObj_ ).onClick += BackCorpsButton;

		UIEventListener.Get( sideButtonObj_ ).onClick = null;
		UIEventListener.Get( sideButtonObj_ ).onClick += SideButton;
		
		gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
		// Produces text such as "<title>(12/40)": owned items over slot count.
		sideBarNameType2_.text = gameUIManager_.stringBuilder_.AppendFormat( "{0}({1}/{2})", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_EQUIP_BUILD_UP ),
																			 GlobalManager.Instance.GetMyItemCnt(),
																			 GlobalManager.Instance.myAvatarInfo_g.itemSlotCnt_ ).ToString();
		sideButtonName_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_ITEM_ALL + currentFilter_ );

		GlobalManager.Instance.SortItemListByDbId();
		
		sideBarType2_.Play( true );
		sideButton_.Play( true );
		
		// The list appears 0.1 s after the side bar starts its tween.
		Invoke( "ShowItemList", 0.1f );
	}
	
	void ShowItemList()
	{
		bShowList_ = true;
		itemManageListManagerEx_.SetGeneralList( 0, 0L, currentFilter_, this.gameObject );
	}
	
	void DisableItemList()
	{
		bShowList_ = false;
		itemManageListManagerEx_.DismissUI();
	}

	public void DismissUI()
	{
		bEnabledUI_ = false;

		// Tweens and list are torn down only when the list is showing.
		if (bShowList_)
		{
			bShowList_ = false;
			sideBarType2_.Play(false);
			sideButton_.Play(false);
			DisableItemList();
		}
		else
		{
		}
	}

	public void BackCorpsButton( GameObject button )
	{
		if( bDisableButton_ )
		{
			return;
		} // end if;

		bDisableButton_ = true;
		Invoke( "EnableButton", 0.5f );

		DismissUI();

		// DismissUI does not touch isShow_, so the check still reflects whether the build-up panel
		// was open.
		if( itemBuildUpUIControl_.isShow_ )
		{
			Invoke( "ShowItemBuildUpUI", 0.3f );
		} // end if;
		else
		{
			Invoke( "ShowCorpUI", 0.3f );
		} // end else;
	}

	void ShowCorpUI()
	{
		gameUIManager_.menuCorpsUIManager_.SetUIEnable( true );
	}
	
	void EnableButton()
	{
		bDisableButton_ = false;
	}

	public void SideButton(GameObject button)
	{
		popupList_.Play(true);
		
		scrollPopupControl_.SetMessageReceiver(this.gameObject);
		scrollPopupControl_.SetPopupTitle(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SORT_TITLE));
		// One line per filter index 0 to 4. The index returned to OnSelectFilter is used as the
		// filter, so it matches the order of the TEXT_ITEM_ALL + i texts.
		List<string> itemNameList = new List<string>();
		
		// item filter string(string per one line of popup)
		for (int i = 0; i < 5; ++i)
		{
			string itemNameString = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ITEM_ALL + i);
			itemNameList.Add(itemNameString);
		}
		
		scrollPopupControl_.AddPopupListItem(itemNameList, "OnSelectFilter");
		Invoke("ResetPopupScrollPosition", 0.1f);
	}
	
	public void OnSelectFilter(int slotIndex)
	{
		scrollPopupControl_.OnClosePopup(null);
		
		// Picking the current filter only closes the popup; the list is not rebuilt.
		if (currentFilter_ == slotIndex)
		{
			return;
		}
		
		currentFilter_ = slotIndex;
		sideButtonName_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ITEM_ALL + currentFilter_);

		itemManageListManagerEx_.SetGeneralList(0,
		                                   0L,
		                                   currentFilter_,
		                                   this.gameObject);
	}
	
	void ResetPopupScrollPosition()
	{
		scrollPopupControl_.ResetPosition();
	}
	
	//this is called by itemManageListManagerEx_ control
	public void OnSelectListItemSlotIndex(int slotIndex)
	{
		Debug.Log("Selected slotIndex : " + slotIndex);
	}
	
	public void OnSelectListItemSlotDbId(long itemDbId)
	{
		if (itemBuildUpUIControl_.isShow_)
		{
			itemBuildUpUIControl_.OnSelectListItemSlotDbId(itemDbId);
		} // end if;
		else
		{
			ItemInfo itemInfo = GlobalManager.Instance.GetMyItemInfo( itemDbId );

			// Items with itemType_ 3 are ignored; the list stays open and nothing is remembered.
			if( itemInfo.itemType_ == 3 )
			{
				return;
			} // end if;

			selectedItemInfo_ = itemInfo;

			Invoke( "ShowItemBuildUpUI", 0.3f );
		} // end else;
		
		Debug.Log("Selected itemDbId : " + itemDbId);
		
		// Reached for every handled selection, so the list and side bar close whichever path was
		// taken.
		DisableItemList();
		sideBarType2_.Play(false);
		sideButton_.Play(false);
	}

	void ShowItemBuildUpUI()
	{
		itemBuildUpUIControl_.SetEnableUI( selectedItemInfo_ );
	}
} // end ItemBuildUpUIManager;
