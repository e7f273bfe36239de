/*
 * Shows a panel of nation mission rankings for five nations, with ten slots each, in one of two
 * modes: rank points or rank rewards. SetShowRankUI or SetShowRewardUI opens the panel, sets the
 * mode, registers this GameObject with the network manager and requests the ranking data.
 * RecvNationMissionRankInfoSuccess draws the panel only when the result is 0. SetRankInfo reads
 * GlobalManager.Instance.nationRankList_g for the selected nation and formats every slot through
 * the StringBuilder shared on gameUIManager_. The nation buttons switch the selection and redraw
 * from the data already held, without sending a new request, and a short lockout limits how fast
 * they can be pressed.
 */
using UnityEngine;

public class NationRankUIControl : MonoBehaviour
{
	public GameUIManager		gameUIManager_;
	public MenuMissionUIManager	missionUIManager_;

	public UIPlayTween			rankUITween_;
	public UIPlayTween			backTween_;
	public GameObject			closeButton_;
	/// <summary>
	/// Awake reads the first five entries of nationButtons_, nationButtonImages_ and
	/// nationButtonTexts_, and the same index is used for currentSelectedNation_. So element i must
	/// be the button wired to the i-th nation handler below, in the order W, C, O, H, G.
	/// </summary>
	public GameObject[]			nationButtons_;
	public UISprite[]			nationButtonImages_;
	public UILabel				titleText_;
	public UILabel[]			nationButtonTexts_;
	/// <summary>
	/// The rank slot arrays need at least ten entries each, because every loop over the slots runs
	/// i from 0 to 9 with no length check.
	/// </summary>
	public UILabel[]			rankSlotHeadTexts_;
	public UILabel[]			rankSlotTexts_;
	public UILabel				bottomHeadText_;
	public UILabel				bottomText_;
	public UILabel				noticeText_;

	/// <summary>
	/// Index 0 to 4, used both into nationRankList_g and into nationButtonImages_. Only Awake
	/// resets it, so the last chosen nation stays selected when the panel is opened again.
	/// </summary>
	int							currentSelectedNation_;
	/// <summary>
	/// True shows rank points and false shows rewards. SetRankInfo branches on this flag, so it
	/// must be set before the data is drawn.
	/// </summary>
	bool						bRankState_;
	/// <summary>
	/// Set by a nation button and cleared by EnableButton 0.5 seconds later, so clicks during that
	/// window are dropped.
	/// </summary>
	bool						bDisableButton_;

	// Use this for initialization
	void Awake ()
	{
		// Clearing the delegate before adding CloseButton with += leaves exactly one close
		// handler, even if a listener was already attached.
		UIEventListener.Get( closeButton_ ).onClick = null;
		UIEventListener.Get( closeButton_ ).onClick += CloseButton;
		
		for ( int i = 0; i < 5; i++ )
		{
			UIEventListener.Get( nationButtons_[ i ] ).onClick = null;
			// The labels come from five consecutive text keys starting at TEXT_SHORT_NATION_W, so
			// the key order must match the button order.
			nationButtonTexts_[ i ].text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SHORT_NATION_W + i );
		}
		
		// Plain assignment replaces any existing delegate, so each button calls only its own
		// nation handler.
		UIEventListener.Get( nationButtons_[ 0 ] ).onClick = NationWButton;
		UIEventListener.Get( nationButtons_[ 1 ] ).onClick = NationCButton;
		UIEventListener.Get( nationButtons_[ 2 ] ).onClick = NationOButton;
		UIEventListener.Get( nationButtons_[ 3 ] ).onClick = NationHButton;
		UIEventListener.Get( nationButtons_[ 4 ] ).onClick = NationGButton;
		

