/*
 * Shows a short card for a general about to be placed in a team formation and checks that the team
 * cost stays within its limit. SetGeneralSimpleInfo must be called first: it stores the receiver
 * and the general's db id and computes bCostOk_. It also fills the card, stats, stars and skill
 * texts and plays the tweens forward. ConfirmButton sends the id to the receiver by SendMessage
 * and closes, but only when the cost check passed. CancelButton just closes.
 */
using UnityEngine;

public class GeneralSimpleInfoConfirmControl : MonoBehaviour 
{
	public GameUIManager		gameUIManager_;
	
	public CardDeckControl		generalCardDeck_;
	
	public UIPlayTween 	 		simpleInfoTween_;
	public UIPlayTween 			backTween_;
	
	/// <summary>
	/// Gets SendMessage("SetFormationGeneral", id) on confirm; Unity's bool conversion skips it
	/// when null or destroyed.
	/// </summary>
	public GameObject 	 		pReceiver_;
	
	public GameObject 			confirmButton_;
	public GameObject 			cancelButton_;
	
	public UISprite[] 			gradeStarImage_;
	
	public UILabel[] 			generalInfoText_;
	public UILabel 			    leaderHeadText_;
	public UILabel 				leaderNameText_;
	public UILabel				leaderDesc_;
	
	public UILabel 				activeHeadText_;
	public UILabel 				activeNameText_;
	public UILabel 				activeDesc_;
	
	public UILabel			    costDesc_;
	
	public UILabel				confirmButtonText_;
	public UILabel				cancelButtonText_;
	
	/// <summary>
	/// Result of the last cost check; false makes ConfirmButton do nothing, so the card stays open.
	/// </summary>
	private bool				bCostOk_;
	
	public long					currentGeneralDbId_;
	 
