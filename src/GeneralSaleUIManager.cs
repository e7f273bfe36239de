/*
 * Runs the sell-generals side bar: shows a selected/10 counter, asks for confirmation, sends the
 * sale and removes sold generals locally on success. The selection itself lives in
 * corpsGeneralListManager_.selectedGeneralDbIdList_; this class reads it and clears it after a
 * successful sale. SaleButton shows a price popup, preceded by a warning popup when any selected
 * general has a max grade above 5. Popup buttons call back by method name: OnPopupGrowOK,
 * OnConfirmSale and OnCancelButton. SetUIEnable registers this object with the network manager as
 * its handler before the sale is sent.
 */
using UnityEngine;

public class GeneralSaleUIManager : MonoBehaviour 
{
	public GameUIManager		gameUIManager_;
	public PopupControl 		popuControl_;
	
	public GameObject 	 	    backButtonObj_;
	public GameObject 			saleButtonObj_;
	 
	public UIPlayTween 			sideBarType3_;
	public UILabel 				sideBarNameType3_;
	public UILabel				saleButtonText_;
	public UILabel				selectedGeneralCntText_;
	
	/// <summary>
	/// True from SetUIEnable until DismissUI or BackButton.
	/// </summary>
	public bool 				bEnableUI_;
	
	private bool 				bDisableButton_;
	
	/// <summary>
	/// Ten fixed slots feed the ten arguments of SendGeneralSell, with empty slots left at 0;
	/// SaleItem requires the selection to hold at most ten ids or it indexes past the end.
	/// </summary>
	public long[]				selectedGeneralDbIds_ = new long[ 10 ];
	
	void Awake()
	{
		bEnableUI_ = false;
		
		bDisableButton_ = false;
	}
	
	void Start () 
	{
	}
	
