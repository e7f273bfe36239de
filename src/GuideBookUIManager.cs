/*
 * Drives a four-entry guide book menu and the list behind each entry, with currentSelectedStep_ as
 * the single state: 0 is the slot menu, 1 the general list, 2 the equipment list, 3 the active
 * skill list and 4 the leader skill list. Slot buttons dismiss the current panels, change the step
 * and show the step's side bar through GuideUIShow. Timed Invoke calls then tween the list in,
 * refill it and reset its scroll view. DismissUI hides whatever belongs to the current step, so it
 * must run before the step changes. Back and Escape unwind to step 0 and, from there, to the main
 * menu.
 */
using UnityEngine;

public class GuideBookUIManager : MonoBehaviour
{
	public GameUIManager	gameUIManager_;
	public PopupControl		popuControl_;
	
	public GeneralScrollListManager	generalListManager_;
	public GeneralManageUIControl	generalManageControl_;
	public GeneralGuideInfoControl	generalGuideInfoControl_;
	public AlphaFadeControl			alphaControl_;
	public ItemManageScrollListManager	itemManageListManager_;
	public ScrollPopupControl		scrollPopupControl_;
	public ItemBuildUpUIControl		itemBuildUpUIControl_;
	public ActiveSkillInfoControl	activeSkillInfoControl_;
	public LeaderSkillInfoControl	leaderSkillInfoControl_;
	public LeaderSkillScrollListManager		leaderSkillListManager_;
	
	
	public GameObject[]		slotButtons_;
	public GameObject[]		sortButtons_;
	
	public GameObject		sideBackButtonObj2_;
	public GameObject		sideBackButtonObj4_;
	
	public UIPlayTween sideBarType1_;
	public UIPlayTween sideBarType2_;
	public UIPlayTween sideBarType4_;
	public UIPlayTween[] slotBar_;
	public UIPlayTween activeSkillInfo_;
	public UIPlayTween leaderSkillInfo_;
	public UIPlayTween itemListTween_;
	public UIPlayTween itemListBarTween_;
	public UIPlayTween leaderGuideListTween_;
	public UIPlayTween leaderGuideListBarTween_;
	public UIPlayTween generalListTween_;
	public UIPlayTween scrollBarTween_;
		
	public UILabel[]	slotBarName_;
	public UISprite[]	slotBarClearIcon_;
	public UISprite[]	slotBarLockIcon_;
	public UISprite[]	slotBarSortIcon_;
	public UILabel[] 	slotBarStaminaText_;
	public UILabel [] 	slotBarLevelCntText_;
	public UILabel []	slotBarSkilledText_;

	
	public 	UILabel		sideBarNameType1_;
	public 	UILabel		sideBarNameType2_;
	public 	UILabel[]	sortButtonText_;
	
	/// <summary>
	/// True once GuideUIShow has shown a step and false after DismissUI; Update handles Escape only
	/// while it is true, so a key press during a transition is ignored.
	/// </summary>
	private	bool		bEnabledUI_;
	
	/// <summary>
	/// Debounce for BackGuideButton: set on a press and cleared by EnableButton 0.5 seconds later,
	/// so repeated presses in that window do nothing.
	/// </summary>
	private bool		bDisableButton_;
	
	/// <summary>
	/// Current screen, 0 to 4; GuideUIShow and DismissUI both branch on it, and for any other value
	/// they only set or clear bEnabledUI_.
	/// </summary>
	public int			currentSelectedStep_;
	public long			selectedGeneralDbId_;
	/// <summary>
	/// Per-list sort choice, 0 to 4, kept across visits so reopening a list restores the last
	/// choice; each value indexes slotBarSortIcon_ in SortButtonChange and stays at the default 0
	/// until a sort button is pressed.
	/// </summary>
	private int			sortNation;
	private int			sortItem;
	private int			sortActiveSkill;
	
	void Awake()
	{
		bEnabledUI_			= false;
		bDisableButton_		= false;
		currentSelectedStep_ = 0;
	}
	
	void Start()
	{
	}
	