	void Start()
	{
		UIEventListener.Get( cancelButton_ ).onClick = null;
		UIEventListener.Get( cancelButton_ ).onClick += CancelButton;
		UIEventListener.Get( confirmButton_ ).onClick = null;
		UIEventListener.Get( confirmButton_ ).onClick += ConfirmButton;
		
		cancelButtonText_.text  = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CANCEL );
		confirmButtonText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_TEAM_FORMATION );
		
		leaderHeadText_.text    = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_LEADER_SKILL );
		activeHeadText_.text    = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_ACTIVE_SKILL );
	}
	
	public void SetGeneralSimpleInfo( long generalDbId, int currentCost, int prevGeneralCost, GameObject receiver, int teamPosition )
	{
		pReceiver_ = receiver;
		
		Debug.Log( "currentCost : " + currentCost );
		Debug.Log( "prevGeneralCost : " + prevGeneralCost );
		
		currentGeneralDbId_ = generalDbId;
		UnitInfo generalInfo = GlobalManager.Instance.GetGeneralUnitInfo( generalDbId );
		generalCardDeck_.SetCardImage( GlobalManager.Instance.GetGeneralResourceName( generalInfo.id_ ), generalInfo.unitMaxGrade_ );
		generalCardDeck_.SetCardUITextByDefalt( generalInfo );
		
		int maxCost = GlobalManager.Instance.myAvatarInfo_g.cost_;
		int unitCost = generalInfo.cost_;
		
		// In world battle the cap comes from the account level instead of the avatar's cost, and a
		// general whose nation differs from the avatar's costs double at team position 4.
		if ( gameUIManager_.bWorldBattleState_ == true )
		{
			maxCost = GlobalManager.Instance.GetAccountWorldMaxCost( GlobalManager.Instance.myAvatarInfo_g.level_ );
			
			if ( GlobalManager.Instance.myAvatarInfo_g.nation_ != generalInfo.unitNation_ && teamPosition == 4 )
			{
				unitCost *= 2;
			}
		}
		
		// The previous general's cost is swapped for this one's: with maxCost 50, currentCost 45,
		// prev 10 and unitCost 12, 45 - 10 + 12 = 47 passes; doubled to 24 it gives 59 and fails.
		if ( maxCost >= currentCost - prevGeneralCost + unitCost )
		{
			bCostOk_ = true;
			costDesc_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_FORMATION_COST_OK );
		}
		else
		{
			bCostOk_ = false;
			gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
			// [ff0000] starts red NGUI text and [-] restores the previous color.
			costDesc_.text = gameUIManager_.stringBuilder_.AppendFormat( "[ff0000]{0}[-]", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_FORMATION_COST_NO ) ).ToString();
		}
		
		generalInfoText_[ 0 ].text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SORT_GRADE );
		
		gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
		generalInfoText_[ 1 ].text = gameUIManager_.stringBuilder_.AppendFormat( "{0} : {1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_TROOPS_POWER ), generalInfo.maxTroopsPoint_ ).ToString();
		
		gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
		// Shows unitCost after any doubling, so the player sees the cost that was checked.
		generalInfoText_[ 2 ].text = gameUIManager_.stringBuilder_.AppendFormat( "Cost : {0}", unitCost ).ToString();
		
		gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
		generalInfoText_[ 3 ].text = gameUIManager_.stringBuilder_.AppendFormat( "{0} : {1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_ATTACK_POINT ), generalInfo.attackPoint_ ).ToString();
		
		gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
		generalInfoText_[ 4 ].text = gameUIManager_.stringBuilder_.AppendFormat( "{0} : {1}%", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_MELEE_DEFENSE ), generalInfo.meleDefensePoint_ ).ToString();
		
		gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
		generalInfoText_[ 5 ].text = gameUIManager_.stringBuilder_.AppendFormat( "{0} : {1}%", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_RANGE_DEFENSE ), generalInfo.rangeDefensePoint_ ).ToString();
		
		gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
		generalInfoText_[ 6 ].text = gameUIManager_.stringBuilder_.AppendFormat( "{0} : {1}%", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_SKILL_DEFENSE ), generalInfo.skillDefensePoint_ ).ToString();
		
		// All seven stars are hidden first; gradeStarImage_ needs seven entries and unitMaxGrade_
		// must not exceed seven.
		for ( int index=0; index<7; ++index )
		{
			gradeStarImage_[ index ].gameObject.SetActive( false );
		}
		
		// The first unitMaxGrade_ stars show as empty and the first unitGrade_ of those are then
		// filled: max 5 and grade 3 gives 3 filled, 2 empty and 2 hidden.
		for ( int index=0; index<generalInfo.unitMaxGrade_; ++index )
		{
			gradeStarImage_[ index ].gameObject.SetActive( true );
			gradeStarImage_[ index ].spriteName = "GradeStarEmpty";
		}

		for ( int index=0; index<generalInfo.unitGrade_; ++index )
		{
			gradeStarImage_[ index ].spriteName = GlobalScript.GetGradeStarString( generalInfo.unitMaxGrade_ );
		}
		
		int leaderSkillId = GlobalManager.Instance.GetGeneralLeaderSkillId( generalInfo.id_ );
		LeaderSkillInfo leaderSkillInfo = GlobalManager.Instance.GetLeaderSkillInfo( leaderSkillId );
		
		// When no skill info is found, the skill labels keep whatever text they last held.
		if ( leaderSkillInfo != null )
		{
			gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
			leaderNameText_.text = gameUIManager_.stringBuilder_.AppendFormat( "{0} Lv.{1}", leaderSkillInfo.name_, generalInfo.leaderSkillLevel_ ).ToString();
			leaderDesc_.text = leaderSkillInfo.desc_;
		}
		
		ActiveSkillInfo activeSkillInfo = GlobalManager.Instance.GetActiveSkillInfo( generalInfo.useSkillId_ );
		
		if ( activeSkillInfo != null )
		{
			gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
			activeNameText_.text = gameUIManager_.stringBuilder_.AppendFormat( "{0} Lv.{1}", activeSkillInfo.name_, generalInfo.activeSkillLevel_ ).ToString();
			activeDesc_.text = activeSkillInfo.desc_;
		}

		simpleInfoTween_.Play( true );
		backTween_.Play( true );
	}
	
	public void ConfirmButton( GameObject button )
	{
		// When the cost check failed, the click is ignored and the card stays open.
		if ( bCostOk_ )
		{
			if ( pReceiver_ )
			{
				pReceiver_.SendMessage( "SetFormationGeneral", currentGeneralDbId_ );
			}
			
			simpleInfoTween_.Play( false );
			backTween_.Play( false );
		}
	}
	
	public void CancelButton( GameObject button )
	{
		simpleInfoTween_.Play( false );
		backTween_.Play( false );
	}
}
