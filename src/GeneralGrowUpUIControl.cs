/*
 * Runs the screen where one selected general is grown by spending other generals from the player's
 * list. SetEnableUI shows the chosen unit's card and stats. After short Invoke delays, it sorts
 * and fills the scroll list, which reports each pick back through OnGeneralListItemClick so the
 * expected exp and cost can be previewed. Confirming sends a grow-up request through the network
 * manager. RecvGeneralGlowUpSuccess records the reply's counters, hands the result to the grow-up
 * event control and removes the spent generals. EndGrowUpEvent then redraws the unit and shows any
 * bonus popup. One shared flag, cleared by a delayed EnableButton, makes most buttons ignore
 * clicks for a short time after each accepted click.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class GeneralGrowUpUIControl : MonoBehaviour
{

    /// <summary>
    /// Sort keys 0 to 10, listed in the same order as the entries of the sort popup, so a popup
    /// slot index can be stored in currentSort_ directly. Button text is looked up as
    /// TEXT_NEW_SORT_1 + key, which relies on the eleven sort names having consecutive text ids.
    /// SORT_NAME's value of 10 is also used below as the per-grade level multiplier.
    /// </summary>
    public const int SORT_GRADE = 0;
    public const int SORT_MAX_GRADE = 1;
    public const int SORT_LAST = 2;
    public const int SORT_NATION = 3;
    public const int SORT_CLASS = 4;
    public const int SORT_LEVEL = 5;
    public const int SORT_TONG = 6;
    public const int SORT_MU = 7;
    public const int SORT_JI = 8;
    public const int SORT_EXP = 9;
    public const int SORT_NAME = 10;








    /// <summary>
    /// Plays the grow-up result event; it receives the unit, the spent list and the gained exp in
    /// RecvGeneralGlowUpSuccess.
    /// </summary>
    public GeneralGrowUpEventControl growUpEventControl_;

    public MenuCorpsUIManager corpUIManager_;

    public GeneralInfoRemakeControl generalFullInfoControl_;

    public GeneralAbilityAddControl abilityAddControl_;




    // 리스트 매니저
    public GeneralHorizontalScrollListManagerEx generalScrollListEx_;

    // popup
    public ScrollPopupControl scrollPopupControl_;

    /// <summary>
    /// Used for confirm and notice popups; its OK and cancel callbacks are method names of this
    /// component, passed together with this.gameObject.
    /// </summary>
    public PopupControl popupControl_;

    // cardeck manager
    public CardDeckControl generalCardDeck_;

    // ui anims
    public UIPlayTween generalGrowUpTween_;
    public UIPlayTween popupList_;
    public UIPlayTween leftSideTween_;
    public UIPlayTween generalFilterBarTween_;



    public GameObject sortButtonObj_;
    public GameObject sort2ButtonObj_;

    public GameObject backButtonObj_;

    public GameObject growUpConfirmButtonObj_;

    public GameObject abilityAddButtonObj_;

    public GameObject detailInfoButtonObj_;
    public GameObject detailInfoCardButtonObj_;

    /// <summary>
    /// Seven grade filter buttons; button i selects grade filter i + 1, with its sprite at the same
    /// index in gradeFilterButtonImages_.
    /// </summary>
    public GameObject[] gradeFilterButtons_;
    public GameObject lockGeneralShowButton_;

    public UILabel lockGeneralShowButtonText_;

    public UISprite[] gradeFilterButtonImages_;
    public UISprite lockGeneralButtonImage_;



    /// <summary>
    /// Five ability labels, filled in index order using text ids starting at TEXT_SORT_TONG.
    /// </summary>
    public UILabel[] generalInfoText_;
    public UILabel generalLevelInfoText_;


    public UILabel generalNameText_;
    public UILabel detailInfoButtonText_;
    public UILabel remainPointText_;
    public UILabel remainPointAddButtonText_;


    public UILabel selectGeneralCntText_;
    public UILabel getExpText_;
    public UILabel spendMoneyText_;

    public UILabel sortButtonText_;
    public UILabel sort2ButtonText_;
    public UILabel growUpConfirmButtonText_;
    public UILabel leftSideText_;


    /// <summary>
    /// Shared buffer for every label built here; each use first empties it with Remove(0, Length)
    /// so text from an earlier label is not carried over.
    /// </summary>
    public StringBuilder stringBuilder_ = new StringBuilder();


    // local var
    public int currentSort_;
    /// <summary>
    /// Debounce flag: an accepted click sets it and schedules EnableButton to clear it after 0.5 s
    /// (1.0 s for the all-grades button), and guarded handlers return early while it is set.
    /// </summary>
    private bool bDisableButton_ = false;

    /// <summary>
    /// True only while this screen is shown; it gates the Escape key in Update.
    /// </summary>
    public bool isShow_ = false;

    /// <summary>
    /// The general being grown; every list refresh passes its dbId_, and EndGrowUpEvent writes the
    /// server's new level and exp back into it.
    /// </summary>
    private UnitInfo selectedUnitInfo_;

    /// <summary>
    /// Total exp of the current selection as last computed by OnGeneralListItemClick; it is reset
    /// to 0 whenever the selection is cleared.
    /// </summary>
    private int gainExp_ = 0;

    private bool firstLoad_;


    /// <summary>
    /// Sort direction used by every sort call; true selects the TEXT_SORT_DOWN label.
    /// </summary>
    private bool bSortDown_ = true;
    /// <summary>
    /// 0 shows all grades, and 1 to 7 match grade filter buttons 0 to 6.
    /// </summary>
    private int currentGradeFilter_ = 0;

    private bool bShowLockGeneral_ = false;


    /// <summary>
    /// Which notice follows a grow-up: 0 none, 1 the same-general effect, 2 the max-grade effect;
    /// read by ShowResultPopup.
    /// </summary>
    private int resultPopupType_ = 0;


    /// <summary>
    /// Sets defaults before Start: hidden, sorted by last, descending, no grade filter, no result
    /// popup.
    /// </summary>
    void Awake()
    {
        this.isShow_ = false;
        this.currentSort_ = SORT_LAST;

        this.bSortDown_ = true;
        this.currentGradeFilter_ = 0;

        this.resultPopupType_ = 0;
    }

    // Use this for initialization
    void Start()
    {
        this.firstLoad_ = true;

        this.bDisableButton_ = false;

                // Each click handler is cleared before it is added, so exactly one delegate is
                // attached even if this setup runs again.
                UIEventListener.Get(growUpConfirmButtonObj_).onClick = null;
		UIEventListener.Get(growUpConfirmButtonObj_).onClick += GrowUpConfirmButton;
		
		UIEventListener.Get(abilityAddButtonObj_).onClick = null;
		UIEventListener.Get(abilityAddButtonObj_).onClick += AbilityAddButton;
		
		UIEventListener.Get(detailInfoButtonObj_).onClick = null;
		UIEventListener.Get(detailInfoButtonObj_).onClick += DetailInfoButton;

		UIEventListener.Get(detailInfoCardButtonObj_).onClick = null;
		UIEventListener.Get(detailInfoCardButtonObj_).onClick += DetailInfoButton;
		
		// Static button captions are set once here; the sort captions are set again on every show.
		this.detailInfoButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DETAIL_INFO);
		this.remainPointAddButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ABILITY_ADD_TITLE);
		
		this.sortButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEW_SORT_3);
		
		this.growUpConfirmButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GROW_UP_CONFIRM);
    }


	// Update is called once per frame
	void Update()
    {
        // Escape acts like the back button only while the screen is shown; BackButton does not use
        // its button argument, so null is accepted.
        if((Input.GetKeyDown(KeyCode.Escape)) && this.isShow_ == true)
        {
            this.BackButton(null);
        }        
	}



    /// <summary>
    /// Entry point that opens the screen for unitInfo. It starts the show tween, points network
    /// replies at this object, sets the flow help text and resets the preview labels to zero. It
    /// then draws the card, level and ability text. The list itself is not filled here:
    /// ShowGrowUpUI runs 0.3 s later and ShowGeneralList 0.1 s after that, so the list appears
    /// about 0.4 s after this call.
    /// </summary>
    public void SetEnableUI(UnitInfo unitInfo)
    {
        this.generalGrowUpTween_.Play(true);

        // Network replies go to this object from here on; GrowUpConfirmButton sets the handler
        // again right before sending.
        this.corpUIManager_.gameUIManager_.networkManager_.SetHandler(this.gameObject);

        this.corpUIManager_.gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_9);
        this.corpUIManager_.gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_9);

        this.isShow_ = true;

        this.firstLoad_ = true;


        this.selectedUnitInfo_ = unitInfo;

        UIEventListener.Get(this.sortButtonObj_).onClick = null;
        UIEventListener.Get(this.sortButtonObj_).onClick += this.SortButton;

        UIEventListener.Get(this.sort2ButtonObj_).onClick = null;
        UIEventListener.Get(this.sort2ButtonObj_).onClick += this.Sort2Button;						// sort down up

        UIEventListener.Get(this.backButtonObj_).onClick = null;
        UIEventListener.Get(this.backButtonObj_).onClick += this.BackButton;

        // The direction caption is restored from bSortDown_, which persists between shows because
        // only Awake resets it.
        if (this.bSortDown_ == true)
        {
            this.sort2ButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SORT_DOWN);
        }
        else
        {
            this.sort2ButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SORT_UP);
        }

        // The card image uses the unit's max grade, while the level cap below uses unitGrade_.
        this.generalCardDeck_.SetCardImage(GlobalManager.Instance.GetGeneralResourceName(unitInfo.id_), unitInfo.unitMaxGrade_);
        this.generalCardDeck_.SetCardUITextByDefalt(unitInfo);




        // Nothing is selected yet, so the count reads 0 of the 5 allowed, and the exp and cost
        // read 0.
        this.stringBuilder_.Remove(0, stringBuilder_.Length);
        this.selectGeneralCntText_.text = stringBuilder_.AppendFormat("{0} 0/5", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CORP_SELECTED_GENERAL)).ToString();
        this.stringBuilder_.Remove(0, stringBuilder_.Length);
        this.getExpText_.text = stringBuilder_.AppendFormat("{0} 0", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RESULT_GET_EXP)).ToString();
        this.stringBuilder_.Remove(0, stringBuilder_.Length);
        this.spendMoneyText_.text = stringBuilder_.AppendFormat("0 {0}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GROW_SPEND_MONEY)).ToString();


        this.stringBuilder_.Remove(0, stringBuilder_.Length);
        this.generalNameText_.text = stringBuilder_.AppendFormat("{0}", unitInfo.generalName_).ToString();
        this.leftSideText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GROW_UP_TITLE);


        {
            // Caption of the current sort key, for example key 2 (SORT_LAST) shows the third
            // consecutive sort text.
            this.sortButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEW_SORT_1 + this.currentSort_);
        }


        // level update to unit
        int maxLevel = (unitInfo.unitGrade_ * GeneralGrowUpUIControl.SORT_NAME);
        int nextNeedExp = 0;
        int currentExp = 0;

        // The level cap is unitGrade_ * 10; for example grade 3 gives 30. At the cap the bar shows
        // the current level's requirement over itself, so it reads full, for example 500/500.
        // Below the cap it shows the unit's current exp against the requirement for level_ + 1.
        if (unitInfo.level_ == maxLevel)
        {
            nextNeedExp = GlobalManager.Instance.GetGeneralNeedExp(unitInfo.level_, unitInfo.unitGrade_);
            currentExp = nextNeedExp;
        }
        else
        {
            nextNeedExp = GlobalManager.Instance.GetGeneralNeedExp(unitInfo.level_ + 1, unitInfo.unitGrade_);
            currentExp = unitInfo.currentExp_;
        }


        // set level text
        this.stringBuilder_.Remove(0, stringBuilder_.Length);
        // Produces text like "Lv.12(Max.30) <exp label> 340/800".
        this.generalLevelInfoText_.text = stringBuilder_.AppendFormat("Lv.{0}(Max.{1}) {2} {3}/{4}", unitInfo.level_, maxLevel, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_EXP), currentExp, nextNeedExp).ToString();

        // ability text
        for (int i = 0; i < 5; i++)
        {
            this.stringBuilder_.Remove(0, stringBuilder_.Length);
            // totalAbility_ is read at indices 0 to 4, so it must hold at least five values.
            this.generalInfoText_[i].text = stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SORT_TONG + i), unitInfo.totalAbility_[i]).ToString();
        }

        // remain point
        this.stringBuilder_.Remove(0, stringBuilder_.Length);
        this.remainPointText_.text = stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_REMAIN_POINT), unitInfo.levelRemainPoint_).ToString();

        // Delayed so the show tween can run before the list is sorted and built.
        this.Invoke("ShowGrowUpUI", 0.3f);
    }








    // -------------------------------------------------------






    public void DismissUI()
    {
        // Closes the screen without the back transition: the list is dismissed at once and the
        // main and filter-bar tweens reverse 0.1 s later. Unlike BackButton, it neither hides the
        // left side nor reopens the general management view.
        this.isShow_ = false;
        this.generalScrollListEx_.DismissUI();

        this.Invoke("WaitDismissUI", 0.1f);
    }

    /// <summary>
    /// Delayed step shared by DismissUI and BackButton that reverses the main and filter-bar
    /// tweens.
    /// </summary>
    private void WaitDismissUI()
    {
        this.generalGrowUpTween_.Play(false);

        this.generalFilterBarTween_.Play(false);
    }

    private void ShowGrowUpUI()
    {

		// Only the by-last order is reapplied when the screen opens. Any other key keeps whatever
		// order the global general list already has until a sort button is used.
		if(this.currentSort_ == GeneralGrowUpUIControl.SORT_LAST) {
			GlobalManager.Instance.SortGeneralListByLast(this.bSortDown_);
		}
			
        // Chained after the sort so the list is built from the sorted order.
        this.Invoke("ShowGeneralList", 0.1f);

    }

    private void ShowGeneralList()
    {
        // Slides in the left side and the filter bar, fills the list with the current grade
        // filter, and rebinds and repaints all seven filter buttons. EndGrowUpEvent calls it again
        // to refresh the list after spent generals are removed.
        this.leftSideTween_.Play(true);

        this.generalFilterBarTween_.Play(true);




        // Fills the list excluding nothing but passing the grown unit's dbId_, the current grade
        // filter and this object as the target for pick callbacks.
        this.generalScrollListEx_.SetGeneralList(1, this.selectedUnitInfo_.dbId_, this.currentGradeFilter_, this.gameObject, 0, 0);

        // filter
        UIEventListener.Get(this.lockGeneralShowButton_).onClick = null;
        UIEventListener.Get(this.lockGeneralShowButton_).onClick += this.LockGeneralShowButton;

        // All seven buttons are unbound and drawn unselected first, so the rebinding below leaves
        // one handler each and only the active filter ends up highlighted.
        for (int i = 0; i < 7; i++)
        {
            UIEventListener.Get(this.gradeFilterButtons_[i]).onClick = null;
            this.gradeFilterButtonImages_[i].spriteName = "button_empty_n";
        }

        UIEventListener.Get(this.gradeFilterButtons_[0]).onClick += this.GradeFilter1Button;
        UIEventListener.Get(this.gradeFilterButtons_[1]).onClick += this.GradeFilter2Button;
        UIEventListener.Get(this.gradeFilterButtons_[2]).onClick += this.GradeFilter3Button;
        UIEventListener.Get(this.gradeFilterButtons_[3]).onClick += this.GradeFilter4Button;
        UIEventListener.Get(this.gradeFilterButtons_[4]).onClick += this.GradeFilter5Button;
        UIEventListener.Get(this.gradeFilterButtons_[5]).onClick += this.GradeFilter6Button;
        UIEventListener.Get(this.gradeFilterButtons_[6]).onClick += this.GradeFilter7Button;

        // Filter 0 highlights the all-grades button. Filter k highlights grade button k - 1, so
        // filter 3 lights gradeFilterButtonImages_[2].
        if (this.currentGradeFilter_ == 0)
        {
            this.lockGeneralButtonImage_.spriteName = "bt_s_red"; // (n) <- (p)
        }
        else
        {
            this.gradeFilterButtonImages_[this.currentGradeFilter_ - 1].spriteName = "bt_s_red"; // (n) <- (p)
            this.lockGeneralButtonImage_.spriteName = "button_empty_n";
        }

        this.lockGeneralShowButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ITEM_ALL);



    }



    // Filter ---------------------

    public void LockGeneralShowButton(GameObject button)
    {
        // Returns to filter 0, showing all grades. A click when already at 0 is ignored before the
        // debounce is touched, so it does not lock the other buttons.
        if (this.currentGradeFilter_ == 0) return;

        if (this.bDisableButton_ == true) return;
        this.bDisableButton_ = true;
        // This button locks input for 1.0 s, twice the delay the other buttons use.
        this.Invoke("EnableButton", 1.0f);

        this.currentGradeFilter_ = 0;

        // (p)
        for (int i = 0; i < 7; i++)
        {
            this.gradeFilterButtonImages_[i].spriteName = "button_empty_n";
        }

        // (n)
        this.lockGeneralButtonImage_.spriteName = "bt_s_red";

        this.generalScrollListEx_.SetGeneralList(1, this.selectedUnitInfo_.dbId_, this.currentGradeFilter_, this.gameObject, 0, 0);
    }

    /// <summary>
    /// Grade filter buttons 1 to 7 follow one pattern: clicking the active filter does nothing,
    /// otherwise the debounce applies and SetGradeFilter is called with the button's number.
    /// </summary>
    public void GradeFilter1Button(GameObject button)
    {
        if (this.currentGradeFilter_ == 1) return;

        if (this.bDisableButton_ == true) return;
        this.bDisableButton_ = true;
        this.Invoke("EnableButton", 0.5f);

        this.SetGradeFilter(1);
    }

    public void GradeFilter2Button(GameObject button)
    {
        if (this.currentGradeFilter_ == 2) return;

        if (this.bDisableButton_ == true) return;
        this.bDisableButton_ = true;
        this.Invoke("EnableButton", 0.5f);

        this.SetGradeFilter(2);
    }

    public void GradeFilter3Button(GameObject button)
    {
        if (this.currentGradeFilter_ == 3) return;

        if (this.bDisableButton_ == true) return;
        this.bDisableButton_ = true;
        this.Invoke("EnableButton", 0.5f);

        this.SetGradeFilter(3);
    }

    public void GradeFilter4Button(GameObject button)
    {
        if (this.currentGradeFilter_ == 4) return;

        if (this.bDisableButton_ == true) return;
        this.bDisableButton_ = true;
        this.Invoke("EnableButton", 0.5f);

        this.SetGradeFilter(4);
    }

    public void GradeFilter5Button(GameObject button)
    {
        if (this.currentGradeFilter_ == 5) return;

        if (this.bDisableButton_ == true) return;
        this.bDisableButton_ = true;
        this.Invoke("EnableButton", 0.5f);

        this.SetGradeFilter(5);
    }

    public void GradeFilter6Button(GameObject button)
    {
        if (this.currentGradeFilter_ == 6) return;

        if (this.bDisableButton_ == true) return;
        this.bDisableButton_ = true;
        this.Invoke("EnableButton", 0.5f);

        this.SetGradeFilter(6);
    }

    public void GradeFilter7Button(GameObject button)
    {
        if (this.currentGradeFilter_ == 7) return;

        if (this.bDisableButton_ == true) return;
        this.bDisableButton_ = true;
        this.Invoke("EnableButton", 0.5f);

        this.SetGradeFilter(7);
    }

    /// <summary>
    /// Stores filter (1 to 7), highlights only button filter - 1, unhighlights the all-grades
    /// button and rebuilds the list. A value outside 1 to 7 would index outside the seven-element
    /// sprite array.
    /// </summary>
    private void SetGradeFilter(int filter)
    {
        this.currentGradeFilter_ = filter;

        // (p)
        for (int i = 0; i < 7; i++)
        {
            this.gradeFilterButtonImages_[i].spriteName = "button_empty_n";
        }

        // (n)
        this.gradeFilterButtonImages_[filter - 1].spriteName = "bt_s_red";
        // Filters 1 to 7 are exclusive with the all-grades state, so that button is drawn
        // unselected.
        this.lockGeneralButtonImage_.spriteName = "button_empty_n";

        this.generalScrollListEx_.SetGeneralList(1, this.selectedUnitInfo_.dbId_, this.currentGradeFilter_, this.gameObject, 0, 0);
    }




    /// <summary>
    /// Flips the sort direction and re-sorts by the current key. The list is sorted by name first
    /// and then by the key. For SORT_NAME there is no key branch, so the name sort alone sets the
    /// order. Unlike OnSelectSlot, this keeps the current picks.
    /// </summary>
    public void Sort2Button(GameObject button)
    {
        if (this.bDisableButton_ == true) return;
        this.bDisableButton_ = true;
        this.Invoke("EnableButton", 0.5f);

        // The toggle is applied before any sorting, so every sort call below already uses the new
        // direction.
        this.bSortDown_ = !this.bSortDown_;

        if (this.bSortDown_ == true)
        {
            this.sort2ButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SORT_DOWN);
        }
        else
        {
            this.sort2ButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SORT_UP);
        }

        // By-name runs first; if the key sort keeps equal entries in their existing order, names
        // then order ties within each key value.
        GlobalManager.Instance.SortGeneralListByName(this.bSortDown_);
        if (this.currentSort_ == GeneralGrowUpUIControl.SORT_GRADE)
        {
            GlobalManager.Instance.SortGeneralListByGrade(this.bSortDown_);
        }

        else if (this.currentSort_ == GeneralGrowUpUIControl.SORT_MAX_GRADE)
        {
            GlobalManager.Instance.SortGeneralListByMaxGrade(this.bSortDown_);
        }

        else if (this.currentSort_ == GeneralGrowUpUIControl.SORT_NATION)
        {
            GlobalManager.Instance.SortGeneralListByNation(this.bSortDown_);
        }

        else if (this.currentSort_ == GeneralGrowUpUIControl.SORT_CLASS)
        {
            GlobalManager.Instance.SortGeneralListByClass(this.bSortDown_);
        }

        else if (this.currentSort_ == GeneralGrowUpUIControl.SORT_LEVEL)
        {
            GlobalManager.Instance.SortGeneralListByLevel(this.bSortDown_);
        }

        else if (this.currentSort_ == GeneralGrowUpUIControl.SORT_TONG)
        {
            GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Leadership, this.bSortDown_);
        }

        else if (this.currentSort_ == GeneralGrowUpUIControl.SORT_MU)
        {
            GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Force, this.bSortDown_);
        }

        else if (this.currentSort_ == GeneralGrowUpUIControl.SORT_JI)
        {
            GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Intellect, this.bSortDown_);
        }

        else if (this.currentSort_ == GeneralGrowUpUIControl.SORT_LAST)
        {
			GlobalManager.Instance.SortGeneralListByLast(this.bSortDown_);
        }
			
        else if (this.currentSort_ == GeneralGrowUpUIControl.SORT_EXP)
        {
            GlobalManager.Instance.SortGeneralListByGainExp(this.bSortDown_);
        }


        {
            // Rewrites the key caption even though the key has not changed here.
            this.sortButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEW_SORT_1 + this.currentSort_);


        }

        // The list is rebuilt after the global order changes so the display matches it.
        this.generalScrollListEx_.SetGeneralList(1, this.selectedUnitInfo_.dbId_, this.currentGradeFilter_, this.gameObject, 0, 0);        // 정렬방식이 바뀌면 리스트 업데이트
    }




    /// <summary>
    /// Called by the list after each pick or unpick; generalSelectCnt only feeds the count label,
    /// while the exp and cost totals are read from the list's selectedGeneralDbIdList_. A count of
    /// 0 resets the preview. Otherwise each picked unit's exp is summed with bonuses, and the cost
    /// is the grown unit's per-general price times the number picked.
    /// </summary>
    public void OnGeneralListItemClick(int generalSelectCnt)
    {
        // clear
        if (generalSelectCnt == 0)
        {
            this.stringBuilder_.Remove(0, stringBuilder_.Length);
            this.selectGeneralCntText_.text = stringBuilder_.AppendFormat("{0} 0/5", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CORP_SELECTED_GENERAL)).ToString();
            this.selectGeneralCntText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CORP_SELECTED_GENERAL) + " 0/5";
            this.stringBuilder_.Remove(0, stringBuilder_.Length);
            this.getExpText_.text = stringBuilder_.AppendFormat("{0} 0", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RESULT_GET_EXP)).ToString();
            this.getExpText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RESULT_GET_EXP) + " 0";
            this.stringBuilder_.Remove(0, stringBuilder_.Length);
            this.spendMoneyText_.text = stringBuilder_.AppendFormat("0 {0}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GROW_SPEND_MONEY)).ToString();

            // Cleared here so an empty selection never keeps an old total.
            this.gainExp_ = 0;
        }

        // 1 ~ 5
        else
        {
            this.stringBuilder_.Remove(0, stringBuilder_.Length);
            // For example, three picks read "<label> 3/5".
            this.selectGeneralCntText_.text = stringBuilder_.AppendFormat("{0} {1}/5", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CORP_SELECTED_GENERAL), generalSelectCnt).ToString();




            UnitInfo selectUnit;

            int totalExp = 0;
            int totalSpendMoney = 0;

            // A picked id is looked up in the global data, and its fields are read without a null
            // check, so each id must still resolve to a unit.
            for (int i = 0; i < this.generalScrollListEx_.selectedGeneralDbIdList_.Count; i++)
            {
                selectUnit = GlobalManager.Instance.GetGeneralUnitInfo(this.generalScrollListEx_.selectedGeneralDbIdList_[i]);        // get data from db id

                // Base exp depends on the spent unit's level and grade, plus any exp the spent
                // unit has itself collected (gainExp_).
                int gainExp = GlobalManager.Instance.GetGeneralGrowUpGainExp(selectUnit.level_, selectUnit.unitGrade_);
                gainExp += selectUnit.gainExp_;

                // Up to +20% bonus: +10% when the spent unit shares the grown unit's nation, and
                // +10% when their classes are equal or differ by exactly 5 in either direction,
                // such as class 2 with class 7.
                float addRatio = 0.0f;
                if (this.selectedUnitInfo_.unitNation_ == selectUnit.unitNation_)
                {
                    addRatio += 0.1f;
                }
                if ((this.selectedUnitInfo_.unitClass_ == selectUnit.unitClass_) ||
                    (this.selectedUnitInfo_.unitClass_ == (selectUnit.unitClass_ + 5)) ||
                    ((this.selectedUnitInfo_.unitClass_ + 5) == selectUnit.unitClass_))
                {
                    addRatio += 0.1f;
                }


                // The bonus part is truncated to an int. For example base 120 with both bonuses
                // gives 120 + (int)(120 * 0.2f) = 144, and base 125 with one bonus gives 125 + 12
                // = 137.
                totalExp += gainExp + (int)((float)gainExp * addRatio);
            }

            // The price depends on the grown unit's level and grade, not on the spent units; for
            // example 1,000 per general with three picks costs 3,000.
            totalSpendMoney = GlobalManager.Instance.GetGeneralGrowUpSpendMoney(this.selectedUnitInfo_.level_, this.selectedUnitInfo_.unitGrade_) * this.generalScrollListEx_.selectedGeneralDbIdList_.Count;

            this.gainExp_ = totalExp;

            this.stringBuilder_.Remove(0, stringBuilder_.Length);
            this.getExpText_.text = stringBuilder_.AppendFormat("{0} {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RESULT_GET_EXP), totalExp.ToString("N0")).ToString();
            this.stringBuilder_.Remove(0, stringBuilder_.Length);
            this.spendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", totalSpendMoney.ToString("N0"), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GROW_SPEND_MONEY)).ToString();

        }
    }





    // ------------
    
    public void SortButton(GameObject button) 
    {		
		// Opens the sort popup with the eleven sort names in key order; choosing one calls
		// OnSelectSlot on this object with the slot index.
		if(this.bDisableButton_ == true) return;
        this.bDisableButton_ = true;
        this.Invoke("EnableButton", 0.5f);
		
		this.popupList_.Play(true);
		
		this.scrollPopupControl_.SetMessageReceiver(this.gameObject);
		
		this.scrollPopupControl_.SetPopupTitle(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SORT_TITLE));

		List<string> textList = new List<string>();

		
		// Eleven entries, one per SORT_* constant, so slot index equals sort key.
		for (int i = 0; i < 11; i++)
        {
            string text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEW_SORT_1 + i);
            textList.Add(text);
		}
		
		// OnSelectSlot is passed by name and resolved as a message on the receiver set above.
		this.scrollPopupControl_.AddPopupListItem(textList, "OnSelectSlot");

		// Reset is delayed 0.1 s so it runs after the items have been added.
		Invoke("ResetPopupScrollPosition", 0.1f);
    }

    /// <summary>
    /// Handles a sort popup choice. The popup always closes. The same key, or slot 0 (SORT_GRADE),
    /// changes nothing else. A new key clears the current picks and preview, sorts by name and then
    /// by the new key, updates the caption and rebuilds the list.
    /// </summary>
    public void OnSelectSlot(int slotIndex)
	{
		this.scrollPopupControl_.OnClosePopup(null);

        if (this.currentSort_ == slotIndex)
        {
            return;
        }

		// Slot 0 is never stored as currentSort_ from the popup, so the SORT_GRADE branches below
		// are reached only if currentSort_ already holds 0.
		if(slotIndex == GeneralGrowUpUIControl.SORT_GRADE) return;
		
		this.currentSort_ = slotIndex;




        // Changing the key discards the selection, so the preview labels and stored exp go back to
        // zero before the list is rebuilt.
        this.stringBuilder_.Remove(0, stringBuilder_.Length);
        this.selectGeneralCntText_.text = stringBuilder_.AppendFormat("{0} 0/5", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CORP_SELECTED_GENERAL)).ToString();
        this.stringBuilder_.Remove(0, stringBuilder_.Length);
        this.getExpText_.text = stringBuilder_.AppendFormat("{0} 0", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RESULT_GET_EXP)).ToString();
        this.stringBuilder_.Remove(0, stringBuilder_.Length);
        this.spendMoneyText_.text = stringBuilder_.AppendFormat("0 {0}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GROW_SPEND_MONEY)).ToString();

        this.gainExp_ = 0;

        // The list's selection is cleared too, so it matches the zeroed preview.
        this.generalScrollListEx_.ClearSelectedGeneralList();

        // Sorted by name first, then by the chosen key, the same two-step order Sort2Button uses.
        GlobalManager.Instance.SortGeneralListByName(this.bSortDown_);

        if (this.currentSort_ == GeneralGrowUpUIControl.SORT_GRADE)
        {
            GlobalManager.Instance.SortGeneralListByGrade(this.bSortDown_);
        }

        else if (this.currentSort_ == GeneralGrowUpUIControl.SORT_MAX_GRADE)
        {
            GlobalManager.Instance.SortGeneralListByMaxGrade(this.bSortDown_);
        }

        else if (this.currentSort_ == GeneralGrowUpUIControl.SORT_NATION)
        {
            GlobalManager.Instance.SortGeneralListByNation(this.bSortDown_);
        }

        else if (this.currentSort_ == GeneralGrowUpUIControl.SORT_CLASS)
        {
            GlobalManager.Instance.SortGeneralListByClass(this.bSortDown_);
        }

        else if (this.currentSort_ == GeneralGrowUpUIControl.SORT_LEVEL)
        {
            GlobalManager.Instance.SortGeneralListByLevel(this.bSortDown_);
        }

        else if (this.currentSort_ == GeneralGrowUpUIControl.SORT_TONG)
        {
            GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Leadership, this.bSortDown_);
        }

        else if (this.currentSort_ == GeneralGrowUpUIControl.SORT_MU)
        {
            GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Force, this.bSortDown_);
        }

        else if (this.currentSort_ == GeneralGrowUpUIControl.SORT_JI)
        {
            GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Intellect, this.bSortDown_);
        }

        else if (this.currentSort_ == GeneralGrowUpUIControl.SORT_LAST)
        {
            GlobalManager.Instance.SortGeneralListByLast(this.bSortDown_);
        }

        else if (this.currentSort_ == GeneralGrowUpUIControl.SORT_EXP)
        {
            GlobalManager.Instance.SortGeneralListByGainExp(this.bSortDown_);
        }





        // Caption of the newly chosen key, from the consecutive TEXT_NEW_SORT_1 texts.
        this.sortButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEW_SORT_1 + this.currentSort_);


        // update general list
        this.generalScrollListEx_.SetGeneralList(1, this.selectedUnitInfo_.dbId_, this.currentGradeFilter_, this.gameObject, 0, 0);
	}

    /// <summary>
    /// Invoked by SortButton so the popup list starts at its top position after being filled.
    /// </summary>
    void ResetPopupScrollPosition()
    {
        this.scrollPopupControl_.ResetPosition();
    }






    // ---------------

    public void BackButton(GameObject button)
    {
        // Leaves the screen for the general management view. Hiding runs first, and the list is
        // dismissed at once. The main and filter-bar tweens reverse at 0.1 s, and the management
        // view is rebuilt at 0.3 s.
        if (this.bDisableButton_ == true) return;
        this.bDisableButton_ = true;
        this.Invoke("EnableButton", 0.5f);

        this.isShow_ = false;

        // Only the back path hides the left side; DismissUI leaves it as is.
        this.leftSideTween_.Play(false);

        this.generalScrollListEx_.DismissUI();

        this.Invoke("WaitDismissUI", 0.1f);

        // Scheduled after the hide so the management view is rebuilt once this screen's tweens
        // have started closing.
        this.Invoke("ShowGeneralManageUI", 0.3f);

        Debug.Log("BackButton");

    }

    /// <summary>
    /// Rebuilds the corps manager's list using that manager's own current sort key, restores its
    /// grade filter bar, and shows its side bars 0.3 s later.
    /// </summary>
    public void ShowGeneralManageUI()
    {
        // Reuses the corps manager's slot handler with its current key, which applies that sort
        // again.
        this.corpUIManager_.OnSelectSlot(this.corpUIManager_.currentSort_);
        this.corpUIManager_.SetGradeFilterBar();


        // Delayed so the rebuilt list settles before the side bars and info panel appear.
        this.Invoke("WaitShowGeneralManageUI", 0.3f);

    }

    private void WaitShowGeneralManageUI()
    {
        this.corpUIManager_.sideBarType2_.Play(true);
        this.corpUIManager_.sideButton_.Play(true);

        this.stringBuilder_.Remove(0, stringBuilder_.Length);
        // Produces the title "<management label> [owned/slots]", for example "[34/50]", from the
        // global general list count and the avatar's slot count.
        this.corpUIManager_.sideBarNameType2_.text = stringBuilder_.AppendFormat("{0} [{1}/{2}]",
        GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CORP_GENERAL_MANAGEMENT), GlobalManager.Instance.myGeneralUnitList_g.Count, GlobalManager.Instance.myAvatarInfo_g.generalSlotCnt_).ToString();




        // Reopens the full info panel for the corps manager's selected general with false as the
        // second argument, where DetailInfoButton passes true.
        this.corpUIManager_.generalInfoRemakeControl_.ShowGeneralFullInfoGuideUI(this.corpUIManager_.selectedGeneralDbId_, false, null);
    }




    /// <summary>
    /// Starts a grow-up. If any picked general has unitMaxGrade_ above 5, a confirm popup appears
    /// first and OnPopupGrowOK sends on OK. With no picks, a notice is shown instead. Otherwise the
    /// request is sent at once. The debounce is checked here but set only when a request is
    /// actually sent.
    /// </summary>
    public void GrowUpConfirmButton(GameObject button)
    {
        if (this.bDisableButton_ == true)
        {
            return;
        }

        // The scan stops at the first picked general whose max grade is above 5; ids that do not
        // resolve to a unit are skipped.
        bool showRareAlert = false;

        for (int i = 0; i < this.generalScrollListEx_.selectedGeneralDbIdList_.Count; i++)
        {
            UnitInfo gainExpUnit = GlobalManager.Instance.GetGeneralUnitInfo(this.generalScrollListEx_.selectedGeneralDbIdList_[i]);
            if (gainExpUnit != null)
            {
                if (gainExpUnit.unitMaxGrade_ > 5)
                {
                    showRareAlert = true;
                    break;
                }
            }
        }




        // The rare warning wins over the empty check, but finding a rare unit already means the
        // selection is not empty; OnPopupGrowOK checks again anyway.
        if (showRareAlert)
        {
            popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_NAME_10),
                GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_INCLUDE_RARE),
                 this.gameObject, false, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM),
                GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
                "OnPopupGrowOK", "OnCancelButton");
        }
        else
        {
            if (this.generalScrollListEx_.selectedGeneralDbIdList_.Count == 0)
            {
                Debug.Log("no spend");

                this.popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_NAME_10),
                    GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_NO_SPEND),
                     this.gameObject, true, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM),
                    GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
                    "OnConfirmButton", "OnCancelButton");
            }
            else
            {
                // Input is locked only once the request is really going out.
                this.bDisableButton_ = true;
                this.Invoke("EnableButton", 0.5f);

                // The request always carries five ids. Picks fill slots from the front and unused
                // slots stay 0; for example two picks give {a, b, 0, 0, 0}.
                long[] spendDbIdList = new long[5] { 0, 0, 0, 0, 0 };

                for (int i = 0; i < this.generalScrollListEx_.selectedGeneralDbIdList_.Count; i++)
                {
                    spendDbIdList[i] = this.generalScrollListEx_.selectedGeneralDbIdList_[i];
                }

                this.corpUIManager_.gameUIManager_.networkManager_.SetHandler(this.gameObject);
                // Sends the grown unit's dbId_ and the five slot ids; the reply is handled by
                // RecvGeneralGlowUpSuccess.
                this.corpUIManager_.gameUIManager_.networkManager_.SendGeneralGrowUp(this.selectedUnitInfo_.dbId_, spendDbIdList[0], spendDbIdList[1], spendDbIdList[2], spendDbIdList[3], spendDbIdList[4]);


                // Cleared so an earlier result's popup type does not carry into this request's
                // outcome.
                this.resultPopupType_ = 0;
            }
        }
    }

    /// <summary>
    /// OK callback of the rare-general warning. It repeats the empty check and then sends the same
    /// five-slot request as GrowUpConfirmButton, locking input first.
    /// </summary>
    public void OnPopupGrowOK()
    {
        if (this.generalScrollListEx_.selectedGeneralDbIdList_.Count == 0)
        {
            Debug.Log("no spend");

            this.popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_NAME_10),
                GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_NO_SPEND),
                 this.gameObject, true, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM),
                GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
                "OnConfirmButton", "OnCancelButton");
        }
        else
        {
            this.bDisableButton_ = true;
            this.Invoke("EnableButton", 0.5f);

            long[] spendDbIdList = new long[5] { 0, 0, 0, 0, 0 };

            for (int i = 0; i < this.generalScrollListEx_.selectedGeneralDbIdList_.Count; i++)
            {
                spendDbIdList[i] = this.generalScrollListEx_.selectedGeneralDbIdList_[i];
            }



            this.resultPopupType_ = 0;

            this.corpUIManager_.gameUIManager_.networkManager_.SetHandler(this.gameObject);
            this.corpUIManager_.gameUIManager_.networkManager_.SendGeneralGrowUp(this.selectedUnitInfo_.dbId_, spendDbIdList[0], spendDbIdList[1], spendDbIdList[2], spendDbIdList[3], spendDbIdList[4]);

        }
    }

    /// <summary>
    /// Named as the OK callback of the notice popups here; it is empty, so closing those popups
    /// triggers nothing more on this screen.
    /// </summary>
    public void OnConfirmButton()
    {

    }

    /// <summary>
    /// Named as the cancel callback of every popup here; cancelling the rare warning therefore just
    /// closes it without sending.
    /// </summary>
    public void OnCancelButton()
    {

    }


    /// <summary>
    /// Handles the grow-up reply; results other than 0, 1 or 2 are ignored and leave the screen
    /// unchanged. For an accepted result it picks the popup type, copies the new counters into the
    /// grown unit, starts the result event and removes the spent generals from the global list.
    /// </summary>
    public void RecvGeneralGlowUpSuccess(int result)
    {
        if ((result == 0) || (result == 1) || (result == 2))
        {
            // Gained exp is the new total from the reply minus the unit's old total; for example
            // 5,400 - 4,200 = 1,200. It must be computed before EndGrowUpEvent writes the new
            // total into totalExp_.
            int totalGainExp = GlobalManager.Instance.networkGeneralGrowUpExp_g - this.selectedUnitInfo_.totalExp_;

            Debug.Log("gainExp : " + totalGainExp);

            this.generalFilterBarTween_.Play(false);

            this.resultPopupType_ = result;

            // The server result is the starting popup type. A rise in the same-general count
            // raises it to 1, and a later check can overwrite it with 2. For example, a
            // same-general rise plus a rise in category 3 ends as 2.
            if (GlobalManager.Instance.networkGeneralGrowUpSameGeneralCnt_g > this.selectedUnitInfo_.sameGeneralUpCnt_)
            {
                this.resultPopupType_ = 1;
            }

            // This comparison runs before the exception count is copied below, so it sees the old
            // stored value.
            if (GlobalManager.Instance.networkGeneralGrowUpMaxGradeExceptionGeneralCnt_g > this.selectedUnitInfo_.maxGradeUpExceptionGeneralCnt_)
            {
                this.resultPopupType_ = 2;
            }

            this.selectedUnitInfo_.sameGeneralUpCnt_ = GlobalManager.Instance.networkGeneralGrowUpSameGeneralCnt_g;


            // check
            for (int i = 0; i < 5; i++)
            {
                // Each of the five max-grade category counters is compared with its old value and
                // then overwritten, so the next reply is measured against this one.
                if (this.selectedUnitInfo_.maxGradeCategoryUpCnt_[i] < GlobalManager.Instance.networkGeneralGrowUpMaxGradeGeneralCnt_g[i])
                {
                    this.resultPopupType_ = 2;
                }

                this.selectedUnitInfo_.maxGradeCategoryUpCnt_[i] = GlobalManager.Instance.networkGeneralGrowUpMaxGradeGeneralCnt_g[i];
            }

            // Stored last so the comparison above used the previous value.
            this.selectedUnitInfo_.maxGradeUpExceptionGeneralCnt_ = GlobalManager.Instance.networkGeneralGrowUpMaxGradeExceptionGeneralCnt_g;

            // Receives the selection list before any clearing; the list is emptied only later, in
            // EndGrowUpEvent.
            this.growUpEventControl_.SetEventInfo(this.selectedUnitInfo_, this.generalScrollListEx_.selectedGeneralDbIdList_, totalGainExp, GlobalManager.Instance.networkGeneralGrowUpSuccessType_g);

            

            // remove spend general in list
            for (int i = 0; i < this.generalScrollListEx_.selectedGeneralDbIdList_.Count; i++)
            {
                // Zero ids are skipped. Each picked id removes only the first general in the
                // global list with that dbId_, and the inner loop breaks right after RemoveAt so
                // it never continues past the shifted index.
                if (this.generalScrollListEx_.selectedGeneralDbIdList_[i] != 0)
                {
                    for (int j = 0; j < GlobalManager.Instance.myGeneralUnitList_g.Count; j++)
                    {
                        if (GlobalManager.Instance.myGeneralUnitList_g[j].dbId_ == this.generalScrollListEx_.selectedGeneralDbIdList_[i])
                        {
                            GlobalManager.Instance.myGeneralUnitList_g.RemoveAt(j);
                            break;
                        }
                    }
                }
            }

			// The grow-up costs money, so the money display is refreshed once the reply is
			// handled.
			this.corpUIManager_.gameUIManager_.myInfoManager_.UpdateMoney();
        }
    }

    /// <summary>
    /// Opens the ability add UI for the grown unit with this object as the receiver;
    /// OnCloseAbilityAddUI redraws the stats afterwards.
    /// </summary>
    public void AbilityAddButton(GameObject button)
    {
        if (this.bDisableButton_ == true) return;
        this.bDisableButton_ = true;
        this.Invoke("EnableButton", 0.5f);

        // update
        this.generalFullInfoControl_.generalStatAddControl_.ShowAbilityAddUI(this.selectedUnitInfo_, this.gameObject);
    }

    public void DetailInfoButton(GameObject button)
    {

        if (this.bDisableButton_ == true) return;
        this.bDisableButton_ = true;
        this.Invoke("EnableButton", 0.5f);

        // The receiver is cleared before the full info panel opens for the grown unit.
        this.generalFullInfoControl_.pReceiver_ = null;
        this.generalFullInfoControl_.ShowGeneralFullInfoGuideUI(this.selectedUnitInfo_.dbId_, true, null);
    }







    //-------------------------------------------------------------------------

    private void EnableButton()
    {
        // Scheduled after every accepted click; reopens input for all debounced handlers at once.
        this.bDisableButton_ = false;
    }






    // --------------------

    public void EndGrowUpEvent()
    {
        // Finishes a grow-up. It zeroes the preview and the selection, applies the reply's level
        // and total exp to the grown unit, then redraws the card, level text and remaining points.
        // It refreshes the list after 0.1 s and shows any bonus notice after 0.2 s.
        this.stringBuilder_.Remove(0, stringBuilder_.Length);
        this.selectGeneralCntText_.text = stringBuilder_.AppendFormat("{0} 0/5", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CORP_SELECTED_GENERAL)).ToString();
        this.stringBuilder_.Remove(0, stringBuilder_.Length);
        this.getExpText_.text = stringBuilder_.AppendFormat("{0} 0", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RESULT_GET_EXP)).ToString();
        this.stringBuilder_.Remove(0, stringBuilder_.Length);
        this.spendMoneyText_.text = stringBuilder_.AppendFormat("0 {0}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GROW_SPEND_MONEY)).ToString();

        this.gainExp_ = 0;

        // The spent ids are cleared only now; RecvGeneralGlowUpSuccess still needed them for the
        // event and for removal.
        this.generalScrollListEx_.ClearSelectedGeneralList();

        // Level and total exp come from the same reply values used in RecvGeneralGlowUpSuccess.
        this.selectedUnitInfo_.level_ = GlobalManager.Instance.networkGeneralGrowUpLevel_g;
        this.selectedUnitInfo_.totalExp_ = GlobalManager.Instance.networkGeneralGrowUpExp_g;

        // At level 1 all exp counts toward the current level. At higher levels, the total exp
        // needed to reach this level is subtracted; for example total 1,500 with 1,200 needed for
        // level 3 leaves 300.
        if (this.selectedUnitInfo_.level_ == 1)
        {
            this.selectedUnitInfo_.currentExp_ = this.selectedUnitInfo_.totalExp_;
        }
        else
        {
            this.selectedUnitInfo_.currentExp_ = this.selectedUnitInfo_.totalExp_ - GlobalManager.Instance.GetGeneralNeedTotalExp(this.selectedUnitInfo_.level_, this.selectedUnitInfo_.unitGrade_);
        }
        

        // The card is redrawn from the updated unit; the list refresh goes through
        // ShowGeneralList, which also rebinds the filter buttons.
        this.generalCardDeck_.SetCardUITextByDefalt(this.selectedUnitInfo_);


        // update general list
        this.Invoke("ShowGeneralList", 0.1f);




        // level update to unit
        int maxLevel = (this.selectedUnitInfo_.unitGrade_ * GeneralGrowUpUIControl.SORT_NAME);
        int nextNeedExp = 0;
        int currentExp = 0;

        // Same cap rule as in SetEnableUI: grade * 10, and at the cap the bar reads full.
        if (this.selectedUnitInfo_.level_ == maxLevel)
        {
            nextNeedExp = GlobalManager.Instance.GetGeneralNeedExp(this.selectedUnitInfo_.level_, this.selectedUnitInfo_.unitGrade_);
            currentExp = nextNeedExp;
        }
        else
        {
            nextNeedExp = GlobalManager.Instance.GetGeneralNeedExp(this.selectedUnitInfo_.level_ + 1, this.selectedUnitInfo_.unitGrade_);
            currentExp = this.selectedUnitInfo_.currentExp_;
        }


        // set level text
        this.stringBuilder_.Remove(0, stringBuilder_.Length);
        this.generalLevelInfoText_.text = stringBuilder_.AppendFormat("Lv.{0}(Max.{1}) {2} {3}/{4}", this.selectedUnitInfo_.level_, maxLevel, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_EXP), currentExp, nextNeedExp).ToString();

        // remain point
        this.stringBuilder_.Remove(0, stringBuilder_.Length);
        this.remainPointText_.text = stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_REMAIN_POINT), this.selectedUnitInfo_.levelRemainPoint_).ToString();


        // The field status for the grown unit is refreshed with its dbId_ so the game field
        // matches the new level.
        this.corpUIManager_.gameUIManager_.gameFieldManager_.statusManager_.SetMyGeneralUnitStatus(this.selectedUnitInfo_.dbId_, true, true);          // 게임필드 유닛 정보 업데이트

        // The notice waits 0.2 s, after the list refresh has been scheduled.
        this.Invoke("ShowResultPopup", 0.2f);
    }

    /// <summary>
    /// Shows the same-general or max-grade notice for types 1 and 2; type 0 shows nothing.
    /// </summary>
    private void ShowResultPopup()
    {
        if (this.resultPopupType_ == 1)
        {
            this.popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_NAME_10),
                GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GET_SAME_GENERAL_EFFECT),
                this.gameObject, true, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM),
                GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
                "OnConfirmButton", "OnCancelButton");
        }
        else if (this.resultPopupType_ == 2)
        {
            this.popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_NAME_10),
                GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GET_MAX_GRADE_GENERAL_EFFECT),
                this.gameObject, true, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM),
                GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
                "OnConfirmButton", "OnCancelButton");
        }
    }

    /// <summary>
    /// Called when the ability add UI closes; redraws the five ability values and the remaining
    /// points from selectedUnitInfo_, the unit that AbilityAddButton passed to that UI.
    /// </summary>
    public void OnCloseAbilityAddUI()
    {
        // ability text
        for (int i = 0; i < 5; i++)
        {
            this.stringBuilder_.Remove(0, stringBuilder_.Length);
            this.generalInfoText_[i].text = stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SORT_TONG + i), this.selectedUnitInfo_.totalAbility_[i]).ToString();
        }

        // remain point
        this.stringBuilder_.Remove(0, stringBuilder_.Length);
        this.remainPointText_.text = stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_REMAIN_POINT), this.selectedUnitInfo_.levelRemainPoint_).ToString();

    }







}