	void Update()
	{
		// Escape acts as the back button only while the guide is fully shown and no popup is open,
		// so it cannot close the guide behind a popup.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(bEnabledUI_ && !popuControl_.bShow_)
			{
				BackGuideButton(null);
			}
		}
	}
	
#region UI Open Part
	public void SetUIEnable(bool bEnable)
	{
		gameUIManager_.networkManager_.SetHandler(gameObject);
		
		bEnabledUI_ = true;
		
		// Slot button listeners are cleared before the handlers are added, so calling SetUIEnable
		// again does not attach each slot handler twice.
		for(int i = 0; i < 4 ; i ++)
		{
			UIEventListener.Get(slotButtons_[i]).onClick = null;
		}
		
		UIEventListener.Get(slotButtons_[0]).onClick += GuideButtonSlot1;
		UIEventListener.Get(slotButtons_[1]).onClick += GuideButtonSlot2;
		UIEventListener.Get(slotButtons_[2]).onClick += GuideButtonSlot3;
		UIEventListener.Get(slotButtons_[3]).onClick += GuideButtonSlot4;

		UIEventListener.Get(sortButtons_[0]).onClick += SortButtonSlot1;
		UIEventListener.Get(sortButtons_[1]).onClick += SortButtonSlot2;
		UIEventListener.Get(sortButtons_[2]).onClick += SortButtonSlot3;
		UIEventListener.Get(sortButtons_[3]).onClick += SortButtonSlot4;
		UIEventListener.Get(sortButtons_[4]).onClick += SortButtonSlot5;

		// Both back buttons share BackGuideButton, which decides from currentSelectedStep_ whether
		// to return to the slot menu or leave the guide.
		UIEventListener.Get(sideBackButtonObj2_).onClick = null;
		UIEventListener.Get(sideBackButtonObj2_).onClick += BackGuideButton;
		
		UIEventListener.Get(sideBackButtonObj4_).onClick = null;
		UIEventListener.Get(sideBackButtonObj4_).onClick += BackGuideButton;

		slotBarName_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GUIDE_GENERAL);
		slotBarName_[1].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GUIDE_EQUIP);
		slotBarName_[2].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GUIDE_STRATAGY);
		slotBarName_[3].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GUIDE_LEADER);
		
		// The guide shows only names on its slots, so the clear and lock icons are hidden and the
		// stamina, level and skill texts are emptied.
		for(int i = 0; i < 4 ; i ++)
		{
			slotBarClearIcon_[i].gameObject.SetActive(false);
			slotBarLockIcon_[i].gameObject.SetActive(false);
			slotBarStaminaText_[i].text = string.Empty;
			slotBarLevelCntText_[i].text = string.Empty;
			slotBarSkilledText_[i].text = string.Empty;
		}
		
		gameUIManager_.menuState_ 	= GameUIManager.MenuState.GuideBookMenu;
		
		sideBarNameType2_.text	= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GUIDE_BOOK);
		currentSelectedStep_ 	= 0;
		GlobalManager.Instance.SortGeneralTableListByGrade();
		GuideUIShow(currentSelectedStep_);
	}
	
	/// <summary>
	/// Shows the side bar and notice text for a step after DismissUI has hidden the current panels;
	/// the list itself comes later from the Invoke in each slot handler. Steps 1 to 3 share one
	/// sort bar and only relabel its buttons.
	/// </summary>
	void GuideUIShow(int State)
	{
		if(State == 0)
		{
			sideBarNameType2_.text	= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GUIDE_BOOK);
			DismissUI();
			sideBarType2_.Play(true);
			
			// Both notice labels receive the same help text, here and in every other step.
			gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_32);
			gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_32);
			for(int i = 0 ; i < 4 ; i ++)
			{
				slotBar_[i].Play(true);
			}	
		}
		else if(State == 1)
		{
			// Labels come from five consecutive text ids starting at TEXT_SHORT_NATION_W, so that
			// run of ids must stay contiguous; the fifth sort button is shown here and hidden for
			// steps 2 and 3.
			for(int i = 0; i < 5; i ++)
			{
				sortButtonText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHORT_NATION_W + i);
			}
			
			sortButtons_[4].SetActive(true);
			
			gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_33);
			gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_33);
			DismissUI();
			sideBarType4_.Play(true);
		}
		else if(State == 2)
		{
			for(int i = 0; i < 5 ; i ++)
			{
				sortButtonText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ITEM_GUIDE_1 + i);
			}
			
			sortButtons_[4].SetActive(false);
			
			gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_34);
			gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_34);
			DismissUI();
			sideBarType4_.Play(true);
		}
		else if(State == 3)
		{
			// Only four labels are set for the active skill list, matching the four sort handlers
			// that have a step 3 branch.
			for(int i = 0; i < 4 ; i ++)
			{
				sortButtonText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GUIDE_ACTIVE_SCALE_1 + i);
			}
			
			sortButtons_[4].SetActive(false);
			DismissUI();
			
			gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_35);
			gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_35);
			sideBarType4_.Play(true);
		}
		else if(State == 4)
		{
			sideBarNameType2_.text	= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GUIDE_LEADER);
			DismissUI();

			gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_36);
			gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_36);
			// Delayed 0.3 seconds so the show tween starts after the hide tween DismissUI just
			// played on the same side bar.
			Invoke("ShowSideBarType2", 0.3f);
		}
		
		bEnabledUI_ = true;
	}
	
	void ShowSideBarType2()
	{
		sideBarType2_.Play(true);
	}
