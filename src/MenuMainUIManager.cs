/*
 * Drives the main menu screen: it labels and wires six menu buttons plus a team button, shows the
 * four generals of the selected team formation with the leader's skill, and toggles a new-message
 * badge from a network check. Button handlers hide the first-start guide and hand off to the
 * shared GameUIManager. Several transitions are delayed by 0.5 seconds through Invoke with method
 * names as strings. The slot and button arrays are indexed by fixed positions, so they must be
 * assigned in the Inspector in the order the code expects.
 */
using UnityEngine;

public class MenuMainUIManager : MonoBehaviour
{
	public GameUIManager	gameUIManager_;
	public GlobalScript		globalScript_;

	public CardDeckControl[] generalSlot_;
	public UILabel			sideBarName_;
	public UILabel			sideButtonName_;
	public UILabel			leaderSkillNameText_;
	public UILabel[]		menuTexts_;
	public GameObject[]		menuButtons_;

	public UILabel			teamButtonText_;
	public GameObject		teamButton_;

	public GameObject		newMsgBg_;
	public GameObject		newMsgText_;

	/// <summary>
	/// Records the last value passed to SetUIEnable; Awake starts it as false.
	/// </summary>
	private bool			bEnabledUI_;
	
	void Awake()
	{
		bEnabledUI_ = false;
	}
	