		for ( int i = 0; i < 10; i++ )
		{
			// The headings use ten consecutive keys from TEXT_NATION_RANK_HEAD_1. The values stay
			// empty until the first successful reply is drawn.
			rankSlotHeadTexts_[ i ].text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_NATION_RANK_HEAD_1 + i );
			rankSlotTexts_[ i ].text = string.Empty;
		}

		bDisableButton_ = false;
		bRankState_ = true;
		currentSelectedNation_ = 0;
		noticeText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_NATION_RANK_NOTICE );
	}
	
	public void SetShowRankUI( )
	{
		// Play(true) runs the open tween forward. CloseButton runs it in reverse with Play(false).
		rankUITween_.Play( true );
		bRankState_ = true;
		
		// send packet
		gameUIManager_.networkManager_.SetHandler( gameObject );
		gameUIManager_.networkManager_.SendNationMissionRankInfo( );
		
	}
	
	public void SetShowRewardUI( )
	{
		rankUITween_.Play( true );
		// This is the same request as the rank view, but with the flag false, so SetRankInfo takes
		// the reward branch.
		bRankState_ = false;
		
		// send packet
		gameUIManager_.networkManager_.SetHandler( gameObject );
		gameUIManager_.networkManager_.SendNationMissionRankInfo( );
	}

	public void RecvNationMissionRankInfoSuccess( int result )
	{
		// On a nonzero result the backdrop tween does not play and the slots keep their earlier
		// text.
		if ( result != 0 )
			return;
		
		backTween_.Play( true );
		// button color handling
		for ( int i = 0; i < 5; i++ )
		{
			// All five buttons are reset to white and then only the selected one is tinted green,
			// so exactly one button is highlighted.
			nationButtonImages_[ i ].color = Color.white;
		}
		
		nationButtonImages_[ currentSelectedNation_ ].color = Color.green;
		
		// refresh data
		SetRankInfo( );
	}
	
	public void SetRankInfo( )
	{
		if ( bRankState_ )
		{
			titleText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_NATION_TITLE_RANK );
			// The StringBuilder is shared and never cleared by AppendFormat. Without Remove(0,
			// Length), each label would contain the text of the one built before it.
			gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
			bottomHeadText_.text = gameUIManager_.stringBuilder_.AppendFormat ( "{0} {1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_NATION_CURRENT ), GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_NATION_RANK_POINT ) ).ToString( );
			
			gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
			// "[00FF00]" is an NGUI inline colour tag that draws the text green. "N0" adds group
			// separators and no decimals, so 1234567 becomes "1,234,567" under an en-US culture.
			bottomText_.text = gameUIManager_.stringBuilder_.AppendFormat( "[00FF00]{0}", GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].myRankPoint_.ToString( "N0" ) ).ToString( );
			
			for ( int i = 0; i < 10; i++ )
			{
				gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
				
				// myRankIndex_ is 1-based. A rank of 3 turns slot i = 2 green, while a rank of 0
				// or above 10 matches no slot, so every slot stays uncoloured.
				if ( GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].myRankIndex_ - 1 == i )
				{
					rankSlotTexts_[ i ].text = gameUIManager_.stringBuilder_.AppendFormat ( "[00FF00]{0} {1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_NATION_RANK_POINT ), GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ i ].rankPoint_.ToString( "N0" ) ).ToString ();
				}
				else
				{
					rankSlotTexts_[ i ].text = gameUIManager_.stringBuilder_.AppendFormat ( "{0} {1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_NATION_RANK_POINT ), GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ i ].rankPoint_.ToString( "N0" ) ).ToString ();
				}
				
			}
		}
		else
		{
			titleText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_NATION_TITLE_RANK_REWARD );
			bottomHeadText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_NATION_WILL_GET_INFO );

			int myRank = GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].myRankIndex_;
			
			Debug.Log ( "myRank : " + myRank );
			
			// Only ranks 1 to 10 have an entry in rankSubInfos_ to read, so any other rank shows
			// "-" in the bottom line.
			if ( myRank > 0 && myRank <= 10 )
			{
				gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
				// The reward label key is TEXT_MAIL_REWARD_GOLD + rewardType_ - 1. Type 1 uses
				// that key itself, type 2 uses the next key, and so on. rewardValue_ is printed as
				// it is.
				bottomText_.text = gameUIManager_.stringBuilder_.AppendFormat ( "[00FF00]{0} {1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_MAIL_REWARD_GOLD + GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ myRank - 1 ].rewardType_ - 1 ), GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ myRank - 1 ].rewardValue_ ).ToString( );
				
				// For type 6, rewardValue_ is an item id. The line is rebuilt as the reward label,
				// the star text, the item's grade and its name. For example, grade 4 gives the
				// star text followed directly by "4", then the name.
				if ( GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ myRank - 1 ].rewardType_ == 6 )
				{
					Debug.Log ( "aaaa" );
					ItemInfo itemInfo = GlobalManager.Instance.GetItemInfo( GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ myRank - 1 ].rewardValue_ );
					
					gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
					bottomText_.text = gameUIManager_.stringBuilder_.AppendFormat ( "[00FF00]{0} {1}{2} {3}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_MAIL_REWARD_GOLD + GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ myRank - 1 ].rewardType_ - 1 ), GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_STAR ), itemInfo.grade_, itemInfo.name_ ).ToString( );
				}
				else if ( GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ myRank - 1 ].rewardType_ == 7 )
				{
					// For type 7, rewardValue_ is looked up as a general id and the general's name
					// replaces the number.
					GeneralInfo generalInfo = GlobalManager.Instance.GetGeneralInfo( GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ myRank - 1 ].rewardValue_ );
					
					gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
					bottomText_.text = gameUIManager_.stringBuilder_.AppendFormat ( "[00FF00]{0} {1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_MAIL_REWARD_GOLD + GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ myRank - 1 ].rewardType_ - 1 ), generalInfo.name_ ).ToString( );
				}
			}
			else
			{
				bottomText_.text = "-";
			}

			for ( int i = 0; i < 10; i++ )
			{
				gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
				
				if ( GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].myRankIndex_ - 1 == i )
				{
				
					// In the player's own slot, rewardType_ 0 is shown as "-". Otherwise the slot
					// follows the same type 6 and type 7 rules as the bottom line, drawn in green.
					if ( GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ i ].rewardType_ != 0 )
					{
						rankSlotTexts_[ i ].text = gameUIManager_.stringBuilder_.AppendFormat ( "[00FF00]{0} {1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_MAIL_REWARD_GOLD + GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ i ].rewardType_ - 1 ), GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ i ].rewardValue_ ).ToString( );
						
						if ( GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ i ].rewardType_ == 6 )
						{
							Debug.Log ( "bbbb" );
							ItemInfo itemInfo = GlobalManager.Instance.GetItemInfo( GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ i ].rewardValue_ );
							
							gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
							rankSlotTexts_[ i ].text = gameUIManager_.stringBuilder_.AppendFormat ( "[00FF00]{0} {1}{2} {3}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_MAIL_REWARD_GOLD + GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ i ].rewardType_ - 1 ), GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_STAR ), itemInfo.grade_, itemInfo.name_ ).ToString( );
						}
						else if ( GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ i ].rewardType_ == 7 )
						{
							GeneralInfo generalInfo = GlobalManager.Instance.GetGeneralInfo( GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ i ].rewardValue_ );
							
							gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
							rankSlotTexts_[ i ].text = gameUIManager_.stringBuilder_.AppendFormat ( "[00FF00]{0} {1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_MAIL_REWARD_GOLD + GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ i ].rewardType_ - 1 ), generalInfo.name_ ).ToString( );
						}
					}
					else
					{
						rankSlotTexts_[ i ].text = "-";
					}
					
					
				}
				else
				{
					gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
					// The other slots use the same label rules, but without the colour tag.
					rankSlotTexts_[ i ].text = gameUIManager_.stringBuilder_.AppendFormat ( "{0} {1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_MAIL_REWARD_GOLD + GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ i ].rewardType_ - 1 ), GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ i ].rewardValue_ ).ToString( );
					
					if ( GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ i ].rewardType_ == 6 )
					{
						ItemInfo itemInfo = GlobalManager.Instance.GetItemInfo( GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ i ].rewardValue_ );
						
						gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
						rankSlotTexts_[ i ].text = gameUIManager_.stringBuilder_.AppendFormat ( "{0} {1}{2} {3}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_MAIL_REWARD_GOLD + GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ i ].rewardType_ - 1 ), GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_STAR ), itemInfo.grade_, itemInfo.name_ ).ToString( );
					}
					else if ( GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ i ].rewardType_ == 7 )
					{
						GeneralInfo generalInfo = GlobalManager.Instance.GetGeneralInfo( GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ i ].rewardValue_ );
						
						gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
						rankSlotTexts_[ i ].text = gameUIManager_.stringBuilder_.AppendFormat ( "{0} {1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_MAIL_REWARD_GOLD + GlobalManager.Instance.nationRankList_g[ currentSelectedNation_ ].rankSubInfos_[ i ].rewardType_ - 1 ), generalInfo.name_ ).ToString( );
					}
					
					
				}
				
				
			}		
		}
	}

	public void CloseButton( GameObject button )
	{
		// Both tweens are reversed. The selection, the mode and the slot text are left as they are
		// for the next opening.
		rankUITween_.Play( false );
		backTween_.Play( false );
	}
	
	public void NationWButton( GameObject button )
	{
		// Pressing the nation that is already selected does nothing and does not start the
		// lockout.
		if ( currentSelectedNation_ == 0 )
			return;
			
		if ( bDisableButton_ )
			return;
		
		bDisableButton_ = true;
		// Invoke finds the method by its name as a string, so renaming EnableButton would leave
		// the buttons locked with no compile error.
		Invoke ( "EnableButton", 0.5f );
		
		// The selection changes before SetRankInfo runs, so the redraw reads this nation's data.
		currentSelectedNation_ = 0;
		
		for ( int i = 0; i < 5; i++ )
		{
			nationButtonImages_[ i ].color = Color.white;
		}
		
		nationButtonImages_[ currentSelectedNation_ ].color = Color.green;
		
		// refresh data
		SetRankInfo( );
	}
	
	public void NationCButton( GameObject button )
	{
		// This matches NationWButton, but for index 1. The five handlers differ only in the index
		// they check and set.
		if ( currentSelectedNation_ == 1 )
			return;
			
		if ( bDisableButton_ )
			return;
		
		bDisableButton_ = true;
		Invoke ( "EnableButton", 0.5f );
		
		currentSelectedNation_ = 1;
		
		for ( int i = 0; i < 5; i++ )
		{
			nationButtonImages_[ i ].color = Color.white;
		}
		
		nationButtonImages_[ currentSelectedNation_ ].color = Color.green;
		
		// refresh data
		SetRankInfo( );
	}
	
	public void NationOButton( GameObject button )
	{
		// This handler checks and sets index 2.
		if ( currentSelectedNation_ == 2 )
			return;
			
		if ( bDisableButton_ )
			return;
		
		bDisableButton_ = true;
		Invoke ( "EnableButton", 0.5f );
		
		currentSelectedNation_ = 2;
		
		for ( int i = 0; i < 5; i++ )
		{
			nationButtonImages_[ i ].color = Color.white;
		}
		
		nationButtonImages_[ currentSelectedNation_ ].color = Color.green;
		
		// refresh data
		SetRankInfo( );
	}
	
	public void NationHButton( GameObject button )
	{
		// This handler checks and sets index 3.
		if ( currentSelectedNation_ == 3 )
			return;
			
		if ( bDisableButton_ )
			return;
		
		bDisableButton_ = true;
		Invoke ( "EnableButton", 0.5f );
		
		currentSelectedNation_ = 3;
		
		for ( int i = 0; i < 5; i++ )
		{
			nationButtonImages_[ i ].color = Color.white;
		}
		
		nationButtonImages_[ currentSelectedNation_ ].color = Color.green;
		
		// refresh data
		SetRankInfo( );
	}
	
	public void NationGButton( GameObject button )
	{
		// This handler checks and sets index 4, the last valid index into nationRankList_g and
		// nationButtonImages_.
		if ( currentSelectedNation_ == 4 )
			return;
			
		if ( bDisableButton_ )
			return;
		
		bDisableButton_ = true;
		Invoke ( "EnableButton", 0.5f );
		
		currentSelectedNation_ = 4;
		
		for ( int i = 0; i < 5; i++ )
		{
			nationButtonImages_[ i ].color = Color.white;
		}
		
		nationButtonImages_[ currentSelectedNation_ ].color = Color.green;
		
		// refresh data
		SetRankInfo( );
	}
	
	void EnableButton( )
	{
		// Called only by the Invoke in the nation handlers, 0.5 seconds after a switch.
		bDisableButton_ = false;
	}
}
