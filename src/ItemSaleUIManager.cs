/*
 * Drives the item-selling screen. It opens and closes the side bar, the item list and the filter
 * popup, tracks up to ten picked items, confirms the total price and sends the sale request. Picks
 * arrive through two callbacks, one with a grid slot index and one with an item database id, and
 * each fills its own list, so both lists are cleared together whenever the list is rebuilt. A sale
 * runs SaleButton, popup, OnConfirmButton, WaitSendItemShell, network request; RecvItemSellSuccess
 * then drops the sold items and reloads. The back and sale buttons share a 0.5 s lockout through
 * bDisableButton_.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemSaleUIManager : MonoBehaviour
{
	public GameUIManager	gameUIManager_;
	
	public ItemManageScrollListManagerEx	itemManageListManagerEx_;
	public ScrollPopupControl	scrollPopupControl_;
	public PopupControl		popuControl_;
	
	public GameObject		sideBackButtonObj_;
	public GameObject		saleButtonObj_;
	public GameObject		sideButtonObj_;
	
	public UIPlayTween		sideBarType3_;
	public UIPlayTween		sideButton_;
	public UIPlayTween		popupList_;

	public UILabel			sideBarNameType3_;
	public UILabel			sideButtonName_;
	public UILabel			saleButtonText_;
	public UILabel			selectedItemCntText_;
	
	public bool				bEnabledUI_;
	private bool			bShowList_; 
	
	/// <summary>
	/// Filter index. Values 0 to 4 match the five popup entries, and SetUIEnable also treats -1 as
	/// the "all" label.
	/// </summary>
	public int				currentFilter_;
	
	/// <summary>
	/// Fixed ten-entry buffer matching the ten id arguments of SendItemSell; unused entries are
	/// sent as 0.
	/// </summary>
	public long[]			sendItemDbIds_			= new long[10];
	
	public List<int>		selectedItemSlotList_	= new List<int> ();	// 좌상단 1번이 0번
	/// <summary>
	/// Database ids of picked items, in pick order; copied into sendItemDbIds_ at send time and
	/// matched against the global item list on success.
	/// </summary>
	public List<long> 	selectedItemDbIdList_	= new List<long> ();
	
	private bool			bDisableButton_;
	
	private void Awake ()
	{
		bEnabledUI_			= false;
		bShowList_			= true;
		
		bDisableButton_		= false;

		// Starts on filter 1, so the first list shown uses TEXT_ITEM_ALL + 1 rather than
		// TEXT_ITEM_ALL.
		currentFilter_		= 1;
	}

	public void SetUIEnable ( bool bEnable )
	{
		bEnabledUI_			= bEnable;
		// Stays false until ShowItemList runs 0.1 s later, so a DismissUI in that window skips the
		// closing tweens and the list teardown.
		bShowList_			= false;
	
		gameUIManager_.networkManager_.SetHandler ( gameObject );

		// Clearing onClick before adding keeps repeated SetUIEnable calls from stacking handlers
		// that would each fire on one click.
		UIEventListener.Get ( sideBackButtonObj_ ).onClick = null;
		UIEventListener.Get ( sideBackButtonObj_ ).onClick += BackCorpsButton;
		
		UIEventListener.Get ( sideButtonObj_ ).onClick = null;
		UIEventListener.Get ( sideButtonObj_ ).onClick += SideButton;
		
		UIEventListener.Get ( saleButtonObj_ ).onClick = null;
		UIEventListener.Get ( saleButtonObj_ ).onClick += SaleButton;
	
		sideBarNameType3_.text	= GlobalManager.Instance.GetLocalText ( GlobalScript.TEXT_CORP_SALE_ITEM );

		if ( currentFilter_ == -1 )
		{
			sideButtonName_.text	= GlobalManager.Instance.GetLocalText ( GlobalScript.TEXT_ITEM_ALL );
		}
		else
		{
			sideButtonName_.text	= GlobalManager.Instance.GetLocalText ( GlobalScript.TEXT_ITEM_ALL + currentFilter_ );
		}
		
		saleButtonText_.text			= GlobalManager.Instance.GetLocalText ( GlobalScript.TEXT_SALE );
		
		gameUIManager_.stringBuilder_.Remove ( 0, gameUIManager_.stringBuilder_.Length );
		selectedItemCntText_.text		= gameUIManager_.stringBuilder_.AppendFormat ( "0/10" ).ToString ();

		sideBarType3_.Play ( true );
		sideButton_.Play ( true );

		// Selections never survive a reopen; both lists are emptied to match the "0/10" counter.
		selectedItemSlotList_.Clear ();
		selectedItemDbIdList_.Clear ();
		
		// 약간 딜레이를 줘서 리스트에 버튼이 찍히게 한다.
		Invoke ( "ShowItemList", 0.1f );
	}
	
	private void ShowItemList ()
	{
		bShowList_					= true;
		itemManageListManagerEx_.SetGeneralList ( 2, 0, currentFilter_, gameObject );
	}
	
	private void DisableItemList ()
	{
		bShowList_					= false;
		itemManageListManagerEx_.DismissUI ();
	}

	public void DismissUI ()
	{
		bEnabledUI_					= false;
		
		// Makes a second DismissUI a no-op until the list has been shown again.
		if ( bShowList_ == true )
		{
			bShowList_				= false;
		
			sideBarType3_.Play ( false );
			sideButton_.Play ( false );

			DisableItemList ();
		}
	}

	public void BackCorpsButton ( GameObject button )
	{
		if ( bDisableButton_ == true )
		{
			return;
		}

		// EnableButton releases the lockout after 0.5 s; SaleButton is blocked for that time as
		// well, since both buttons share the flag.
		bDisableButton_	= true;
		Invoke ( "EnableButton", 0.5f );
		
		DismissUI ();

		// 약간 딜레이를 줘서 카드 리스트 이미지 꺠짐세를 방지한다.
		Invoke ( "ShowCorpUI", 0.3f );
	}
	
	private void ShowCorpUI ()
	{
		gameUIManager_.menuCorpsUIManager_.SetUIEnable ( true );
	}

	public void SideButton ( GameObject button )
	{
		popupList_.Play ( true );
		
		scrollPopupControl_.SetMessageReceiver ( gameObject );
		scrollPopupControl_.SetPopupTitle ( GlobalManager.Instance.GetLocalText ( GlobalScript.TEXT_SORT_TITLE ) );

		var msg		= new List<string> ();
		var tempStr	= string.Empty;
		
		// Five entries, TEXT_ITEM_ALL + 0 through + 4; the chosen position comes back through
		// OnSelectFilter and becomes the new filter value.
		for ( int i = 0; i < 5; i++ )
		{
			tempStr	= GlobalManager.Instance.GetLocalText ( GlobalScript.TEXT_ITEM_ALL + i );
			msg.Add ( tempStr );
		}

		scrollPopupControl_.AddPopupListItem ( msg, "OnSelectFilter" );
		
		Invoke ( "ResetPopupScrollPosition", 0.1f );
	}
	
	public void OnSelectFilter ( int slotIndex )
	{
		// The popup closes even when the same filter is picked again; only a different choice
		// resets the counter, clears both selections and rebuilds the list.
		scrollPopupControl_.OnClosePopup ( null );
		
		if ( currentFilter_ == slotIndex )
		{
			return;
		}

		currentFilter_	= slotIndex;
		
		sideButtonName_.text	= GlobalManager.Instance.GetLocalText ( GlobalScript.TEXT_ITEM_ALL + currentFilter_ );
		gameUIManager_.stringBuilder_.Remove ( 0, gameUIManager_.stringBuilder_.Length );
		selectedItemCntText_.text	= gameUIManager_.stringBuilder_.AppendFormat ( "0/10" ).ToString ();

		selectedItemSlotList_.Clear ();
		selectedItemDbIdList_.Clear ();
		
		itemManageListManagerEx_.SetGeneralList ( 2, 0, currentFilter_, gameObject );
	}
	
	private void ResetPopupScrollPosition ()
	{
		scrollPopupControl_.ResetPosition ();
	}
	
	public void RecvItemSellSuccess ( int result )
	{
		// Only result 0 is handled; any other value leaves the selection and the list as they are.
		if ( result == 0 )
		{
			gameUIManager_.stringBuilder_.Remove ( 0, gameUIManager_.stringBuilder_.Length );
			selectedItemCntText_.text	= gameUIManager_.stringBuilder_.AppendFormat ( "{0}/10", 0 ).ToString ();
			
			for ( int i = 0; i < selectedItemDbIdList_.Count; i++ )
			{
				// Zero ids are skipped; they match the padding WaitSendItemShell puts in unused
				// request slots.
				if ( selectedItemDbIdList_[i] == 0 )
				{
					continue;
				}
				
				// For each sold id, only the first entry with a matching dbId_ is removed before
				// moving to the next id.
				for ( int j = 0; j < GlobalManager.Instance.myItemList_g.Count; j++ )
				{
					if ( GlobalManager.Instance.myItemList_g[j].dbId_ == selectedItemDbIdList_[i] )
					{
						GlobalManager.Instance.myItemList_g.RemoveAt ( j );
						break;
					}
				}
			}
			
			gameUIManager_.myInfoManager_.UpdateMoney ();

			selectedItemSlotList_.Clear ();
			selectedItemDbIdList_.Clear ();

			itemManageListManagerEx_.SetGeneralList ( 2, 0, currentFilter_, gameObject );
		}
	}

	public void ChangeSelectedItemCnt ( int selectedItemCnt )
	{
		gameUIManager_.stringBuilder_.Remove ( 0, gameUIManager_.stringBuilder_.Length );

		// At the ten-item cap the count is wrapped in an NGUI colour tag so it shows red: 3 gives
		// "3/10", 10 gives "[ff0000]10/10".
		if ( selectedItemCnt >= 10 )
		{
			selectedItemCntText_.text	= gameUIManager_.stringBuilder_.AppendFormat ( "[ff0000]{0}/10", selectedItemCnt ).ToString ();
		}
		else
		{		
			selectedItemCntText_.text	= gameUIManager_.stringBuilder_.AppendFormat ( "{0}/10", selectedItemCnt ).ToString ();
		}
	}

	public void OnConfirmButton ()
	{
		// send를 위해 invoke 오프셋이 필요. - OnConfirmButton에서 하게되면 0.1초가 전부 지나간 상태에서. blackbar를 지워버려서 팝업우선순위가 낮아짐.
		Invoke ( "WaitSendItemShell", 0.1f );
	}
	
	private void WaitSendItemShell ()
	{
		// All ten entries are zeroed first so ids from an earlier, larger sale are not resent.
		for ( int i = 0; i < 10; i++ )
		{
			sendItemDbIds_[i] = 0;
		}
		
		// The count stays at ten or below because OnSelectListItemSlotDbId refuses an eleventh id,
		// so the buffer index stays in range.
		for ( int i = 0; i < selectedItemDbIdList_.Count; i++ )
		{
			sendItemDbIds_[i]	= selectedItemDbIdList_[i];
		}
		
		gameUIManager_.networkManager_.SendItemSell ( sendItemDbIds_[0],
													  sendItemDbIds_[1],
													  sendItemDbIds_[2],
													  sendItemDbIds_[3],
													  sendItemDbIds_[4],
													  sendItemDbIds_[5],
													  sendItemDbIds_[6],
													  sendItemDbIds_[7],
													  sendItemDbIds_[8],
													  sendItemDbIds_[9] );
	}
	
	public void OnCancelButton ()
	{
		
	}

	public void SaleButton ( GameObject button )
	{
		// The empty-selection check comes before the lockout, so a tap with nothing picked does
		// not arm it.
		if ( selectedItemDbIdList_.Count == 0 )
		{
			return;
		}
		
		if ( bDisableButton_ == true )
		{
			return;
		}
		
		bDisableButton_	= true;
		Invoke ( "EnableButton", 0.5f );
		
		// Example: items priced 1200 and 300 give 1500, which N0 shows with group separators for
		// the current culture, followed by the localized text.
		var salePrice		= GetItemSalePrice ();
		
		gameUIManager_.stringBuilder_.Remove ( 0, gameUIManager_.stringBuilder_.Length );
		var popupMent		= gameUIManager_.stringBuilder_.AppendFormat ( "{0} {1}", salePrice.ToString ( "N0" ), GlobalManager.Instance.GetLocalText ( GlobalScript.TEXT_SALE_POPUP_GET_MENT ) ).ToString ();
		
		// The popup calls back by method name; OnConfirmButton starts the send, while
		// OnCancelButton does nothing.
		popuControl_.SetShowPopup ( GlobalManager.Instance.GetLocalText ( GlobalScript.TEXT_SALE_POPUP_TITLE ),
									popupMent,
									gameObject, false,
									GlobalManager.Instance.GetLocalText ( GlobalScript.TEXT_CONFIRM ),
									GlobalManager.Instance.GetLocalText ( GlobalScript.TEXT_CANCEL ),
									"OnConfirmButton",
									"OnCancelButton" );
	}
	
	public void OnSelectListItemSlotIndex ( int slotIndex )
	{
		// Tapping a picked slot unpicks it. A new pick is refused once ten slots are held, and the
		// counter follows the slot list.
		if ( IsHaveSlot ( slotIndex ) == true )
		{
			itemManageListManagerEx_.SetSlotSelected ( slotIndex, false );
			RemoveSlotIndex ( slotIndex );
		}
		else
		{
			if ( selectedItemSlotList_.Count >= 10 )
			{
				return;
			}
		
			itemManageListManagerEx_.SetSlotSelected ( slotIndex, true ); 
			selectedItemSlotList_.Add ( slotIndex );
		}
		
		ChangeSelectedItemCnt ( selectedItemSlotList_.Count );
	}	

	public void OnSelectListItemSlotDbId ( long itemDbId )
	{
		// Same toggle and ten-item cap as for slots, but on the id list, which the counter does
		// not read.
		if ( IsHaveDbId ( itemDbId ) == true )
		{
			RemoveDbId ( itemDbId );
		}
		else
		{
			if ( selectedItemDbIdList_.Count >= 10 )
			{
				return;
			}
			
			selectedItemDbIdList_.Add ( itemDbId );
		}
	}
	
	public bool IsHaveSlot ( int slotIndex )
	{
		for ( int i = 0; i < selectedItemSlotList_.Count; i++ )
		{
			if ( selectedItemSlotList_[i] == slotIndex )
			{
				return true;
			}
		}
		
		return false;
	}
	
	private void RemoveSlotIndex ( int slotIndex )
	{
		for ( int i = 0; i < selectedItemSlotList_.Count; i++ )
		{
			if ( selectedItemSlotList_[i] == slotIndex )
			{
				selectedItemSlotList_.RemoveAt ( i );
			}
		}
	}

	private bool IsHaveDbId ( long dbId )
	{
		for ( int i = 0; i < selectedItemDbIdList_.Count; i++ )
		{
			if ( selectedItemDbIdList_[i] == dbId )
			{
				return true;
			}
		}
		
		return false;
	}
	
	private void RemoveDbId ( long dbId )
	{
		for ( int i = 0; i < selectedItemDbIdList_.Count; i++ )
		{
			if ( selectedItemDbIdList_[i] == dbId )
			{
				selectedItemDbIdList_.RemoveAt ( i );
			}
		}
	}

	private int GetItemSalePrice ()
	{
		// Items whose id no longer resolves through GetMyItemInfo add nothing to the total.
		var totalPrice	= 0;
		
		for ( int i = 0; i < selectedItemDbIdList_.Count; i++ )
		{
			var itemInfo	= GlobalManager.Instance.GetMyItemInfo ( selectedItemDbIdList_[i] );
			
			if ( itemInfo == null )
			{
				continue;
			}
			
			var itemPrice	= itemInfo.price_;

			totalPrice	+= itemPrice;
		}
		
		return totalPrice;
	}
	
	/// <summary>
	/// Called by Invoke 0.5 s after a back or sale tap to clear the shared lockout.
	/// </summary>
	private void EnableButton ()
	{
		bDisableButton_	= false;
	}

}
