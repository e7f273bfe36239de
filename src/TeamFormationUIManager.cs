/*
 * Runs the team-formation screen. It shows the four general cards of the selected team, the leader
 * skill of the general in position 0, and the summed unit cost against the avatar's cost limit.
 * From this screen the player can switch teams, pick a general for a position from a sortable
 * list, or clear a position. Each edit is sent to the server through the network manager, with
 * this object registered as the handler; the matching Recv method then updates the shared avatar
 * data in GlobalManager and redraws the cards. Screen changes are chained with Invoke delays so
 * that the hide and show tweens do not overlap, and bShowGeneralList_ decides which of the two
 * modes the Back and side buttons act on.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamFormationUIManager : MonoBehaviour 
{
	/// <summary>
	/// Supplies the network manager, the shared StringBuilder, the menu state and the status
	/// manager that this class uses.
	/// </summary>
	public GameUIManager gameUIManager_;
	
	/// <summary>
	/// Receives a clicked general together with the team total cost and the cost of the general at
	/// the chosen position (see OnGeneralClickGeneralDbId).
	/// </summary>
	public GeneralSimpleInfoConfirmControl generalSimpleInfoControl_;
	/// <summary>
	/// Owned-general list; this object is set as its receiver, and the list is emptied and refilled
	/// whenever the sort changes or the list is opened.
	/// </summary>
	public GeneralScrollListManager generalListManager_;
	public ScrollPopupControl scrollPopupControl_;
	public PopupControl popupControl_;
	
    /// <summary>
    /// Only element 0 is drawn in this class; each element has four card positions addressed by
    /// index 0 to 3.
    /// </summary>
    public TeamFormationSlotControl[] teamFormationSlots_;
	public TeamSelectControl teamSelectControl_;
	
    public GameObject teamFormationUI_;
    /// <summary>
    /// One label per team slot; currentSelectedImage_ is moved to the label of the selected team as
    /// a marker.
    /// </summary>
    public UILabel[] teamFormationScrollIndex_;
    public UISprite currentSelectedImage_;
	
	/// <summary>
	/// Formation panel tween, played forward to bring the panel in and in reverse to take it out,
	/// as the other UIPlayTween fields are.
	/// </summary>
	public UIPlayTween teamFormaionUITween_;
	public UIPlayTween popupList_;
    public UIPlayTween leftSideTween_;
    public UIPlayTween sideButtonTween_;
	public UIPlayTween generalListTween_;
	public UIPlayTween scrollBarTween_;
	
	public GameObject leftSideButton_;
	public GameObject sideButtonObj_;
    public UILabel leftSideText_;
	public UILabel sideButtonName_;
	public UILabel teamLeaderSkillNameText_;
	public UILabel teamLeaderSkillDescText_;
	public UILabel costInfoText_;
    public int prveSelectTeamSlot_;
	/// <summary>
	/// Zero-based index into teamFormations_; it is sent to the server as one-based, so index 0
	/// goes out as 1.
	/// </summary>
	public int currentSelectTeamSlot_;
	/// <summary>
	/// Position 0 to 3 within the team; position 0 is the leader whose skill is shown. It is also
	/// sent one-based.
	/// </summary>
	public int currentSelectTeamGeneralSlot_;
    /// <summary>
    /// Set by OnChangeGeneral; SetFormationGeneral ignores picks while this is false.
    /// </summary>
    public bool bSelectedTeamGeneralSlot_;
	/// <summary>
	/// General picked for placement, or the general being removed when clearing; 0 means nothing
	/// picked. RecvGeneralDepolySuccess reads it to update data and the card.
	/// </summary>
	public long currentSelectedGeneralDbId_;
    /// <summary>
    /// General that held the position when the deploy request was sent; on success its team marks
    /// are cleared.
    /// </summary>
    public long oldSelectedGeneralDbId_;
	public long currentSelectedTeamSlotGeneralDbId_;
	public int currentSort_;
	/// <summary>
	/// Gates Escape in Update. It becomes true only when the show tweens start and false as soon as
	/// the screen is dismissed.
	/// </summary>
	private bool bEnabledUI_;
	private bool firstLoadGeneralList_;
    /// <summary>
    /// True while the general list is on screen. It switches the behaviour of SideButton,
    /// BackButton and DismissUI.
    /// </summary>
    private bool bShowGeneralList_;
    /// <summary>
    /// Debounce for Escape; EnableButton clears it 0.3 seconds after a press.
    /// </summary>
    private bool bDisableButton_;
    public long selectedGeneralDbId_;
    /// <summary>
    /// True between OnDisableGeneral and the server reply, marking the pending deploy as a removal.
    /// While it is set, SetFormationGeneral skips its cost check.
    /// </summary>
    private bool bDisableGeneral_;
	
	/// <summary>
	/// Sum of teamCost_, passed to the info control as the current team cost.
	/// </summary>
	public int currentCost_;
	
	private Vector3[] teamSlotPosition_ = new Vector3 [5];
	private Vector2[] teamSlotOffsetPosition_ = new Vector2 [5];
    
    /// <summary>
    /// Cost of the general in each of the four positions, 0 for an empty position. It is recomputed
    /// when a team is drawn and patched by RecvGeneralDepolySuccess.
    /// </summary>
    private int[] teamCost_ = new int[4];
	
	/// <summary>
	/// Each value equals the item index in the sort popup and the offset from TEXT_NEW_SORT_1 of
	/// its label, so the popup order is grade, max grade, last, nation, class and so on up to name
	/// at 10.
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
	/// Zero-based team index awaiting the server's reply to SendTeamSelect; RecvTeamSelectSuccess
	/// commits it.
	/// </summary>
	private int sendTeamSlot_;

    // Use this for initialization
    void Awake()
    {
        bDisableButton_ = false;
    }
    
    void Start () 
	{
		// The selected team comes from the shared avatar data; ShowTeamFormationUI reads it again
		// each time the screen opens.
		currentSelectTeamSlot_ = GlobalManager.Instance.myAvatarInfo_g.selectedTeamSlotIndex_;
        prveSelectTeamSlot_ = currentSelectTeamSlot_;
        currentSelectTeamGeneralSlot_ = 0;
        
		Debug.Log ( "-------------------------------------------------" );
		Debug.Log ( "currentSelectTeamSlot_ : " + currentSelectTeamSlot_ );
		Debug.Log ( "-------------------------------------------------" );
		
		currentSelectedGeneralDbId_ = 0;
        currentSelectedTeamSlotGeneralDbId_ = 0;
        bSelectedTeamGeneralSlot_ = false;
		bDisableGeneral_ = false;
        
		bEnabledUI_ = false;
		firstLoadGeneralList_ = true;
        bShowGeneralList_ = false;
		currentSort_ = 0;
		selectedGeneralDbId_ = 0;
		
		for (int i = 0; i < 5; i++)
		{
			teamSlotPosition_ [i].x = (float)i * -600f;
			teamSlotOffsetPosition_ [i].x = (float)i * 600f;
		}	
	}
	
	void Update()
	{
        // Escape acts as the Back button only while the screen is active and no popup is shown.
        if (Input.GetKeyDown(KeyCode.Escape) && bEnabledUI_ == true && popupControl_.bShow_ == false)
        {
            if (bDisableButton_ == true)
                return;

            // The flag is set before the delayed reset, so any further Escape within 0.3 seconds
            // returns early.
            bDisableButton_ = true;
            Invoke("EnableButton", 0.3f);
            BackButton(null);
        }
	}
    
    void EnableButton()
    {
        bDisableButton_ = false;
    }
	
	/// <summary>
	/// Activates the screen and resets the selection state. It registers this object for list and
	/// network callbacks and rebinds the two buttons. It then draws the selected team, totals its
	/// cost, and plays the tweens 0.3 seconds later through WaitShowTeamFormationUI; Escape is
	/// ignored until then because bEnabledUI_ is still false.
	/// </summary>
	public void ShowTeamFormationUI()
	{
        teamFormationUI_.SetActive(true);

		currentSelectTeamSlot_ = GlobalManager.Instance.myAvatarInfo_g.selectedTeamSlotIndex_;
        currentSelectTeamGeneralSlot_ = 0;
        
		currentSelectedGeneralDbId_ = 0;
        currentSelectedTeamSlotGeneralDbId_ = 0;
		bSelectedTeamGeneralSlot_ = false;
		bDisableGeneral_ = false;
        
        generalListManager_.SetReceiver(gameObject);
        
        gameUIManager_.bWorldBattleState_ = false;
        // Network replies such as RecvTeamSelectSuccess and RecvGeneralDepolySuccess are delivered
        // to this object only while it is the handler.
        gameUIManager_.networkManager_.SetHandler(gameObject);
        gameUIManager_.menuState_ = GameUIManager.MenuState.TeamFormationUI;
        leftSideText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_FORMATION);
        
        // Clearing onClick before adding keeps exactly one handler, however many times the screen
        // is reopened.
        UIEventListener.Get(leftSideButton_).onClick = null;
        UIEventListener.Get(leftSideButton_).onClick += BackButton;
        
        UIEventListener.Get(sideButtonObj_).onClick = null;
        UIEventListener.Get(sideButtonObj_).onClick += SideButton;
        
        // The loop runs only for k = 0. If the avatar has at least one team slot, the four cards
        // are reset to card backs with their off buttons disabled; otherwise itemType2_ is shown
        // in place of the cards.
        for (int k = 0; k < 1; k++)
        {
            if (k < GlobalManager.Instance.myAvatarInfo_g.teamSlotCnt_)
            {
                for (int i = 0; i < 4; i++)
                {
                    teamFormationSlots_[k].itemType1_[i].SetActive(true);
                    teamFormationSlots_[k].cardDeck_[i].SetCardImage ("CardBackImage", 0);
                    teamFormationSlots_[k].cardDeck_[i].SetCardUITextByNameAndLevelBuildup(null, false, GlobalManager.Instance.myAvatarInfo_g.nation_, 0);
                    teamFormationSlots_[k].EnableTeamOffButton (false, i);
                }
                teamFormationSlots_[k].itemType2_.SetActive(false);
            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    teamFormationSlots_[k].itemType1_[i].SetActive(false);
                }
                teamFormationSlots_[k].itemType2_.SetActive(true);
            }
        }
        
		currentSort_ = 0;
		sideButtonName_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_SELECT_CHANGE);
		
		// Fills the cards from the selected team. A position without a UnitInfo keeps the card
		// back from the loop above and gets cost 0.
		for (int j = 0; j < 1; j++)
		{
            for (int k = 0; k < 4; k++)
            {
                long generalDbId_ = GlobalManager.Instance.myAvatarInfo_g.teamFormations_[currentSelectTeamSlot_].generalDbIds_[k];
                
                // Only positive ids are pushed to the status manager; 0 marks an empty position.
                if (generalDbId_ > 0)
                {
                    gameUIManager_.gameFieldManager_.statusManager_.SetMyGeneralUnitStatus (generalDbId_, true, true);
                }
                
                UnitInfo unitInfo = GlobalManager.Instance.GetGeneralUnitInfo(generalDbId_);
                
                if (unitInfo != null)
                {
                    teamFormationSlots_[j].itemType1_[k].SetActive(true);
                    teamFormationSlots_[j].cardDeck_[k].SetCardImage (GlobalManager.Instance.GetGeneralResourceName (unitInfo.id_), unitInfo.unitMaxGrade_);
                    teamFormationSlots_[j].cardDeck_[k].SetCardUITextByNameAndLevelBuildup(unitInfo, false, GlobalManager.Instance.myAvatarInfo_g.nation_, 0 );
                    teamFormationSlots_[j].slotGeneralDbIds_[k] = unitInfo.dbId_;
                    
                    // Position 0 never gets an off button, so from this screen the leader can be
                    // replaced but not removed.
                    if (k > 0)
                    {
                        teamFormationSlots_[j].EnableTeamOffButton (true, k);
                    }
                    
                    // The leader skill label is built from the position 0 general as name plus "
                    // Lv." plus its level, for example "Name Lv.3".
                    if (k == 0 && unitInfo != null)
                    {
                        int id = GlobalManager.Instance.GetGeneralLeaderSkillId (unitInfo.id_);
                        LeaderSkillInfo leaderSkillInfo = GlobalManager.Instance.GetLeaderSkillInfo (id);
                        if (leaderSkillInfo != null)
                        {
                            teamLeaderSkillNameText_.text = leaderSkillInfo.name_ + " Lv." + GlobalManager.Instance.GetGeneralUnitLeaderSkillLevel(generalDbId_);
                            teamLeaderSkillDescText_.text = leaderSkillInfo.desc_;
                        }
                    }
                    
                    if (unitInfo != null)
                    {
                        teamCost_[k] = unitInfo.cost_;
                    }
                    else
                    {
                        teamCost_[k] = 0;
                    }
                }
                else
                {
                    teamCost_[k] = 0;
                }
                
            }
        }
        
                // Example: position costs 5, 3, 0 and 4 give 12; with an avatar cost_ of 20 the
                // label reads "<cost text> 12/20".
                int maxCost = 0;
                for (int i = 0; i < 4; i++)
                {
                    maxCost += teamCost_[i];
                }
        
                currentCost_ = maxCost;
                
                // The StringBuilder is shared through gameUIManager_, so it is emptied before each
                // reuse.
                gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
                costInfoText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}/{2}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_UNIT_COST), maxCost, GlobalManager.Instance.myAvatarInfo_g.cost_).ToString();
		
        currentSelectedImage_.gameObject.transform.position = teamFormationScrollIndex_[currentSelectTeamSlot_].gameObject.transform.position;
        
        Invoke("WaitShowTeamFormationUI", 0.3f);
	}
    
    /// <summary>
    /// Runs 0.3 seconds after ShowTeamFormationUI; only from here on does Escape work.
    /// </summary>
    void WaitShowTeamFormationUI()
    {
        bEnabledUI_ = true;   
        teamFormaionUITween_.Play (true);
        leftSideTween_.Play(true);
        sideButtonTween_.Play(true);
    }
	
	/// <summary>
	/// Hides the side label and side button, then hides either the general list or the formation
	/// panel, depending on which one is showing. It leaves bShowGeneralList_ unchanged so that the
	/// caller can branch on it.
	/// </summary>
	public void DismissUI()
	{
		bEnabledUI_ = false;
        leftSideTween_.Play(false);
        sideButtonTween_.Play(false);
        
        if (bShowGeneralList_ == true)
        {
            generalListTween_.Play(false);
            scrollBarTween_.Play(false);
        }
        else
        {
            teamFormaionUITween_.Play (false);   
        }
	}
	
	/// <summary>
	/// From the general list, this returns to the formation panel after 0.5 seconds. From the
	/// formation panel, it goes back to the main menu after 0.5 seconds. The delay lets the hide
	/// tweens started by DismissUI play first.
	/// </summary>
	public void BackButton(GameObject button)
	{
	    DismissUI();
        
        if (bShowGeneralList_ == true)
        {
            bShowGeneralList_ = false;
            Invoke("ReturnTeamFormationUI", 0.5f);
        }
        else
        {
		    bEnabledUI_ = false;
	        Invoke("ShowMainUI", 0.5f);
        }
	}
    
    /// <summary>
    /// Puts the screen back into formation mode. leftSideText_ is restored because ShowGeneralList
    /// overwrote it with the cost total, and the side button goes back to opening the team
    /// selector.
    /// </summary>
    void ReturnTeamFormationUI ()
    {
        bEnabledUI_ = true;
        leftSideText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_FORMATION);
        sideButtonName_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_SELECT_CHANGE);
        
        UIEventListener.Get(sideButtonObj_).onClick = null;
        UIEventListener.Get(sideButtonObj_).onClick += SideButton;
        
        bShowGeneralList_ = false;
        
        leftSideTween_.Play(true);
        sideButtonTween_.Play(true);
        teamFormaionUITween_.Play (true);
    }
    
	/// <summary>
	/// Hands control back to GameUIManager and sets its menu state to the main menu.
	/// </summary>
	void ShowMainUI ()
	{
		gameUIManager_.menuState_ = GameUIManager.MenuState.MainMenu;
        gameUIManager_.ShowMainUI();
	}

    /// <summary>
    /// Called by the sort popup with the chosen item index, which is a SORT_ value. The popup is
    /// always closed; if that sort is already active, nothing else happens. Otherwise the list is
    /// cleared, sorted, refilled and relabelled, and its scroll view is reset after 0.1 seconds.
    /// </summary>
    public void OnSelectSlot(int slotIndex)
    {
        scrollPopupControl_.OnClosePopup(null);
        
        if (currentSort_ == slotIndex)
        {
            return;
        }
        
        generalListManager_.RemoveItem();
        
        currentSort_ = slotIndex;
        // Every sort first orders by name and then by the chosen key. For SORT_NAME the empty
        // branch leaves the name order in place.
        GlobalManager.Instance.SortGeneralListByName(true);
        
        if (currentSort_ == SORT_GRADE)
        {
            GlobalManager.Instance.SortGeneralListByGrade(true);
        }
		else if (currentSort_ == SORT_MAX_GRADE)
		{
			GlobalManager.Instance.SortGeneralListByMaxGrade(true);
		}
        else if (currentSort_ == SORT_NATION)
        {
            GlobalManager.Instance.SortGeneralListByNation(true);
        }
		else if (currentSort_ == SORT_CLASS)
		{
			GlobalManager.Instance.SortGeneralListByClass(true);
		}
		else if (currentSort_ == SORT_LEVEL)
		{
			GlobalManager.Instance.SortGeneralListByLevel(true);
		}
		else if (currentSort_ == SORT_TONG)
		{
			GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Leadership, true);
		}
		else if (currentSort_ == SORT_MU)
		{
			GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Force, true);
		}
		else if (currentSort_ == SORT_JI)
		{
			GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Intellect, true);
		}
        else if (currentSort_ == SORT_LAST)
        {
            GlobalManager.Instance.SortGeneralListByLast(true);
        }
		else if (currentSort_ == SORT_EXP)
		{
			GlobalManager.Instance.SortGeneralListByGainExp(true);
		}
		else if (currentSort_ == SORT_NAME)
		{
			
		}
		
		generalListManager_.FirstAddGeneralItem(currentSort_);
		// The label id is offset by the sort index; for example, SORT_LEVEL (5) shows the text at
		// TEXT_NEW_SORT_1 + 5.
		sideButtonName_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEW_SORT_1 + currentSort_);
		
		Invoke("ResetGeneralScrollUI", 0.1f);
    }
    
    /// <summary>
    /// In list mode this opens the sort popup; in formation mode it opens the team selector with
    /// this object as the receiver, and the selector answers through OnTeamSelect.
    /// </summary>
    public void SideButton (GameObject button)
    {
        if (bShowGeneralList_ == true)
		{
			popupList_.Play(true);
			scrollPopupControl_.SetMessageReceiver (gameObject);
			scrollPopupControl_.SetPopupTitle (GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_SORT_TITLE));
			
			List<string> addItem_ = new List<string>();
			
			// The 11 entries are added in index order, so the index the popup returns to
			// OnSelectSlot equals the matching SORT_ constant.
			for (int i = 0; i < 11; i++)
			{
				string itemString_ = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEW_SORT_1 + i);
				addItem_.Add(itemString_);
				
			}
			
			scrollPopupControl_.AddPopupListItem (addItem_, "OnSelectSlot");
            
            // The popup's scroll position is reset after a 0.1 second delay rather than
            // immediately.
            Invoke("ResetPopupScrollPosition", 0.1f);
			
		}
		else
		{
			teamSelectControl_.SetTeamSelectUI(gameObject);
		}
    }
    
    /// <summary>
    /// Called with a zero-based team index. The server is asked to switch only when that team's
    /// position 0 holds a general with a known UnitInfo and the team is not the current one. In
    /// every other case the team's cards are only redrawn locally, and neither
    /// currentSelectTeamSlot_ nor selectedTeamSlotIndex_ changes.
    /// </summary>
    public void OnTeamSelect(int selectTeamSlotIndex)
    {
        Debug.Log ( "selectTeamSlotIndex : " + selectTeamSlotIndex );
        Debug.Log ( "currentSelectTeamSlot_ : " + currentSelectTeamSlot_ );
        // Stored before any checks; it is used only if a request is sent and acknowledged.
        sendTeamSlot_ = selectTeamSlotIndex;
        
        long generalDbId = GlobalManager.Instance.myAvatarInfo_g.teamFormations_[selectTeamSlotIndex].generalDbIds_[0];
        
        Debug.Log ( "generalDbId : " + generalDbId );
        
        if (generalDbId > 0)
        {
            UnitInfo unitInfo = GlobalManager.Instance.GetGeneralUnitInfo (generalDbId);
            if (unitInfo != null)
            {
                if (currentSelectTeamSlot_ == selectTeamSlotIndex)
                {
                    ResetGeneralSlotInfo(selectTeamSlotIndex);
                    return;
                }
                
                // The server takes one-based team numbers: index 0 is sent as 1.
                byte teamIndex_ = (byte) (selectTeamSlotIndex + 1);
                
                gameUIManager_.networkManager_.SetHandler (gameObject);
                gameUIManager_.networkManager_.SendTeamSelect(teamIndex_);
            }
            else
            {
                ResetGeneralSlotInfo(selectTeamSlotIndex);
            }
        }
        else
        {
            ResetGeneralSlotInfo(selectTeamSlotIndex);
        }
    }
    
    /// <summary>
    /// The server accepted SendTeamSelect, so the requested team becomes the selected one both in
    /// the shared avatar data and here, and is then redrawn.
    /// </summary>
    public void RecvTeamSelectSuccess()
    {
        GlobalManager.Instance.myAvatarInfo_g.selectedTeamSlotIndex_ = sendTeamSlot_;
        currentSelectTeamSlot_ = sendTeamSlot_;
        ResetGeneralSlotInfo (currentSelectTeamSlot_);
    }
    
    /// <summary>
    /// Draws the four positions of the given team into card set 0, clearing the leader skill text
    /// first so that a team without a known leader shows it blank. It then recomputes teamCost_ and
    /// currentCost_, refreshes the cost label and moves the marker to the team's label.
    /// </summary>
    private void ResetGeneralSlotInfo(int teamSlot)
    {
		teamLeaderSkillNameText_.text = string.Empty;
        teamLeaderSkillDescText_.text = string.Empty;
        
        for (int i = 0; i < 4; i++)
        {
            long generalDbId_ = GlobalManager.Instance.myAvatarInfo_g.teamFormations_[teamSlot].generalDbIds_[i];
            
            UnitInfo unitInfo = GlobalManager.Instance.GetGeneralUnitInfo(generalDbId_);
            
            if (unitInfo != null)
            {
                teamFormationSlots_[0].itemType1_[i].SetActive(true);
                teamFormationSlots_[0].cardDeck_[i].SetCardImage (GlobalManager.Instance.GetGeneralResourceName (unitInfo.id_), unitInfo.unitMaxGrade_);
                teamFormationSlots_[0].cardDeck_[i].SetCardUITextByNameAndLevelBuildup(unitInfo, false, GlobalManager.Instance.myAvatarInfo_g.nation_, 0 );
                teamFormationSlots_[0].slotGeneralDbIds_[i] = unitInfo.dbId_;
                
                if (i > 0)
                {
                    teamFormationSlots_[0].EnableTeamOffButton (true, i);
                }
                
                if (i == 0 && unitInfo != null)
                {
                    int id = GlobalManager.Instance.GetGeneralLeaderSkillId (unitInfo.id_);
                    LeaderSkillInfo leaderSkillInfo = GlobalManager.Instance.GetLeaderSkillInfo (id);
                    if (leaderSkillInfo != null)
                    {
                        teamLeaderSkillNameText_.text = leaderSkillInfo.name_ + " Lv." + GlobalManager.Instance.GetGeneralUnitLeaderSkillLevel(generalDbId_);
                        teamLeaderSkillDescText_.text = leaderSkillInfo.desc_;
                    }
                }
                
                if (unitInfo != null)
                {
                    teamCost_[i] = unitInfo.cost_;
                }
                else
                {
                    teamCost_[i] = 0;
                }
            }
            else
            {
                // Empty or unknown position: card back, stored id 0, off button disabled, and cost
                // 0 toward the total.
                teamCost_[i] = 0;
                teamFormationSlots_[0].slotGeneralDbIds_[i] = 0;
                teamFormationSlots_[0].itemType1_[i].SetActive(true);
                teamFormationSlots_[0].cardDeck_[i].SetCardImage ("CardBackImage", 0);
                teamFormationSlots_[0].cardDeck_[i].SetCardUITextByNameAndLevelBuildup(null, false, GlobalManager.Instance.myAvatarInfo_g.nation_, 0);
                teamFormationSlots_[0].EnableTeamOffButton (false, i);
            }
        
        }
                
                int maxCost = 0;
                for (int i = 0; i < 4; i++)
                {
                    maxCost += teamCost_[i];
                }
        
                currentCost_ = maxCost;
                
                gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
                costInfoText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}/{2}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_UNIT_COST), maxCost, GlobalManager.Instance.myAvatarInfo_g.cost_).ToString();
		
        currentSelectedImage_.gameObject.transform.position = teamFormationScrollIndex_[teamSlot].gameObject.transform.position;
    }
	
	/// <summary>
	/// Opens the info panel for a clicked general, passing the team total and the cost of the
	/// general now at the chosen position (0 if it is empty). Example: a total of 12 with a cost 4
	/// general at that position passes 12 and 4.
	/// </summary>
	public void OnGeneralClickGeneralDbId(long generalDbId)
	{
		int maxCost = 0;
		
		UnitInfo unitInfo = GlobalManager.Instance.GetGeneralUnitInfo (GlobalManager.Instance.myAvatarInfo_g.teamFormations_[currentSelectTeamSlot_].generalDbIds_ [currentSelectTeamGeneralSlot_]);
		
		if (unitInfo != null)
		{
			maxCost = unitInfo.cost_;
		}
		
		generalSimpleInfoControl_.SetGeneralSimpleInfo (generalDbId, currentCost_, maxCost, gameObject, 0);
	}
    
    /// <summary>
    /// Records the picked general. It requires a nonzero id and a position chosen earlier through
    /// OnChangeGeneral. A general already anywhere in this team is refused with a popup. Unless a
    /// removal is pending, the cost check follows. If every check passes, the deploy request goes
    /// out with the old id, the new id, and one-based team and position numbers.
    /// </summary>
    public void SetFormationGeneral(long generalDbId)
    {
        currentSelectedGeneralDbId_ = generalDbId;
        
        if (currentSelectedGeneralDbId_ == 0 || bSelectedTeamGeneralSlot_ == false)
        {
            return;
        }
        
        if (IsGeneralInSameTeamSlot (currentSelectedGeneralDbId_) == true)
        {
			// The pick is dropped so that a stale id is never read by the reply handler.
			currentSelectedGeneralDbId_ = 0;
            popupControl_.SetShowPopup( GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_TEAM_FORMATION),
			                           GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_TEAM_USED_GENERAL_DESC),
			                           gameObject, true,
			                           GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_CONFIRM),
			                           GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_CANCEL),
			                           "OnConfirmButton",
			                           "OnCancelButton"
			                           );
			
			return;
        }
        
		if (bDisableGeneral_ == false)
		{
	        int maxCost = 0;
	        // The check runs on a copy, so a refused pick leaves teamCost_ as it was.
	        int[] tmpTeamCost = new int[4];
	        for (int i = 0; i < 4; i++ )
	        {
	            tmpTeamCost[i] = teamCost_[i];
	        }
	        
	        UnitInfo unitInfo = GlobalManager.Instance.GetGeneralUnitInfo (generalDbId);
	        
	        if (unitInfo != null)
	        {
	            // The new general's cost replaces the cost of the position being filled. Example:
	            // costs 5, 3, 0, 4 with a limit of 15: a cost 6 general at position 2 gives 18 and
	            // is refused, while at position 0 it gives 13 and is allowed.
	            tmpTeamCost[currentSelectTeamGeneralSlot_] = unitInfo.cost_;
	        }
	        
	        for (int i = 0; i < 4; i++)
	        {
	            maxCost += tmpTeamCost[i];
	        }
	        
	        // The comparison is strict, so a total exactly equal to the avatar's cost_ is
	        // accepted.
	        if (maxCost > GlobalManager.Instance.myAvatarInfo_g.cost_)
	        {
				popupControl_.SetShowPopup( GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_TEAM_FORMATION),
				                           GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_TEAM_COST_OVER_DESC),
				                           gameObject, true,
				                           GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_CONFIRM),
				                           GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_CANCEL),
				                           "OnConfirmButton",
				                           "OnCancelButton"
				                           );
				
				return;
	        }
		}
		
		bDisableGeneral_ = false;
        
        // The general currently at the position is sent as the one being replaced; it is 0 if the
        // position is empty.
        long currentSelectedGeneralDbId = GlobalManager.Instance.myAvatarInfo_g.teamFormations_ [currentSelectTeamSlot_].generalDbIds_ [currentSelectTeamGeneralSlot_];
        
        byte teamSlotIndex = (byte)(currentSelectTeamSlot_ + 1);
        byte generalIndex = (byte) (currentSelectTeamGeneralSlot_ + 1);
        
    	gameUIManager_.networkManager_.SetHandler (gameObject);
        gameUIManager_.networkManager_.SendGeneralDepoly (currentSelectedGeneralDbId, currentSelectedGeneralDbId_, teamSlotIndex, generalIndex);
        
        // Kept for RecvGeneralDepolySuccess, which clears the old general's team marks once the
        // server accepts.
        oldSelectedGeneralDbId_ = currentSelectedGeneralDbId; 
    }
    
    /// <summary>
    /// Reply to SendGeneralDepoly. A result of 0 applies the change to the cards and to the shared
    /// avatar and unit data. Any other result skips those updates, but the cost is still re-summed
    /// from the unchanged teamCost_. In both cases the screen returns to formation mode after 0.5
    /// seconds.
    /// </summary>
    public void RecvGeneralDepolySuccess(int result)
    {
		// After a placement from the list, the list and side widgets are hidden; for a removal, no
		// tweens are played here.
		if (bDisableGeneral_ == false)
		{
	        bShowGeneralList_ = false;
	        leftSideTween_.Play(false);
	        sideButtonTween_.Play(false);
			generalListTween_.Play (false);
			scrollBarTween_.Play (false);
		}
        if (result == 0)
        {
			// Removal: the card goes back to its blank state, the removed general's marks for this
			// team are cleared, the avatar's id for the position is set to 0, and the leader text
			// is blanked if position 0 was cleared.
			if (bDisableGeneral_ == true)
			{
	            teamFormationSlots_[0].itemType1_[currentSelectTeamGeneralSlot_].SetActive(true);
				teamFormationSlots_[0].cardDeck_[currentSelectTeamGeneralSlot_].SetCardImage ("CardBackImage", 0);
				teamFormationSlots_[0].cardDeck_[currentSelectTeamGeneralSlot_].SetCardUITextByNameAndLevelBuildup(null, false, GlobalManager.Instance.myAvatarInfo_g.nation_, 0);
	            teamFormationSlots_[0].EnableTeamOffButton (false, currentSelectTeamGeneralSlot_);
	            teamFormationSlots_[0].slotGeneralDbIds_[currentSelectTeamGeneralSlot_] = 0;
				
				UnitInfo unitInfo = GlobalManager.Instance.GetGeneralUnitInfo (currentSelectedGeneralDbId_);
				
				if (unitInfo != null)
				{
					// teamIndex_ is indexed by team slot and holds the one-based team number, so
					// for team slot 1 the marks are cleared only when the entry reads 2.
					if (unitInfo.teamIndex_ [currentSelectTeamSlot_] == (currentSelectTeamSlot_ + 1))
					{
						unitInfo.teamIndex_ [currentSelectTeamSlot_] = 0;
						unitInfo.teamPositionIndex_ [currentSelectTeamSlot_] = 0;
						
						gameUIManager_.gameFieldManager_.statusManager_.SetMyGeneralUnitStatus (unitInfo.dbId_, true, true);
					}
				}
				
				GlobalManager.Instance.myAvatarInfo_g.teamFormations_ [currentSelectTeamSlot_].generalDbIds_ [currentSelectTeamGeneralSlot_] = 0;
				
				if (currentSelectTeamGeneralSlot_ == 0)
				{
					teamLeaderSkillNameText_.text = string.Empty;
					teamLeaderSkillDescText_.text = string.Empty;
				}
			}
			else
			{
				// Placement: the old general's marks for this team are cleared first, then the new
				// general is marked and drawn, and its id is stored in both the card set and the
				// avatar data.
				UnitInfo oldUnitInfo = GlobalManager.Instance.GetGeneralUnitInfo (oldSelectedGeneralDbId_);
				
				if (oldUnitInfo != null)
				{
					if (oldUnitInfo.teamIndex_ [currentSelectTeamSlot_] == (currentSelectTeamSlot_ + 1))
					{
						oldUnitInfo.teamIndex_ [currentSelectTeamSlot_] = 0;
						oldUnitInfo.teamPositionIndex_ [currentSelectTeamSlot_] = 0;
						
						gameUIManager_.gameFieldManager_.statusManager_.SetMyGeneralUnitStatus (oldUnitInfo.dbId_, true, true);
					}
				}
				
				GlobalManager.Instance.myAvatarInfo_g.teamFormations_ [currentSelectTeamSlot_].generalDbIds_ [currentSelectTeamGeneralSlot_] = 0;
				
		        UnitInfo unitInfo = GlobalManager.Instance.GetGeneralUnitInfo (currentSelectedGeneralDbId_);
		        if (unitInfo != null)
		        {
					unitInfo.teamIndex_ [currentSelectTeamSlot_] = currentSelectTeamSlot_ + 1;
					// The team number is stored one-based, while the position within the team is
					// stored zero-based.
					unitInfo.teamPositionIndex_ [currentSelectTeamSlot_] = currentSelectTeamGeneralSlot_;
					
					gameUIManager_.gameFieldManager_.statusManager_.SetMyGeneralUnitStatus (unitInfo.dbId_, true, true);
				}
					
	            teamFormationSlots_[0].cardDeck_[currentSelectTeamGeneralSlot_].SetCardImage (
	                GlobalManager.Instance.GetGeneralResourceName (unitInfo.id_), unitInfo.unitMaxGrade_);
	            teamFormationSlots_[0].cardDeck_[currentSelectTeamGeneralSlot_].SetCardUITextByNameAndLevelBuildup(unitInfo, false, GlobalManager.Instance.myAvatarInfo_g.nation_, 0 );
	            teamFormationSlots_[0].slotGeneralDbIds_[currentSelectTeamGeneralSlot_] = currentSelectedGeneralDbId_;
	            
	            if (currentSelectTeamGeneralSlot_ > 0)
	            {
	                teamFormationSlots_[0].EnableTeamOffButton (true, currentSelectTeamGeneralSlot_);
	            }
	            
	            GlobalManager.Instance.myAvatarInfo_g.teamFormations_ [currentSelectTeamSlot_].generalDbIds_ [currentSelectTeamGeneralSlot_] = currentSelectedGeneralDbId_;
	            
	            if (currentSelectTeamGeneralSlot_ == 0)
	            {
	                int id = GlobalManager.Instance.GetGeneralLeaderSkillId (unitInfo.id_);
	                LeaderSkillInfo leaderSkillInfo = GlobalManager.Instance.GetLeaderSkillInfo (id);
	                if (leaderSkillInfo != null)
	                {
			            teamLeaderSkillNameText_.text = leaderSkillInfo.name_ + " Lv." + GlobalManager.Instance.GetGeneralUnitLeaderSkillLevel(unitInfo.dbId_);
			            teamLeaderSkillDescText_.text = leaderSkillInfo.desc_;
	                }
	            }
			}
        }
			
            int maxCost = 0;
			
			// For a removal the position's cost becomes 0; for an accepted placement it becomes
			// the new general's cost. When the result is not 0, teamCost_ is left as it was.
			if (result == 0 && bDisableGeneral_ == true)
			{
                teamCost_[currentSelectTeamGeneralSlot_] = 0;
			}
			else if (result == 0)
			{
	            UnitInfo unitInfo = GlobalManager.Instance.GetGeneralUnitInfo (currentSelectedGeneralDbId_);
	            if (unitInfo != null)
	            {
	                teamCost_[currentSelectTeamGeneralSlot_] = unitInfo.cost_;
	            }
			}
            for (int k = 0; k < 4; k++)
            {
                maxCost += teamCost_[k];
            }
        
            currentCost_ = maxCost;
                
            gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
            costInfoText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}/{2}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_UNIT_COST), maxCost, GlobalManager.Instance.myAvatarInfo_g.cost_).ToString();
		
		// Cleared here so that the next pick from the list is treated as a placement, not a
		// removal.
		bDisableGeneral_ = false;
		Invoke("ReturnTeamFormationUI", 0.5f);
    }
	
	/// <summary>
	/// Starts removing the general at teamPositionSlot from the current team. The flags are set
	/// before sending so that the reply takes the removal path. The request carries new id 0, and
	/// generalDbId is kept so that the reply can clear that general's team marks.
	/// </summary>
	public void OnDisableGeneral(int teamPositionSlot, long generalDbId)
	{
		currentSelectTeamGeneralSlot_ = teamPositionSlot;
		currentSelectedGeneralDbId_ = generalDbId;
		bDisableGeneral_ = true;
		
		long currentSelectedGeneralDbId = GlobalManager.Instance.myAvatarInfo_g.teamFormations_ [currentSelectTeamSlot_].generalDbIds_ [teamPositionSlot];
        
        byte teamSlotIndex = (byte)(currentSelectTeamSlot_ + 1);
        byte generalIndex = (byte) (teamPositionSlot + 1);
        
    	gameUIManager_.networkManager_.SetHandler (gameObject);
        gameUIManager_.networkManager_.SendGeneralDepoly (currentSelectedGeneralDbId, 0, teamSlotIndex, generalIndex);
	}
	
	void ResetPopupScrollPosition()
	{
		scrollPopupControl_.ResetPosition();
	}
	
	/// <summary>
	/// Runs 0.3 seconds after OnChangeGeneral. It brings in the list, puts the cost total in the
	/// side label, and refills the list in the current sort order. It then resets the scroll after
	/// 0.1 seconds and enters list mode after 0.2 seconds.
	/// </summary>
	void ShowGeneralList()
	{
		generalListTween_.Play(true);
		
		generalListManager_.SetReceiver (gameObject);
		generalListManager_.SetUseState(2, currentSelectTeamSlot_, 1, true);
        
        int maxCost = 0;
        for (int i = 0; i < 4; i++)
        {
            maxCost += teamCost_[i];
        }
        
        gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
        leftSideText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}/{2}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_UNIT_COST), maxCost, GlobalManager.Instance.myAvatarInfo_g.cost_).ToString();
        
		// The list is emptied before sorting and refilling, so no entries from the previous fill
		// remain.
		generalListManager_.RemoveItem();
        
        GlobalManager.Instance.SortGeneralListByName(true);
        
        if (currentSort_ == SORT_GRADE)
        {
            GlobalManager.Instance.SortGeneralListByGrade(true);
        }
		else if (currentSort_ == SORT_MAX_GRADE)
		{
			GlobalManager.Instance.SortGeneralListByMaxGrade(true);
		}
        else if (currentSort_ == SORT_NATION)
        {
            // Here the nation and class sorts are preceded by a level sort; OnSelectSlot applies
            // those two keys without it.
            GlobalManager.Instance.SortGeneralListByLevel(true);
            GlobalManager.Instance.SortGeneralListByNation(true);
        }
		else if (currentSort_ == SORT_CLASS)
		{
			GlobalManager.Instance.SortGeneralListByLevel(true);
			GlobalManager.Instance.SortGeneralListByClass(true);
		}
		else if (currentSort_ == SORT_LEVEL)
		{
			GlobalManager.Instance.SortGeneralListByLevel(true);
		}
		else if (currentSort_ == SORT_TONG)
		{
			GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Leadership, true);
		}
		else if (currentSort_ == SORT_MU)
		{
			GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Force, true);
		}
		else if (currentSort_ == SORT_JI)
		{
			GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Intellect, true);
		}
        else if (currentSort_ == SORT_LAST)
        {
            GlobalManager.Instance.SortGeneralListByLast(true);
        }
		else if (currentSort_ == SORT_EXP)
		{
			GlobalManager.Instance.SortGeneralListByGainExp(true);
		}
		else if (currentSort_ == SORT_NAME)
		{
			
		}
		
		generalListManager_.FirstAddGeneralItem(currentSort_);
		sideButtonName_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEW_SORT_1 + currentSort_);
		
		Invoke("ResetGeneralScrollUI", 0.1f);
        Invoke("WaitShowGeneralList", 0.2f);
	}
    
    /// <summary>
    /// bShowGeneralList_ becomes true only here, so until this runs the Back and side buttons still
    /// act in formation mode.
    /// </summary>
    private void WaitShowGeneralList()
    {
        bShowGeneralList_ = true;
        leftSideTween_.Play(true);
        sideButtonTween_.Play(true);
		scrollBarTween_.Play(true);
    }
	
	private void ResetGeneralScrollUI()
	{
		generalListManager_.ResetGeneralScrollUI();
	}
	
	/// <summary>
	/// Called when a team position is chosen for a change. It marks a position as chosen, records
	/// its index and current general, and drops any earlier pick. It then hides the formation panel
	/// and opens the list 0.3 seconds later.
	/// </summary>
	public void OnChangeGeneral(int teamSlot, int generalSlot, long generalDbId)
    {
    	bSelectedTeamGeneralSlot_ = true;
    	currentSelectTeamGeneralSlot_ = generalSlot;
    	currentSelectedTeamSlotGeneralDbId_ = generalDbId;
        currentSelectedGeneralDbId_ = 0;
        
        leftSideTween_.Play(false);
        sideButtonTween_.Play(false);
        teamFormaionUITween_.Play (false);
        
        Invoke("ShowGeneralList", 0.3f);
    }
	
	private void ChangeTeamSlot(int prveSelectTeamSlot, int currentSelectTeamSlot)
	{
		Debug.Log ( "currentSelectTeamSlot : " + currentSelectTeamSlot );
		
        bSelectedTeamGeneralSlot_ = false;
		
		currentSelectedImage_.gameObject.transform.position = teamFormationScrollIndex_[currentSelectTeamSlot].gameObject.transform.position;
		
		teamLeaderSkillNameText_.text = GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_NO_LEADER_SKILL);
        teamLeaderSkillDescText_.text = GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_NO_CONDITION_LEADER_SKILL);
        
        currentSelectedTeamSlotGeneralDbId_ = 0;

		long generalDbId_ = GlobalManager.Instance.myAvatarInfo_g.teamFormations_[currentSelectTeamSlot_].generalDbIds_[0];
        UnitInfo unitInfo_ = GlobalManager.Instance.GetGeneralUnitInfo(generalDbId_);
        if (unitInfo_ != null)
        {
            int id = GlobalManager.Instance.GetGeneralLeaderSkillId (unitInfo_.id_);
            LeaderSkillInfo leaderSkillInfo = GlobalManager.Instance.GetLeaderSkillInfo (id);
            if (leaderSkillInfo != null)
            {
	            teamLeaderSkillNameText_.text = leaderSkillInfo.name_ + " Lv." + GlobalManager.Instance.GetGeneralUnitLeaderSkillLevel(unitInfo_.dbId_);
	            teamLeaderSkillDescText_.text = leaderSkillInfo.desc_;
            }
        }
		
		GlobalManager.Instance.myAvatarInfo_g.selectedTeamSlotIndex_ = currentSelectTeamSlot_;
        
        for (int i = 0; i < 4; i++)
        {
            long generalDbId = GlobalManager.Instance.myAvatarInfo_g.teamFormations_[currentSelectTeamSlot_].generalDbIds_[i];
            UnitInfo unitInfo = GlobalManager.Instance.GetGeneralUnitInfo(generalDbId);
            if (unitInfo != null)
            {
                teamCost_[i] = unitInfo.cost_;
            }
            else
            {
                teamCost_[i] = 0;
            }
        }
        
        int maxCost = 0;
        for (int i = 0; i < 4; i++)
        {
            maxCost += teamCost_[i];
        }
        
        gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
        costInfoText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}/{2}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_UNIT_COST), maxCost, GlobalManager.Instance.myAvatarInfo_g.cost_).ToString();
	}
	
	public void OnConfirmButton()
	{
		
	}
	
	public void OnCancelButton()
	{
		
	}
	
	/// <summary>
	/// Checks the four positions of the current team for the id. The chosen position itself is
	/// included, so picking the general already there counts as a duplicate. SetFormationGeneral
	/// returns before calling this for id 0.
	/// </summary>
	private bool IsGeneralInSameTeamSlot(long generalDbId)
	{
		for (int i = 0; i < 4; i++)
        {
			if (GlobalManager.Instance.myAvatarInfo_g.teamFormations_[currentSelectTeamSlot_].generalDbIds_[i] == generalDbId)
			{
				return true;
			}
        }
		
		return false;
	}
}
