/*
 * Drives the corps menu, a two-step screen: step 0 shows five slot bars (general build-up, item
 * build-up, general sale, item sale, general compose) and step 1 shows the chosen category's own
 * UI. Picking a slot dismisses the bars and uses timed Invoke calls to open that category after
 * the hide tweens play. Back or Escape returns to step 0, or to the main menu from step 0. Sort
 * key, sort direction, grade filter and the locked-general flag persist across visits. Every
 * change to them re-sorts the shared general list in GlobalManager and rebuilds it through
 * corpsGeneralListManager_.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuCorpsUIManager : MonoBehaviour {

	// Category1 button.
	public const int Category1_GeneralUp = 0;
	public const int Category1_ItemFormation = 1;
	
	// Game UI manager.
	public  GameUIManager gameUIManager_;
	// Scroll popup control.
	public  ScrollPopupControl scrollPopupControl_;
	// Corps general list manager.
	public  CorpsGeneralListManager corpsGeneralListManager_;
	// General simple info control.
	public GeneralSimpleInfoControl generalSimpleInfoControl_;
	// General manage ui control.
	public  GeneralManageUIControl generalManageControl_;
	// General all info control.
	public GeneralAllInfoControl generalAllInfoControl_;
	// General info remake control.
	public GeneralInfoRemakeControl generalInfoRemakeControl_;
	public ClassChangeUIControl classChangeUIControl_;
	
	// Generl compose ui control.
	public GeneralComposeUIControl generalComposeUIControl_;
	// Item build up ui manamger.
	public ItemBuildUpUIManager itemBuildUpUIManager_;
	// General sale ui manager.
	public GeneralSaleUIManager generalSaleUIManager_;
	// Item sale ui manager.
	public ItemSaleUIManager itemSaleUIManager_;
	// General grow up ui control.
	public GeneralGrowUpUIControl generalGrowUpUIControl_;
	// General grade up ui control.
	public GeneralGradeUpUIControl generalGradeUpUIControl_;
	// General build up ui control.
	public GeneralBuildUpUIControl generalBuildUpUIControl_;
	// Item build up ui control.
	public ItemBuildUpUIControl itemBuildUpUIControl_;

	// Slot Buttons.
	public  GameObject[] slotButtons_;
	// Side back button.
	public  GameObject sideBackButtonObj_;
	// Order button.
	public  GameObject orderButton_;
	// Side button.
	public  GameObject sideButtonObj_;
	// Grade filter buttons.
	public  GameObject[] gradeFilterButtons_;
	// Lock general show button.
	public GameObject lockGeneralShowButton_;

	// Side bar type1.
	public  UIPlayTween sideBarType1_;
	// Side bar type2.
	public  UIPlayTween sideBarType2_;
	// Order button.
	public  UIPlayTween orderButtonTween_;
	// Side button.
	public  UIPlayTween sideButton_;
	// Slot bar.
	public  UIPlayTween[] slotBar_;
	// Popup list.
	public  UIPlayTween popupList_;
	// General filter ber tween.
	public UIPlayTween generalFilterBarTween_;
	// General simple info tween.
	public UIPlayTween generalSimpleInfoTween_;
	// Back blcok half tween.
	public UIPlayTween backBlockHalfTween_;

	// Grade filter button images.
	public  UISprite[] gradeFilterButtonImages_;
	// Lock general buton image.
	public UISprite lockGeneralButtonImage_;

	// Slot bar name.
	public  UILabel[] slotBarName_;
	// Slot bar clear icon.
	public  UISprite[] slotBarClearIcon_;
	// Slot bar lock icon.
	public  UISprite[] slotBarLockIcon_;
	// Slot bar stamina text.
	public  UILabel[] slotBarStaminaText_;
	// Slot bar level cnt text.
	public  UILabel[] slotBarLevelCntText_;
	// Slot bar skilled text.
	public  UILabel[] slotBarSkilledText_;
	// Side bar name type1.
	public  UILabel sideBarNameType1_;
	// Side bar name type 2.
	public  UILabel sideBarNameType2_;
	// Order button text.
	public  UILabel orderButtonText_;
	// Side button name.
	public  UILabel sideButtonName_;
	// Loci general show button text.
	public UILabel lockGeneralShowButtonText_;

	// Current seleceted step.
	public int currentSelectedStep_;
	// Selected category1.
	public int selectedCategory1_;

	// Enabled ui.
	private bool bEnabledUI_;

	// Current sort.
	public int currentSort_;
	// First load general list.
	private bool firstLoadGeneralList_;
	
	// Selected general db id.
	public long selectedGeneralDbId_;
	
	// Disable button.
	private bool bDisableButton_;
	// Current grade filter.
	private int currentGradeFilter_;
	// Show look general.
	private bool bShowLockGeneral_;
	// General sale state.
	private bool  bGeneralSaleState_;
	
	// Sort down.
	private bool bSortDown_;
	
	// Quit popup ready.
	private bool quitPopupReady_;
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		// Starting state: the slot menu, descending order, sorted by max grade, grade filter 1 and
		// locked generals shown.
		bEnabledUI_				     = false;
		bSortDown_				     = true;
		currentSelectedStep_	     = 0;
		// Debounce flag: handlers set it, return early while it is set, and clear it through a
		// delayed EnableButton call.
		currentSort_                 = GlobalScript.SortByMaxGrade;
		firstLoadGeneralList_	     = true;
		
		bShowLockGeneral_		     = true;
		
		currentGradeFilter_		     = 1;
		
		bDisableButton_              = false;
		
		bGeneralSaleState_           = false;
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		quitPopupReady_              = false;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		// Escape only acts while this menu is enabled and no generic popup, general info popup or
		// scroll popup is open, so it never closes the menu underneath one of those.
		if( Input.GetKeyDown( KeyCode.Escape ) )
		{
			if( bEnabledUI_ && !gameUIManager_.popupControl_.bShow_ && !generalInfoRemakeControl_.isShow_ && !scrollPopupControl_.isShow_ )
			{
				if( bDisableButton_ == true )
				{
					return;
				}
				
				// Blocks repeat presses for 0.3 s. Invoke finds EnableButton by its name string,
				// so renaming that method would leave the flag stuck at true.
				bDisableButton_                              = true;
				Invoke( "EnableButton", 0.3f );				
				Debug.Log( "bbbb" );
				// Escape does exactly what the on-screen back button does.
				BackCorpsButton( null );
			}
		}
	}
	
	/// <summary>
	/// Fixeds the update.
	/// </summary>
	void FixedUpdate()
	{
		if( bEnabledUI_ )
		{
			
		}
	}
	
	/// <summary>
	/// Sets the UI enable.
	/// </summary>
	/// <param name='bEnable'>
	/// If set to <c>true</c> b enable.
	/// </param>
	public void SetUIEnable( bool bEnable )
	{
		// Only the flag depends on bEnable; the rest of the setup runs whether it is true or
		// false.
		bEnabledUI_                                     = bEnable;
		
		// Register each slot buttons.
		// Set event.
		for( int i = 0; i < 5; ++i )
		{
			// Clearing each delegate before adding one stops handlers from piling up when this
			// runs again; otherwise one click would call the slot handler once per earlier call.
			// The loops assume each slot array holds at least five entries.
			UIEventListener.Get ( slotButtons_[ i ] ).onClick = null;
		}
		
		UIEventListener.Get ( slotButtons_[ 0 ] ).onClick += CorpsButtonSlot1;
		UIEventListener.Get ( slotButtons_[ 1 ] ).onClick += CorpsButtonSlot2;
		UIEventListener.Get ( slotButtons_[ 2 ] ).onClick += CorpsButtonSlot3;
		UIEventListener.Get ( slotButtons_[ 3 ] ).onClick += CorpsButtonSlot4;
		UIEventListener.Get ( slotButtons_[ 4 ] ).onClick += CorpsButtonSlot5;
		
		UIEventListener.Get( sideBackButtonObj_ ).onClick = null;
		UIEventListener.Get( sideBackButtonObj_ ).onClick += BackCorpsButton;
		
		UIEventListener.Get( sideButtonObj_ ).onClick   = null;
		UIEventListener.Get( sideButtonObj_ ).onClick  += SideButton;
		
		UIEventListener.Get( orderButton_ ).onClick     = null;
		UIEventListener.Get( orderButton_ ).onClick    += OrderButton;
		
		// Set slot bar name.
		slotBarName_[ 0 ].text                          = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_GENERAL_BUILD_UP );
		slotBarName_[ 1 ].text							= GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_EQUIP_BUILD_UP );
		slotBarName_[ 2 ].text                          = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_SALE_GENERAL );
		slotBarName_[ 3 ].text                          = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_SALE_ITEM );
		slotBarName_[ 4 ].text                          = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_GENERAL_COMPOSE );
		
		for( int i = 0; i < 5; ++i )
		{
			// Hides the clear and lock icons and blanks the counters that this menu does not use.
			slotBarClearIcon_[ i ].gameObject.SetActive( false );
			slotBarLockIcon_[ i ].gameObject.SetActive( false );
			slotBarStaminaText_[ i ].text               = string.Empty;
			slotBarLevelCntText_[ i ].text              = string.Empty;
			slotBarSkilledText_[ i ].text               = string.Empty;
		}
		
		// Side bar type2 name.
		sideBarNameType2_.text                          = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORPS );
		
		// Order button text.
		if( bSortDown_ == true )
		{
			orderButtonText_.text                       = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SORT_DOWN );
		}
		else
		{
			orderButtonText_.text                       = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SORT_UP );
		}
		
		// Current selected step.
		currentSelectedStep_                            = 0;
		// Plays the side bar and slot bar tweens forward to show the step 0 menu.
		sideBarType2_.Play( true );
		for( int i = 0; i < 5; ++i )
		{
			slotBar_[ i ].Play( true );
		}

		// Makes this object the receiver of the general info popup's callbacks.
		generalInfoRemakeControl_.pReceiver_            = this.gameObject;
		
		// The label key is TEXT_NEW_SORT_1 offset by the sort id, so the text constants must stay
		// in the same order as the sort ids.
		sideButtonName_.text = GlobalManager.Instance.GetLocalText( ( GlobalScript.TEXT_NEW_SORT_1 + currentSort_ ) );
		
		// Sort general list.
		GlobalManager.Instance.SortGeneralListByName( bSortDown_ );
		
		if( currentSort_ == GlobalScript.SortByGrade )
		{
			GlobalManager.Instance.SortGeneralListByGrade( bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByMaxGrade )
		{
			GlobalManager.Instance.SortGeneralListByMaxGrade( bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByNation )
		{
			GlobalManager.Instance.SortGeneralListByNation( bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByLevel )
		{
			GlobalManager.Instance.SortGeneralListByLevel( bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByClass )
		{
			GlobalManager.Instance.SortGeneralListByClass( bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByLeadership )
		{
			GlobalManager.Instance.SortGeneralListByAbility( GlobalScript.Ability_Leadership, bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByForce )
		{
			GlobalManager.Instance.SortGeneralListByAbility( GlobalScript.Ability_Force, bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByIntellect )
		{
			GlobalManager.Instance.SortGeneralListByAbility( GlobalScript.Ability_Intellect, bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByLast )
		{
			GlobalManager.Instance.SortGeneralListByLast( bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByGainExp )
		{
			GlobalManager.Instance.SortGeneralListByGainExp( bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByName )
		{
			// Not used.
		}
		
		Debug.Log( "corps SetUIEnable" );
	}

	
	/// <summary>
	/// Dismisses the UI.
	/// </summary>
	public void DismissUI()
	{
		// Closes whichever sub-UIs are open before hiding this menu's own tweens; each sub-UI is
		// checked so that only open ones are dismissed.
		bEnabledUI_ = false;

		Debug.Log( "Corps DismissUI" );
		
		if( itemSaleUIManager_.bEnabledUI_ == true )
		{
			itemSaleUIManager_.DismissUI();
		}
		
		if( itemBuildUpUIManager_.bEnabledUI_ == true )
		{
			itemBuildUpUIManager_.DismissUI();
		}
		
		if( itemBuildUpUIControl_.isShow_ == true )
		{
			itemBuildUpUIControl_.DismissUI();
		}
		
		if( generalSaleUIManager_.bEnableUI_ == true )
		{
			generalSaleUIManager_.DismissUI();
		}
		

		
		
		if( generalManageControl_.isShow_ == true )
		{
			generalManageControl_.DismissUI();
		}
		
		if( generalGrowUpUIControl_.isShow_ == true )
		{
			generalGrowUpUIControl_.DismissUI();
		}
		
		if( generalGradeUpUIControl_.isShow_ == true )
		{
			generalGradeUpUIControl_.DismissUI();
		}
		
		if( classChangeUIControl_.isShow_ == true )
		{
			classChangeUIControl_.DismissUI();
		}
		
		if( generalComposeUIControl_.isShow_ == true )
		{
			generalComposeUIControl_.DismissUI();
		}
		
		if( generalBuildUpUIControl_.isShow_ == true )
		{
			generalBuildUpUIControl_.DismissUI();
		}
		
		// The tweens to play backwards depend on the step: the five slot bars at step 0, the side
		// and filter bars plus the general list at step 1.
		if( currentSelectedStep_ == 0 )
		{
			sideBarType2_.Play( false );
			orderButtonTween_.Play( false );			
			for( int i = 0; i < 5; ++i )
			{
				slotBar_[ i ].Play( false );
			}
		}
		else if( currentSelectedStep_ == 1 )
		{
			sideBarType2_.Play( false );
			orderButtonTween_.Play( false );
			sideButton_.Play( false );
			generalFilterBarTween_.Play( false );
			
			corpsGeneralListManager_.DismissUI();
		}
	}
	
	public void ShowFirstUI()
	{
		// Returns to step 0. BackCorpsButton and EscapeButton call this 0.5 s after the step 1 UI
		// starts hiding, so the bars come back once the hide tweens end.
		sideBarNameType2_.text                          = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORPS );
		
		currentSelectedStep_                            = 0;
		sideBarType2_.Play( true );
		
		for( int i = 0; i < 5; ++i )
		{
			slotBar_[ i ].Play( true );
		}
		
		gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text =  GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_OPTION_HELP_TEXT_8 );
		gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text =  GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_OPTION_HELP_TEXT_8 );
	}

	
	/// <summary>
	/// Orders the button.
	/// </summary>
	public void OrderButton( GameObject button )
	{
		// The same 0.5 s debounce guards every sort and filter button.
		if( bDisableButton_ == true )
		{
			return;
		}
		
		bDisableButton_                              = true;
		Invoke( "EnableButton", 0.5f );
		
		// Flips the direction and reapplies the current key. For example, a descending grade sort
		// becomes ascending, and the list is rebuilt with the new order.
		bSortDown_                = !bSortDown_;
		
		if( bSortDown_ == true )
		{
			orderButtonText_.text                       = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SORT_DOWN );
		}
		else
		{
			orderButtonText_.text                       = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SORT_UP );
		}

		GlobalManager.Instance.SortGeneralListByName( bSortDown_ );
		
		if( currentSort_ == GlobalScript.SortByGrade )
		{
			GlobalManager.Instance.SortGeneralListByGrade( bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByMaxGrade )
		{
			GlobalManager.Instance.SortGeneralListByMaxGrade( bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByNation )
		{
			GlobalManager.Instance.SortGeneralListByNation( bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByClass )
		{
			GlobalManager.Instance.SortGeneralListByClass( bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByLevel )
		{
			GlobalManager.Instance.SortGeneralListByLevel( bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByLeadership )
		{
			GlobalManager.Instance.SortGeneralListByAbility( GlobalScript.Ability_Leadership, bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByForce )
		{
			GlobalManager.Instance.SortGeneralListByAbility( GlobalScript.Ability_Force, bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByIntellect )
		{
			GlobalManager.Instance.SortGeneralListByAbility( GlobalScript.Ability_Intellect, bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByLast )
		{
			GlobalManager.Instance.SortGeneralListByLast( bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByGainExp )
		{
			GlobalManager.Instance.SortGeneralListByGainExp( bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByName )
		{
			// Not used.
		}
		
		// List 1 is the sale list and list 0 the build-up list. The branch for category 2 also
		// gives 0, so only the sale flag changes the result.
		int listIndex                               = 0;
		if( bGeneralSaleState_ == true )
		{
			listIndex                               = 1;
		}
		else if( selectedCategory1_ == 2 )
		{
			listIndex                               = 0;
		}
		// The -1 argument and the current lock and grade settings are passed the same way at every
		// rebuild in this class.
		corpsGeneralListManager_.SetGeneralList( listIndex, -1, bShowLockGeneral_, currentGradeFilter_ );	
	}
	
	
	
	/// <summary>
	/// Corpses the button slot1.
	/// </summary>
	public void CorpsButtonSlot1( GameObject button )
	{
		// Slots 1 to 3 also set both notice flow labels to a help text; slots 4 and 5 leave them
		// as they are.
		gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text =  GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_OPTION_HELP_TEXT_9 );
		gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text =  GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_OPTION_HELP_TEXT_9 );
		
		ProcessButtonSlot( 0 );
	}
	
	/// <summary>
	/// Corpses the button slot2.
	/// </summary>
	public void CorpsButtonSlot2( GameObject button )
	{
		gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text =  GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_OPTION_HELP_TEXT_13 );
		gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text =  GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_OPTION_HELP_TEXT_13 );
		
		ProcessButtonSlot( 1 );
	}
	
	/// <summary>
	/// Corpses the button slot3.
	/// </summary>
	public void CorpsButtonSlot3( GameObject button )
	{
		gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text =  GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_OPTION_HELP_TEXT_16 );
		gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text =  GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_OPTION_HELP_TEXT_16 );
		
		ProcessButtonSlot( 2 );
	}
	
	
	/// <summary>
	/// Corpses the button slot4.
	/// </summary>
	public void CorpsButtonSlot4( GameObject button )
	{
		ProcessButtonSlot( 3 );
	}
	
	/// <summary>
	/// Corpses the button slot5.
	/// </summary>
	public void CorpsButtonSlot5( GameObject button )
	{
		ProcessButtonSlot( 4 );
	}
	
	
	/// <summary>
	/// Processs the button slot.
	/// </summary>
	void ProcessButtonSlot( int index)
	{
		// Slot clicks count only at step 0; once a category is open, further slot clicks do
		// nothing until the user backs out.
		if( currentSelectedStep_ == 0 )
		{
			currentSelectedStep_                        = 1;
			selectedCategory1_						    = index;
			for( int i = 0; i < 5; ++i )
			{
				slotBar_[ i ].Play( false );
			}
			sideBarType2_.Play( false );
			orderButtonTween_.Play( false );
			
			// Hides the general list too, in case it is still shown from an earlier visit.
			corpsGeneralListManager_.DismissUI();

			if( index == Category1_GeneralUp )
			{
				// The bars come back after the 0.3 s hide, and the list fills at 0.6 s, after they
				// have started to appear.
				Invoke( "ShowSideBarType2", 0.3f );
				Invoke( "ShowCorpsOrderButton", 0.31f );
				Invoke( "ShowSideButton", 0.3f );
				Invoke( "ShowGeneralListBuildUp", 0.6f );
			}
			else if( index == Category1_ItemFormation)
			{
				Invoke( "ShowItemBuildUpUI", 0.5f );
			}
			else if( index == 2 )
			{
				// For sale, the list fills at 0.3 s and the sale panel opens at 0.6 s, once
				// ShowGeneralListSale has pointed the list at it.
				Invoke( "ShowSideButton", 0.3f );
				Invoke( "ShowGeneralListSale", 0.3f );
				
				// The label is set here, then replaced when ShowGeneralListSale switches the sort
				// to SortByLast.
				sideButtonName_.text = GlobalManager.Instance.GetLocalText( ( GlobalScript.TEXT_NEW_SORT_1 + currentSort_ ) );			
				Invoke( "ShowGeneralSaleUI", 0.6f );
			}
			else if( index == 3 )
			{
				Invoke( "ShowItemSaleUI", 0.5f );
			}
			else if( index == 4 )
			{
				Invoke( "ShowGeneralComposeUI", 0.5f );
			}
		}
	}
	
	void ShowGeneralSaleUI()
	{
		generalSaleUIManager_.SetUIEnable();
	}
	
	void ShowItemBuildUpUI()
	{
		itemBuildUpUIManager_.SetUIEnable( true );
	}
	
	void ShowItemSaleUI()
	{
		itemSaleUIManager_.SetUIEnable( true );
	}
	
	void ShowGeneralComposeUI()
	{
		generalComposeUIControl_.SetEnableUI();
	}
	
	/// <summary>
	/// Shows the general list build up.
	/// </summary>
	public void ShowGeneralListBuildUp()
	{
		// Leaving sale state makes later rebuilds use list 0 and lets clicks open the info popup.
		bGeneralSaleState_                              = false;
				
		UIEventListener.Get( sideBackButtonObj_ ).onClick = null;
		UIEventListener.Get( sideBackButtonObj_ ).onClick += BackCorpsButton;
		
		// The StringBuilder belongs to gameUIManager_ and is shared, so it is emptied before each
		// use. The title reads as the label followed by owned/slot counts, e.g. 12 generals in 50
		// slots gives "(12/50)".
		gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
		sideBarNameType2_.text 
			= gameUIManager_.stringBuilder_.AppendFormat( 
			                                             "{0}({1}/{2})", 
			                                             GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_GENERAL_BUILD_UP ), 
			                                             GlobalManager.Instance.myGeneralUnitList_g.Count, 
			                                             GlobalManager.Instance.myAvatarInfo_g.generalSlotCnt_

			                                            ).ToString();
		sideButtonName_.text = GlobalManager.Instance.GetLocalText( ( GlobalScript.TEXT_NEW_SORT_1 + currentSort_ ) );
		
		// Build-up uses list 0 and honours the lock flag and grade filter.
		corpsGeneralListManager_.SetGeneralList( 0, -1, bShowLockGeneral_, currentGradeFilter_ );
		SetGradeFilterBar();
	}
	
	/// <summary>
	/// Shows the general list sale.
	/// </summary>
	public void ShowGeneralListSale()
	{
		// Sale state switches later rebuilds to list 1 and disables the lock toggle and the info
		// popup.
		bGeneralSaleState_                              = true;
		
		gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
		sideBarNameType2_.text 
			= gameUIManager_.stringBuilder_.AppendFormat( 
			                                             "{0} [{1}/{2}]", 
			                                             GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_GENERAL_BUILD_UP ), 
			                                             GlobalManager.Instance.myGeneralUnitList_g.Count, 
			                                             GlobalManager.Instance.myAvatarInfo_g.generalSlotCnt_
			                                            ).ToString();
		
		// The sale list is always sorted by SortByLast in descending order, whatever sort was
		// chosen before. It also overwrites currentSort_, so returning to build-up keeps this
		// sort.
		currentSort_                                    = GlobalScript.SortByLast;
		GlobalManager.Instance.SortGeneralListByLast( true );
		sideButtonName_.text = GlobalManager.Instance.GetLocalText( ( GlobalScript.TEXT_NEW_SORT_1 + currentSort_ ) );
		
		// List clicks now go to the sale manager instead of this object.
		corpsGeneralListManager_.SetReceiver( generalSaleUIManager_.gameObject );
		// Locked generals are hidden here by passing false, without changing bShowLockGeneral_.
		corpsGeneralListManager_.SetGeneralList( 1, -1, false, currentGradeFilter_ );
		
		SetGradeFilterBar();
	}
	
	/// <summary>
	/// Rebuilds the current list with the current settings without re-sorting, e.g. after another
	/// component changes the data.
	/// </summary>
	public void UpdateGeneralList()
	{
		int listIndex                               = 0;
		if( bGeneralSaleState_ == true )
		{
			listIndex                               = 1;
		}
		else if( selectedCategory1_ == 2 )
		{
			listIndex                               = 0;
		}
		corpsGeneralListManager_.SetGeneralList( listIndex, -1, bShowLockGeneral_, currentGradeFilter_ );		
	}
	
	/// <summary>
	/// Grades the filter1 button.
	/// </summary>
	public void GradeFilter1Button( GameObject button )
	{
		// Clicking the filter that is already active returns before the debounce check, so it does
		// not reload the list or block other buttons.
		if( currentGradeFilter_ == 1 )
		{
			return;
		}
		if( bDisableButton_ == true )
		{
			return;
		}
		
		bDisableButton_                              = true;
		Invoke( "EnableButton", 0.5f );
		
		SetGradeFilter( 1 );
	}
	
	/// <summary>
	/// Grades the filter2 button.
	/// </summary>
	public void GradeFilter2Button( GameObject button )
	{
		if( currentGradeFilter_ == 2 )
		{
			return;
		}
		if( bDisableButton_ == true )
		{
			return;
		}
		
		bDisableButton_                              = true;
		Invoke( "EnableButton", 0.5f );
		
		SetGradeFilter( 2 );
	}
	
	/// <summary>
	/// Grades the filter3 button.
	/// </summary>
	public void GradeFilter3Button( GameObject button )
	{
		if( currentGradeFilter_ == 3 )
		{
			return;
		}
		if( bDisableButton_ == true )
		{
			return;
		}
		
		bDisableButton_                              = true;
		Invoke( "EnableButton", 0.5f );
		
		SetGradeFilter( 3 );
	}
	
	/// <summary>
	/// Grades the filter4 buoton.
	/// </summary>
	public void GradeFilter4Button( GameObject button )
	{
		if( currentGradeFilter_ == 4 )
		{
			return;
		}
		if( bDisableButton_ == true )
		{
			return;
		}
		
		bDisableButton_                              = true;
		Invoke( "EnableButton", 0.5f );
		
		SetGradeFilter( 4 );
	}
	
	/// <summary>
	/// Grades the filter5 button.
	/// </summary>
	public void GradeFilter5Button( GameObject button )
	{
		if( currentGradeFilter_ == 5 )
		{
			return;
		}
		if( bDisableButton_ == true )
		{
			return;
		}
		
		bDisableButton_                              = true;
		Invoke( "EnableButton", 0.5f );
		
		SetGradeFilter( 5 );
	}
	
	/// <summary>
	/// Grades the filter6 button.
	/// </summary>
	public void GradeFilter6Button( GameObject button )
	{
		if( currentGradeFilter_ == 6 )
		{
			return;
		}
		if( bDisableButton_ == true )
		{
			return;
		}
		
		bDisableButton_                              = true;
		Invoke( "EnableButton", 0.5f );
		
		SetGradeFilter( 6 );
	}
	
	/// <summary>
	/// Grades the filter7 button.
	/// </summary>
	public void GradeFilter7Button( GameObject button )
	{
		if( currentGradeFilter_ == 7 )
		{
			return;
		}
		if( bDisableButton_ == true )
		{
			return;
		}
		
		bDisableButton_                              = true;
		Invoke( "EnableButton", 0.5f );
		
		SetGradeFilter( 7 );
	}

	/// <summary>
	/// Sets the grade filter.
	/// </summary>
	/// <param name='filter'>
	/// Filter.
	/// </param>
	void SetGradeFilter( int filter )
	{
		// The filter numbers 1 to 7 map to button images 0 to 6; for example, filter 3 lights
		// image 2 red and resets the other six. A value outside 1 to 7 would index past the array.
		currentGradeFilter_                         = filter;
		
		for( int i = 0; i < 7; ++i )
		{
			gradeFilterButtonImages_[ i ].spriteName = "button_empty_n";
		}
		
		gradeFilterButtonImages_[ filter - 1 ].spriteName = "bt_s_red";
		
		// In sale state the selection is cleared and its counter shows 0/10 before reloading,
		// since picked generals may not pass the new filter.
		if( bGeneralSaleState_ == true )
		{
			gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
			generalSaleUIManager_.selectedGeneralCntText_.text 
				= gameUIManager_.stringBuilder_.AppendFormat( 
				                                             "{0}/10", 
				                                             0 
				                                            ).ToString();
			// Clear selected general.
			corpsGeneralListManager_.ClearSelectedGeneral();
			corpsGeneralListManager_.SetGeneralList( 1, -1, bShowLockGeneral_, currentGradeFilter_ );
		}
		else
		{
			corpsGeneralListManager_.SetGeneralList( 0, -1, bShowLockGeneral_, currentGradeFilter_ );			
		}
	}
	
	/// <summary>
	/// Sets the grade filter bar.
	/// </summary>
	public void SetGradeFilterBar()
	{
		// Rebinds the back, lock and filter handlers each time a list opens, then slides the
		// filter bar in.
		UIEventListener.Get( sideBackButtonObj_ ).onClick = null;
		UIEventListener.Get( sideBackButtonObj_ ).onClick += BackCorpsButton;
		
		UIEventListener.Get( lockGeneralShowButton_ ).onClick = null;
		UIEventListener.Get( lockGeneralShowButton_ ).onClick += LockGeneralShowButton;
		
		for( int i = 0; i < 7; ++i )
		{
			UIEventListener.Get( gradeFilterButtons_[ i ] ).onClick     = null;
			
			gradeFilterButtonImages_[ i ].spriteName = "button_empty_n";
		}
		
		// The filter buttons use plain assignment, so each one keeps exactly one handler.
		UIEventListener.Get( gradeFilterButtons_[ 0 ] ).onClick 	    = GradeFilter1Button;
		UIEventListener.Get( gradeFilterButtons_[ 1 ] ).onClick 	    = GradeFilter2Button;
		UIEventListener.Get( gradeFilterButtons_[ 2 ] ).onClick 	    = GradeFilter3Button;
		UIEventListener.Get( gradeFilterButtons_[ 3 ] ).onClick 	    = GradeFilter4Button;
		UIEventListener.Get( gradeFilterButtons_[ 4 ] ).onClick 	    = GradeFilter5Button;
		UIEventListener.Get( gradeFilterButtons_[ 5 ] ).onClick 	    = GradeFilter6Button;
		UIEventListener.Get( gradeFilterButtons_[ 6 ] ).onClick 	    = GradeFilter7Button;

		// Lights the active filter again, because the loop above reset every image.
		gradeFilterButtonImages_[ currentGradeFilter_ - 1 ].spriteName = "bt_s_red";		
		
		if( bShowLockGeneral_ == true )
		{
			lockGeneralButtonImage_.spriteName                  = "bt_s_red";
		}
		else
		{
			lockGeneralButtonImage_.spriteName                  = "button_empty_n";
		}
		
		lockGeneralShowButtonText_.text                         = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_GENERAL_LOCK );
		
		generalFilterBarTween_.Play( true );
	}
	
	
	/// <summary>
	/// Locks the general show button.
	/// </summary>
	public void LockGeneralShowButton( GameObject button )
	{
		// The lock toggle is ignored on the sale list, which always hides locked generals.
		if( bGeneralSaleState_ == true )
		{
			return;
		}
		
		if( bDisableButton_ == true )
		{
			return;
		}
		
		bDisableButton_                              = true;
		// A longer 1.0 s debounce applies to this toggle.
		Invoke( "EnableButton", 1.0f );
		
		bShowLockGeneral_                            = !bShowLockGeneral_;
		
		if( bShowLockGeneral_ == true )
		{
			lockGeneralButtonImage_.spriteName                  = "bt_s_red";
		}
		else
		{
			lockGeneralButtonImage_.spriteName                  = "button_empty_n";
		}
		
		int listIndex                               = 0;
		if( bGeneralSaleState_ == true )
		{
			listIndex                               = 1;
		}
		else if( selectedCategory1_ == 2 )
		{
			listIndex                               = 0;
		}
		corpsGeneralListManager_.SetGeneralList( listIndex, -1, bShowLockGeneral_, currentGradeFilter_ );		
	}
	
	/// <summary>
	/// Enables the button.
	/// </summary>
	void EnableButton()
	{
		// Runs only through string-based Invoke calls made after handlers set the debounce flag.
		bDisableButton_                          = false;
	}
	
	/// <summary>
	/// Shows the side bar type2.
	/// </summary>
	public void ShowSideBarType2( )
	{
		// ShowSideBarType2, ShowCorpsOrderButton and ShowSideButton are called by name through
		// Invoke in ProcessButtonSlot.
		sideBarType2_.Play( true );	
	}
	
	/// <summary>
	/// Shows the corps order button.
	/// </summary>
	public void ShowCorpsOrderButton()
	{
		orderButtonTween_.Play( true );		
	}
	
	/// <summary>
	/// Shows the side button.
	/// </summary>
	void ShowSideButton()
	{
		sideButton_.Play( true );
	}
	
	/// <summary>
	/// Backs the corps button.
	/// </summary>
	public void BackCorpsButton( GameObject button )
	{
		Debug.Log( "currentSelectedStep_ : " + currentSelectedStep_ );
		
		// At step 0 it re-enables gameUIManager_'s buttons before switching to the main menu and
		// then marks this menu disabled.
		if( currentSelectedStep_ == 0 )
		{
			gameUIManager_.bDisableButton_ = false;
			
			gameUIManager_.MenuButtonMain( null );
			bEnabledUI_ = false;
		}
		else if( currentSelectedStep_ == 1 )
		{
			// At step 1 it hides the step 1 bars and list, closes any open category UI, and
			// returns to the slot menu after 0.5 s.
			currentSelectedStep_                        = 0;
			sideBarType2_.Play( false );
			orderButtonTween_.Play( false );
			sideButton_.Play( false );
			generalFilterBarTween_.Play( false );
			
			corpsGeneralListManager_.DismissUI();
			
			if( generalComposeUIControl_.isShow_ == true )
			{
				generalComposeUIControl_.DismissUI();
			}
			
			if( itemSaleUIManager_.bEnabledUI_ == true )
			{
				itemSaleUIManager_.DismissUI();
			}
			
			if( itemBuildUpUIManager_.bEnabledUI_ == true )
			{
				itemBuildUpUIManager_.DismissUI();
			}
			
			if( itemBuildUpUIControl_.isShow_ == true )
			{
				itemBuildUpUIControl_.DismissUI();
			}
			
			if( generalSaleUIManager_.bEnableUI_ == true )
			{
				generalSaleUIManager_.DismissUI();
			}
			
			Invoke( "ShowFirstUI", 0.5f );
		}
	}
	
	public void EscapeButton()
	{
		Debug.Log( "currentSelectedStep_ : " + currentSelectedStep_ );
		
		// Does the same step 0 and step 1 return as BackCorpsButton, but only hides the side bars,
		// list and filter bar, and leaves bEnabledUI_ and the order button tween unchanged.
		quitPopupReady_                             = false;
		
		if( currentSelectedStep_ == 0 )
		{
			gameUIManager_.bDisableButton_ = false;
			
			
			
			gameUIManager_.MenuButtonMain( null );
		}
		else if( currentSelectedStep_ == 1 )
		{
			currentSelectedStep_                        = 0;
			sideBarType2_.Play( false );
			sideButton_.Play( false );
			
			corpsGeneralListManager_.DismissUI();
			
			generalFilterBarTween_.Play( false );
			
			Invoke( "ShowFirstUI", 0.5f );
		}
	}
	
	/// <summary>
	/// Sides the button.
	/// </summary>
	public void SideButton( GameObject button )
	{
		// Plays the popup tween, then fills the list 0.1 s later.
		popupList_.Play( true );
		
		Invoke( "ShowPopupList", 0.1f );
	}
	
	/// <summary>
	/// Shows the popup list.
	/// </summary>
	void ShowPopupList()
	{
		// Makes this object the receiver, so OnSelectSlot on this object handles a pick; the
		// method is named only by the string below, so renaming it breaks the link.
		scrollPopupControl_.SetMessageReceiver( this.gameObject );
		scrollPopupControl_.SetPopupTitle( GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SORT_TITLE ) );
		
		// Make string list.
		System.Collections.Generic.List<string> anStringList = new System.Collections.Generic.List<string>();
		// Lists 11 sort names. Row i uses the label TEXT_NEW_SORT_1 + i, and OnSelectSlot stores
		// the picked row number as the sort id.
		for( int i = 0; i < 11; ++i )
		{
			string menuNameStr                          = GlobalManager.Instance.GetLocalText( ( GlobalScript.TEXT_NEW_SORT_1 + i ) );
			anStringList.Add( menuNameStr );
		}
		
		scrollPopupControl_.AddPopupListItem( anStringList, "OnSelectSlot" );
		
		// Resets the scroll after another 0.1 s, once the items have been added.
		Invoke( "ResetPopupScrollPosition", 0.1f );
	}
	
	/// <summary>
	/// Resets the popup scroll position.
	/// </summary>
	void ResetPopupScrollPosition()
	{
		scrollPopupControl_.ResetPosition();
	}
	
	/// <summary>
	/// Raises the select slot event.
	/// </summary>
	public void OnSelectSlot( int slotIndex )
	{
		// The popup closes on every pick. Row 0 then returns without changing the sort or the
		// list.
		scrollPopupControl_.OnClosePopup( null );
		
		if( slotIndex == 0 )
		{
			return;
		}

		// For example, picking row 4 stores 4 and shows label TEXT_NEW_SORT_1 + 4, then re-sorts
		// in the current direction and rebuilds the shown list.
		currentSort_	                            = slotIndex;
			
		GlobalManager.Instance.SortGeneralListByName( bSortDown_ );

		if( currentSort_ == GlobalScript.SortByGrade )
		{
			GlobalManager.Instance.SortGeneralListByGrade( bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByMaxGrade )
		{
			GlobalManager.Instance.SortGeneralListByMaxGrade( bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByNation )
		{
			GlobalManager.Instance.SortGeneralListByNation( bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByClass )
		{
			GlobalManager.Instance.SortGeneralListByClass( bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByLevel )
		{
			GlobalManager.Instance.SortGeneralListByLevel( bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByLeadership )
		{
			GlobalManager.Instance.SortGeneralListByAbility( GlobalScript.Ability_Leadership, bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByForce )
		{
			GlobalManager.Instance.SortGeneralListByAbility( GlobalScript.Ability_Force, bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByIntellect )
		{
			GlobalManager.Instance.SortGeneralListByAbility( GlobalScript.Ability_Intellect, bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByLast )
		{
			GlobalManager.Instance.SortGeneralListByLast( bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByGainExp )
		{
			GlobalManager.Instance.SortGeneralListByGainExp( bSortDown_ );
		}
		else if( currentSort_ == GlobalScript.SortByName )
		{
			// Not used.
		}
		
		sideButtonName_.text = GlobalManager.Instance.GetLocalText( ( GlobalScript.TEXT_NEW_SORT_1 + currentSort_ ) );
		
		int listIndex                               = 0;
		if( bGeneralSaleState_ == true )
		{
			listIndex                               = 1;
		}
		else if( selectedCategory1_ == 2 )
		{
			listIndex                               = 0;
		}
		corpsGeneralListManager_.SetGeneralList( listIndex, -1, bShowLockGeneral_, currentGradeFilter_ );		
	}
	
	/// <summary>
	/// Called when a general slot is pressed.
	/// </summary>
	/// <param name='generalDbId'>
	/// General db identifier.
	/// </param>
	public void OnGeneralPressGeneralDbId(long generalDbId )
	{
		Debug.Log( "OnGeneralPressGeneralDbId" );
	}
	
	
	/// <summary>
	/// Ons the general click general db identifier.
	/// </summary>
	/// <param name='generalDbId'>
	/// General db identifier.
	/// </param>
	public void OnGeneralClickGeneralDbId( long generalDbId )
	{
		// On the sale list clicks are sent to the sale manager, so this only handles build-up
		// clicks; it records the general and opens its full info popup.
		if( bGeneralSaleState_ == false )
		{
			selectedGeneralDbId_                    =  generalDbId;
					
			generalInfoRemakeControl_.ShowGeneralFullInfoGuideUI( generalDbId, false, null );
		}
	}
	
	/// <summary>
	/// Restores the back button handler, e.g. after another panel has rebound it.
	/// </summary>
	public void ResetBackButton()
	{
		UIEventListener.Get( sideBackButtonObj_ ).onClick = null;
		UIEventListener.Get( sideBackButtonObj_ ).onClick += BackCorpsButton;
	}
	
	/// <summary>
	/// Rebinds the slot, back and side button handlers when the general info popup closes, clearing
	/// each one first so none is added twice.
	/// </summary>
	public void OnCloseGeneralFullInfoUI()
	{
		for( int i = 0; i < 5; ++i )
		{
			UIEventListener.Get ( slotButtons_[ i ] ).onClick = null;
		}
		
		UIEventListener.Get ( slotButtons_[ 0 ] ).onClick += CorpsButtonSlot1;
		UIEventListener.Get ( slotButtons_[ 1 ] ).onClick += CorpsButtonSlot2;
		UIEventListener.Get ( slotButtons_[ 2 ] ).onClick += CorpsButtonSlot3;
		UIEventListener.Get ( slotButtons_[ 3 ] ).onClick += CorpsButtonSlot4;
		UIEventListener.Get ( slotButtons_[ 4 ] ).onClick += CorpsButtonSlot5;
		
		UIEventListener.Get( sideBackButtonObj_ ).onClick = null;
		UIEventListener.Get( sideBackButtonObj_ ).onClick += BackCorpsButton;
		
		UIEventListener.Get( sideButtonObj_ ).onClick   = null;
		UIEventListener.Get( sideButtonObj_ ).onClick  += SideButton;
	}

}