	public void SetUIEnable()
	{
		bEnableUI_ = true;
		gameUIManager_.networkManager_.SetHandler( this.gameObject );
				
		// SetUIEnable can run each time the bar opens, so clearing with null first keeps the
		// handlers from stacking and firing more than once per click.
		UIEventListener.Get( backButtonObj_ ).onClick = null;
		UIEventListener.Get( backButtonObj_ ).onClick += BackButton;
		
		UIEventListener.Get( saleButtonObj_ ).onClick = null;
		UIEventListener.Get( saleButtonObj_ ).onClick += SaleButton;
		
		sideBarNameType3_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_SALE_GENERAL );
		saleButtonText_.text   = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SALE );
		
		gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
		selectedGeneralCntText_.text = gameUIManager_.stringBuilder_.AppendFormat( "{0}/10", 0 ).ToString();
		
		sideBarType3_.Play( true );
	}
	
	public void DismissUI()
	{
		bEnableUI_ = false;
		sideBarType3_.Play( false );
	}
	
	public void BackButton( GameObject button )
	{
		if ( bDisableButton_ )
			return;

		bDisableButton_ = true;
		Invoke( "EnableButton", 0.5f );
		
		bEnableUI_ = false;
		
		sideBarType3_.Play( false );
		
		// The list, side button and filter bar are hidden here, and the first corps screen is
		// shown 0.3 seconds later by ShowCorpsUI.
		gameUIManager_.menuCorpsUIManager_.corpsGeneralListManager_.DismissUI();
		gameUIManager_.menuCorpsUIManager_.sideButton_.Play( false );
		gameUIManager_.menuCorpsUIManager_.generalFilterBarTween_.Play( false );
		
		Invoke( "ShowCorpsUI", 0.3f );
	}
	
	void ShowCorpsUI()
	{
		gameUIManager_.menuCorpsUIManager_.ShowFirstUI();
	}
	
	public void SaleButton( GameObject button )
	{
		// An empty selection is checked before the lock, so the click is ignored without blocking
		// the next one.
		if ( gameUIManager_.menuCorpsUIManager_.corpsGeneralListManager_.selectedGeneralDbIdList_.Count == 0 )
			return;
		
		if ( bDisableButton_ )
			return;

		bDisableButton_ = true;
		Invoke( "EnableButton", 0.5f );
		
		// Set when a selected general's unitMaxGrade_ is above 5: a max grade of 6 triggers the
		// warning, 5 does not. Ids with no UnitInfo are skipped.
		bool isIncludeRare = false;
		
		for ( int index=0; index<gameUIManager_.menuCorpsUIManager_.corpsGeneralListManager_.selectedGeneralDbIdList_.Count; ++index )
		{
			UnitInfo unitInfo = GlobalManager.Instance.GetGeneralUnitInfo( gameUIManager_.menuCorpsUIManager_.corpsGeneralListManager_.selectedGeneralDbIdList_[ index ] );
			
			if ( unitInfo != null )
			{
				if ( unitInfo.unitMaxGrade_ > 5 )
				{
					isIncludeRare = true;
					break;
				}
			}
		}
		
		// On the rare path the warning's OK leads to OnPopupGrowOK, which then shows the same
		// price popup as the else branch, so the player confirms twice.
		if ( isIncludeRare == true )
		{
			popuControl_.SetShowPopup( GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_OPTION_HELP_NAME_15 ), GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_NOTICE_INCLUDE_RARE ), this.gameObject, 
										false, GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CONFIRM ), GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CANCEL ), "OnPopupGrowOK", "OnCancelButton" );
		}
		else
		{
			int salePrice = gameUIManager_.menuCorpsUIManager_.corpsGeneralListManager_.GetGeneralSalePrice();
			
			gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
			// The "N0" format groups thousands with no decimals, e.g. 12500 becomes "12,500" in
			// cultures that group with commas.
			string message = gameUIManager_.stringBuilder_.AppendFormat( "{0} {1}", salePrice.ToString( "N0" ), GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SALE_POPUP_GET_MENT ) ).ToString();
			popuControl_.SetShowPopup( GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SALE_POPUP_TITLE ), message, this.gameObject, 
										false, GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CONFIRM ), GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CANCEL ), "OnConfirmSale", "OnCancelButton" );
		}
	}
	
	public void OnPopupGrowOK()
	{
		int salePrice = gameUIManager_.menuCorpsUIManager_.corpsGeneralListManager_.GetGeneralSalePrice();
			
		gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
		string message = gameUIManager_.stringBuilder_.AppendFormat( "{0} {1}", salePrice.ToString( "N0" ), GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SALE_POPUP_GET_MENT ) ).ToString();
		popuControl_.SetShowPopup( GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SALE_POPUP_TITLE ), message, this.gameObject, 
									false, GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CONFIRM ), GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CANCEL ), "OnConfirmSale", "OnCancelButton" );
	}
	
	void EnableButton()
	{
		bDisableButton_ = false;
	}
	
	/// <summary>
	/// Only result 0 is handled; any other value leaves the selection, counter and lists unchanged.
	/// </summary>
	public void RecvGeneralSellSuccess( int result )
	{
		if ( result == 0 )
		{
			gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
			selectedGeneralCntText_.text = gameUIManager_.stringBuilder_.AppendFormat( "{0}/10", 0 ).ToString();

			for ( int index=0; index<gameUIManager_.menuCorpsUIManager_.corpsGeneralListManager_.selectedGeneralDbIdList_.Count; ++index )
			{
				// Zero ids are skipped; each other id removes its first match from
				// myGeneralUnitList_g by a linear search.
				if ( gameUIManager_.menuCorpsUIManager_.corpsGeneralListManager_.selectedGeneralDbIdList_[ index ] != 0 )
				{
					for ( int index2=0; index2< GlobalManager.Instance.myGeneralUnitList_g.Count; ++index2 )
					{
						if ( GlobalManager.Instance.myGeneralUnitList_g[ index2 ].dbId_ == gameUIManager_.menuCorpsUIManager_.corpsGeneralListManager_.selectedGeneralDbIdList_[ index ] )
						{
							GlobalManager.Instance.myGeneralUnitList_g.RemoveAt( index2 );
							break;
						}
					}
				}
			}
			
			// Both selection lists are cleared only after removal, because the loop above reads
			// selectedGeneralDbIdList_; money and the general list are then refreshed.
			gameUIManager_.menuCorpsUIManager_.corpsGeneralListManager_.selectedGeneralSlotList_.Clear();
			gameUIManager_.menuCorpsUIManager_.corpsGeneralListManager_.selectedGeneralDbIdList_.Clear();
			
			gameUIManager_.myInfoManager_.UpdateMoney();
			gameUIManager_.menuCorpsUIManager_.UpdateGeneralList();
		}
	}
	
	public void OnChangeSelectedGeneralCnt( int selectedGeneralCnt )
	{
		gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
		
		// At 10 or more, the NGUI color tag turns the counter red, e.g. 10 gives "[ff0000]10/10".
		if ( selectedGeneralCnt >= 10 )
		{
			selectedGeneralCntText_.text = gameUIManager_.stringBuilder_.AppendFormat( "[ff0000]{0}/10", selectedGeneralCnt ).ToString();
		}
		else
		{
			selectedGeneralCntText_.text = gameUIManager_.stringBuilder_.AppendFormat( "{0}/10", selectedGeneralCnt ).ToString();
		}
	}
	
	public void OnConfirmSale()
	{
		// The sale is sent 0.1 seconds after the popup's confirm rather than inside the callback.
		Invoke( "SaleItem", 0.1f );
	}
	
	void SaleItem()
	{
		// All slots are zeroed first so ids from an earlier, larger sale are not sent again: after
		// selling 4 and then 2, slots 2 and 3 go back to 0.
		for ( int index=0; index<10; ++index )
		{
			selectedGeneralDbIds_[ index ] = 0;
		}
		
		for ( int index=0; index<gameUIManager_.menuCorpsUIManager_.corpsGeneralListManager_.selectedGeneralDbIdList_.Count; ++index )
		{
			selectedGeneralDbIds_[ index ] = gameUIManager_.menuCorpsUIManager_.corpsGeneralListManager_.selectedGeneralDbIdList_[ index ];
		}
		
		gameUIManager_.networkManager_.SendGeneralSell( selectedGeneralDbIds_[ 0 ], selectedGeneralDbIds_[ 1 ], selectedGeneralDbIds_[ 2 ], selectedGeneralDbIds_[ 3 ], selectedGeneralDbIds_[ 4 ], selectedGeneralDbIds_[ 5 ], selectedGeneralDbIds_[ 6 ], selectedGeneralDbIds_[ 7 ], selectedGeneralDbIds_[ 8 ], selectedGeneralDbIds_[ 9 ] );
	}
	
	/// <summary>
	/// Left empty so the popup's cancel callback has a method to reach; cancelling does nothing
	/// else.
	/// </summary>
	public void OnCancelButton()
	{
	}
	
}
