/*
 * Drives the in-game shop screen: a five-slot top menu (cash charge, stamina, general slot, friend
 * slot, premium) and a cash submenu that lists five Google in-app purchase packages. A slot click
 * shows a confirmation popup through popuControl_, which later calls back one of the On* methods
 * by name; those either send a request through the network manager or start a Google purchase.
 * Purchase results arrive as flags on googleIAB_ that FixedUpdate polls and clears, while server
 * results return through the Recv* methods, which refresh the labels. The fields gold and price
 * carry the chosen package from purchase through consume to the cash-charge request, and
 * PlayerPrefs keys Consume1 to Consume5 keep pending consumes across restarts so that Awake can
 * retry them.
 */
using UnityEngine;
using System;

public class MenuShopUIManager : MonoBehaviour {
	
	public const int	Category1_CashShop				= 0;
	public const int	Category1_StaminaShop			= 1;
	public const int	Category1_SlotShop				= 2;
	public const int	Category1_FriendSlotShop		= 3;
	public const int	Category1_GeneralLevelShop		= 4;
	/// <summary>
	/// Gold amount of the package in flight; FixedUpdate uses it as the only key to tell which
	/// product was bought or consumed, so it must be set by ChargeCash or a ConsumeProduct method
	/// before the IAB flags arrive.
	/// </summary>
	private int			gold							= 6;
	/// <summary>
	/// Price in won matching gold, sent to the server with the cash charge; for example gold 30
	/// pairs with 10000.
	/// </summary>
	private int			price							= 3000;
	/// <summary>
	/// Gold amounts of the five cash packages, in the same order as the cash submenu slots and the
	/// PRODUCT_ID_1 to PRODUCT_ID_5 ids.
	/// </summary>
	public const int	Shop_Gold_1						= 6;
	public const int	Shop_Gold_2						= 12;
	public const int	Shop_Gold_3						= 30;
	public const int	Shop_Gold_4						= 250;
	public const int	Shop_Gold_5						= 600;

	/// <summary>
	/// Upper bound for friend slots; the label shows the max-slot text instead of a next count once
	/// friendSlotCnt_ reaches it.
	/// </summary>
	public const int	MAX_FRIEND_CNT					= 50;

	public GameUIManager						gameUIManager_ = null;
	public PopupControl						popuControl_ = null;
	public PremiumPopupControl					premiumPopupControl_ = null;

	public GameObject							[]slotButtons_ = null;
	public GameObject							sideBackButtonObj_ = null;

	public UIPlayTween							sideBarType1_ = null;
	public UIPlayTween							sideBarType2_ = null;
	public UIPlayTween							[]slotBar_ = null;
	public UIPlayTween							highDrawIconTween_ = null;

	public UILabel								[]slotBarName_ = null;
	public UISprite								[]slotBarClearIcon_ = null;
	public UISprite								[]slotBarLockIcon_ = null;
	public UILabel								[]slotBarStaminaText_ = null;
	public UILabel								[]slotBarLevelCntText_ = null;
	public UILabel								[]slotBarSkilledText_ = null;

	public UILabel								sideBarNameType1_ = null;
	public UILabel								sideBarNameType2_ = null;
	public UILabel								DebugText_ = null;

	// 구글 인 앱 결제
	public GoogleIABEventListener				googleIAB_ = null;
	/// <summary>
	/// Built by ChargeCash as gold_price_localtime_nickname and passed as the second argument of
	/// GoogleIAB.purchaseProduct.
	/// </summary>
	private string								certification_;
	/// <summary>
	/// Index 0 to 4 of the cash package chosen in the submenu, stored by ShopButtonSlot1 to
	/// ShopButtonSlot5 and read by OnConfirmButton.
	/// </summary>
	private int									ChargeType_;
	/// <summary>
	/// Display string of the last price; it is written in FixedUpdate but not read anywhere in this
	/// class.
	/// </summary>
	private string								buyMoney;

	/// <summary>
	/// 0 while the top shop menu is shown, 1 while the cash package submenu is shown; back, escape
	/// and slot handlers branch on it.
	/// </summary>
	public	int									currentSelectedStep_ = 0;
	public	int									selectedCategory1_ = 0;
	/// <summary>
	/// True while the shop screen is active; gates the Escape key in Update and the premium timer
	/// text.
	/// </summary>
	private					bool				bEnabledUI_ = false;
	/// <summary>
	/// Debounce lock: set when a button is handled and cleared 0.5 s later by EnableButton or by a
	/// Recv* reply, so a double tap is ignored.
	/// </summary>
	private					bool				bDisableButton_ = false;
	/// <summary>
	/// Armed by SetSlotButton for slot 2 in the top menu; the stamina confirm handlers send a
	/// request only while it is true and then clear it.
	/// </summary>
	private					bool				bStaminaCharge_ = false;
	/// <summary>
	/// Armed by SetSlotButton for slot 3 in the top menu; OnConfirmButton sends the slot expansion
	/// only while it is true.
	/// </summary>
	private					bool				bGeneralSlotExpansion_ = false;
	private 				bool				quitPopupReady_ = false;

