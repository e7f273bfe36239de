/*
 * Shows five units from the global network unit list as a card deck. SetEnableUI first turns every
 * slot to a card back with empty text and blanks the leader-skill labels. It then fills each slot
 * whose list entry exists and builds into a unit. Slot 0 supplies the top leader skill and slot 4
 * the bottom one. Closing plays the hide tween and reactivates the rank list panel under the
 * castle history UI.
 */
using UnityEngine;

public class WorldEnemyCorpsUIControl : MonoBehaviour
{
	public GameUIManager	gameUIManager_;


	public UIPlayTween		enemyCorpsUITween_;
	public GameObject 		closeButton_;
	public UILabel			titleText_;
	public UILabel 			closeButtonText_;
	
	public CardDeckControl[]	cardDeck_;
	
	public UILabel			topTeamLeaderSkillNameText_;
	public UILabel			topTeamLeaderSkillDescText_;
	public UILabel			bottomTeamLeaderSkillNameText_;
	public UILabel			bottomTeamLeaderSkillDescText_;
	
	private bool			bDisableButton_;

	private void Awake()
	{
		bDisableButton_ = false;

		UIEventListener.Get(closeButton_).onClick = null;
		UIEventListener.Get(closeButton_).onClick += CloseButton;
	}
	
	public void SetEnableUI()
	{
		enemyCorpsUITween_.Play(true);
		
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		titleText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}",
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DETAIL_INFO)
			).ToString();

		// All slots are reset first, so a slot with a null entry, or one whose build returns null,
		// stays blank and does not show an earlier unit.
		for( int j = 0 ; j < 5 ; j++ )
		{
			cardDeck_[j].SetCardImage("CardBackImage", 0);
			cardDeck_[j].SetCardUITextByNameAndLevelBuildup(null, true, GlobalManager.Instance.myAvatarInfo_g.nation_, j );
		}
		
		topTeamLeaderSkillNameText_.text = string.Empty;
		topTeamLeaderSkillDescText_.text = string.Empty;
		bottomTeamLeaderSkillNameText_.text = string.Empty;
		bottomTeamLeaderSkillDescText_.text = string.Empty;
		
		for( int j = 0 ; j < 5 ; j++ )
		{
			// Requires worldNetworkUnitList_g to hold at least five entries; a null entry leaves
			// its slot blank.
			WorldNetworkUnitInfo networkInfo = GlobalManager.Instance.worldNetworkUnitList_g[j];
			
			if(networkInfo != null)
			{
				// Each build call gets a newly created UnitInfo.
				UnitInfo	zeroCopyUnitInfo = new UnitInfo();
				
				// Needs itemId_ to hold at least three entries and levelPoint_ at least five.
				UnitInfo	setUnitInfo = gameUIManager_.gameFieldManager_.statusManager_.NewGeneralUnitInfo(networkInfo.generalId_, 0, networkInfo.class_, networkInfo.buildUp_, networkInfo.level_, networkInfo.itemId_[0], networkInfo.itemId_[1], networkInfo.itemId_[2],
																									networkInfo.levelPoint_[0], networkInfo.levelPoint_[1], networkInfo.levelPoint_[2], networkInfo.levelPoint_[3], networkInfo.levelPoint_[4],
																									zeroCopyUnitInfo
																									);
				
				if(setUnitInfo != null)
				{
					cardDeck_[j].SetCardImage(GlobalManager.Instance.GetGeneralResourceName(setUnitInfo.id_), setUnitInfo.unitMaxGrade_);
		
					cardDeck_[j].SetCardUITextByNameAndLevelBuildup(setUnitInfo, true, GlobalManager.Instance.myAvatarInfo_g.nation_, j );
				
					// Only slots 0 and 4 fill the leader-skill labels, and slots 1 to 3 show cards
					// only; if the skill lookup returns null, those labels stay empty.
					if(j == 0 )
					{
						if(setUnitInfo != null )
						{
							int					leaderSkillId =  GlobalManager.Instance.GetGeneralLeaderSkillId(setUnitInfo.id_);
							LeaderSkillInfo		leaderSkillInfo = GlobalManager.Instance.GetLeaderSkillInfo( leaderSkillId );
			
							if(leaderSkillInfo != null )
							{
								gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
								// Produces, for example, "name Lv.3" when the leader skill level
								// is 3.
								topTeamLeaderSkillNameText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} Lv.{1}", 
									leaderSkillInfo.name_, setUnitInfo.leaderSkillLevel_
									).ToString();

								topTeamLeaderSkillDescText_.text = leaderSkillInfo.desc_;
							}
						}
					}
					else if( j == 4 )
					{
						if(setUnitInfo != null )
						{
							int					leaderSkillId = GlobalManager.Instance.GetGeneralLeaderSkillId(setUnitInfo.id_);
							LeaderSkillInfo		leaderSkillInfo = GlobalManager.Instance.GetLeaderSkillInfo( leaderSkillId );
			
							if(leaderSkillInfo != null )
							{
								gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
								bottomTeamLeaderSkillNameText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} Lv.{1}", 
																				leaderSkillInfo.name_, setUnitInfo.leaderSkillLevel_
																			).ToString();

								bottomTeamLeaderSkillDescText_.text = leaderSkillInfo.desc_;
							}
						}
					}
				}
			}
		}
		
	}
	

	public void CloseButton(GameObject button)
	{
		if(bDisableButton_)
			return;
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);

		enemyCorpsUITween_.Play(false);	
		
		// Closing re-enables the rank list panel reached through the world map, state map and
		// castle history controls.
		gameUIManager_.worldMainUIManager_.worldMapUIControl_.stateMapUIControl_.castleHistoryUIControl_.rankListPanel_.gameObject.SetActive(true);
	}
	
    void EnableButton()
    {
        bDisableButton_ = false;
    }
}