	// Use this for initialization
	void Start ()
	{
		// menuButtons_ and menuTexts_ need at least six entries. Setting onClick to null first
		// drops any earlier delegates, so the additions below are not stacked if Start runs on a
		// re-enabled object.
		for( int i = 0; i < 6; ++ i )
		{
			menuTexts_[i].text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_QUEST_1+i );
			UIEventListener.Get( menuButtons_[i] ).onClick = null;
		}
		// Slot 4 first gets TEXT_QUEST_1+4 from the loop and is then relabelled, because button 4
		// opens achievements rather than a quest.
		menuTexts_[4].text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_ACHIEVEMENT );
		
		UIEventListener.Get( menuButtons_[0] ).onClick += this.MenuButtonQuest1;
		UIEventListener.Get( menuButtons_[1] ).onClick += this.MenuButtonQuest2;
		UIEventListener.Get( menuButtons_[2] ).onClick += this.MenuButtonQuest3;
		UIEventListener.Get( menuButtons_[3] ).onClick += this.MenuButtonQuest4;
		UIEventListener.Get( menuButtons_[4] ).onClick += this.MenuButtonAchievement;
		UIEventListener.Get( menuButtons_[5] ).onClick += this.MenuButtonGuideBook;

		UIEventListener.Get( teamButton_ ).onClick += this.MenuButtonTeamformation;

		teamButtonText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_TEAM_FORMATION );
		leaderSkillNameText_.text = string.Empty;
	}
	
	/// <summary>
	/// Only a true argument refreshes the cards; the side bar labels are set for either value.
	/// </summary>
	public void SetUIEnable( bool bEnable )
	{
		bEnabledUI_ = bEnable;
				
		if( bEnable == true )
		{
			leaderSkillNameText_.text = string.Empty;
			// Fills the four card slots from the team formation currently selected in the team
			// formation screen; slot 0 is treated as the leader.
			for( int k = 0; k < 4; ++ k )
			{
				long unitID = GlobalManager.Instance.myAvatarInfo_g.teamFormations_[gameUIManager_.teamFormationUIManager_.currentSelectTeamSlot_].generalDbIds_[k];					
				UnitInfo GeneralInfo = GlobalManager.Instance.GetGeneralUnitInfo(unitID);
				
				if(GeneralInfo != null)
				{	
					generalSlot_[k].SetCardImage( GlobalManager.Instance.GetGeneralResourceName(GeneralInfo.id_), GeneralInfo.unitMaxGrade_ );
					
					if( k == 0 )
					{
						int leaderSkillId = GlobalManager.Instance.GetGeneralLeaderSkillId(GeneralInfo.id_);
						leaderSkillNameText_.text = GlobalManager.Instance.GetLeaderSkillName(leaderSkillId) + " : " + GlobalManager.Instance.GetLeaderSkillDesc(leaderSkillId);
					}
				}
				else
				{
					// A missing general, e.g. an empty formation slot, shows the card back at
					// grade 1.
					generalSlot_[k].SetCardImage( "CardBackImage", 1 );		
				}
			}
		}
		
		sideBarName_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_MAIN );
		sideButtonName_.text= GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_YEAR_HOMEPAGE );
	}	
	
	
	public void ShowNewMsgInfo()
	{
		// Runs CheckNewMsgInfo after 0.5 seconds. The method name is a string, so renaming that
		// method stops this call without a compile error.
		Invoke( "CheckNewMsgInfo", 0.5f );
	}
	
	void CheckNewMsgInfo()
	{
		// Registers this object as the network manager's handler before sending the request.
		gameUIManager_.networkManager_.SetHandler( gameObject );
		gameUIManager_.networkManager_.SendNewInfo();
	}
	
	public void RecvNewInfoSuccess( bool result )
	{
		if( result )
		{
			newMsgBg_.SetActive( true );
			newMsgText_.SetActive( true );
		}
		else
		{
			newMsgBg_.SetActive( false );
			newMsgText_.SetActive( false );
		}		
	}
	
	public void DisableNewInfo()
	{
		newMsgBg_.SetActive( false );
		newMsgText_.SetActive( false );		
	}
	
	/// <summary>
	/// Does the same card refresh as SetUIEnable(true) but does not clear the leader skill text
	/// first, so the old text stays when slot 0 is empty.
	/// </summary>
	public void ResetGeneralInfo()
	{
			for( int k = 0; k < 4; ++ k )
			{
				long unitID = GlobalManager.Instance.myAvatarInfo_g.teamFormations_[gameUIManager_.teamFormationUIManager_.currentSelectTeamSlot_].generalDbIds_[k];					
				UnitInfo GeneralInfo = GlobalManager.Instance.GetGeneralUnitInfo(unitID);
				
				if(GeneralInfo != null)
				{	
					generalSlot_[k].SetCardImage( GlobalManager.Instance.GetGeneralResourceName(GeneralInfo.id_), GeneralInfo.unitMaxGrade_ );
			
					if( k == 0 )
					{
						int leaderSkillId = GlobalManager.Instance.GetGeneralLeaderSkillId(GeneralInfo.id_);
						leaderSkillNameText_.text = GlobalManager.Instance.GetLeaderSkillName(leaderSkillId) + " : " + GlobalManager.Instance.GetLeaderSkillDesc(leaderSkillId);
					}
				}
				else
				{
					generalSlot_[k].SetCardImage( "CardBackImage", 1 );		
				}
			}
	}
	
	public void MenuButtonQuest1( GameObject button )
	{
		gameUIManager_.firstStartGuide_.SetActive( false );
		gameUIManager_.MenuButtonQuest1();
		// PlayerPrefs.GetInt returns 0 for a missing key, so a level 4 player who has never
		// answered sees the rating popup, while a level 3 player does not. The popup calls
		// ReviewConfirm or ReviewCancel on this object by name.
		if( GlobalManager.Instance.myAvatarInfo_g.level_ > 3 && PlayerPrefs.GetInt( "ReviewFlag" ) < 1 )
		{
			gameUIManager_.popupControl_.SetShowPopup( GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_TITLE_REVIEW), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MSG_REVIEW), gameObject, false, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_TITLE_NOW), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_TITLE_AFTER), "ReviewConfirm", "ReviewCancel" );
		}
	}
	
	public void MenuButtonQuest2( GameObject button )
	{
		gameUIManager_.firstStartGuide_.SetActive( false );
		gameUIManager_.MenuButtonQuest2();
	}
	
	public void MenuButtonQuest3( GameObject button )
	{
		gameUIManager_.firstStartGuide_.SetActive( false );		
		gameUIManager_.MenuButtonQuest3();
	}
 
	public void MenuButtonQuest4( GameObject button )
	{
		gameUIManager_.firstStartGuide_.SetActive( false );		
		gameUIManager_.MenuButtonQuest4();
	}

	public void MenuButtonTeamformation( GameObject button )
	{
		gameUIManager_.firstStartGuide_.SetActive( false );		
		// Each of these handlers disables the menu, then opens its screen 0.5 seconds later
		// through a string-named Invoke. The target method names must match exactly.
		gameUIManager_.DisableMenuUI();
		gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_OPTION_HELP_TEXT_7 );
		gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_OPTION_HELP_TEXT_7 );
		Invoke("ShowTeamFormationUI", 0.5f );
	}
	
	public void MenuButtonAchievement( GameObject button )
	{
		gameUIManager_.firstStartGuide_.SetActive( false );		
		gameUIManager_.DisableMenuUI();
		Invoke("ShowAchievementManagerUI", 0.5f );
	}
		
	public void MenuButtonGuideBook( GameObject button )
	{
		gameUIManager_.firstStartGuide_.SetActive( false );		
		gameUIManager_.DisableMenuUI();
		gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_OPTION_HELP_TEXT_32 );
		gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_OPTION_HELP_TEXT_32 );
		Invoke("ShowGuideBookUI", 0.5f );
	}	
	
	public void ReviewConfirm()
	{
		gameUIManager_.networkManager_.SendReview(); 
		// Storing 1 here, or 2 in ReviewCancel, makes the flag at least 1. The check in
		// MenuButtonQuest1 then never shows the popup again.
		PlayerPrefs.SetInt("ReviewFlag", 1);
		Application.OpenURL( "https://play.google.com/store/apps/details?id=com.Elrorel.HeroRTSEng" );
	}
	
	public void ReviewCancel()
	{
		PlayerPrefs.SetInt("ReviewFlag", 2); 
	}
	
	void ShowTeamFormationUI()
	{
		gameUIManager_.teamFormationUIManager_.ShowTeamFormationUI();	
	}

	void ShowGuideBookUI()
	{
		gameUIManager_.guideBookUIManager_.SetUIEnable( true );
	}
	
	void ShowAchievementManagerUI()
	{
		// The menu state is switched to Achievement before the achievement screen is enabled.
		gameUIManager_.menuState_ = GameUIManager.MenuState.Achievement;
		gameUIManager_.achievementManager_.SetUIEnable( true );
	}
}