	/// <summary>
	/// Resets the menu state and retries any consume left pending by an earlier run, staggering the
	/// calls by 0.2 s from 0.5 s to 1.3 s so each consume starts on its own.
	/// </summary>
	void Awake(){
		bEnabledUI_ = false;
		bDisableButton_ = false;
		bStaminaCharge_ = false;
		bGeneralSlotExpansion_ = false;
		quitPopupReady_ = false;
		currentSelectedStep_ = 0;
		selectedCategory1_ = 0;
		ChargeType_ = 0;
		// Cleared before the retries so that FixedUpdate only reacts to a consume that finishes
		// after this point.
		googleIAB_.isConsumeSuccess_ = false;
		// A key equal to 1 means the purchase of that package succeeded but its consume was not
		// confirmed; FixedUpdate sets it to 1 before consuming and back to 0 on success.
		if (PlayerPrefs.GetInt("Consume1") == 1)
		{
			Invoke ("ConsumeProduct1", 0.5F);
		}
		if (PlayerPrefs.GetInt("Consume2") == 1)
		{
			Invoke ("ConsumeProduct2", 0.7F);
		}
		if (PlayerPrefs.GetInt("Consume3") == 1)
		{
			Invoke ("ConsumeProduct3", 0.9F);
		}
		if (PlayerPrefs.GetInt("Consume4") == 1)
		{
			Invoke ("ConsumeProduct4", 1.1F);
		}
		if (PlayerPrefs.GetInt("Consume5") == 1)
		{
			Invoke ("ConsumeProduct5", 1.3F);
		}
	}