#endregion
	
#region UI Callback Part
	/// <summary>
	/// Order matters: DismissUI runs while the step is still the old one so it hides that step's
	/// panels, then the step changes and GuideUIShow shows the new side bar, and the list follows
	/// 0.3 seconds later. SortButtonChange restores the highlight of the remembered nation sort.
	/// </summary>
	public void GuideButtonSlot1(GameObject button)
	{
		alphaControl_.FadeOn();
		DismissUI();
		SortButtonChange(sortNation);
		currentSelectedStep_ = 1;
		
		Debug.Log("GuideButtonSlot1");

		GuideUIShow(currentSelectedStep_);

		Invoke("ShowGeneralList", 0.3f);
		
		// Empties the string builder shared through GameUIManager.
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
	}
	
	public void GuideButtonSlot2(GameObject button)
	{
		alphaControl_.FadeOn();
		DismissUI();
		SortButtonChange(sortItem);
		currentSelectedStep_ = 2;
		GuideUIShow(currentSelectedStep_);
		Invoke("ShowItemList", 0.3f);
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
	}
	
	public void GuideButtonSlot3(GameObject button)
	{
		DismissUI();
		currentSelectedStep_ = 3;
		GuideUIShow(currentSelectedStep_);
		Invoke("ShowActiveSkillList", 0.3f);
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
	}
	
	/// <summary>
	/// The leader skill list has no sort, so only the step and the list change.
	/// </summary>
	public void GuideButtonSlot4(GameObject button)
	{
		DismissUI();
		currentSelectedStep_ = 4;
		GuideUIShow(currentSelectedStep_);
		Invoke("ShowLeaderSkillList", 0.3f);
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
	}
	
	/// <summary>
	/// Highlights one of the five sort icons by setting every icon to the unselected sprite and
	/// then the chosen one to the selected sprite. For Sort 2, icons 0, 1, 3 and 4 show
	/// button_empty_n and icon 2 shows button_empty. Sort must be a valid index into
	/// slotBarSortIcon_ or the access throws.
	/// </summary>
	public void SortButtonChange(int Sort)
	{
		for(int i = 0;  i < 5; i ++)
		{
			slotBarSortIcon_[i].spriteName = "button_empty_n";
		}
		slotBarSortIcon_[Sort].spriteName = "button_empty";
	}
	
	/// <summary>
	/// Each sort handler picks the sort variable of the current step and returns early when that
	/// sort is already active, so the list is not rebuilt. Otherwise it stores the new value, moves
	/// the highlight and rebuilds the list after a short delay. In steps 0 and 4 only the fade
	/// runs.
	/// </summary>
	public void SortButtonSlot1(GameObject button)
	{
		alphaControl_.FadeOn();
		if(currentSelectedStep_ == 1)
		{
			if(sortNation == 0)
			{
				return;
			}		
			sortNation	= 0;
			SortButtonChange(sortNation);
			
			Invoke("ShowGeneralList", 0.1f);
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		}
		else if(currentSelectedStep_ == 2)
		{
			if(sortItem == 0)
			{
				return;
			}			
			sortItem	= 0;
			SortButtonChange(sortItem);
			Invoke("ShowItemList", 0.1f);
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		}
		else if(currentSelectedStep_ == 3)
		{
			if(sortActiveSkill == 0)
			{
				return;
			}
			
			sortActiveSkill = 0;
			SortButtonChange(sortActiveSkill);
			Invoke("ShowActiveSkillList", 0.1f);
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		}
	}
	
	public void SortButtonSlot2(GameObject button)
	{
		alphaControl_.FadeOn();
		if(currentSelectedStep_ == 1)
		{
			if(sortNation == 1)
			{
				return;
			}			
			sortNation	= 1;
			SortButtonChange(sortNation);
			Invoke("ShowGeneralList", 0.1f);
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		}
		else if(currentSelectedStep_ == 2)
		{
			if(sortItem == 1)
			{
				return;
			}			
			sortItem	= 1;
			SortButtonChange(sortItem);
			Invoke("ShowItemList", 0.1f);
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		}
		else if(currentSelectedStep_ == 3)
		{
			if(sortActiveSkill == 1)
			{
				return;
			}

			sortActiveSkill = 1;
			SortButtonChange(sortActiveSkill);
			Invoke("ShowActiveSkillList", 0.1f);
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		}
	}
	
	public void SortButtonSlot3(GameObject button)
	{
		alphaControl_.FadeOn();
		if(currentSelectedStep_ == 1)
		{
			if(sortNation == 2)
			{
				return;
			}
			sortNation	= 2;
			SortButtonChange(sortNation);
			Invoke("ShowGeneralList", 0.1f);
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		}
		else if(currentSelectedStep_ == 2)
		{
			if(sortItem == 2)
			{
				return;
			}
			sortItem	= 2;
			SortButtonChange(sortItem);
			// The item list waits 0.3 seconds for sorts 2 to 4 and 0.1 seconds for sorts 0 and 1.
			Invoke("ShowItemList", 0.3f);
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		}
		else if(currentSelectedStep_ == 3)
		{
			if(sortActiveSkill == 2)
			{
				return;
			}

			sortActiveSkill = 2;
			SortButtonChange(sortActiveSkill);
			Invoke("ShowActiveSkillList", 0.1f);
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		}
	}
	
	public void SortButtonSlot4(GameObject button)
	{
		alphaControl_.FadeOn();
		if(currentSelectedStep_ == 1)
		{
			if(sortNation == 3)
			{
				return;
			}			
			sortNation	= 3;
			SortButtonChange(sortNation);
			Invoke("ShowGeneralList", 0.1f);
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		}
		else if(currentSelectedStep_ == 2)
		{
			if(sortItem == 3)
			{
				return;
			}
			sortItem	= 3;
			SortButtonChange(sortItem);
			Invoke("ShowItemList", 0.3f);
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		}
		else if(currentSelectedStep_ == 3)
		{
			if(sortActiveSkill == 3)
			{
				return;
			}

			sortActiveSkill = 3;
			SortButtonChange(sortActiveSkill);
			Invoke("ShowActiveSkillList", 0.1f);
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		}
	}
	
	/// <summary>
	/// No step 3 branch here; GuideUIShow labels only four sort buttons for that list.
	/// </summary>
	public void SortButtonSlot5(GameObject button)
	{
		alphaControl_.FadeOn();
		if(currentSelectedStep_ == 1)
		{
			if(sortNation == 4)
			{
				return;
			}
			sortNation	= 4;
			SortButtonChange(sortNation);
			
			Invoke("ShowGeneralList", 0.1f);
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		}
		else if(currentSelectedStep_ == 2)
		{
			if(sortItem == 4)
			{
				return;
			}
			sortItem	= 4;
			SortButtonChange(sortItem);
			Invoke("ShowItemList", 0.3f);
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		}
	}
	
	/// <summary>
	/// From a list step it hides that step's panels, returns to step 0 and re-shows the slot menu
	/// through EnableSlot after 0.3 seconds. From step 0 it leaves the guide through
	/// GameUIManager.MenuButtonMain. Presses within 0.5 seconds of the previous one are ignored.
	/// </summary>
	public void BackGuideButton(GameObject button)
	{	
		if(bDisableButton_)
		{	
			return;
		}

		bDisableButton_	= true;
		DismissUI();

		Invoke("EnableButton", 0.5f);
		if(currentSelectedStep_ != 0)
		{
			currentSelectedStep_	= 0;
			Invoke("EnableSlot", 0.3f);
		}
		else if(currentSelectedStep_ == 0)
		{
			gameUIManager_.bDisableButton_	= false;
			gameUIManager_.MenuButtonMain(null);
		}
	}
	
	
	/// <summary>
	/// Runs 0.3 seconds after BackGuideButton and rebuilds the slot menu only if the step is still
	/// 0, so a slot picked during the delay is not covered by the menu.
	/// </summary>
	void EnableSlot()
	{
		if(currentSelectedStep_ == 0)
		{
			slotBarName_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GUIDE_GENERAL);
			slotBarName_[1].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GUIDE_EQUIP);
			slotBarName_[2].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GUIDE_STRATAGY);
			slotBarName_[3].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GUIDE_LEADER);
			sideBarNameType2_.text	= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GUIDE_BOOK);
			for(int i = 0; i < 4 ; i ++)
			{
				slotBarStaminaText_[i].text = string.Empty;
				slotBarLevelCntText_[i].text = string.Empty;
				slotBarSkilledText_[i].text = string.Empty;
			}	
			
			sideBarType2_.Play(true);
			
			for(int i = 0 ; i < 4; i ++)
			{
				slotBar_[i].Play(true);
			}
		}
		else if(currentSelectedStep_ == 1)
		{
			
		}
	}

	public void OnGeneralPressGeneralDbId(long generalDbId)
	{
		Debug.Log("OnGeneralPressGeneralDbId");
	}
	
	/// <summary>
	/// The id arrives as a long and is cast to int, which keeps only its low 32 bits.
	/// </summary>
	public void OnGeneralClickGeneralDbId(long generalDbId)
	{
		generalGuideInfoControl_.ShowGeneralFullInfoGuideUI((int)generalDbId);
	}

	/// <summary>
	/// Steps 3 and 4 share one skill list. setSkillFlag_, set when the list was filled, opens the
	/// active skill panel for step 3 and the leader skill panel for step 4.
	/// </summary>
	public void OnSelectListLeaderDbId(long idInfo)
	{
		Debug.Log(idInfo);
		if(leaderSkillListManager_.setSkillFlag_)
		{
			activeSkillInfoControl_.SetLeaderSkillIntro(idInfo);
			activeSkillInfo_.Play(true);
		}
		else
		{
			leaderSkillInfoControl_.SetLeaderSkillIntro(idInfo);
			leaderSkillInfo_.Play(true);
		}
		
		return;
	}
	
    /// <summary>
    /// First of a three-stage chain, with each stage 0.1 seconds apart: tween the list in, refill
    /// it for the current sortItem, then reset its scroll view and show its bar. The general and
    /// skill lists follow the same pattern.
    /// </summary>
    public void ShowItemList()
    {
		itemListTween_.Play(true);
		Invoke("WaitShowItemList", 0.1f);        	
    }
	
	void ResetItemScrollUI()
	{
		itemManageListManager_.ResetUI();
		itemListBarTween_.Play(true);
	}
	
	void WaitShowItemList()
	{	
		itemManageListManager_.SetReceiver(gameObject, 0 );
		itemManageListManager_.RemoveItem();
		itemManageListManager_.AddEquipGuideItem(sortItem);
		Invoke("ResetItemScrollUI", 0.1f);	
	}
	
    public void ShowGeneralList()
    {
		generalListTween_.Play(true);		
		Invoke("WaitShowGeneralList", 0.1f);        	
    }
	
	void WaitShowGeneralList()
	{
		generalListManager_.SetReceiver(gameObject);
		generalListManager_.SetUseState(3, -1, 1, true);
		generalListManager_.RemoveItem();
		generalListManager_.AddGeneralGuideBook(sortNation);
		Invoke("ResetGeneralScrollUI", 0.1f);	
	}
	
	void ResetGeneralScrollUI()
	{
		generalListManager_.ResetGeneralScrollUI();
		scrollBarTween_.Play(true);
	}
	
	/// <summary>
	/// The skill lists wait 0.3 seconds rather than 0.1 before refilling; both share
	/// leaderGuideListTween_ and leaderSkillListManager_.
	/// </summary>
	public void ShowActiveSkillList()
	{
		leaderGuideListTween_.Play(true);		
		Invoke("WaitShowActiveSkillList", 0.3f);
	}
	
	public void ShowLeaderSkillList()
	{
		leaderGuideListTween_.Play(true);		
		Invoke("WaitShowLeaderSkillList", 0.3f);
	}
		
	/// <summary>
	/// setSkillFlag_ is set before the items are added; OnSelectListLeaderDbId reads it later to
	/// choose which info panel to open.
	/// </summary>
	void WaitShowActiveSkillList()
	{
		leaderSkillListManager_.setSkillFlag_ = true;
		leaderSkillListManager_.RemoveItem();
		leaderSkillListManager_.AddActiveSkillGuideItem(sortActiveSkill);
		Invoke("ResetLeaderSkillScrollUI", 0.1f);					
	}
	
	void WaitShowLeaderSkillList()
	{
		leaderSkillListManager_.setSkillFlag_ = false;
		leaderSkillListManager_.RemoveItem();
		leaderSkillListManager_.AddLeaderSkillGuideItem();
		Invoke("ResetLeaderSkillScrollUI", 0.1f);		
	}
	
	void ResetLeaderSkillScrollUI()
	{
		leaderSkillListManager_.ResetUI();
		leaderGuideListBarTween_.Play(true);
	}
