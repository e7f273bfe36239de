/*
 * Drives the screen where one general is built up by spending items and money, with each attempt
 * decided by a server reply. SetEnableUI fills the labels from the chosen UnitInfo and registers
 * this object with the network manager. The confirm button or the buy-all popup then sends a
 * request. RecvGeneralBuildUpSuccessData stores the outcome, RecvGeneralBuildUpSuccess starts the
 * result event, and EndBuildUpEvent refreshes the labels. A shared debounce flag and a
 * network-wait flag keep clicks from overlapping, and the back button runs a timed Invoke chain
 * that returns to the corps management screen.
 */
using UnityEngine;
using System.Text;

public class GeneralBuildUpUIControl : MonoBehaviour 
{
	public GeneralBuildUpEventControl buildUpEventControl_;
	public MenuCorpsUIManager corpUIManager_;
	public GeneralInfoRemakeControl generalFullInfoControl_;
	public BuildUpPopupControl buildUpPopupControl_;
	public PopupControl popupControl_;
	public CardDeckControl generalCardDeck_;
	
	public UIPlayTween generalBuildUpTween_;
    public UIPlayTween popupList_;
    public UIPlayTween leftSideTween_;
	
    public GameObject allBuyButtonObj_;
    public GameObject backButtonObj_;
    public GameObject buildUpConfirmButtonObj_;
    public GameObject detailInfoButtonObj_;
    public GameObject detailInfoCardButtonObj_;
    public GameObject buildUpItemSlotObj_;
	
    public UILabel selectedGeneralNameText_;
    public UILabel detailInfoButtonText_;
    public UILabel currentBuildUpText_;
    public UILabel nextBuildUpText_;
    public UILabel buildUpSpendMoneyText_;
    public UILabel allBuyButtonText_;
    public UILabel confirmButtonText_;
    public UILabel spendItemNameText_;
    public UILabel leftSideText_;
    public UILabel buildUpInfoText1_;
    public UILabel buildUpInfoText2_;
    
    public UILabel spendItemInfoTitle_;
    public UILabel[] spendItemInfoTexts_;
	
    public UISprite spendItemIcon_;

    public int currentSort_;
	
    /// <summary>
    /// One builder is shared by every label update. Each use clears it with Remove(0, Length)
    /// first, or the new text would be appended to the previous label's text.
    /// </summary>
    public StringBuilder stringBuilder_ = new StringBuilder();
	
	/// <summary>
	/// Debounce flag shared by every button handler. It is set when a handler runs and cleared by
	/// the Invoke of EnableButton 0.5 or 1 second later.
	/// </summary>
	bool bDisableButton_;
	/// <summary>
	/// True from the moment a build-up request is sent until RecvGeneralBuildUpSuccess runs,
	/// whatever its result. It blocks a second request in the meantime.
	/// </summary>
	bool bNetworkWait_;
	
	/// <summary>
	/// Gates the Escape key in Update, so Back only fires while this screen is shown.
	/// </summary>
	public bool isShow_;
	
	UnitInfo selectedUnitInfo_;
	
	UnitInfo selectedSpendUnitInfo_;

	bool firstLoad_;
	
	/// <summary>
	/// Outcome of the last attempt, set by RecvGeneralBuildUpSuccessData. Both
	/// RecvGeneralBuildUpSuccess and EndBuildUpEvent read it.
	/// </summary>
	bool bSuccess_;
	
	bool bCashBuildUp_;
	
	/// <summary>
	/// Holds a copy of ability and point values taken in EndBuildUpEvent. It is handed to the popup
	/// along with the live unit.
	/// </summary>
	UnitInfo oldUnitInfo_;
	
    void Awake()
    {
		isShow_ = false;
    }
	
