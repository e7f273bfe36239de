/*
 * Drives the battle-ready screen shown before a fight. ShowBattleReadyUI fills the mission labels,
 * the general card slots, troop counts and leader-skill texts, either from the world-battle team
 * formation or from the mission selection plus a chosen support friend, then plays the slide-in
 * tweens. The start buttons send a quest, castle-attack or friendly-match start request through
 * the shared network manager, which reports back through the Recv methods on this object. A
 * successful quest start is followed by a friend-use or friend-paid request, and only that reply
 * reaches StartGame; world starts go to StartGame directly. StartGame fades out, swaps lobby and
 * field cameras after 0.5 s, and launches the field after 2 s. Most buttons share the
 * bDisableButton_ debounce, and bNetworkWait_ blocks a second start while a request is pending.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleReadyUIManager : MonoBehaviour {

	/// <summary>
	/// Shared hub for this screen: it supplies the menu state, a shared StringBuilder, the network
	/// manager, the world-battle and friendly-match flags, and the other UI managers this class
	/// hands control back to.
	/// </summary>
	public GameUIManager gameUIManager_;
	/// <summary>
	/// Holds the mission selection as zero-based category steps plus year and difficulty; this
	/// class converts steps 2 and 3 to one-based episode and stage numbers.
	/// </summary>
	public MenuMissionUIManager missionUIManager_;
	/// <summary>
	/// Its bShow_ flag keeps Escape from acting as Back while a popup is on screen.
	/// </summary>
	public PopupControl popupControl_;
	/// <summary>
	/// Shows the unit-return option list; a choice is reported to OnSelectUnitReturnSettingSlot on
	/// this object.
	/// </summary>
	public ScrollPopupControl scrollPopupControl_;
	/// <summary>
	/// Opened by SideButton with this GameObject passed as the receiver.
	/// </summary>
	public TeamSelectControl teamSelectControl_;
	public GeneralInfoRemakeControl generalInfoControl_;

	/// <summary>
	/// The three tweens are played forward to show the screen and backward to hide it; every show
	/// or hide path in this class plays all three together.
	/// </summary>
	public UIPlayTween battleReadyUITween_;
	public UIPlayTween leftSideTween_;
	public UIPlayTween sideTween_;

	/// <summary>
	/// Played forward to open the scroll popup for the unit-return setting.
	/// </summary>
	public UIPlayTween popupList_;

	public GameObject battleStartButton_;
	public GameObject repeatStartButton_;
	public GameObject backButton_;
	public GameObject sideButton_;
	public GameObject unitReturnSettingButton_;
	/// <summary>
	/// Five slot buttons: indexes 0 to 3 are the player's own generals, and index 4 is the support
	/// friend in missions or the fifth formation member in world battles.
	/// </summary>
	public GameObject[] generalSlotButton_;

	/// <summary>
	/// Card displays parallel to generalSlotButton_ and troopsText_; the refresh loops index 0 to
	/// 4, so each array needs at least five entries.
	/// </summary>
	public CardDeckControl[] generalSlot_;

	public UILabel leftSideText_;
	public UILabel battleStartText_;
	public UILabel repeateStartText_;
	public UILabel sideText_;
	public UILabel unitReturnSettingText_;
	public UILabel[] troopsText_;
	/// <summary>
	/// Five position labels filled once in Start from consecutive text ids.
	/// </summary>
	public UILabel[] positionText_;

	/// <summary>
	/// Two lines of mission or battle description: entry 0 is the episode or battle title, entry 1
	/// the stage, castle or opponent.
	/// </summary>
	public UILabel[] missionInfoText_;
	public UILabel[] conditionInfoText_;

	public UILabel myLeaderSkillText_;
	public UILabel friendLeaderSkillText_;

	/// <summary>
	/// True from ShowBattleReadyUI until BackButton, DismissUI or a castle-attack result of 10
	/// hides the screen; Escape only acts while it is set, and DismissUI checks it so the hide
	/// tweens are not replayed.
	/// </summary>
	bool bEnabledUI_;
	/// <summary>
	/// Debounce shared by Escape and the buttons: set on a press and cleared by EnableButton
	/// through Invoke, after 0.3 s for most buttons and 2 s for battle start.
	/// </summary>
	bool bDisableButton_;
	/// <summary>
	/// Set once a start request has been sent and cleared by the matching Recv callback, so
	/// BattleStartButton ignores presses while a request is out.
	/// </summary>
	bool bNetworkWait_;

	/// <summary>
	/// Read in RecvFriendUseSuccess during auto-repeat to choose between the 20 and 5 friend-point
	/// rewards; in this class it is only set, to true, in Start.
	/// </summary>
	public bool bAutoStartFirst_;

	/// <summary>
	/// Remembers the team slot sent with SendTeamSelect so RecvTeamSelectSuccess can commit it once
	/// the server answers.
	/// </summary>
	int sendTeamSlot_;

    /// <summary>
    /// Set in WaitStartGame to the resolved quest id when a secret mission starts; public so other
    /// code can read it.
    /// </summary>
    public int secretQuestId_ = 0;

	// Use this for initialization
	void Start () {

		// Start resets every flag before any button handler can run.
		bEnabledUI_ = false;

		bDisableButton_ = false;

		bNetworkWait_ = false;

		bAutoStartFirst_ = true;

		// Each slot button's onClick is cleared before adding its handler so exactly one handler
		// stays attached; buttons 0 to 4 go to GeneralSlotButton1 to 5, which pass indexes 0 to 4.
		UIEventListener.Get(generalSlotButton_[0]).onClick = null;
		UIEventListener.Get(generalSlotButton_[0]).onClick += GeneralSlotButton1;

		UIEventListener.Get(generalSlotButton_[1]).onClick = null;
		UIEventListener.Get(generalSlotButton_[1]).onClick += GeneralSlotButton2;

		UIEventListener.Get(generalSlotButton_[2]).onClick = null;
		UIEventListener.Get(generalSlotButton_[2]).onClick += GeneralSlotButton3;

		UIEventListener.Get(generalSlotButton_[3]).onClick = null;
		UIEventListener.Get(generalSlotButton_[3]).onClick += GeneralSlotButton4;

		UIEventListener.Get(generalSlotButton_[4]).onClick = null;
		UIEventListener.Get(generalSlotButton_[4]).onClick += GeneralSlotButton5;

		// Text ids are taken as TEXT_TEAM_UNIT_1 + i, which relies on the five position text ids
		// being consecutive.
		for(int i = 0; i < 5; i++)
		{
			positionText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_UNIT_1 + i);
		}
	
	}

	void Update()
	{
		// Escape behaves like the Back button, but only while this screen is shown and no popup is
		// open, and it uses the same 0.3 s debounce, so repeated presses within that window are
		// ignored.
		if(Input.GetKeyDown(KeyCode.Escape)){

			if(bEnabledUI_ == true){

				if(!popupControl_.bShow_){

					if(bDisableButton_ == true){

						return;
					}

					bDisableButton_ = true;
					
					Invoke("EnableButton", 0.3f);

					BackButton(null);
				}
			}
		}
	}

	/// <summary>
	/// Called by name through Invoke, so renaming it breaks every delayed re-enable in this class.
	/// </summary>
	void EnableButton()
	{
		bDisableButton_ = false;
	}

	/// <summary>
	/// Prepares and shows the screen; handlers are rebound here on each show, and the content
	/// depends on bWorldBattleState_: a five-slot world formation, or a mission with four own slots
	/// plus a support friend.
	/// </summary>
	public void ShowBattleReadyUI()
	{
		bEnabledUI_ = true;

		bDisableButton_ = false;

		bNetworkWait_ = false;

		// Tells the shared manager this screen is active.
		gameUIManager_.menuState_ = GameUIManager.MenuState.BattleReadyUI;

		// Setting onClick to null before adding the handler keeps repeated shows from stacking
		// duplicate handlers on the same button.
		UIEventListener.Get(backButton_).onClick = null;
		UIEventListener.Get(backButton_).onClick += BackButton;

		UIEventListener.Get(battleStartButton_).onClick = null;
		UIEventListener.Get(battleStartButton_).onClick += BattleStartButton;

		UIEventListener.Get(repeatStartButton_).onClick = null;
		UIEventListener.Get(repeatStartButton_).onClick += RepeatStartButton;

		UIEventListener.Get(sideButton_).onClick = null;
		UIEventListener.Get(sideButton_).onClick += SideButton;

		UIEventListener.Get(unitReturnSettingButton_).onClick = null;
		UIEventListener.Get(unitReturnSettingButton_).onClick += UnitReturnSettingButton;
	
		leftSideText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE_READY_TITLE);
		battleStartText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE_READY_START);
		repeateStartText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_REPEAT_START);
		sideText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_SELECT_CHANGE);


		// PlayerPrefs.GetInt returns 0 when the key is missing, so the first option is the
		// default; values outside 0 to 4 leave the label's previous text.
		int unitReturnSetting = PlayerPrefs.GetInt("UnitReturnSetting");

		// The StringBuilder is shared through gameUIManager_, so it is emptied before each
		// AppendFormat; otherwise earlier text would be prepended.
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);

		// Settings 0 to 3 show a percentage in front of the unit-return text, 40, 30, 20 and 10
		// respectively; for example a stored 2 gives "20%" followed by the localized text. Setting
		// 4 uses its own text.
		if(unitReturnSetting == 0)
		{
			unitReturnSettingText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}%{1}", 
				40,
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_RETURN)).ToString();

		}else if(unitReturnSetting == 1){

			unitReturnSettingText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}%{1}", 
				30,
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_RETURN)).ToString();

		}else if(unitReturnSetting == 2){

			unitReturnSettingText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}%{1}", 
				20,
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_RETURN)).ToString();

		}else if(unitReturnSetting == 3){

			unitReturnSettingText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}%{1}", 
				10,
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_RETURN)).ToString();
			
		}else if(unitReturnSetting == 4){

			unitReturnSettingText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_RETURN_SETTING_5);
		}

		// World battle: labels describe the friendly match or the castle under attack, and the
		// slots come from the world team formation.
		if(gameUIManager_.bWorldBattleState_ == true){

			// A friendly match shows a fixed title and the selected opponent's user name.
			if(gameUIManager_.bFriendlyMacth_ == true){

				gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
				missionInfoText_[0].text = gameUIManager_.stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_FRIEND_BATTLE)).ToString();

				gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
				missionInfoText_[1].text = gameUIManager_.stringBuilder_.AppendFormat("{0}", 
					gameUIManager_.worldMainUIManager_.worldFriendlyMatchUIControl_.selectedUserName_
					).ToString();

			}else{

				// The castle shown is the one at the state map's current castle index in the
				// global castle table.
				CastleInfo cInfo = GlobalManager.Instance.castleTable_g[gameUIManager_.worldMainUIManager_.worldMapUIControl_.stateMapUIControl_.currentCastleIndex_];

				string ownNation = string.Empty;

				// A nation value of 5 uses its own text; any other value is added to
				// TEXT_TITLE_NATION_NAME_1 to pick the nation name.
				if(cInfo.ownNation_ == 5){

					ownNation = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_YELLOW_CAP_ENEMY);

				}else{

					ownNation = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_NATION_NAME_1 + cInfo.ownNation_);
				}

				gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
				// The state index is one-based here, hence the - 1: a currentStateIndex_ of 3
				// reads text id TEXT_WORLD_STATE_1 + 2.
				missionInfoText_[0].text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", ownNation,
				                                    GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_1 + 
				                                                                        gameUIManager_.worldMainUIManager_.worldMapUIControl_.stateMapUIControl_.currentStateIndex_ - 1)).ToString();


				gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
				missionInfoText_[1].text = gameUIManager_.stringBuilder_.AppendFormat("{0}{1}", 
				                                    cInfo.name_,
				                                    GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_ATTACKING)).ToString();

			}
		

			// Both skill labels are cleared first so they stay empty when slot 0 or slot 4 has no
			// general.
			myLeaderSkillText_.text = string.Empty;
			friendLeaderSkillText_.text = string.Empty;

			// World formations fill all five slots from currentWorldTeamSlot_; slot 0 sets the
			// player's leader-skill line and slot 4 sets the friend leader-skill line.
			for(int i = 0; i < 5; i++)
			{
				long generalDbId = GlobalManager.Instance.myAvatarInfo_g.worldTeamFormations_[GlobalManager.Instance.myAvatarInfo_g.currentWorldTeamSlot_].generalDbIds_[i];

				UnitInfo generalUnit = GlobalManager.Instance.GetGeneralUnitInfo(generalDbId);

				if(generalUnit != null)
				{
					// The card image is chosen by the general's resource name and drawn at its max
					// grade.
					generalSlot_[i].SetCardImage(GlobalManager.Instance.GetGeneralResourceName(generalUnit.id_), generalUnit.unitMaxGrade_);

					generalSlot_[i].SetCardUITextByDefalt(generalUnit);

					troopsText_[i].text = generalUnit.maxTroopsPoint_.ToString();

					int leaderSkill = GlobalManager.Instance.GetGeneralLeaderSkillId(generalUnit.id_);

					if(i == 0)
					{
						myLeaderSkillText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_LEADER_SKILL) 
								+ GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW) 
								+ GlobalManager.Instance.GetLeaderSkillName(leaderSkill) + " : "
								+ GlobalManager.Instance.GetLeaderSkillDesc(leaderSkill);

					}else if(i == 4)
					{
						friendLeaderSkillText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_LEADER_SKILL) 
							+ GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW) 
							+ GlobalManager.Instance.GetLeaderSkillName(leaderSkill) + " : "
								+ GlobalManager.Instance.GetLeaderSkillDesc(leaderSkill);
					}
					
				}else{
					
					// An empty slot shows the card back at grade 0, passes null so the card text
					// is drawn without a unit, and blanks the troop count.
					generalSlot_[i].SetCardImage("CardBackImage", 0);
					
					UnitInfo viewUnitInfo = null;
					
					generalSlot_[i].SetCardUITextByDefalt(viewUnitInfo);

					troopsText_[i].text = string.Empty;
				}

			}
			
		}else{

			// Category steps are zero-based; adding 1 gives the one-based episode and stage, so
			// steps 0 and 2 display as "EP.1" and "Stage.3".
			int paramMapStep2 = missionUIManager_.selectCategoryStep2_ + 1;
			int paramMapStep3 = missionUIManager_.selectCategoryStep3_ + 1;
			
			// Normal missions are named through the selected mission year; the other non-secret
			// types use YEAR_184.
			if(missionUIManager_.selectCategoryStep1_ == (int)GlobalData.MissionType.NORMAL)
			{
				missionInfoText_[0].text = "EP." + paramMapStep2 + " " 
					+ GlobalManager.Instance.GetMissionEpisodeName((int)GlobalData.MissionType.NORMAL, 
					                                               missionUIManager_.selectedNormalMissionYear_, 
					                                               paramMapStep2 );
				missionInfoText_[1].text = "Stage." + paramMapStep3 + " " + GlobalManager.Instance.GetMissionStageName((int)GlobalData.MissionType.NORMAL, 
					                                                                                                       missionUIManager_.selectedNormalMissionYear_, 
					                                                                                                       paramMapStep2,
					                                                                                                       paramMapStep3);
				
			}else if(missionUIManager_.selectCategoryStep1_ == (int)GlobalData.MissionType.SECRET)
			{
                // For secret missions step 2 indexes secretMissionIds_g, and the quest info's
                // episode number decides where the names come from.
                int secretMissionId = GlobalManager.Instance.secretMissionIds_g[missionUIManager_.selectCategoryStep2_];

                MissionInfo missionInfo = GlobalManager.Instance.GetQuestInfo(secretMissionId);

                int mapStep = missionInfo != null ? missionInfo.epNumbers_ : 0;

                // Episode numbers above 5 read names from the episode and stage tables with step 3
                // + 1 as the stage; otherwise the names stored in the quest info are shown. A
                // missing quest info blanks both labels.
                if (mapStep > 5)
                {
                    if (missionInfo != null)
                    {

                        missionInfoText_[0].text = GlobalManager.Instance.GetMissionEpisodeName(GlobalScript.MENU_MISSION_TYPE_SECRET, GlobalScript.YEAR_184, mapStep);
                        missionInfoText_[1].text = GlobalManager.Instance.GetMissionStageName(GlobalScript.MENU_MISSION_TYPE_SECRET, GlobalScript.YEAR_184, mapStep, missionUIManager_.selectCategoryStep3_ + 1);
                    }
                    else
                    {
                        missionInfoText_[0].text = string.Empty;
                        missionInfoText_[1].text = string.Empty;
                    }
                }
                else
                {
                    if (missionInfo != null)
                    {

                        missionInfoText_[0].text = missionInfo.epNames_;
                        missionInfoText_[1].text = missionInfo.stageName_;
                    }
                    else
                    {
                        missionInfoText_[0].text = string.Empty;
                        missionInfoText_[1].text = string.Empty;
                    }
                }
			
			}else{

                // Any other mission type looks up names with its own category value and YEAR_184
                // using the one-based steps.
                missionInfoText_[0].text = GlobalManager.Instance.GetMissionEpisodeName(missionUIManager_.selectCategoryStep1_, 
				                                               GlobalScript.YEAR_184, 
				                                               paramMapStep2 );
				missionInfoText_[1].text = GlobalManager.Instance.GetMissionStageName(missionUIManager_.selectCategoryStep1_, 
				                                                                      GlobalScript.YEAR_184, 
				                                                                      paramMapStep2,
				                                                                      paramMapStep3);
				
			}

			// Only the player's skill line is reset here; the friend line is always overwritten
			// below.
			myLeaderSkillText_.text = string.Empty;

			// Mission battles show four own slots from selectedTeamSlotIndex_; slot 4 is filled
			// from the support friend afterwards.
			for(int i = 0; i < 4; i++)
			{
				long generalDbId = GlobalManager.Instance.myAvatarInfo_g.teamFormations_[GlobalManager.Instance.myAvatarInfo_g.selectedTeamSlotIndex_].generalDbIds_[i];
				
				UnitInfo generalUnit = GlobalManager.Instance.GetGeneralUnitInfo(generalDbId);
				
				if(generalUnit != null)
				{
					generalSlot_[i].SetCardImage(GlobalManager.Instance.GetGeneralResourceName(generalUnit.id_), generalUnit.unitMaxGrade_);
					
					generalSlot_[i].SetCardUITextByDefalt(generalUnit);

					troopsText_[i].text = generalUnit.maxTroopsPoint_.ToString();

					if(i == 0)
					{
						int leaderSkill = GlobalManager.Instance.GetGeneralLeaderSkillId(generalUnit.id_);
						myLeaderSkillText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_LEADER_SKILL) 
							+ GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW) 
							+ GlobalManager.Instance.GetLeaderSkillName(leaderSkill) + " : "
								+ GlobalManager.Instance.GetLeaderSkillDesc(leaderSkill);
					}
					
				}else{
					
					generalSlot_[i].SetCardImage("CardBackImage", 0);
					
					UnitInfo viewUnitInfo = null;
					
					generalSlot_[i].SetCardUITextByDefalt(viewUnitInfo);
					
					troopsText_[i].text = string.Empty;
				}
				
			}

			// The support friend comes from the network list by user id when bFreeList_ is set,
			// otherwise from the NPC list by general id.
			UnitInfo friendGeneralUnit = null;

			if(gameUIManager_.supportFriendUIManager_.bFreeList_ == true){

				friendGeneralUnit = GlobalManager.Instance.GetFriendNetworkGeneralUnitInfo(gameUIManager_.supportFriendUIManager_.selectedFriendUId_);

			}else{
				
				friendGeneralUnit = GlobalManager.Instance.GetFriendNpcGeneralUnitInfo(gameUIManager_.supportFriendUIManager_.selectedGeneralId_);
			}

			generalSlot_[4].SetCardImage(GlobalManager.Instance.GetGeneralResourceName(friendGeneralUnit.id_), friendGeneralUnit.unitMaxGrade_);
			
			generalSlot_[4].SetCardUITextByDefalt(friendGeneralUnit);
			
			troopsText_[4].text = friendGeneralUnit.maxTroopsPoint_.ToString();

			// A friend's leader skill is shown only when the chosen friend is one of the player's
			// own friends; otherwise a no-friend-skill notice replaces it.
			if(gameUIManager_.supportFriendUIManager_.bSelectedMyFriend_ == true){

				int leaderSkill = GlobalManager.Instance.GetGeneralLeaderSkillId(friendGeneralUnit.id_);
				friendLeaderSkillText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_LEADER_SKILL) 
					+ GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW) 
					+ GlobalManager.Instance.GetLeaderSkillName(leaderSkill) + " : "
						+ GlobalManager.Instance.GetLeaderSkillDesc(leaderSkill);
				
			}else{

				friendLeaderSkillText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE_READY_NO_FRIEND_LEADER_SKILL);
			}
		}

		// The screen slides in only after every label and slot has been filled.
		battleReadyUITween_.Play(true);

		leftSideTween_.Play(true);

		sideTween_.Play(true);
	}
	
	/// <summary>
	/// Repeat play is offered only for missions, so the world-battle check comes first; the popup
	/// calls back OnRepeatPlayConfirm or OnCancelButton on this object by method name.
	/// </summary>
	public void RepeatStartButton(GameObject button)
	{

		if(gameUIManager_.bWorldBattleState_ == true){

			return;
		}

		if(bDisableButton_ == true){

			return;
		}
	
		bDisableButton_ = true;
		
		Invoke("EnableButton", 0.3f);

		popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_REPEAT_START),
		                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_REPEAT_START_DESC),
		                           this.gameObject,
		                           false,
		                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM),
		                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
		                           "OnRepeatPlayConfirm",
		                           "OnCancelButton");
	}

	/// <summary>
	/// Turns on auto-repeat and clears the debounce that RepeatStartButton set a moment earlier, so
	/// the BattleStartButton call below is not rejected by its own 0.3 s lock.
	/// </summary>
	public void OnRepeatPlayConfirm()
	{
		gameUIManager_.bAutoRepeatPlay_ = true;

		bDisableButton_ = false;

		BattleStartButton(null);
	}
		
	/// <summary>
	/// Opens the scroll list of the five unit-return options; the chosen index, 0 to 4, reaches
	/// OnSelectUnitReturnSettingSlot.
	/// </summary>
	public void UnitReturnSettingButton(GameObject button)
	{
		if(bDisableButton_ == true){
			
			return;
		}
		
		bDisableButton_ = true;
		
		Invoke("EnableButton", 0.3f);
		
		popupList_.Play(true);
		
		scrollPopupControl_.SetMessageReceiver(this.gameObject);
		
		scrollPopupControl_.SetPopupTitle(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_RETURN_SETTING_TITLE));

		List<string> textList = new List<string>();

		for(int i = 0; i < 5; i++){

			// Option texts are taken as TEXT_UNIT_RETURN_SETTING_1 + i, so the five ids must be
			// consecutive and in the same order as the 40/30/20/10/other mapping.
			textList.Add(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_RETURN_SETTING_1 + i));
		}

		scrollPopupControl_.AddPopupListItem(textList, "OnSelectUnitReturnSettingSlot");	
		
		// The scroll position is reset through a 0.1 s Invoke rather than at once.
		Invoke("ResetPopupScrollPosition", 0.1f);
	}

	/// <summary>
	/// Stores the chosen index in PlayerPrefs, where ShowBattleReadyUI reads it back, then redraws
	/// the label with the same index-to-percentage mapping; the two mappings must stay matched.
	/// </summary>
	public void OnSelectUnitReturnSettingSlot(int slotIndex)
	{
		PlayerPrefs.SetInt("UnitReturnSetting", slotIndex); 

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);

		if(slotIndex == 0)
		{
			unitReturnSettingText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}%{1}", 
				40,
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_RETURN)).ToString();
			
		}else if(slotIndex == 1){
			
			unitReturnSettingText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}%{1}", 
				30,
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_RETURN)).ToString();
			
		}else if(slotIndex == 2){
			
			unitReturnSettingText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}%{1}", 
				20,
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_RETURN)).ToString();
			
		}else if(slotIndex == 3){
			
			unitReturnSettingText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}%{1}", 
				10,
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_RETURN)).ToString();
			
		}else if(slotIndex == 4){
			
			unitReturnSettingText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_RETURN_SETTING_5);
		}

		// Closes the scroll popup after the choice has been saved and shown.
		scrollPopupControl_.OnClosePopup(null);
	}

	void ResetPopupScrollPosition()
	{
		scrollPopupControl_.ResetPosition();
	}
	
	/// <summary>
	/// Opens team selection with this GameObject as the receiver.
	/// </summary>
	public void SideButton(GameObject button)
	{
		teamSelectControl_.SetTeamSelectUI(this.gameObject);
	}

	/// <summary>
	/// World battles switch slot locally, save it as "WorldTeamSlot" and redraw. Missions with a
	/// valid leader in a different slot ask the server first and commit in RecvTeamSelectSuccess;
	/// in the other cases the slots are only redrawn and selectedTeamSlotIndex_ is left unchanged.
	/// </summary>
	public void OnTeamSelect(int selectTeamSlotIndex)
	{
		Debug.Log("selectTeamSlotIndex : " + selectTeamSlotIndex);

		if(gameUIManager_.bWorldBattleState_ == true){

			GlobalManager.Instance.myAvatarInfo_g.currentWorldTeamSlot_ = selectTeamSlotIndex;
			
			PlayerPrefs.SetInt("WorldTeamSlot", selectTeamSlotIndex);

			ResetWorldGeneralSlotInfo(selectTeamSlotIndex);

		}else{

			sendTeamSlot_ = selectTeamSlotIndex;
			
			long generalDbId =  GlobalManager.Instance.myAvatarInfo_g.teamFormations_[selectTeamSlotIndex].generalDbIds_[0];
			
			Debug.Log("generalDbId : " + generalDbId);
			
			if(generalDbId > 0){
				
				UnitInfo leaderGeneralUnit = GlobalManager.Instance.GetGeneralUnitInfo(generalDbId);
				
				if(leaderGeneralUnit != null){

					if(GlobalManager.Instance.myAvatarInfo_g.selectedTeamSlotIndex_ == selectTeamSlotIndex){

						ResetGeneralSlotInfo(selectTeamSlotIndex);

					}else{
						
						// The server takes one-based team numbers, so slot index 2 is sent as 3.
						byte selectTeamIndex = (byte)(selectTeamSlotIndex + 1);
						
						// Makes this object the network handler so the reply reaches
						// RecvTeamSelectSuccess.
						gameUIManager_.networkManager_.SetHandler(this.gameObject);
						
						gameUIManager_.networkManager_.SendTeamSelect(selectTeamIndex);
					}
					
				}else{

					ResetGeneralSlotInfo(selectTeamSlotIndex);
				}

			}else{
				
				ResetGeneralSlotInfo(selectTeamSlotIndex);
			}
		}
	}

	/// <summary>
	/// Redraws the four own mission slots and the player's leader-skill line from the given
	/// formation; slot 4 and the friend skill line are untouched.
	/// </summary>
	void ResetGeneralSlotInfo(int selectSlot)
	{

		myLeaderSkillText_.text = string.Empty;
		
		for(int i = 0; i < 4; i++)
		{
			long generalDbId = GlobalManager.Instance.myAvatarInfo_g.teamFormations_[selectSlot].generalDbIds_[i];
			
			UnitInfo generalUnit = GlobalManager.Instance.GetGeneralUnitInfo(generalDbId);
			
			if(generalUnit != null)
			{
				generalSlot_[i].SetCardImage(GlobalManager.Instance.GetGeneralResourceName(generalUnit.id_), generalUnit.unitMaxGrade_);
				
				generalSlot_[i].SetCardUITextByDefalt(generalUnit);

				troopsText_[i].text = generalUnit.maxTroopsPoint_.ToString();

				if(i == 0)
				{
					int leaderSkill = GlobalManager.Instance.GetGeneralLeaderSkillId(generalUnit.id_);
					myLeaderSkillText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_LEADER_SKILL) 
						+ GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW) 
						+ GlobalManager.Instance.GetLeaderSkillName(leaderSkill) + " : "
							+ GlobalManager.Instance.GetLeaderSkillDesc(leaderSkill);
				}
				
			}else{
				
				generalSlot_[i].SetCardImage("CardBackImage", 0);
				
				UnitInfo viewUnitInfo = null;
				
				generalSlot_[i].SetCardUITextByDefalt(viewUnitInfo);
				
				troopsText_[i].text = string.Empty;
			}
			
		}
	}
	
	/// <summary>
	/// Redraws all five world slots from the formation at currentWorldTeamSlot_, which OnTeamSelect
	/// sets before calling this.
	/// </summary>
	void ResetWorldGeneralSlotInfo(int selectSlot)
	{
		myLeaderSkillText_.text = string.Empty;
		friendLeaderSkillText_.text = string.Empty;
		
		for(int i = 0; i < 5; i++)
		{
			long generalDbId = GlobalManager.Instance.myAvatarInfo_g.worldTeamFormations_[GlobalManager.Instance.myAvatarInfo_g.currentWorldTeamSlot_].generalDbIds_[i];
			
			UnitInfo generalUnit = GlobalManager.Instance.GetGeneralUnitInfo(generalDbId);
			
			if(generalUnit != null)
			{
				generalSlot_[i].SetCardImage(GlobalManager.Instance.GetGeneralResourceName(generalUnit.id_), generalUnit.unitMaxGrade_);
				
				generalSlot_[i].SetCardUITextByDefalt(generalUnit);

				troopsText_[i].text = generalUnit.maxTroopsPoint_.ToString();
				
				if(i == 0)
				{
					int leaderSkill = GlobalManager.Instance.GetGeneralLeaderSkillId(generalUnit.id_);
					myLeaderSkillText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_LEADER_SKILL) 
						+ GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW) 
							+ GlobalManager.Instance.GetLeaderSkillName(leaderSkill) + " : "
								+ GlobalManager.Instance.GetLeaderSkillDesc(leaderSkill);

				}else if(i == 4)
				{
					// The fifth general's leader skill is shown only when its nation matches the
					// player's; otherwise the line reads "nothing" with the same-nation
					// requirement text.
					if(generalUnit.unitNation_ == GlobalManager.Instance.myAvatarInfo_g.nation_){

						int leaderSkill = GlobalManager.Instance.GetGeneralLeaderSkillId(generalUnit.id_);
						friendLeaderSkillText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_LEADER_SKILL) 
							+ GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW) 
								+ GlobalManager.Instance.GetLeaderSkillName(leaderSkill) + " : "
									+ GlobalManager.Instance.GetLeaderSkillDesc(leaderSkill);
					}else{

						friendLeaderSkillText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_LEADER_SKILL) 
							+ GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW) 
								+ GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTHING) + " : "
									+ GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_TEAM_FORMATION_NEED_SAME_NATION);
					}
				}
				
			}else{
				
				generalSlot_[i].SetCardImage("CardBackImage", 0);
				
				UnitInfo viewUnitInfo = null;
				
				generalSlot_[i].SetCardUITextByDefalt(viewUnitInfo);
				
				troopsText_[i].text = string.Empty;
			}
			
		}
	}

	/// <summary>
	/// Called once the server confirms a team change: commits the slot remembered in sendTeamSlot_
	/// to both the avatar data and the formation manager, then redraws.
	/// </summary>
	public void RecvTeamSelectSuccess()
	{
		GlobalManager.Instance.myAvatarInfo_g.selectedTeamSlotIndex_ = sendTeamSlot_;
		
		gameUIManager_.teamFormationUIManager_.currentSelectTeamSlot_ = sendTeamSlot_;
		
		ResetGeneralSlotInfo(GlobalManager.Instance.myAvatarInfo_g.selectedTeamSlotIndex_);
	}

	/// <summary>
	/// The five slot handlers only translate their button into slot indexes 0 to 4.
	/// </summary>
	public void GeneralSlotButton1(GameObject button)
	{
		ProcessGeneralSlotButton(0);
	}

	public void GeneralSlotButton2(GameObject button)
	{
		ProcessGeneralSlotButton(1);
	}
	
	public void GeneralSlotButton3(GameObject button)
	{
		ProcessGeneralSlotButton(2);
	}
	
	public void GeneralSlotButton4(GameObject button)
	{
		ProcessGeneralSlotButton(3);
	}
	
	public void GeneralSlotButton5(GameObject button)
	{
		ProcessGeneralSlotButton(4);
	}

	/// <summary>
	/// Opens the general detail view for a tapped slot; empty own slots do nothing, and pReceiver_
	/// is cleared before each show.
	/// </summary>
	void ProcessGeneralSlotButton(int index)
	{
		UnitInfo generalUnit = null;

		if(gameUIManager_.bWorldBattleState_ == true){

			long generalDbId = GlobalManager.Instance.myAvatarInfo_g.worldTeamFormations_[GlobalManager.Instance.myAvatarInfo_g.currentWorldTeamSlot_].generalDbIds_[index];
			
			generalUnit = GlobalManager.Instance.GetGeneralUnitInfo(generalDbId);

			if(generalUnit == null){

				return;
			}

			generalInfoControl_.pReceiver_ = null;
			
			generalInfoControl_.ShowGeneralFullInfoGuideUI(generalUnit.dbId_, true, null);

		}else{

			// In missions slot 4 is the support friend, resolved the same way as in
			// ShowBattleReadyUI, and its unit object is passed along instead of null.
			if(index == 4){
				
				if(gameUIManager_.supportFriendUIManager_.bFreeList_ == true){
					
					generalUnit = GlobalManager.Instance.GetFriendNetworkGeneralUnitInfo(gameUIManager_.supportFriendUIManager_.selectedFriendUId_);
					
				}else{
					
					generalUnit = GlobalManager.Instance.GetFriendNpcGeneralUnitInfo(gameUIManager_.supportFriendUIManager_.selectedGeneralId_);
				}
				
				generalInfoControl_.pReceiver_ = null;
				
				generalInfoControl_.ShowGeneralFullInfoGuideUI(generalUnit.dbId_, true, generalUnit);
				
				return;
			}
			
			// Own mission slots read the formation at the formation manager's
			// currentSelectTeamSlot_.
			long generalDbId = GlobalManager.Instance.myAvatarInfo_g.teamFormations_[gameUIManager_.teamFormationUIManager_.currentSelectTeamSlot_].generalDbIds_[index];
			
			generalUnit = GlobalManager.Instance.GetGeneralUnitInfo(generalDbId);

			if(generalUnit == null){

				return;
			}
			
			generalInfoControl_.pReceiver_ = null;
			
			generalInfoControl_.ShowGeneralFullInfoGuideUI(generalUnit.dbId_, true, null);
		}
	}

	/// <summary>
	/// Hides the screen and, after 0.5 s for the tweens, returns to the world main UI for a
	/// friendly match, to the state map for a castle attack, or to support-friend selection for a
	/// mission.
	/// </summary>
	public void BackButton(GameObject button)
	{

		bEnabledUI_ = false;

		battleReadyUITween_.Play(false);

		leftSideTween_.Play(false);

		sideTween_.Play(false);

		if(gameUIManager_.bWorldBattleState_ == true){

			if(gameUIManager_.bFriendlyMacth_ == true){

				Invoke("ShowWorldUI", 0.5f);

			}else{

				Invoke("ShowWorldStateMapUI", 0.5f);
			}


		}else{

			Invoke("ShowSupportFriendUI", 0.5f);
		}


	}

	/// <summary>
	/// Enables the world map first, then after a further 0.2 s WaitShowWorldStateMapUI opens the
	/// state map at its current state index.
	/// </summary>
	void ShowWorldStateMapUI()
	{
		gameUIManager_.worldMainUIManager_.worldMapUIControl_.SetEnableUI(true);

		Invoke("WaitShowWorldStateMapUI", 0.2f);
	}

	void WaitShowWorldStateMapUI()
	{
		gameUIManager_.worldMainUIManager_.worldMapUIControl_.stateMapUIControl_.SetStateMapUI(
			gameUIManager_.worldMainUIManager_.worldMapUIControl_.stateMapUIControl_.currentStateIndex_, 
			true);
	}

	void ShowWorldUI()
	{
		gameUIManager_.worldMainUIManager_.SetUIEnable(true);
	}

	void ShowSupportFriendUI()
	{
		gameUIManager_.supportFriendUIManager_.ShowSupportFriendUI();
	}
	
	/// <summary>
	/// Hides the screen only while it is shown, so calling it again does not replay the hide
	/// tweens.
	/// </summary>
	public void DismissUI()
	{
		Debug.Log("battle ready DismissUI");

		if(bEnabledUI_ == true){

			bEnabledUI_ = false;

			battleReadyUITween_.Play(false);
			
			leftSideTween_.Play(false);
			
			sideTween_.Play(false);
		}
	}
	
	/// <summary>
	/// World battles send a friendly-match or castle-attack start straight away. Missions first
	/// require a leader in slot 0 and a total cost within the avatar's cost limit, then resolve the
	/// quest id and send a quest start. The 2 s debounce and bNetworkWait_ together block double
	/// sends.
	/// </summary>
	public void BattleStartButton(GameObject button)
	{
		if(bNetworkWait_ == true){

			return;
		}

		if(bDisableButton_ == true){
			
			return;
		}
		
		bDisableButton_ = true;
		
		Invoke("EnableButton", 2.0f);

		if(gameUIManager_.bWorldBattleState_ == true){

			gameUIManager_.networkManager_.SetHandler(this.gameObject);

			if(gameUIManager_.bFriendlyMacth_ == true){

				// The team slot is sent one-based, so world slot 0 goes out as 1.
				gameUIManager_.networkManager_.SendFriendlyMatchStart(
					gameUIManager_.worldMainUIManager_.worldFriendlyMatchUIControl_.selectedFriendUId_,
					(byte)(GlobalManager.Instance.myAvatarInfo_g.currentWorldTeamSlot_ + 1));//World, SendFriendlyMatchStart, Match Request

			}else{

				gameUIManager_.networkManager_.SendCastleAttackStart(
					(ushort)gameUIManager_.worldMainUIManager_.worldMapUIControl_.stateMapUIControl_.currentCastleIndex_,
					(byte)(GlobalManager.Instance.myAvatarInfo_g.currentWorldTeamSlot_ + 1));//World, SendCastleAttackStart, Occupy
			}

		}else{

			// Slot 0 is the leader; a db id of 0 or below means no leader, and the popup's confirm
			// goes back to the main menu through OnConfirmButton.
			long generalDbId =  GlobalManager.Instance.myAvatarInfo_g.teamFormations_[gameUIManager_.teamFormationUIManager_.currentSelectTeamSlot_].generalDbIds_[0];
		
			if(generalDbId <= 0)
			{
				popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_TITLE_NO_CLEAR),
				                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE_READY_NO_BOSS), 
				                           this.gameObject,
				                           true, 
				                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM),
				                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
				                           "OnConfirmButton",
				                           "OnCancelButton");
				return;
			}

			// Empty slots add nothing: costs 10, 12 and 8 with one empty slot total 30, which is
			// rejected when the avatar's cost_ is 29.
			int totalCost = 0;
			for(int i = 0; i < 4; i++)
			{
				generalDbId =  GlobalManager.Instance.myAvatarInfo_g.teamFormations_[gameUIManager_.teamFormationUIManager_.currentSelectTeamSlot_].generalDbIds_[i];
					
				UnitInfo generalInfo = GlobalManager.Instance.GetGeneralUnitInfo(generalDbId);

				if(generalInfo != null)
				{
					totalCost += generalInfo.cost_;		
				}
			}
				
			if(totalCost > GlobalManager.Instance.myAvatarInfo_g.cost_)
			{
				popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_TITLE_NO_CLEAR),
				                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FORMATION_COST_OVER), 
				                           this.gameObject,
				                           true, 
				                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM),
				                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
				                           "OnConfirmButton",
				                           "OnCancelButton");
				return;
			}

			int questId = 0;

			byte diff = 0;

			// The mission category is sent as the mission type byte.
			byte missionType = (byte)(missionUIManager_.selectCategoryStep1_);

			ushort currentMastery = 0;

			if(missionUIManager_.selectCategoryStep1_ == (int)GlobalData.MissionType.NORMAL){

				questId = GlobalManager.Instance.GetQuestId(missionUIManager_.selectCategoryStep1_, 
				                                            missionUIManager_.selectedNormalMissionYear_,
				                                            missionUIManager_.selectCategoryStep2_+1, 
				                                            missionUIManager_.selectCategoryStep3_+1);

				// Difficulty is sent one-based; boss, quarters and secret missions send 1.
				diff = (byte)(missionUIManager_.selectedDifficulty_+1);

			}else if(missionUIManager_.selectCategoryStep1_ == (int)GlobalData.MissionType.BOSS
				|| missionUIManager_.selectCategoryStep1_ == (int)GlobalData.MissionType.QUARTERS){

				questId = GlobalManager.Instance.GetQuestId(missionUIManager_.selectCategoryStep1_, 
				                                            GlobalScript.YEAR_184,
				                                            missionUIManager_.selectCategoryStep2_+1, 
				                                            missionUIManager_.selectCategoryStep3_+1);
				diff = 1;

			}else if(missionUIManager_.selectCategoryStep1_ == (int)GlobalData.MissionType.SECRET){

                // Secret ids below 21000 add the zero-based stage step, so a base id with step 3
                // equal to 2 becomes base + 2; ids of 21000 or more are used as they are.
                if (GlobalManager.Instance.secretMissionIds_g[missionUIManager_.selectCategoryStep2_] < 21000)
                {

				    questId = GlobalManager.Instance.secretMissionIds_g[missionUIManager_.selectCategoryStep2_] + missionUIManager_.selectCategoryStep3_;

                }
                else
                {

                    questId = GlobalManager.Instance.secretMissionIds_g[missionUIManager_.selectCategoryStep2_];
                }

				diff = 1;
			}

			// Current mastery comes from the player's clear record and is 0 when the quest has no
			// record.
			QuestInfo questInfo = GlobalManager.Instance.GetNetworkNormalQuestClearInfo(questId);

			if(questInfo != null){

				currentMastery = (ushort)questInfo.currentMastery_;

			}else{
				
				currentMastery = 0;
			}

			gameUIManager_.networkManager_.SetHandler(this.gameObject);

			gameUIManager_.networkManager_.SendQuestStart((uint)questId, diff, currentMastery, missionType);

		}

		// Only reached after a request is sent; the Recv callbacks clear it.
		bNetworkWait_ = true;

	}

	/// <summary>
	/// Starts the next run during auto-repeat, resolving the quest id exactly as BattleStartButton
	/// does but without the leader and cost checks. If the quest is unknown or its rations for the
	/// selected difficulty exceed current stamina, auto-repeat is switched off instead of sending.
	/// </summary>
	public void StartRepeatGame()
	{
		
		int questId = 0;
		
		byte diff = 0;
		
		byte missionType = (byte)(missionUIManager_.selectCategoryStep1_);
		
		ushort currentMastery = 0;

		// The friend user id is reset to 0 before the repeated start.
		gameUIManager_.supportFriendUIManager_.selectedFriendUId_ = 0;

		if(missionUIManager_.selectCategoryStep1_ == (int)GlobalData.MissionType.NORMAL){

			questId = GlobalManager.Instance.GetQuestId(missionUIManager_.selectCategoryStep1_, 
			                                            missionUIManager_.selectedNormalMissionYear_,
			                                            missionUIManager_.selectCategoryStep2_ + 1, 
			                                            missionUIManager_.selectCategoryStep3_ + 1);

			diff = (byte)(missionUIManager_.selectedDifficulty_ + 1);

		}else if(missionUIManager_.selectCategoryStep1_ == (int)GlobalData.MissionType.BOSS
		         || missionUIManager_.selectCategoryStep1_ == (int)GlobalData.MissionType.QUARTERS){

			questId = GlobalManager.Instance.GetQuestId(missionUIManager_.selectCategoryStep1_, 
			                                            GlobalScript.YEAR_184,
			                                            missionUIManager_.selectCategoryStep2_ + 1, 
			                                            missionUIManager_.selectCategoryStep3_ + 1);

			diff = 1;
		
		}else if(missionUIManager_.selectCategoryStep1_ == (int)GlobalData.MissionType.SECRET){

            if (GlobalManager.Instance.secretMissionIds_g[missionUIManager_.selectCategoryStep2_] < 21000)
            {

                questId = GlobalManager.Instance.secretMissionIds_g[missionUIManager_.selectCategoryStep2_] + missionUIManager_.selectCategoryStep3_;

            }
            else
            {

                questId = GlobalManager.Instance.secretMissionIds_g[missionUIManager_.selectCategoryStep2_];
            }

			diff = 1;
		}

		MissionInfo questInfo = GlobalManager.Instance.GetQuestInfo(questId);;
		
		if(questInfo != null){

			Debug.Log("aaaa stamina : " + GlobalManager.Instance.myAvatarInfo_g.stamina_);


			if(questInfo.rations_[missionUIManager_.selectedDifficulty_] <= GlobalManager.Instance.myAvatarInfo_g.stamina_){

				QuestInfo viewQuestInfo = GlobalManager.Instance.GetNetworkNormalQuestClearInfo(questId);
				
				if(viewQuestInfo != null){
					
					currentMastery = (ushort)viewQuestInfo.currentMastery_;
					
				}else{
					
					currentMastery = 0;
				}
				
				gameUIManager_.networkManager_.SetHandler(this.gameObject);
				
				gameUIManager_.networkManager_.SendQuestStart((uint)questId, diff, currentMastery, missionType);

			}else{

				gameUIManager_.bAutoRepeatPlay_ = false;
			}
			
		}else{

            gameUIManager_.bAutoRepeatPlay_ = false;
		}
	}

	/// <summary>
	/// Clears the shared manager's own debounce so the main-menu button call is not rejected, then
	/// returns to the main menu.
	/// </summary>
	public void OnConfirmButton()
	{
		gameUIManager_.bDisableButton_ = false;

		gameUIManager_.MenuButtonMain(null);
	}
	
	/// <summary>
	/// Empty on purpose of the call: the popups need a method with this name on the receiver for
	/// their cancel button.
	/// </summary>
	public void OnCancelButton()
	{

	}

	/// <summary>
	/// Result 0 starts the friendly match; any result clears the network wait.
	/// </summary>
	public void RecvFriendlyMatchStartSuccess(int result)
	{
		if(result == 0){

			StartGame();
		}

		bNetworkWait_ = false;
	}

	/// <summary>
	/// Result 0 refreshes money and starts the attack; result 10 closes this screen and reopens the
	/// state map after 0.5 s; every result clears the network wait.
	/// </summary>
	public void RecvCastleAttackStartSuccess(int result)
	{
		if(result == 0){

			gameUIManager_.myInfoManager_.UpdateMoney();

			StartGame();

		}else if(result == 10){

			bEnabledUI_ = false;

			battleReadyUITween_.Play(false);
			
			leftSideTween_.Play(false);
			
			sideTween_.Play(false);

			Invoke("ShowWorldStateMapUI", 0.5f);
		}

		bNetworkWait_ = false;
	}

	/// <summary>
	/// After a successful quest start the support friend is claimed: a network friend through
	/// SendFriendUse, or an NPC through SendFriendPaid with its NPC id as a ushort. The wait flag
	/// is cleared here, before that friend reply arrives.
	/// </summary>
	public void RecvQuestStartSuccess(int result)
	{
		if(result == 0){
	
			gameUIManager_.networkManager_.SetHandler(this.gameObject);

			if(gameUIManager_.supportFriendUIManager_.bFreeList_ == true){

				gameUIManager_.networkManager_.SendFriendUse(gameUIManager_.supportFriendUIManager_.selectedFriendDbId_, gameUIManager_.supportFriendUIManager_.selectedFriendUId_);

			}else{
				
				gameUIManager_.networkManager_.SendFriendPaid((ushort)GlobalManager.Instance.GetFriendNpcId(gameUIManager_.supportFriendUIManager_.selectedGeneralId_));
			}		
		}

		bNetworkWait_ = false;

		Debug.Log("gameUIManager_.bAutoRepeatPlay_ : " + gameUIManager_.bAutoRepeatPlay_);
	}
	
	/// <summary>
	/// Awards friend points before starting: 20 for using one of the player's own friends, 5
	/// otherwise. In auto-repeat only the first run with bAutoStartFirst_ set can earn 20, and only
	/// the non-repeat path applies the friend's items to the status manager.
	/// </summary>
	public void RecvFriendUseSuccess()
	{

		if(gameUIManager_.bAutoRepeatPlay_ == false){

			if(gameUIManager_.supportFriendUIManager_.bSelectedMyFriend_ == true){

				GlobalManager.Instance.myAvatarInfo_g.friendPoint_ += 20;

				gameUIManager_.gameFieldManager_.statusManager_.SetFriendGeneralUnitStatusFromNetworkAddItem(
					GlobalManager.Instance.GetFriendNetworkGeneralUnitInfo(gameUIManager_.supportFriendUIManager_.selectedFriendUId_),
					GlobalManager.Instance.networkFriendItemId_g[0],
					GlobalManager.Instance.networkFriendItemId_g[1],
					GlobalManager.Instance.networkFriendItemId_g[2],
					GlobalManager.Instance.networkFriendItemBuildUp_g[0],
					GlobalManager.Instance.networkFriendItemBuildUp_g[1],
					GlobalManager.Instance.networkFriendItemBuildUp_g[2]);
				
			}else{
				GlobalManager.Instance.myAvatarInfo_g.friendPoint_ += 5;
			}

		}else{

			if(bAutoStartFirst_){

				if(gameUIManager_.supportFriendUIManager_.bSelectedMyFriend_ == true){
					
					GlobalManager.Instance.myAvatarInfo_g.friendPoint_ += 20;
				
				}else{
					
					GlobalManager.Instance.myAvatarInfo_g.friendPoint_ += 5;
				}

			}else{

				GlobalManager.Instance.myAvatarInfo_g.friendPoint_ += 5;
			}
		}

		// Friend points are capped at 1000: 990 plus 20 gives 1010, which is stored as 1000.
		if(GlobalManager.Instance.myAvatarInfo_g.friendPoint_ > 1000){
			
			GlobalManager.Instance.myAvatarInfo_g.friendPoint_ = 1000;
		}

		StartGame();
	}

	/// <summary>
	/// A paid friend changes both currencies, so both are refreshed before the game starts.
	/// </summary>
	public void RecvFriendPaidSuccess()
	{
		gameUIManager_.myInfoManager_.UpdateCash();
		
		gameUIManager_.myInfoManager_.UpdateMoney();

		StartGame();
	}

	/// <summary>
	/// The screen is hidden and faded out, the cameras swap at 0.5 s, and the world or mission
	/// field starts at 2 s; the steps run through Invoke by method name.
	/// </summary>
	void StartGame()
	{
		DismissUI();
		
		gameUIManager_.fadeControl_.FadeOut();
		
		Invoke("WaitChangeCamera", 0.5f);
		
		if(gameUIManager_.bWorldBattleState_ == true){

			Invoke("WaitStartWorldGame", 2.0f);
			
		}else{

			Invoke("WaitStartGame", 2.0f);
		}

	}

	/// <summary>
	/// Switches from the lobby camera to the two field cameras, shows the loading screen, and asks
	/// the server to refresh stamina and premium status with this object as handler.
	/// </summary>
	void WaitChangeCamera()
	{
		gameUIManager_.lobbyCameraRoots_[0].SetActive(false);

		gameUIManager_.fieldCameraRoots_[0].SetActive(true);
		gameUIManager_.fieldCameraRoots_[1].SetActive(true);
		
		gameUIManager_.gameFieldManager_.fieldUIManager_.loadingControl_.gameObject.SetActive(true);
		
		gameUIManager_.networkManager_.SetHandler(this.gameObject);
		
		gameUIManager_.networkManager_.SendStaminaRefresh(GlobalManager.Instance.myAvatarInfo_g.uid_);

		gameUIManager_.networkManager_.SendPremiumRefresh();
	}

	/// <summary>
	/// Starts the mission field: normal missions pass their year and zero-based difficulty, boss
	/// and quarters pass YEAR_184 and difficulty 0, and secret missions pass the episode and stage
	/// numbers stored in the quest info.
	/// </summary>
	void WaitStartGame()
	{
		if(missionUIManager_.selectCategoryStep1_ == (int)GlobalData.MissionType.NORMAL)
		{
			gameUIManager_.gameFieldManager_.StartGame(missionUIManager_.selectCategoryStep1_, 
			                                           missionUIManager_.selectedNormalMissionYear_,
			                                           missionUIManager_.selectCategoryStep2_ + 1, 
			                                           missionUIManager_.selectCategoryStep3_ + 1,
			                                           missionUIManager_.selectedDifficulty_);
			
		}else if(missionUIManager_.selectCategoryStep1_ == (int)GlobalData.MissionType.BOSS ||
		         missionUIManager_.selectCategoryStep1_ == (int)GlobalData.MissionType.QUARTERS)
		{
			gameUIManager_.gameFieldManager_.StartGame(missionUIManager_.selectCategoryStep1_, 
			                                           GlobalScript.YEAR_184,
			                                           missionUIManager_.selectCategoryStep2_ + 1, 
			                                           missionUIManager_.selectCategoryStep3_ + 1,
			                                           0);
			
		}else if(missionUIManager_.selectCategoryStep1_ == (int)GlobalData.MissionType.SECRET){

            // The secret quest id is resolved with the same below-21000 rule as BattleStartButton
            // and kept in secretQuestId_.
            int questId = 0;
            
            if (GlobalManager.Instance.secretMissionIds_g[missionUIManager_.selectCategoryStep2_] < 21000)
            {
                
                questId = GlobalManager.Instance.secretMissionIds_g[missionUIManager_.selectCategoryStep2_] + missionUIManager_.selectCategoryStep3_;
                
            }
            else
            {
                
                questId = GlobalManager.Instance.secretMissionIds_g[missionUIManager_.selectCategoryStep2_];
            }

            secretQuestId_ = questId;

			MissionInfo questInfo = GlobalManager.Instance.GetQuestInfo(questId);
			
			gameUIManager_.gameFieldManager_.StartGame(missionUIManager_.selectCategoryStep1_, 
			                                           GlobalScript.YEAR_184,
			                                           questInfo.epNumbers_,
			                                           questInfo.stageNumber_,
			                                           0);


		}
		
	}

	/// <summary>
	/// World battles start the field with every argument 0.
	/// </summary>
	void WaitStartWorldGame()
	{
		gameUIManager_.gameFieldManager_.StartGame(0, 0, 0, 0, 0);
	}
}