	/// <summary>
	/// The Escape key acts as the back button, but only while the shop is active and no popup is
	/// open, so it does not close the shop from under a dialog.
	/// </summary>
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) == true && bEnabledUI_ == true && popuControl_.bShow_ == false){
			BackShopButton(null);
		}
	}


	/// <summary>
	/// Each ConsumeProduct method sets gold and price first, so that when the consume succeeds
	/// FixedUpdate credits this package; it then asks Google to consume the matching product id.
	/// </summary>
	public 				void				ConsumeProduct1(){
		gold			= 6;
		price			= 3000;
		GoogleIAB.consumeProduct(GlobalScript.PRODUCT_ID_1);
	}

	public 				void				ConsumeProduct2(){
		gold			= Shop_Gold_2;
		price			= 5000;
		GoogleIAB.consumeProduct(GlobalScript.PRODUCT_ID_2);
	}
	public 				void				ConsumeProduct3(){
		gold			= Shop_Gold_3;
		price			= 10000;
		GoogleIAB.consumeProduct(GlobalScript.PRODUCT_ID_3);
	}
	
	public 				void				ConsumeProduct4(){
		gold			= Shop_Gold_4;
		price			= 50000;
		GoogleIAB.consumeProduct(GlobalScript.PRODUCT_ID_4);
	}

	public 				void				ConsumeProduct5(){
		gold			= Shop_Gold_5;
		price			= 99000;
		GoogleIAB.consumeProduct(GlobalScript.PRODUCT_ID_5);
	}

	/// <summary>
	/// Polls the flags that the IAB listener sets and handles each one once by clearing it at once.
	/// On purchase success it marks the package as pending and consumes it; on consume success it
	/// clears the pending mark, reports the charge to the server and sends the payment to
	/// Partytrack.
	/// </summary>
	void FixedUpdate()
	{
		if (googleIAB_.isPurchaseSuccess_)
		{
			// The flag is cleared first so the same success is not handled again on the next
			// physics step.
			googleIAB_.isPurchaseSuccess_ = false;
			if(gold == 6)
			{
				buyMoney = "3,000";
			}
			else if(gold == Shop_Gold_2)
			{
				buyMoney = "5,000";
			}
			else if(gold == Shop_Gold_3)
			{
				buyMoney = "10,000";
			}
			else if(gold == Shop_Gold_4)
			{
				buyMoney = "50,000";
			}
			else if(gold == Shop_Gold_5)
			{
				buyMoney = "99,000";
			}

			// The pending mark is stored before the consume call, so if the app closes before the
			// consume returns, Awake retries it on the next start.
			if(gold == 6)
			{
				PlayerPrefs.SetInt ("Consume1", 1);
				GoogleIAB.consumeProduct(GlobalScript.PRODUCT_ID_1);
			}
			else if(gold == Shop_Gold_2)
			{
				PlayerPrefs.SetInt ("Consume2", 1);
				GoogleIAB.consumeProduct(GlobalScript.PRODUCT_ID_2);
			}
			else if(gold == Shop_Gold_3)
			{
				PlayerPrefs.SetInt ("Consume3", 1);
				GoogleIAB.consumeProduct(GlobalScript.PRODUCT_ID_3);
			}
			else if(gold == Shop_Gold_4)
			{
				PlayerPrefs.SetInt ("Consume4", 1);
				GoogleIAB.consumeProduct(GlobalScript.PRODUCT_ID_4);
			}
			else if(gold == Shop_Gold_5)
			{
				PlayerPrefs.SetInt ("Consume5", 1);
				GoogleIAB.consumeProduct(GlobalScript.PRODUCT_ID_5);
			}     
		}
		// After a failed purchase, gold falls back to the first package's amount, 6.
		if (googleIAB_.isPurchaseFail_)
		{
			gold = 6;
			googleIAB_.isPurchaseFail_ = false;
		}
		// A successful consume is the point where the purchase counts as delivered: the pending
		// mark is cleared and the server is asked to add the gold.
		if (googleIAB_.isConsumeSuccess_)
		{
			googleIAB_.isConsumeSuccess_ = false;
			if(gold == 6)
			{
				PlayerPrefs.SetInt ("Consume1", 0);
				buyMoney = "3,000";
			}
			else if(gold == Shop_Gold_2)
			{
				PlayerPrefs.SetInt ("Consume2", 0);
				buyMoney = "5,000";
			}
			else if(gold == Shop_Gold_3)
			{
				PlayerPrefs.SetInt ("Consume3", 0);
				buyMoney = "10,000";
			}
			else if(gold == Shop_Gold_4)
			{
				PlayerPrefs.SetInt ("Consume4", 0);
				buyMoney = "50,000";
			}
			else if(gold == Shop_Gold_5)
			{
				PlayerPrefs.SetInt ("Consume5", 0);
				buyMoney = "99,000";
			}

			// Routes the server reply to this object, so RecvCashChargeSuccess handles it.
			gameUIManager_.networkManager_.SetHandler(gameObject);
			gameUIManager_.networkManager_.SendCashCharge((uint)gold, (uint)price, googleIAB_.strOrderId_);

			// Won amount for the analytics call, picked by gold: for example gold 250 gives 50000;
			// a gold value outside the five packages leaves it at 0.
			int paymentAmount = 0;
			
			if(gold == 6)
			{
				paymentAmount = 3000;
			}
			else if(gold == Shop_Gold_2)
			{
				paymentAmount = 5000;
			}
			else if(gold == Shop_Gold_3)
			{
				paymentAmount = 10000;
			}
			else if(gold == Shop_Gold_4)
			{
				paymentAmount = 50000;
			}
			else if(gold == Shop_Gold_5)
			{
				paymentAmount = 99000;
			}

			// The product name sent is the gold amount as text, for example "30", with quantity 1
			// in KRW.
			Partytrack.sendPayment(gold.ToString(), 1, "KRW", (double)paymentAmount);
		}
		// On a failed consume, all five ConsumeProduct methods run in a row; each overwrites gold
		// and price, so after this block they hold the fifth package's values.
		if (googleIAB_.isConsumeFail_)
		{
			ConsumeProduct1();
			ConsumeProduct2();
			ConsumeProduct3();
			ConsumeProduct4();
			ConsumeProduct5();
			googleIAB_.isConsumeFail_ = false;
		}
	}


	/// <summary>
	/// Opens the shop: takes over the network handler, rebinds the five slot buttons and the back
	/// button, fills the slot labels from the avatar info and either animates the top menu in or,
	/// when bCashUI is true, goes straight to the cash submenu. bEnable is not read.
	/// </summary>
	public	void	SetUIEnable(bool bEnable, bool bCashUI)
	{
		currentSelectedStep_ = 0;

		gameUIManager_.networkManager_.SetHandler(gameObject);
		bEnabledUI_									= true;

		// Handlers are cleared before being set so a second call does not leave earlier delegates
		// on the buttons.
		for(int i=0; i<5; i++){
			UIEventListener.Get(slotButtons_[i]).onClick = null;
		}
		UIEventListener.Get(slotButtons_		[0]).onClick = ShopButtonSlot1;
		UIEventListener.Get(slotButtons_		[1]).onClick = ShopButtonSlot2;
		UIEventListener.Get(slotButtons_		[2]).onClick = ShopButtonSlot3;
		UIEventListener.Get(slotButtons_		[3]).onClick = ShopButtonSlot4;
		UIEventListener.Get(slotButtons_		[4]).onClick = ShopButtonSlot5;

		UIEventListener.Get(sideBackButtonObj_	).onClick = null;
		UIEventListener.Get(sideBackButtonObj_	).onClick = BackShopButton;
		

		
		slotBarName_		[0].text				= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_CASH_CHARGE);
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		// Stamina label shows the free ration count next to the free-button text, built in the
		// shared stringBuilder_ after clearing it.
		slotBarName_		[1].text				= gameUIManager_.stringBuilder_.AppendFormat("{0} ({1}{2})",GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_STAMINA),GlobalManager.Instance.myAvatarInfo_g.freeRation_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DRAW_FREE_BUTTON_1)).ToString();
		
		// Next general slot count is the current count plus 5, capped at Shop_Gold_5 (600): 20
		// gives 20 → 25, 598 gives 598 → 600, and at 600 the max-slot text is shown instead.
		int nextSlotCnt = GlobalManager.Instance.myAvatarInfo_g.generalSlotCnt_ + 5;
		if(nextSlotCnt > Shop_Gold_5)
		{
			nextSlotCnt = Shop_Gold_5;
		}
		string	slotText						= string.Empty;
		if(GlobalManager.Instance.myAvatarInfo_g.generalSlotCnt_ == Shop_Gold_5)
		{
			slotText = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MAX_SLOT);
		}
		else
		{
			slotText = nextSlotCnt.ToString();
		}
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		slotBarName_		[2].text				= gameUIManager_.stringBuilder_.AppendFormat("{0} ({1} {2} {3})",GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_SLOT), GlobalManager.Instance.myAvatarInfo_g.generalSlotCnt_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW),slotText).ToString();
		
		// Next friend slot count is the current count plus 1, capped at MAX_FRIEND_CNT: 49 gives
		// 49 → 50, and at 50 the max-slot text is shown.
		nextSlotCnt = GlobalManager.Instance.myAvatarInfo_g.friendSlotCnt_ + 1;
		if(nextSlotCnt > MAX_FRIEND_CNT)
		{
			nextSlotCnt = MAX_FRIEND_CNT;
		}
		if(GlobalManager.Instance.myAvatarInfo_g.friendSlotCnt_ == MAX_FRIEND_CNT)
		{
			slotText = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MAX_SLOT);
		}
		else
		{
			slotText = nextSlotCnt.ToString();
		}
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		slotBarName_		[3].text				= gameUIManager_.stringBuilder_.AppendFormat("{0} ({1} {2} {3})",GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_FRIEND_SLOT), GlobalManager.Instance.myAvatarInfo_g.friendSlotCnt_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW),slotText).ToString();
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		slotBarName_		[4].text				= gameUIManager_.stringBuilder_.AppendFormat("{0}",GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_PREMIUM)).ToString();		


		// Clear-, lock- and stat-text widgets are hidden or emptied on all five bars, since the
		// shop uses only the bar names.
		for(int i=0; i<5; i++){
			slotBarClearIcon_[i].gameObject.SetActive(false);
			slotBarLockIcon_[i].gameObject.SetActive(false);
			slotBarStaminaText_[i].text					= string.Empty;
			slotBarLevelCntText_[i].text				= string.Empty;
			slotBarSkilledText_[i].text					= string.Empty;
		}

		sideBarNameType2_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP);
		
		currentSelectedStep_ = 0;
		
		// ShopButtonSlot1 with step 0 goes through SetSlotButton(0), which switches to the cash
		// submenu and plays the bars in after 0.3 s.
		if(bCashUI == true)
		{
			ShopButtonSlot1(null);
		}
		else
		{
			sideBarType2_.Play(true);
			for(int i=0; i<5; i++){
				slotBar_		[i].Play(true);
			}
		}

		
	}
	/// <summary>
	/// The premium timer text replaces the side bar title only while the shop is active.
	/// </summary>
	public	void	SetPremiumTime(string strTime){
		if(bEnabledUI_ == true){
			sideBarNameType2_.text = strTime;
		}
	}
	/// <summary>
	/// Closes the shop without leaving the menu flow: plays the side bar and the five slot bars
	/// out, and resets the step to the top menu if the cash submenu was open.
	/// </summary>
	public	void	DismissUI(){
		bEnabledUI_ = false;
		if(currentSelectedStep_ == 0){
			sideBarType2_.Play(false);
			for(int i=0; i<5; i++)
				slotBar_				[i].Play(false);
		}else if(currentSelectedStep_ == 1){
			currentSelectedStep_ = 0;
			sideBarType2_.Play(false);
			for(int i=0; i<5; i++)
				slotBar_				[i].Play(false);
		}
	}
	/// <summary>
	/// In the top menu, back returns to the main menu and unlocks gameUIManager_'s own button lock
	/// first so its MenuButtonMain call is not ignored; in the cash submenu, back plays the bars
	/// out and EnableSlot plays the top menu back in after 0.3 s.
	/// </summary>
	public	void	BackShopButton(GameObject button){
		if(bDisableButton_ == true)
			return;
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);

		if(currentSelectedStep_ == 0){
			// バックボタン処理
			// ゲームメインメニューへ戻る
			bEnabledUI_ = false;
			gameUIManager_.bDisableButton_ = false;
			gameUIManager_.MenuButtonMain(null);
		}else if(currentSelectedStep_ == 1){
			currentSelectedStep_ = 0;
			sideBarType2_.Play(false);
			for(int i=0; i<5; i++)
				slotBar_				[i].Play(false);

			Invoke("EnableSlot", 0.3f);
		}
	}
	/// <summary>
	/// Same flow as BackShopButton, but it also clears quitPopupReady_ and leaves bEnabledUI_
	/// unchanged when returning to the main menu.
	/// </summary>
	public	void	EscapeButton(){
		if(bDisableButton_ == true)
			return;
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);

		quitPopupReady_ = false;
		if(currentSelectedStep_ == 0){
			gameUIManager_.bDisableButton_ = false;
			gameUIManager_.MenuButtonMain(null);
		}else if(currentSelectedStep_ == 1){
			currentSelectedStep_ = 0;
			sideBarType2_.Play(false);
			for(int i=0; i<5; i++)
				slotBar_				[i].Play(false);

			Invoke("EnableSlot", 0.3f);
		}
	}

	/// <summary>
	/// In the top menu this slot opens the cash submenu through SetSlotButton; in the submenu it
	/// asks to confirm package 0.
	/// </summary>
	public	void	ShopButtonSlot1(GameObject button){
		if(currentSelectedStep_ == 1){
			popuControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_CASH_PRICE_1), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_CHARGE), gameObject, false, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnConfirmButton", "OnCancelButton");
			ChargeType_ = 0;
		}
		
		SetSlotButton(0);
	}
	/// <summary>
	/// In the top menu this asks about a stamina charge, and SetSlotButton arms bStaminaCharge_; in
	/// the submenu it asks to confirm package 1.
	/// </summary>
	public	void	ShopButtonSlot2(GameObject button){
		if(currentSelectedStep_ == 0){
			// With 500 or more friend points the friend-point charge is offered first; cancelling
			// it falls back to the regular charge popup through OnStaminaChargeByFriendCancel.
			if(GlobalManager.Instance.myAvatarInfo_g.friendPoint_ >= 500)
			{
				popuControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_STAMINA), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_CHARGE_STAMINA_BY_FRIEND), gameObject, false, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnStaminaChargeByFriend", "OnStaminaChargeByFriendCancel");
			}
			else
			{
				string	strTemp					= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_CHARGE_STAMINA);
				if(GlobalManager.Instance.myAvatarInfo_g.freeRation_ > 0)
				{
					strTemp					= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_CHARGE_STAMINA_BY_FREE);
				}
				popuControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_STAMINA), strTemp, gameObject, false, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnStaminaCharge", "OnCancelButton");
			}
		}else if(currentSelectedStep_ == 1){
			popuControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_CASH_PRICE_2), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_CHARGE), gameObject, false, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnConfirmButton", "OnCancelButton");
			ChargeType_ = 1;
		}
		
		SetSlotButton(1);
	}
	/// <summary>
	/// Top menu: general slot expansion popup, confirmed through OnConfirmButton once SetSlotButton
	/// has armed bGeneralSlotExpansion_; submenu: package 2.
	/// </summary>
	public	void	ShopButtonSlot3(GameObject button){
		if(currentSelectedStep_ == 0){
			popuControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_SLOT), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_EXPANTION), gameObject, false, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnConfirmButton", "OnCancelButton");
		}else if(currentSelectedStep_ == 1){
			popuControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_CASH_PRICE_3), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_CHARGE), gameObject, false, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnConfirmButton", "OnCancelButton");
			ChargeType_ = 2;
		}

		SetSlotButton(2);
	}
	/// <summary>
	/// Top menu: friend slot expansion popup with its own Ok and No handlers, which need no armed
	/// flag; submenu: package 3.
	/// </summary>
	public	void	ShopButtonSlot4(GameObject button){
		if(currentSelectedStep_ == 0){
			popuControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_FRIEND_EXPANTION_TEXT), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_FRIEND_EXPANTION_DESC), gameObject, false, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnFriendExpansionOk", "OnFriendExpansionNo");
		}else if(currentSelectedStep_ == 1){
			popuControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_CASH_PRICE_4), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_CHARGE), gameObject, false, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnConfirmButton", "OnCancelButton");
			ChargeType_ = 3;
		}
		
		SetSlotButton(3);
	}
	/// <summary>
	/// In the top menu this slot opens the premium UI through SetSlotButton(4); in the submenu it
	/// asks to confirm package 4.
	/// </summary>
	public	void	ShopButtonSlot5(GameObject button){
		if(currentSelectedStep_ == 1){
			popuControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_CASH_PRICE_5), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_CHARGE), gameObject, false, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnConfirmButton", "OnCancelButton");
			ChargeType_ = 4;
		}
		SetSlotButton(4);
	}

	/// <summary>
	/// Shared tail of the slot handlers: applies the 0.5 s debounce and, only in the top menu,
	/// performs the slot's action; in the cash submenu it does nothing beyond the debounce. Because
	/// the popup is shown before this check, a debounced tap still shows the popup but leaves the
	/// confirm flag unarmed.
	/// </summary>
	void SetSlotButton(int index){
		if(bDisableButton_ == true)
			return;
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);

		if(currentSelectedStep_ == 0){
			if(index == 0){
				// A connection check is sent before entering the cash submenu; bars play out now
				// and EnableSlot plays the submenu in after 0.3 s.
				gameUIManager_.networkManager_.SendConnectionCheck();

				currentSelectedStep_ = 1;
				selectedCategory1_ = 0;
				sideBarType2_.Play(false);
				for(int i=0; i<5; i++)
					slotBar_				[i].Play(false);
				
				Invoke("EnableSlot", 0.3f);
			}else if(index == 1){
				bDisableButton_ = true;
				Invoke("EnableButton", 0.5f);
				bStaminaCharge_ = true;
			}else if(index == 2){
				bDisableButton_ = true;
				Invoke("EnableButton", 0.5f);
				bGeneralSlotExpansion_ = true;
			}else if(index == 4){
				premiumPopupControl_.ShowPremiumUI();
			}
		}
	}

	/// <summary>
	/// Maps a package index to its gold and price, builds the certification string and starts the
	/// Google purchase. An index outside 0 to 4 keeps the first package's values, and
	/// SendGooglePurchase then starts no purchase.
	/// </summary>
	private 		void 		ChargeCash(int index)
	{
		gold			= Shop_Gold_1;
		price			= 3000;

		if(index == 0)
		{
			gold		= Shop_Gold_1;
			price		= 3000;
		}
		else if(index == 1)
		{
			gold		= Shop_Gold_2;
			price		= 5000;
		}
		else if(index == 2)
		{
			gold		= Shop_Gold_3;
			price		= 10000;
		}
		else if(index == 3)
		{
			gold		= Shop_Gold_4;
			price		= 50000;
		}
		else if(index == 4)
		{
			gold		= Shop_Gold_5;
			price		= 99000;
		}

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		// For example, index 2 gives gold 30 and price 10000, so the string is 30_10000_ followed
		// by the local date and time and the nickname.
		certification_				= gameUIManager_.stringBuilder_.AppendFormat("{0}_{1}_{2}_{3}", gold, price, System.DateTime.Now.ToString(), GlobalManager.Instance.myAvatarInfo_g.nickName_).ToString();
		
		Debug.Log("test : " + certification_);
		
		SendGooglePurchase(index);
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
	}

	/// <summary>
	/// Starts the purchase of the product id whose position matches the index; the result comes
	/// back through the googleIAB_ flags read in FixedUpdate.
	/// </summary>
	void SendGooglePurchase(int index)
	{
		if(index == 0)
		{
			GoogleIAB.purchaseProduct(GlobalScript.PRODUCT_ID_1, certification_);
			Debug.Log ("PRODUCT_ID_1");
		}
		else if(index == 1)
		{
			GoogleIAB.purchaseProduct(GlobalScript.PRODUCT_ID_2, certification_);
			Debug.Log ("PRODUCT_ID_2");
		}
		else if(index == 2)
		{
			GoogleIAB.purchaseProduct(GlobalScript.PRODUCT_ID_3, certification_);
			Debug.Log ("PRODUCT_ID_3");
		}
		else if(index == 3)
		{
			GoogleIAB.purchaseProduct(GlobalScript.PRODUCT_ID_4, certification_);
			Debug.Log ("PRODUCT_ID_4");
		}
		else if(index == 4)
		{
			GoogleIAB.purchaseProduct(GlobalScript.PRODUCT_ID_5, certification_);
			Debug.Log ("PRODUCT_ID_5");
		}
	}

	/// <summary>
	/// Runs 0.3 s after the bars are played out, so they animate in only after the exit animation.
	/// Step 0 rebuilds and shows the top menu labels; step 1 with category 0 shows the five cash
	/// package labels.
	/// </summary>
	void EnableSlot()
	{
		if(currentSelectedStep_ == 0){
			slotBarName_		[0].text				= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_CASH_CHARGE);

			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			slotBarName_		[1].text				= gameUIManager_.stringBuilder_.AppendFormat("{0} ({1}{2})",GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_STAMINA),GlobalManager.Instance.myAvatarInfo_g.freeRation_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DRAW_FREE_BUTTON_1)).ToString();
			
			int nextSlotCnt = GlobalManager.Instance.myAvatarInfo_g.generalSlotCnt_ + 5;
			if(nextSlotCnt > Shop_Gold_5)
			{
				nextSlotCnt = Shop_Gold_5;
			}
			string	slotText						= string.Empty;
			if(GlobalManager.Instance.myAvatarInfo_g.generalSlotCnt_ == Shop_Gold_5)
			{
				slotText = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MAX_SLOT);
			}
			else
			{
				slotText = nextSlotCnt.ToString();
			}
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			slotBarName_		[2].text				= gameUIManager_.stringBuilder_.AppendFormat("{0} ({1} {2} {3})",GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_SLOT), GlobalManager.Instance.myAvatarInfo_g.generalSlotCnt_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW),slotText).ToString();

			nextSlotCnt = GlobalManager.Instance.myAvatarInfo_g.friendSlotCnt_ + 1;
			if(nextSlotCnt > MAX_FRIEND_CNT)
			{
				nextSlotCnt = MAX_FRIEND_CNT;
			}

			slotText						= string.Empty;
			if(GlobalManager.Instance.myAvatarInfo_g.friendSlotCnt_ == MAX_FRIEND_CNT)
			{
				slotText = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MAX_SLOT);
			}
			else
			{
				slotText = nextSlotCnt.ToString();
			}

			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			slotBarName_		[3].text				= gameUIManager_.stringBuilder_.AppendFormat("{0} ({1} {2} {3})",GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_FRIEND_SLOT), GlobalManager.Instance.myAvatarInfo_g.friendSlotCnt_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW),slotText).ToString();

			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			slotBarName_		[4].text				= gameUIManager_.stringBuilder_.AppendFormat("{0}",GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_PREMIUM)).ToString();		
			
			for(int i=0; i<5; i++){
				slotBarStaminaText_[i].text					= string.Empty;
				slotBarLevelCntText_[i].text				= string.Empty;
				slotBarSkilledText_[i].text					= string.Empty;
			}

			
			sideBarNameType2_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP);
			sideBarType2_.Play(true);
			for(int i=0; i<5; i++){
				slotBar_				[i].Play(true);
			}
		}else if(currentSelectedStep_ == 1){
			if(selectedCategory1_ == 0){
				sideBarNameType2_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_CASH_CHARGE);
				sideBarType2_.Play(true);
				for(int i=0; i<5; i++){
					// Relies on the five cash price text ids being consecutive from
					// TEXT_SHOP_CASH_PRICE_1, so slot i shows package i.
					slotBarName_		[i].text				= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_CASH_PRICE_1+i);
					slotBar_				[i].Play(true);
				}
			}
		}
	}

	/// <summary>
	/// Server reply to the cash charge; result 0 means success and refreshes the cash shown. The
	/// debounce lock is released whatever the result.
	/// </summary>
	public	void	RecvCashChargeSuccess(int result){
		bDisableButton_ = false;
		if(result == 0){
			gameUIManager_.myInfoManager_.UpdateCash();
		}
	}

	/// <summary>
	/// On success, refreshes cash and stamina and rebuilds the stamina label so the free ration
	/// count shown is current.
	/// </summary>
	public	void	RecvStaminaChargeSuccess(int result){
		bDisableButton_ = false;
		if(result == 0){
			gameUIManager_.myInfoManager_.UpdateCash();
			gameUIManager_.myInfoManager_.UpdateMyStamina(0, GlobalManager.Instance.myAvatarInfo_g.stamina_);

			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			slotBarName_		[1].text				= gameUIManager_.stringBuilder_.AppendFormat("{0} ({1}{2})",GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_STAMINA),GlobalManager.Instance.myAvatarInfo_g.freeRation_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DRAW_FREE_BUTTON_1)).ToString();
		}
	}

	/// <summary>
	/// On success, refreshes cash and rebuilds the general slot label with the same plus-5 and 600
	/// cap used in SetUIEnable.
	/// </summary>
	public	void	RecvGeneralSlotExpansionSuccess(int result){
		bDisableButton_ = false;
		if(result == 0){
			gameUIManager_.myInfoManager_.UpdateCash();

			int nextSlotCnt = GlobalManager.Instance.myAvatarInfo_g.generalSlotCnt_ + 5;
			if(nextSlotCnt > Shop_Gold_5)
			{
				nextSlotCnt = Shop_Gold_5;
			}
			string	slotText						= string.Empty;
			if(GlobalManager.Instance.myAvatarInfo_g.generalSlotCnt_ == Shop_Gold_5)
			{
				slotText = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MAX_SLOT);
			}
			else
			{
				slotText = nextSlotCnt.ToString();
			}
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			slotBarName_		[2].text				= gameUIManager_.stringBuilder_.AppendFormat("{0} ({1} {2} {3})",GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_SLOT), GlobalManager.Instance.myAvatarInfo_g.generalSlotCnt_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW),slotText).ToString();

		}
	}

	/// <summary>
	/// Takes no result code, so it refreshes the cash and the friend slot label every time it is
	/// called.
	/// </summary>
	public	void	RecvFriendExpansionSuccess(){
		gameUIManager_.myInfoManager_.UpdateCash();
		int nextSlotCnt = GlobalManager.Instance.myAvatarInfo_g.friendSlotCnt_ + 1;
		if(nextSlotCnt > MAX_FRIEND_CNT)
		{
			nextSlotCnt = MAX_FRIEND_CNT;
		}
		string	slotText						= string.Empty;
		if(GlobalManager.Instance.myAvatarInfo_g.friendSlotCnt_ == MAX_FRIEND_CNT)
		{
			slotText = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MAX_SLOT);
		}
		else
		{
			slotText = nextSlotCnt.ToString();
		}
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		slotBarName_		[3].text				= gameUIManager_.stringBuilder_.AppendFormat("{0} ({1} {2} {3})",GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_FRIEND_SLOT), GlobalManager.Instance.myAvatarInfo_g.friendSlotCnt_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW),slotText).ToString();
	}

	/// <summary>
	/// Called through Invoke 0.5 s after a button press to release the debounce lock.
	/// </summary>
	private void EnableButton()
	{
		bDisableButton_ = false;
	}

	/// <summary>
	/// Shared confirm target: sends a slot expansion if one was armed, and in the cash submenu
	/// starts the purchase of the package stored in ChargeType_.
	/// </summary>
	public	void	OnConfirmButton(){
		if(bGeneralSlotExpansion_ == true){
			gameUIManager_.networkManager_.SetHandler(gameObject);
			gameUIManager_.networkManager_.SendGeneralSlotExpansion();
			bGeneralSlotExpansion_ = false;
		}

		if(currentSelectedStep_ == 1){
			ChargeCash(ChargeType_);
		}
	}
	/// <summary>
	/// Sends a stamina charge with argument 1 for the friend-point popup; OnStaminaCharge sends 0.
	/// Each sends once, as it clears the armed flag.
	/// </summary>
	public	void	OnStaminaChargeByFriend(){
		if(bStaminaCharge_ == true){
			gameUIManager_.networkManager_.SetHandler(gameObject);
			gameUIManager_.networkManager_.SendStaminaCharge(1);
			bStaminaCharge_ = false;
		}
	}
	public	void	OnStaminaCharge(){
		if(bStaminaCharge_ == true){
			gameUIManager_.networkManager_.SetHandler(gameObject);
			gameUIManager_.networkManager_.SendStaminaCharge(0);
			bStaminaCharge_ = false;
		}
	}
	/// <summary>
	/// Declining the friend-point charge leaves bStaminaCharge_ armed and reopens the regular
	/// stamina popup, using the free-ration wording when any free ration is left.
	/// </summary>
	public	void	OnStaminaChargeByFriendCancel(){
		string	strTemp					= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_CHARGE_STAMINA);
		if(GlobalManager.Instance.myAvatarInfo_g.freeRation_ > 0)
		{
			strTemp					= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_CHARGE_STAMINA_BY_FREE);
		}
		popuControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_STAMINA), strTemp, gameObject, false, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnStaminaCharge", "OnCancelButton");
	}
	/// <summary>
	/// Sends the friend expansion straight away; the reply arrives in RecvFriendExpansionSuccess.
	/// </summary>
	public	void	OnFriendExpansionOk(){
		gameUIManager_.networkManager_.SetHandler(gameObject);
		gameUIManager_.networkManager_.SendFriendExpansion();
	}
	public	void	OnFriendExpansionNo(){
		
	}
	/// <summary>
	/// Disarms both pending requests so a later confirm from another popup cannot send them.
	/// </summary>
	public	void	OnCancelButton(){
		bStaminaCharge_					= false;
		bGeneralSlotExpansion_			= false;
	}
}