#endregion
	
	void EnableButton()
	{
		bDisableButton_	= false;
	}
	
	
	/// <summary>
	/// Plays the hide tweens for whatever the current step shows and clears bEnabledUI_. It reads
	/// currentSelectedStep_, so callers must call it before changing the step; called after the
	/// change, it would hide the wrong panels.
	/// </summary>
	public void DismissUI()
	{
		bEnabledUI_		= false;
		
		if(currentSelectedStep_ == 0)
		{
			sideBarType2_.Play(false);
			
			for(int i = 0; i < 4 ; i ++)
			{
				slotBar_[i].Play(false);
			}	
		}
		else if(currentSelectedStep_ == 1)
		{
			sideBarType4_.Play(false);
			
			generalListTween_.Play(false);
			scrollBarTween_.Play(false);
		}
		else if(currentSelectedStep_ == 2)
		{
			sideBarType4_.Play(false);
			itemListTween_.Play(false);
			itemListBarTween_.Play(false);
		}
		else if(currentSelectedStep_ == 3)
		{
			sideBarType4_.Play(false);
			leaderGuideListTween_.Play(false);
			leaderGuideListBarTween_.Play(false);
		}
		else if(currentSelectedStep_ == 4)
		{
			sideBarType2_.Play(false);
			leaderGuideListTween_.Play(false);
			leaderGuideListBarTween_.Play(false);
		}
	}
	
	void FadeOff()
	{
		alphaControl_.FadeOff();
	}
	
	void ShowMainUI()
	{
	}
}