    void Start() 
    {
		bSuccess_ = false;
		bCashBuildUp_ = false;
		
		bDisableButton_ = false;
		bNetworkWait_ = false;
		
        // Clearing onClick before adding keeps exactly one handler per button, even if Start's
        // bindings are redone.
        UIEventListener.Get(buildUpConfirmButtonObj_).onClick = null;
        UIEventListener.Get(buildUpConfirmButtonObj_).onClick += BuildUpConfirmButton;
		
        UIEventListener.Get(detailInfoButtonObj_).onClick = null;
        UIEventListener.Get(detailInfoButtonObj_).onClick += DetailInfoButton;
		
        UIEventListener.Get(detailInfoCardButtonObj_).onClick = null;
        UIEventListener.Get(detailInfoCardButtonObj_).onClick += DetailInfoButton;
		
        UIEventListener.Get(allBuyButtonObj_).onClick = null;
        UIEventListener.Get(allBuyButtonObj_).onClick += AllBuyButton;
		
	    detailInfoButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DETAIL_INFO);
	    allBuyButtonText_.text     = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUY_ALL);
	    confirmButtonText_.text    = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_CONFIRM);
	    
	    spendItemInfoTitle_.text      = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_NEED_ITEM_CNT_TITLE);
	    
	    // Fills nine labels from consecutive text ids starting at TEXT_BUILD_UP_NEED_ITEM_CNT_1.
	    // The array needs at least nine entries, and those text constants must be consecutive.
	    for (int i = 0; i < 9; i++)
	    {
	        spendItemInfoTexts_[i].text   = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_NEED_ITEM_CNT_1 + i);
	    }
	}
	
	void Update ()
	{
	    // Escape acts like the back button. It passes null, which BackButton ignores, and it is
	    // subject to the same debounce.
	    if(Input.GetKeyDown(KeyCode.Escape) && isShow_ == true)
	    {
			BackButton(null);
		}
	}
	
	/// <summary>
	/// Opens the screen for one general. It resets both flags, so a stale wait or debounce from an
	/// earlier visit cannot lock the buttons. It then writes every label from unitInfo's current
	/// build-up count and grade.
	/// </summary>
	public void SetEnableUI(UnitInfo unitInfo)
	{
		corpUIManager_.gameUIManager_.gameFieldManager_.statusManager_.SetMyGeneralUnitStatus(unitInfo.dbId_, true, true);
        generalBuildUpTween_.Play(true);
        
		// Registers this object with the network manager. The Recv methods below are meant to be
		// reached on it after a request is sent.
		corpUIManager_.gameUIManager_.networkManager_.SetHandler(gameObject);
		
		isShow_             = true;
		
		firstLoad_          = true;
		
		bDisableButton_     = false;
		bNetworkWait_       = false;
		
		selectedUnitInfo_   = unitInfo;

		leftSideText_.text  = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CORP_GENERAL_BUILD_UP);
		
		// The back button is rebound on each open. Clearing onClick first keeps repeated opens
		// from stacking BackButton handlers.
		UIEventListener.Get(backButtonObj_).onClick = null;
		UIEventListener.Get(backButtonObj_).onClick += BackButton;
		
		corpUIManager_.gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text  = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_12);
		corpUIManager_.gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_12);
		
		selectedGeneralNameText_.text = unitInfo.generalName_;
		
		generalCardDeck_.SetCardImage(GlobalManager.Instance.GetGeneralResourceName(unitInfo.id_), unitInfo.unitMaxGrade_);
		generalCardDeck_.SetCardUITextByDefalt(unitInfo);
		
		// The builder is cleared before each format so labels do not carry over earlier text.
		stringBuilder_.Remove(0, stringBuilder_.Length);
	    currentBuildUpText_.text = stringBuilder_.AppendFormat("+ {0}", unitInfo.generalUpCnt_).ToString();
	    
	    // A count of 9 is the top level, so the next-level label shows the "nothing" text instead
	    // of "+ 10". For example, a count of 4 shows "+ 4" now and "+ 5" next.
	    if(unitInfo.generalUpCnt_ == 9)
	    {
	        stringBuilder_.Remove(0, stringBuilder_.Length);
	        nextBuildUpText_.text = stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTHING)).ToString();
	    }
	    else
		{
	        stringBuilder_.Remove(0, stringBuilder_.Length);
		    nextBuildUpText_.text = stringBuilder_.AppendFormat("+ {0}", unitInfo.generalUpCnt_ + 1).ToString();
		}
		
		// The same item id, 20022, is looked up here and in both branches of EndBuildUpEvent for
		// the item name shown in the cost line.
		ItemInfo spendItemInfo = GlobalManager.Instance.GetItemInfo(20022);
		
        stringBuilder_.Remove(0, stringBuilder_.Length);
        // Produces "name need(unit) (have(unit))". For example, a count of 4 needs
        // GetNeedItemCnt(4) = 30, so with 12 owned the line reads "name 30… (12…)".
        spendItemNameText_.text = stringBuilder_.AppendFormat("{0} {1}{2} ({3}{4})", spendItemInfo.name_,
                                                                                     GetNeedItemCnt(unitInfo.generalUpCnt_),
                                                                                     GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_NEED_CNT),
                                                                                     GlobalManager.Instance.myAvatarInfo_g.itemCintamaniCnt_,
                                                                                     GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_HAVE_CNT)).ToString();
		

		// Money cost is keyed to the next level: a count of 0 shows BUILD_UP_COST_TO_1, and a
		// count of 8 shows BUILD_UP_COST_TO_9, formatted with group separators ("N0"). At 9 no
		// branch matches, and the label keeps whatever text it had.
		if(unitInfo.generalUpCnt_ == 0)
		{
	    	stringBuilder_.Remove(0, stringBuilder_.Length);
			buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", GlobalScript.BUILD_UP_COST_TO_1.ToString("N0"), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
		}
		else if(unitInfo.generalUpCnt_ == 1)
		{
	    	stringBuilder_.Remove(0, stringBuilder_.Length);
			buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", GlobalScript.BUILD_UP_COST_TO_2.ToString("N0"), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
		}
		else if(unitInfo.generalUpCnt_ > 1)
		{
		    stringBuilder_.Remove(0, stringBuilder_.Length);
		    
		    string costString;
		    
		    if(unitInfo.generalUpCnt_ == 2)
		    {
		        costString = GlobalScript.BUILD_UP_COST_TO_3.ToString("N0");
			    buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", costString, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
		    }
		    else if(unitInfo.generalUpCnt_ == 3)
		    {
		        costString = GlobalScript.BUILD_UP_COST_TO_4.ToString("N0");
			    buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", costString, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
		    }
		    else if(unitInfo.generalUpCnt_ == 4)
		    {
		        costString = GlobalScript.BUILD_UP_COST_TO_5.ToString("N0");
			    buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", costString, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
		    }
		    else if(unitInfo.generalUpCnt_ == 5)
		    {
		        costString = GlobalScript.BUILD_UP_COST_TO_6.ToString("N0");
			    buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", costString, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
		    }
		    else if(unitInfo.generalUpCnt_ == 6)
		    {
		        costString = GlobalScript.BUILD_UP_COST_TO_7.ToString("N0");
			    buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", costString, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
		    }
		    else if(unitInfo.generalUpCnt_ == 7)
		    {
		        costString = GlobalScript.BUILD_UP_COST_TO_8.ToString("N0");
			    buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", costString, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
		    }
		    else if(unitInfo.generalUpCnt_ == 8)
		    {
		        costString = GlobalScript.BUILD_UP_COST_TO_9.ToString("N0");
			    buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", costString, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
		    }
		}

	    // The rate comes from the grade and count table in GetSuccessRate. Grade 4 at count 2
	    // gives 30, shown as "… 30%".
	    float successRate = GetSuccessRate(unitInfo.unitGrade_, unitInfo.generalUpCnt_);
	    
        stringBuilder_.Remove(0, stringBuilder_.Length);
	    buildUpInfoText1_.text = stringBuilder_.AppendFormat("{0} {1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_SUCCESS_RATE), successRate).ToString();
	    buildUpInfoText2_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_SPEND_INFO);

		buildUpItemSlotObj_.SetActive(true);
		
		leftSideTween_.Play(true);
	}

	/// <summary>
	/// Sends a build-up request for the selected general with 0 as the second argument. The popup's
	/// Yes path sends 1 instead.
	/// </summary>
	public void BuildUpConfirmButton(GameObject button)
	{
		if(bNetworkWait_)
		{
			return;
		}
		
		if(bDisableButton_)
		{
			return;
		}
		
		// The debounce is set before the max-level check, so even a click at level 9 locks the
		// buttons for one second.
		bDisableButton_ = true;
		Invoke("EnableButton", 1.0f);
			    
	    // At count 9 no request is sent, which matches the "nothing" next-level label.
	    if(selectedUnitInfo_.generalUpCnt_ >= 9)
	    {
	        return;
	    }
	    
	    bCashBuildUp_ = false;
	    
		// The reply arrives through the Recv methods on this object, registered in SetEnableUI.
		// The flag set next stays true until RecvGeneralBuildUpSuccess runs.
		corpUIManager_.gameUIManager_.networkManager_.SendGeneralBuildUp(selectedUnitInfo_.dbId_, 0);
		bNetworkWait_ = true;
	}

	public void DetailInfoButton(GameObject button)
	{
		if(bDisableButton_)
		{
			return;
		}
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		generalFullInfoControl_.pReceiver_ = null;
        generalFullInfoControl_.ShowGeneralFullInfoGuideUI(selectedUnitInfo_.dbId_, true, null);
	}
	
	/// <summary>
	/// Offers to make up an item shortfall with cash. It only shows a popup; the request itself is
	/// sent from OnYesAllBuyButton.
	/// </summary>
	public void AllBuyButton(GameObject button)
	{
		if(bDisableButton_)
		{
			return;
		}
		
		bDisableButton_ = true;
		Invoke("EnableButton", 1.0f);
	    
	    if(selectedUnitInfo_.generalUpCnt_ >= 9)
	    {
	        return;
	    }
	    
		int needItemCnt = GetNeedItemCnt(selectedUnitInfo_.generalUpCnt_);
	    
	    // When enough items are already owned, no popup appears and the confirm button is the path
	    // to use.
	    if (GlobalManager.Instance.myAvatarInfo_g.itemCintamaniCnt_ >= needItemCnt)
	    {
	        return;
	    }
		
		// The shortfall shown in the popup. For example, at count 4 the need is 30, so with 12
		// owned needCash is 18 and the text starts with "18".
		int needCash = needItemCnt - GlobalManager.Instance.myAvatarInfo_g.itemCintamaniCnt_;
		
        stringBuilder_.Remove(0, stringBuilder_.Length);
        string cashString = stringBuilder_.AppendFormat("{0}{1}", needCash,
                                                                  GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ITEM_BUILD_UP_USE_CASH)).ToString();

		// The popup calls back by method name, so renaming OnYesAllBuyButton or OnNoAllBuyButton
		// would silently break the link. This object is passed as the receiver.
		popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_NAME_12), 
		                           cashString, 
		                           gameObject,
		                           false,
		                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM),
		                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
		                           "OnYesAllBuyButton",
		                           "OnNoAllBuyButton");
	}
	
	/// <summary>
	/// Runs when the popup is confirmed. It checks only the network wait, not the debounce, so it
	/// can run while the buttons are still locked from AllBuyButton.
	/// </summary>
	public void OnYesAllBuyButton()
	{
		if(bNetworkWait_)
		{
			return;
		}
		
	    bCashBuildUp_ = true;
	    
		// This path also sets bNetworkWait_, so the confirm button is blocked while this
		// request is pending.
		corpUIManager_.gameUIManager_.networkManager_.SendGeneralBuildUp(selectedUnitInfo_.dbId_, 1);
		bNetworkWait_ = true;
	}
	
	public void OnNoAllBuyButton()
	{
		
	}

	/// <summary>
	/// Stores the server's outcome flag: 1 means success, and any other value counts as failure.
	/// This must arrive before RecvGeneralBuildUpSuccess, which passes the stored flag on.
	/// </summary>
	public void RecvGeneralBuildUpSuccessData(int success)
	{
		if(success == 1)
		{
			bSuccess_ = true;
		}
		else
		{
			bSuccess_ = false;
		}
	}

	/// <summary>
	/// Results 0 and 1 refresh money and cash and hand the unit and outcome to the event control.
	/// Any other result skips that step but still releases the network wait, so the buttons work
	/// again.
	/// </summary>
	public void RecvGeneralBuildUpSuccess(int result)
	{
	    if(result == 0 || result == 1)
	    {
    		corpUIManager_.gameUIManager_.myInfoManager_.UpdateMoney();
    		corpUIManager_.gameUIManager_.myInfoManager_.UpdateCash();
    		
    		buildUpEventControl_.SetEventInfo(selectedUnitInfo_, bSuccess_);
	    }
	    
		// Cleared on every result, so a rejected request does not leave the confirm button
		// blocked.
		bNetworkWait_ = false;
	}

	/// <summary>
	/// Updates the screen after a build-up event, using bSuccess_ as set by the last reply. On
	/// success it raises the level and rewrites every level-dependent label. On failure only the
	/// item line changes, since the level, cost and rate stay the same.
	/// </summary>
	public void EndBuildUpEvent()
	{
		if(bSuccess_)
		{
		    // The local count is incremented here instead of being reread. The labels below all
		    // follow from this new value: a count of 3 becomes 4, showing "+ 4", next "+ 5", a
		    // need of 30 items and BUILD_UP_COST_TO_5.
		    selectedUnitInfo_.generalUpCnt_++;
		    
		    generalCardDeck_.SetCardUITextByDefalt(selectedUnitInfo_);

			stringBuilder_.Remove(0, stringBuilder_.Length);
			currentBuildUpText_.text = stringBuilder_.AppendFormat("+ {0}", selectedUnitInfo_.generalUpCnt_).ToString();
		    
		    if(selectedUnitInfo_.generalUpCnt_ == 9)
		    {
		        stringBuilder_.Remove(0, stringBuilder_.Length);
		        nextBuildUpText_.text = stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTHING)).ToString();
		    }
		    else
			{
		        stringBuilder_.Remove(0, stringBuilder_.Length);
			    nextBuildUpText_.text = stringBuilder_.AppendFormat("+ {0}", selectedUnitInfo_.generalUpCnt_ + 1).ToString();
			}
			
			ItemInfo spendItemInfo = GlobalManager.Instance.GetItemInfo(20022);
			
	        stringBuilder_.Remove(0, stringBuilder_.Length);
	        spendItemNameText_.text = stringBuilder_.AppendFormat("{0} {1}{2} ({3}{4})", spendItemInfo.name_,
                                                                                         GetNeedItemCnt(selectedUnitInfo_.generalUpCnt_),
                                                                                         GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_NEED_CNT),
                                                                                         GlobalManager.Instance.myAvatarInfo_g.itemCintamaniCnt_,
                                                                                         GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_HAVE_CNT)).ToString();

			if(selectedUnitInfo_.generalUpCnt_ == 0)
			{
				stringBuilder_.Remove(0, stringBuilder_.Length);
				buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", GlobalScript.BUILD_UP_COST_TO_1.ToString("N0"), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
			}
			else if(selectedUnitInfo_.generalUpCnt_ == 1)
			{
				stringBuilder_.Remove(0, stringBuilder_.Length);
				buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", GlobalScript.BUILD_UP_COST_TO_2.ToString("N0"), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
			}
			else if(selectedUnitInfo_.generalUpCnt_ > 1)
			{
			    stringBuilder_.Remove(0, stringBuilder_.Length);
			    
			    string costString;
			    
			    if(selectedUnitInfo_.generalUpCnt_ == 2)
			    {
			        costString = GlobalScript.BUILD_UP_COST_TO_3.ToString("N0");
				    buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", costString, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
			    }
			    else if(selectedUnitInfo_.generalUpCnt_ == 3)
			    {
			        costString = GlobalScript.BUILD_UP_COST_TO_4.ToString("N0");
				    buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", costString, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
			    }
			    else if(selectedUnitInfo_.generalUpCnt_ == 4)
			    {
			        costString = GlobalScript.BUILD_UP_COST_TO_5.ToString("N0");
				    buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", costString, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
			    }
			    else if(selectedUnitInfo_.generalUpCnt_ == 5)
			    {
			        costString = GlobalScript.BUILD_UP_COST_TO_6.ToString("N0");
				    buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", costString, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
			    }
			    else if(selectedUnitInfo_.generalUpCnt_ == 6)
			    {
			        costString = GlobalScript.BUILD_UP_COST_TO_7.ToString("N0");
				    buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", costString, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
			    }
			    else if(selectedUnitInfo_.generalUpCnt_ == 7)
			    {
			        costString = GlobalScript.BUILD_UP_COST_TO_8.ToString("N0");
				    buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", costString, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
			    }
			    else if(selectedUnitInfo_.generalUpCnt_ == 8)
			    {
			        costString = GlobalScript.BUILD_UP_COST_TO_9.ToString("N0");
				    buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", costString, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
			    }
			}
			
			// A fresh UnitInfo receives copies of the five totalAbility_ entries and the four
			// point values. The new object's totalAbility_ must already hold at least five slots.
			// The copy is taken before SetMyGeneralUnitStatus runs for this unit.
			oldUnitInfo_ = new UnitInfo();

            for (int i = 0; i < 5; i++)
            {
                oldUnitInfo_.totalAbility_[i] = selectedUnitInfo_.totalAbility_[i];
            }

            oldUnitInfo_.attackPoint_         = selectedUnitInfo_.attackPoint_;
            oldUnitInfo_.meleDefensePoint_    = selectedUnitInfo_.meleDefensePoint_;
            oldUnitInfo_.rangeDefensePoint_   = selectedUnitInfo_.rangeDefensePoint_;
            oldUnitInfo_.skillDefensePoint_   = selectedUnitInfo_.skillDefensePoint_;

			corpUIManager_.gameUIManager_.gameFieldManager_.statusManager_.SetMyGeneralUnitStatus(selectedUnitInfo_.dbId_, true, true);

		    float successRate = GetSuccessRate(selectedUnitInfo_.unitGrade_, selectedUnitInfo_.generalUpCnt_);

            stringBuilder_.Remove(0, stringBuilder_.Length);
		    buildUpInfoText1_.text = stringBuilder_.AppendFormat("{0} {1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_SUCCESS_RATE), successRate).ToString();

			// The popup receives the live unit together with the copy taken above, so it has both
			// sets of values side by side.
			buildUpPopupControl_.SetUnitInfo(selectedUnitInfo_, oldUnitInfo_);
		}
		else
		{
			// On failure only the item line is rewritten, with the unchanged count. The owned item
			// total is reread from the global avatar info.
			ItemInfo spendItemInfo = GlobalManager.Instance.GetItemInfo(20022);
			
	        stringBuilder_.Remove(0, stringBuilder_.Length);
	        spendItemNameText_.text = stringBuilder_.AppendFormat("{0} {1}{2} ({3}{4})", spendItemInfo.name_,
                                                                                         GetNeedItemCnt(selectedUnitInfo_.generalUpCnt_),
                                                                                         GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_NEED_CNT),
                                                                                         GlobalManager.Instance.myAvatarInfo_g.itemCintamaniCnt_,
                                                                                         GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_HAVE_CNT)).ToString();
		}
		
	    if(bCashBuildUp_)
	    {
	        bCashBuildUp_ = false;
	    }
	}

	/// <summary>
	/// Starts the return to the management screen. It hides this screen's tweens now and schedules
	/// ShowGeneralManageUI after 0.3 seconds. The button argument is not used, which is why Update
	/// can pass null.
	/// </summary>
	public void BackButton(GameObject button)
	{
		if(bDisableButton_)
		{
			return;
		}
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		isShow_                      = false;

		leftSideTween_.Play(false);
		generalBuildUpTween_.Play(false);
		// Invoke looks methods up by name, so the chain ShowGeneralManageUI then
		// WaitShowGeneralManageUI breaks if either is renamed. Each step waits 0.3 seconds, 0.6 in
		// total.
		Invoke("ShowGeneralManageUI", 0.3f);
	}
	
	/// <summary>
	/// Reselects the corps manager's current sort slot and grade filter. It then waits another 0.3
	/// seconds before showing the side bars.
	/// </summary>
	public void ShowGeneralManageUI()
	{
	    corpUIManager_.OnSelectSlot(corpUIManager_.currentSort_);
		corpUIManager_.SetGradeFilterBar();
        Invoke("WaitShowGeneralManageUI", 0.3f);
    }

	/// <summary>
	/// Restores the corps side bars and shows the full info for the corps manager's selected
	/// general, with false as the second argument. The detail button here passes true for this
	/// screen's general.
	/// </summary>
	void WaitShowGeneralManageUI()
	{
        corpUIManager_.sideBarType2_.Play(true);
        corpUIManager_.sideButton_.Play(true);

    	stringBuilder_.Remove(0, stringBuilder_.Length);
        // Title reads "label [owned/slots]". For example, 12 generals held with 20 slots gives "…
        // [12/20]".
        corpUIManager_.sideBarNameType2_.text      = stringBuilder_.AppendFormat("{0} [{1}/{2}]",
                                                                                  GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CORP_GENERAL_MANAGEMENT),
                                                                                  GlobalManager.Instance.myGeneralUnitList_g.Count,
                                                                                  GlobalManager.Instance.myAvatarInfo_g.generalSlotCnt_).ToString();

        corpUIManager_.generalInfoRemakeControl_.ShowGeneralFullInfoGuideUI(corpUIManager_.selectedGeneralDbId_, false, null);
	}

	/// <summary>
	/// Target of the delayed Invoke from every button handler. Renaming it would leave the buttons
	/// locked forever.
	/// </summary>
	void EnableButton()
	{
		bDisableButton_                    = false;
	}
	
	/// <summary>
	/// Hides the screen without the back chain: no left-side tween reversal, no debounce and no
	/// return to the management screen.
	/// </summary>
	public void DismissUI()
	{
		isShow_ = false;
		
		generalBuildUpTween_.Play(false);
	}
	
	/// <summary>
	/// Items needed for the next level, by current count: 0→1, 1→3, 2→5, 3→10, 4→30, 5→60, 6→70,
	/// 7→80, 8→90.
	/// </summary>
	int GetNeedItemCnt(int buildUp)
	{
	    if(buildUp == 0)
	    {
	        return 1;
	    }
	    else if(buildUp == 1)
	    {
	        return 3;
	    }
	    else if(buildUp == 2)
	    {
	        return 5;
	    }
	    else if(buildUp == 3)
	    {
	        return 10;
	    }
	    else if(buildUp == 4)
	    {
	        return 30;
	    }
	    else if(buildUp == 5)
	    {
	        return 60;
	    }
	    else if(buildUp == 6)
	    {
	        return 70;
	    }
	    else if(buildUp == 7)
	    {
	        return 80;
	    }
	    else if(buildUp == 8)
	    {
	        return 90;
	    }
	    
	    // Any count outside 0 to 8, including 9 or a negative value, falls through to 10.
	    return 10;
	}
	
	/// <summary>
	/// Success percentage for grades 1 to 7 and counts 0 to 8. Within each grade the rate never
	/// rises as the count grows, and higher grades start lower: grade 1 stays at 100 through count
	/// 2 and ends at 40, while grade 7 starts at 20 and ends at 0.25.
	/// </summary>
	float GetSuccessRate(int grade, int currentBuildup)
	{
		if(grade == 1)
		{
			if(currentBuildup == 0)
			{
				return 100.0f;
			}
			else if(currentBuildup == 1)
			{
				return 100.0f;
			}
			else if(currentBuildup == 2)
			{
				return 100.0f;
			}
			else if(currentBuildup == 3)
			{
				return 90.0f;
			}
			else if(currentBuildup == 4)
			{
				return 80.0f;
			}
			else if(currentBuildup == 5)
			{
				return 70.0f;
			}
			else if(currentBuildup == 6)
			{
				return 60.0f;
			}
			else if(currentBuildup == 7)
			{
				return 50.0f;
			}
			else if(currentBuildup == 8)
			{
				return 40.0f;
			}
		}
		else if(grade == 2)
		{
			if(currentBuildup == 0)
			{
				return 100.0f;
			}
			else if(currentBuildup == 1)
			{
				return 100.0f;
			}
			else if(currentBuildup == 2)
			{
				return 90.0f;
			}
			else if(currentBuildup == 3)
			{
				return 80.0f;
			}
			else if(currentBuildup == 4)
			{
				return 70.0f;
			}
			else if(currentBuildup == 5)
			{
				return 60.0f;
			}
			else if(currentBuildup == 6)
			{
				return 50.0f;
			}
			else if(currentBuildup == 7)
			{
				return 40.0f;
			}
			else if(currentBuildup == 8)
			{
				return 30.0f;
			}
		}
		else if(grade == 3)
		{
			if(currentBuildup == 0)
			{
				return 100.0f;
			}
			else if(currentBuildup == 1)
			{
				return 90.0f;
			}
			else if(currentBuildup == 2)
			{
				return 80.0f;
			}
			else if(currentBuildup == 3)
			{
				return 70.0f;
			}
			else if(currentBuildup == 4)
			{
				return 60.0f;
			}
			else if(currentBuildup == 5)
			{
				return 50.0f;
			}
			else if(currentBuildup == 6)
			{
				return 40.0f;
			}
			else if(currentBuildup == 7)
			{
				return 30.0f;
			}
			else if(currentBuildup == 8)
			{
				return 20.0f;
			}
		}
		else if(grade == 4)
		{
			if(currentBuildup == 0)
			{
				return 50.0f;
			}
			else if(currentBuildup == 1)
			{
				return 40.0f;
			}
			else if(currentBuildup == 2)
			{
				return 30.0f;
			}
			else if(currentBuildup == 3)
			{
				return 20.0f;
			}
			else if(currentBuildup == 4)
			{
				return 10.0f;
			}
			else if(currentBuildup == 5)
			{
				return 5.0f;
			}
			else if(currentBuildup == 6)
			{
				return 4.0f;
			}
			else if(currentBuildup == 7)
			{
				return 3.0f;
			}
			else if(currentBuildup == 8)
			{
				return 2.0f;
			}
		}
		else if(grade == 5)
		{
			if(currentBuildup == 0)
			{
				return 40.0f;
			}
			else if(currentBuildup == 1)
			{
				return 30.0f;
			}
			else if(currentBuildup == 2)
			{
				return 20.0f;
			}
			else if(currentBuildup == 3)
			{
				return 10.0f;
			}
			else if(currentBuildup == 4)
			{
				return 5.0f;
			}
			else if(currentBuildup == 5)
			{
				return 4.0f;
			}
			else if(currentBuildup == 6)
			{
				return 3.0f;
			}
			else if(currentBuildup == 7)
			{
				return 2.0f;
			}
			else if(currentBuildup == 8)
			{
				return 1.0f;
			}
		}
		else if(grade == 6)
		{
			if(currentBuildup == 0)
			{
				return 30.0f;
			}
			else if(currentBuildup == 1)
			{
				return 20.0f;
			}
			else if(currentBuildup == 2)
			{
				return 10.0f;
			}
			else if(currentBuildup == 3)
			{
				return 5.0f;
			}
			else if(currentBuildup == 4)
			{
				return 4.0f;
			}
			else if(currentBuildup == 5)
			{
				return 3.0f;
			}
			else if(currentBuildup == 6)
			{
				return 2.0f;
			}
			else if(currentBuildup == 7)
			{
				return 1.0f;
			}
			else if(currentBuildup == 8)
			{
				return 0.5f;
			}
		}
		else if(grade == 7)
		{
			if(currentBuildup == 0)
			{
				return 20.0f;
			}
			else if(currentBuildup == 1)
			{
				return 10.0f;
			}
			else if(currentBuildup == 2)
			{
				return 5.0f;
			}
			else if(currentBuildup == 3)
			{
				return 4.0f;
			}
			else if(currentBuildup == 4)
			{
				return 3.0f;
			}
			else if(currentBuildup == 5)
			{
				return 2.0f;
			}
			else if(currentBuildup == 6)
			{
				return 1.0f;
			}
			else if(currentBuildup == 7)
			{
				return 0.5f;
			}
			else if(currentBuildup == 8)
			{
				return 0.25f;
			}
		}
		
		// Any grade outside 1 to 7, or any count outside 0 to 8 within a known grade, yields 0.
		return 0.0f;
	}
}
