/*
 * Fills and animates the end-of-battle result screen from the shared GlobalManager data, then
 * routes the player to the next screen. SetUIEnable is the entry point. It picks either
 * world-battle or mission texts, copies the network quest result into the local avatar
 * (experience, money, level, quest clears, generals and items), and plays the tweens. Reward slots
 * are revealed one at a time by timed Invoke calls, and each call advances one of two cursor
 * fields. SetResultInfo starts those reveals, either directly or once the level-up popup has
 * closed. CloseButton, the add-friend popup callbacks and the delayed Show methods decide which
 * screen comes next.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResultUIManager : MonoBehaviour {
	
	/// <summary>
	/// Hub for the rest of the UI. Its stringBuilder_ is shared by all text formatting here, so
	/// every use first clears it with Remove(0, Length); without that, each label would get the
	/// previous text prepended.
	/// </summary>
	public GameUIManager gameUIManager_;
	
	public PopupControl popuControl_;
	
	public AccountLevelUpPopupControl levelUpPopupControl_;
	
	public GameObject closeButton_;
	public UIPlayTween resultUITween_;
	public UIPlayTween sideBarType1_;
	
	public UILabel sideBarNameType1_;
	public UILabel missionCategoryName_;
	public UILabel masterRateText_;
	public UILabel epAndStageText_;
	public UILabel getExpText_;
	public UILabel getMoneyText_;
	public UILabel worldWinText_;
	public UILabel worldRankPointText_;
	public UILabel worldFriendPointText_;
	public UILabel worldGetDragonBallText_;
	public UILabel confirmButtonText_;
	
	/// <summary>
	/// The slot arrays below are parallel: index i in each one names the same reward slot. The
	/// loops here walk indexes 0 to 4, so every array needs at least five entries.
	/// </summary>
	public UILabel[] getItemName_;
	public UILabel[] getItemBackText_;
	public UILabel[] getGeneralName_;
	public UILabel[] getGeneralBackText_;
	
	public UISprite[] getItemSlotBox_;
	public UISprite[] getItemIcon_;
	public UISprite[] getItemBg_;
	
	public UISprite[] getGeneralSlotBox_;
	public UISprite[] getGeneralIcon_;
	public UISprite[] getGeneralEdgeImage_;
	public UISprite[] getGeneralOutEdgeImage_;
	
	/// <summary>
	/// Set by SetUIEnable and cleared by Awake and DismissUI.
	/// </summary>
	bool bEnabledUI_ = false;
	
	/// <summary>
	/// Reveal cursors. Each ShowGetItemInfo or ShowGeneralItemInfo call draws the slot at its
	/// cursor and then advances it. SetResultInfo resets both cursors to 0 before it schedules
	/// those calls.
	/// </summary>
	int getItemShowCnt_ = 0;
	int getGeneralShowCnt_ = 0;
	
	void Awake() {
		bEnabledUI_ = false;
	}
	
	// Use this for initialization
	void Start () {
		// Clearing onClick first leaves CloseButton as the only handler on the close button.
		UIEventListener.Get( closeButton_ ).onClick = null;
		UIEventListener.Get( closeButton_ ).onClick += CloseButton;
		
		confirmButtonText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CONFIRM );
	}
	
	void FixedUpdate () {
		if( bEnabledUI_ == true ) {

		}
	}
	
	/// <summary>
	/// Passing false only logs. Passing true builds all texts, applies the server result to
	/// myAvatarInfo_g, plays the tweens and schedules SetRepeatPlay.
	/// </summary>
	public void SetUIEnable( bool bEnable ) {
		bEnabledUI_ = bEnable;
		if( bEnable == true ) {
			// With premium time remaining, the header shows the reward text followed by two
			// premium texts in parentheses. Both world-battle branches below overwrite this
			// header.
			if( GlobalManager.Instance.premiumRemainTimes_g > 0 ) {
				gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
				sideBarNameType1_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} ({1} {2})"
				                                                                  , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MISSION_REWARD)
																				  , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_PREMIUM_1)
				                                                                  , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_PREMIUM_USED)).ToString();
			}
			else {
				sideBarNameType1_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MISSION_REWARD);
			}
			
			if( gameUIManager_.bWorldBattleState_ == true ) {
				// World battles show no item or general rewards here, so all five slots are
				// emptied and hidden and the mission-only texts are blanked.
				for( int i = 0; i < 5; i++ ) {
					getItemBackText_[i].text = string.Empty;
					getGeneralBackText_[i].text = string.Empty;
					
					getItemName_[i].text = string.Empty;
					getGeneralName_[i].text = string.Empty;
					
					getItemSlotBox_[i].gameObject.SetActive( false );
					getItemIcon_[i].gameObject.SetActive( false );
					getItemBg_[i].gameObject.SetActive( false );
					
					getGeneralSlotBox_[i].gameObject.SetActive( false );
					getGeneralIcon_[i].gameObject.SetActive( false );
					getGeneralEdgeImage_[i].gameObject.SetActive( false );
					getGeneralOutEdgeImage_[i].gameObject.SetActive( false );
				}
				masterRateText_.text = string.Empty;
				getExpText_.text = string.Empty;
				getMoneyText_.text = string.Empty;
				
				worldWinText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIELD_PLAYER_WIN);
				
				// Friendly matches show a fixed +0 for rank points and for the item; only the
				// friend point value comes from the avatar. Ranked world battles below show +1 for
				// both.
				if( gameUIManager_.bFriendlyMacth_ == true ) {
					gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
					worldRankPointText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} +0"
					                                                                    , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_RANK_POINT)).ToString(); 
					
					gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
					worldFriendPointText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} +{1}"
					                                                                      , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_POINT)
					                                                                      , GlobalManager.Instance.myAvatarInfo_g.friendGetPoint_).ToString();
					
					gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
					worldGetDragonBallText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} +0"
					                                                                        , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_PREMIUM_ITEM)).ToString();
					
					sideBarNameType1_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_FRIENDLY_BATTLE_RESULT);
					
					missionCategoryName_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_FRIEND_BATTLE);
					
					gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
					// For friendly matches, the opponent shown is the user selected in the
					// friendly match control.
					epAndStageText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} : {1}"
					                                                                , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_MATCH_USER)
					                                                                , gameUIManager_.worldMainUIManager_.worldFriendlyMatchUIControl_.selectedUserName_).ToString();
				}
				else {
					gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
					worldRankPointText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} +1"
																						, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_RANK_POINT)).ToString(); 
					
					gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
					worldFriendPointText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} +{1}"
																						  , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_POINT)
																						  , GlobalManager.Instance.myAvatarInfo_g.friendGetPoint_).ToString();
					
					gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
					worldGetDragonBallText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} +1"
																							, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_PREMIUM_ITEM)).ToString();
					
					// The +1 item shown above is applied to the local count here.
					GlobalManager.Instance.myAvatarInfo_g.itemCintamaniCnt_ += 1;
					// 월드 상태에서는 상태값을 변경해야 한다. //
					sideBarNameType1_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_BATTLE_RESULT);
					
					// The attacked castle is found through the state map's currentCastleIndex_. An
					// ownNation_ of 5 uses TEXT_WORLD_YELLOW_CAP_ENEMY. Any other value is added
					// as an offset to TEXT_TITLE_NATION_NAME_1; for example, 2 reads
					// TEXT_TITLE_NATION_NAME_1 + 2.
					CastleInfo attackCastle = GlobalManager.Instance.castleTable_g[gameUIManager_.worldMainUIManager_.worldMapUIControl_.stateMapUIControl_.currentCastleIndex_];
					string ownNationName = string.Empty;
					if( attackCastle.ownNation_ == 5 ) {
						ownNationName = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_YELLOW_CAP_ENEMY);
					}
					else {
						ownNationName = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_NATION_NAME_1 + attackCastle.ownNation_);
					}
					
					gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
					// State texts are 1-based: a currentStateIndex_ of 1 reads TEXT_WORLD_STATE_1
					// itself, and 3 reads the key two places after it.
					missionCategoryName_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1} {2}{3}"
																						, ownNationName
																						, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_1 + gameUIManager_.worldMainUIManager_.worldMapUIControl_.stateMapUIControl_.currentStateIndex_-1)
																						, attackCastle.name_
																						, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_ATTACKING)).ToString();
					
					// For the match line, a castle with ownNation_ 5 is labelled with its state
					// name from stateIndex_, and any other castle with a short nation text.
					// nationNumber stays 0 in the first case.
					int nationNumber = 0;
					string nationName = string.Empty;
					if( attackCastle.ownNation_ == 5 ) {
						nationName = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_1 + attackCastle.stateIndex_-1);
					}
					else {
						nationNumber = attackCastle.ownNation_;
						nationName = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHORT_NATION_W + nationNumber);
					}
					
					gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
					// Builds the match-user label, then the nation name wrapped in the open and
					// close texts, then the enemy user name from worldEnemyUserInfo_g.
					epAndStageText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} : {1}{2}{3}{4}"
																					, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_MATCH_USER)
																					, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC_OPEN)
																					, nationName
																					, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC_CLOSE)
																					, GlobalManager.Instance.worldEnemyUserInfo_g.userName_).ToString();
				}
			}
			else {
				// Mission results blank the world-only texts and show mission rewards instead.
				worldWinText_.text = string.Empty;
				worldRankPointText_.text = string.Empty;
				worldFriendPointText_.text = string.Empty;
				worldGetDragonBallText_.text = string.Empty;
				
				// selectCategoryStep1_ is used as an offset from TEXT_MISSION_NORMAL to pick the
				// category name.
				missionCategoryName_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MISSION_NORMAL + gameUIManager_.menuMissionUIManager_.selectCategoryStep1_);
				
				// Menu selections are 0-based while episode and stage numbers are 1-based. So
				// step2 0 and step3 4 give EP.1 and Stage.5.
				int userPlayEpisodeIndex = gameUIManager_.menuMissionUIManager_.selectCategoryStep2_ + 1;
				int userPlayStageIndex = gameUIManager_.menuMissionUIManager_.selectCategoryStep3_ + 1;

				// questId comes from the field manager's current mission, not from the menu
				// selection. The clear record for that quest, if one exists, supplies the mastery,
				// which defaults to 1.
				int questId = GlobalManager.Instance.GetQuestId( gameUIManager_.gameFieldManager_.currentMissionType_
			                                              , gameUIManager_.gameFieldManager_.currentMissionYear_
			                                              , gameUIManager_.gameFieldManager_.currentMissionEpId_
			                                              , gameUIManager_.gameFieldManager_.currentMissionStageId_ );
				
				int resultMastery = 1;
				QuestInfo checkClearInfo = GlobalManager.Instance.GetNetworkNormalQuestClearInfo( questId );
				if( checkClearInfo != null ) {
					resultMastery = checkClearInfo.currentMastery_;
				}
				
				//========================================================================
				// 임시 데이터 처리
				//========================================================================
				if( gameUIManager_.gameFieldManager_.currentMissionType_ == 0 ) {
					// Normal quests advance clearNormalQuestId_ only when this quest is the next
					// one after it and is below MAX_NORMAL_QUEST_ID. With 41 cleared, quest 42
					// moves it to 42 and appends a record, while replaying quest 30 changes
					// nothing.
					if( ( GlobalScript.MAX_NORMAL_QUEST_ID > questId ) && ( questId-1 == GlobalManager.Instance.myAvatarInfo_g.clearNormalQuestId_ ) ) {
						GlobalManager.Instance.myAvatarInfo_g.clearNormalQuestId_ += 1;
						
						QuestInfo insertClearInfo = new QuestInfo();
						insertClearInfo.questId_ = GlobalManager.Instance.myAvatarInfo_g.clearNormalQuestId_;
						insertClearInfo.missionType_ = 0;
						// difficulty_ stores currentMissionDifficulty_ plus one.
						insertClearInfo.difficulty_ = gameUIManager_.gameFieldManager_.currentMissionDifficulty_+1;
						insertClearInfo.currentMastery_ = 1;
						insertClearInfo.completion_ = 1;
						GlobalManager.Instance.networkNormalQuestClearList_g.Add( insertClearInfo );
					}

					gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
					masterRateText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}%"
					                                                                , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SKILLED)
					                                                                , resultMastery ).ToString();
				}
				else if( gameUIManager_.gameFieldManager_.currentMissionType_ == 1 ) {
					masterRateText_.text = string.Empty;
					
					QuestInfo insertClearInfo = new QuestInfo();
					// The special record's id is rebuilt from the menu episode and stage under
					// YEAR_184, not taken from questId.
					insertClearInfo.questId_ = GlobalManager.Instance.GetQuestId( GlobalScript.MENU_MISSION_TYPE_SPECIAL, GlobalScript.YEAR_184, userPlayEpisodeIndex, userPlayStageIndex  );
					insertClearInfo.missionType_ = 0;
					insertClearInfo.difficulty_ = gameUIManager_.gameFieldManager_.currentMissionDifficulty_+1;
					insertClearInfo.currentMastery_ = 1;
					insertClearInfo.completion_ = 1;
					GlobalManager.Instance.networkSpecialQuestClearList_g.Add( insertClearInfo );
				}
				else if( gameUIManager_.gameFieldManager_.currentMissionType_ == 2 ) {
					masterRateText_.text = string.Empty;
					
					// Secret missions take their episode and stage from the quest that the
					// battle-ready UI holds in secretQuestId_.
					MissionInfo checkInfo = GlobalManager.Instance.GetQuestInfo( gameUIManager_.battleReadyUIManager_.secretQuestId_ );
					int secretEpNumber = checkInfo.epNumbers_;
					int secretStageNumber = checkInfo.stageNumber_;
					
					QuestInfo insertClearInfo = new QuestInfo();
					insertClearInfo.questId_ = GlobalManager.Instance.GetQuestId( GlobalScript.MENU_MISSION_TYPE_SECRET, GlobalScript.YEAR_184, secretEpNumber, secretStageNumber  );;
					insertClearInfo.missionType_ = 0;
					insertClearInfo.difficulty_ = gameUIManager_.gameFieldManager_.currentMissionDifficulty_+1;
					insertClearInfo.currentMastery_ = 1;
					insertClearInfo.completion_ = 1;
					GlobalManager.Instance.networkSecretQuestClearList_g.Add( insertClearInfo );
				}
				else if( gameUIManager_.gameFieldManager_.currentMissionType_ == 3 ) {
					masterRateText_.text = string.Empty;
					
					QuestInfo insertClearInfo = new QuestInfo();
					insertClearInfo.questId_ = GlobalManager.Instance.GetQuestId( GlobalScript.MENU_MISSION_TYPE_NATION, GlobalScript.YEAR_184, userPlayEpisodeIndex, userPlayStageIndex  );
					insertClearInfo.missionType_ = 0;
					insertClearInfo.difficulty_ = gameUIManager_.gameFieldManager_.currentMissionDifficulty_+1;
					insertClearInfo.currentMastery_ = 1;
					insertClearInfo.completion_ = 1;
					GlobalManager.Instance.networkNationQuestClearList_g.Add( insertClearInfo );
				}
				
				gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
				// The episode and stage line depends on the menu category. Category 0 uses the
				// selected normal-mission year, category 2 reads the secret quest, and every other
				// category looks names up under YEAR_184.
				if( gameUIManager_.menuMissionUIManager_.selectCategoryStep1_ == 0 ) {
					gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
					// Produces text such as "EP.1 <episode name> - Stage.5 <stage name>".
					epAndStageText_.text = gameUIManager_.stringBuilder_.AppendFormat("EP.{0} {1} - Stage.{2} {3}"
					                                                                , userPlayEpisodeIndex
					                                                                , GlobalManager.Instance.GetMissionEpisodeName( gameUIManager_.menuMissionUIManager_.selectCategoryStep1_, gameUIManager_.menuMissionUIManager_.selectedNormalMissionYear_, userPlayEpisodeIndex )
					                                                                , userPlayStageIndex
					                                                                , GlobalManager.Instance.GetMissionStageName( gameUIManager_.menuMissionUIManager_.selectCategoryStep1_, gameUIManager_.menuMissionUIManager_.selectedNormalMissionYear_, userPlayEpisodeIndex, userPlayStageIndex ) ).ToString();
				}
				else if( gameUIManager_.menuMissionUIManager_.selectCategoryStep1_ == 2 ) {
					// A missing secret quest gives episode 0 and shows "-". Episodes above 5 look
					// their names up by number, using the menu stage selection plus one; lower
					// episodes use the names stored in the quest info.
					MissionInfo checkInfo = GlobalManager.Instance.GetQuestInfo( gameUIManager_.battleReadyUIManager_.secretQuestId_ );
					int secretEpNumber = ( checkInfo != null ) ? checkInfo.epNumbers_ : 0;
					if( secretEpNumber > 5 ) {
						if( checkInfo != null ) {
							gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
							epAndStageText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}"
							                                                                , GlobalManager.Instance.GetMissionEpisodeName( GlobalScript.MENU_MISSION_TYPE_SECRET, GlobalScript.YEAR_184, secretEpNumber )
							                                                                , GlobalManager.Instance.GetMissionStageName( GlobalScript.MENU_MISSION_TYPE_SECRET, GlobalScript.YEAR_184, secretEpNumber, gameUIManager_.menuMissionUIManager_.selectCategoryStep3_+1 )).ToString();
						}
						else {
							gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
							epAndStageText_.text = gameUIManager_.stringBuilder_.AppendFormat("-").ToString();
						}
					}
					else {
						if( checkInfo != null ) {
							gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
							epAndStageText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}"
						                                                                , checkInfo.epNames_
						                                                                , checkInfo.stageName_ ).ToString();
						}
						else {
							gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
							epAndStageText_.text = gameUIManager_.stringBuilder_.AppendFormat("-").ToString();
						}
					}
				}
				else {
					gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
					epAndStageText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}"
					                                                                , GlobalManager.Instance.GetMissionEpisodeName( gameUIManager_.menuMissionUIManager_.selectCategoryStep1_, GlobalScript.YEAR_184, userPlayEpisodeIndex )
					                                                                , GlobalManager.Instance.GetMissionStageName( gameUIManager_.menuMissionUIManager_.selectCategoryStep1_, GlobalScript.YEAR_184, userPlayEpisodeIndex, userPlayStageIndex ) ).ToString();
				}
				
				
				// Rewards are shown as the server totals minus the avatar's current values, so
				// these lines must run before the avatar is overwritten further down. For example,
				// 1500 returned exp against 1200 held shows 300. N0 adds group separators, so
				// 12345 shows as 12,345 in a culture that uses commas.
				int getExp = GlobalManager.Instance.networkQuestResultInfo_g.exp_ - GlobalManager.Instance.myAvatarInfo_g.totalExp_;
				int getMoney = GlobalManager.Instance.networkQuestResultInfo_g.money_ - GlobalManager.Instance.myAvatarInfo_g.money_;
				
				gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
				getExpText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} : {1}"
				                                                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RESULT_GET_EXP)
				                                                            , getExp.ToString("N0") ).ToString();
				
				gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
				getMoneyText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} : {1}"
				                                                              , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RESULT_GET_MONEY)
				                                                              , getMoney.ToString("N0") ).ToString();
				
				// A level gain normally opens the level-up popup, and SetResultInfo then waits for
				// OnCloseLevelUpPopup. During auto-repeat the popup is skipped: stamina is taken
				// from accountTable_g at the new level and the slots are filled at once.
				if( gameUIManager_.bAutoRepeatPlay_ == false ) {
					if( GlobalManager.Instance.myAvatarInfo_g.level_ < GlobalManager.Instance.networkQuestResultInfo_g.level_ ) {
						levelUpPopupControl_.SetLevelUpInfo();
					}
					else {
						SetResultInfo();
					}
				}
				else {
					if( GlobalManager.Instance.myAvatarInfo_g.level_ < GlobalManager.Instance.networkQuestResultInfo_g.level_ ) {                        
                        AccountInfo netAcountInfo = GlobalManager.Instance.accountTable_g[GlobalManager.Instance.networkQuestResultInfo_g.level_];
						GlobalManager.Instance.myAvatarInfo_g.stamina_ = netAcountInfo.stamina_;
						GlobalManager.Instance.myAvatarInfo_g.level_ = GlobalManager.Instance.networkQuestResultInfo_g.level_;
						gameUIManager_.myInfoManager_.UpdateMyStamina( 0,  GlobalManager.Instance.myAvatarInfo_g.stamina_);
					}
					
					SetResultInfo();
				}
				
				// The avatar takes the server totals only at this point. Moving these lines above
				// the comparisons would make every delta 0 and hide every level-up.
				GlobalManager.Instance.myAvatarInfo_g.totalExp_ = GlobalManager.Instance.networkQuestResultInfo_g.exp_;
				GlobalManager.Instance.myAvatarInfo_g.money_ = GlobalManager.Instance.networkQuestResultInfo_g.money_;
				GlobalManager.Instance.myAvatarInfo_g.level_ = GlobalManager.Instance.networkQuestResultInfo_g.level_;
				
				// The server result arrays are parallel and are read up to getGeneralCnt_ and
				// getItemCnt_.
				for( int i = 0; i < GlobalManager.Instance.networkQuestResultInfo_g.getGeneralCnt_; i++ ) {
					gameUIManager_.gameFieldManager_.statusManager_.AddGettingGeneral( GlobalManager.Instance.networkQuestResultInfo_g.getGeneralIds_[i]
					                                                                    , GlobalManager.Instance.networkQuestResultInfo_g.getGeneralDbIds_[i]
					                                                                    , GlobalManager.Instance.networkQuestResultInfo_g.getGeneralClass_[i]
					                                                                    , GlobalManager.Instance.networkQuestResultInfo_g.getGeneralLevel_[i]
					                                                                    , GlobalManager.Instance.networkQuestResultInfo_g.getGeneralExp_[i] );
				}
				
				for( int i = 0; i < GlobalManager.Instance.networkQuestResultInfo_g.getItemCnt_; i++ ) {
					// 캐번 빌리지에서 건들면 Exception 발생한다. //
					if( GlobalManager.Instance.networkQuestResultInfo_g.getItemIds_[i] == 20022 ) {
						continue;
					}
					GlobalManager.Instance.AddMyItem( GlobalManager.Instance.networkQuestResultInfo_g.getItemDbIds_[i], GlobalManager.Instance.networkQuestResultInfo_g.getItemIds_[i] );
				}
			}
			// Runs for world and mission results alike, after the avatar values above have been
			// updated.
			gameUIManager_.myInfoManager_.UpdateResultInfo();
			
			sideBarType1_.Play(true);
			resultUITween_.Play(true);
			
			// Invoke calls methods by name, so this string must match SetRepeatPlay. The call runs
			// four seconds later whether or not auto-repeat is on, and the method checks the flag
			// itself.
			Invoke("SetRepeatPlay", 4.0f );
		}
		else {
			Debug.Log( "Mission SetUIEnable false" );
		}
	}
	
	/// <summary>
	/// Auto-repeat continues only while general slots outnumber owned generals. With 30 slots and
	/// 29 generals the next game starts; with 30 and 30, auto-repeat is turned off.
	/// </summary>
	void SetRepeatPlay() {
		if( gameUIManager_.bAutoRepeatPlay_ == true ) {
			if( GlobalManager.Instance.myAvatarInfo_g.generalSlotCnt_ > GlobalManager.Instance.myGeneralUnitList_g.Count ) {
				gameUIManager_.battleReadyUIManager_.StartRepeatGame();
			}
			else {
				gameUIManager_.bAutoRepeatPlay_ = false;
			}
		}
	}
	
	/// <summary>
	/// Resumes the reward reveal that SetUIEnable held back while the level-up popup was open.
	/// </summary>
	public void OnCloseLevelUpPopup() {
		SetResultInfo();
	}
	
	public void OnClearConfirmButton() {
	}
	
	/// <summary>
	/// Resets all five slots and marks one slot per received reward with "?". It then schedules the
	/// reveals: items at 1.0, 1.5 and 2.0 s, generals at 1.3 and 1.8 s, so the two kinds alternate.
	/// The cursors are reset before scheduling because each call reads its cursor only when it
	/// runs.
	/// </summary>
	void SetResultInfo() {
		for( int i = 0; i < 5; i++ ) {
			getItemBackText_[i].text = string.Empty;
			getGeneralBackText_[i].text = string.Empty;
			
			getItemName_[i].text = string.Empty;
			getGeneralName_[i].text = string.Empty;
			
			getItemSlotBox_[i].gameObject.SetActive( false );
			getItemIcon_[i].gameObject.SetActive( false );
			getItemBg_[i].gameObject.SetActive( false );
			
			getGeneralSlotBox_[i].gameObject.SetActive( false );
			getGeneralIcon_[i].gameObject.SetActive( false );
			getGeneralEdgeImage_[i].gameObject.SetActive( false );
			getGeneralOutEdgeImage_[i].gameObject.SetActive( false );
		}
		
		for( int i = 0; i < GlobalManager.Instance.networkQuestResultInfo_g.getItemCnt_; i++ ) {
			getItemBackText_[i].text = "?";
			getItemSlotBox_[i].gameObject.SetActive( true );
		}
		
		for( int i = 0; i < GlobalManager.Instance.networkQuestResultInfo_g.getGeneralCnt_; i++ ) {
			getGeneralBackText_[i].text = "?";
			getGeneralSlotBox_[i].gameObject.SetActive( true );
		}
		
		getItemShowCnt_ = 0;
		getGeneralShowCnt_ = 0;
		
		float offsetTime = 1.0f;
		float offsetTime2 = 1.3f;
		for( int i = 0; i < GlobalManager.Instance.networkQuestResultInfo_g.getItemCnt_; i++ ) {
			base.Invoke("ShowGetItemInfo", offsetTime );
			offsetTime += 0.5f;
		}
		
		for( int i = 0; i < GlobalManager.Instance.networkQuestResultInfo_g.getGeneralCnt_; i++ ) {
			base.Invoke("ShowGeneralItemInfo", offsetTime2 );
			offsetTime2 += 0.5f;
		}
	}
	
	void ShowGetItemInfo() {
		// getItemShowCnt_ selects both the result id and the slot, so one call runs per received
		// item, in the scheduled order.
		ItemInfo itemInfo = GlobalManager.Instance.GetItemInfo( GlobalManager.Instance.networkQuestResultInfo_g.getItemIds_[getItemShowCnt_] );
		gameUIManager_.audioManager_.PlaySound( 35 );
		getItemBackText_[getItemShowCnt_].text = string.Empty;
		getItemName_[getItemShowCnt_].text = string.Empty;
		getItemIcon_[getItemShowCnt_].gameObject.SetActive( true );
		getItemIcon_[getItemShowCnt_].spriteName = itemInfo.iconFileName_;
		getItemBg_[getItemShowCnt_].gameObject.SetActive( true );
		getItemBg_[getItemShowCnt_].spriteName = GlobalScript.GetItemGradeSlotLayoutString( itemInfo.grade_ );
		getItemShowCnt_++;
	}
	
	void ShowGeneralItemInfo() {
		// Works like ShowGetItemInfo, using getGeneralShowCnt_ and playing no sound. The edge
		// sprites come from the general's grade and max grade.
		GeneralInfo generalInfo = GlobalManager.Instance.GetGeneralInfo( GlobalManager.Instance.networkQuestResultInfo_g.getGeneralIds_[getGeneralShowCnt_] );
		getGeneralBackText_[getGeneralShowCnt_].text = string.Empty;
		getGeneralName_[getGeneralShowCnt_].text = string.Empty;
		getGeneralIcon_[getGeneralShowCnt_].gameObject.SetActive( true );
		getGeneralEdgeImage_[getGeneralShowCnt_].gameObject.SetActive( true );
		getGeneralEdgeImage_[getGeneralShowCnt_].spriteName = GlobalScript.GetGradeSlotLayoutString( generalInfo.grade_ );
		getGeneralOutEdgeImage_[getGeneralShowCnt_].gameObject.SetActive( true );
		getGeneralOutEdgeImage_[getGeneralShowCnt_].spriteName = GlobalScript.GetUnitFaceSlotOutEdgeString( generalInfo.maxGrade_ );
		getGeneralIcon_[getGeneralShowCnt_].spriteName = generalInfo.iconResourceFileName_;
		getGeneralShowCnt_++;
	}
	
	public void CloseButton(GameObject button) {
		// Always stops auto-repeat. World results close the screen and, half a second later,
		// reopen the world UI for friendly matches or the state map otherwise. Mission results
		// either ask to add the support friend or return to the last quest menu.
		gameUIManager_.bAutoRepeatPlay_ = false;
		if( gameUIManager_.bWorldBattleState_ == true ) {
			DismissUI();
			
			if( gameUIManager_.bFriendlyMacth_ == true ) {
				Invoke("ShowWorldUI", 0.5f );
			}
			else {
				Invoke("ShowWorldStateMapUI", 0.5f );
			}
		}
		else {
			// 친구요청 확인 메세지 뿌림. 계속(확인) 취소 메세지 버튼 OnConfirmButton OnCancelButton//
			if( gameUIManager_.supportFriendUIManager_.autoAddFriend_ == true ) {
				gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
				string bodyMessage = gameUIManager_.stringBuilder_.AppendFormat("{0}{1}\n{2}",gameUIManager_.supportFriendUIManager_.selectedUserName_
					                                                         ,GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ADD_FRIEND_DESC_1)
					                                                         ,GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ADD_FRIEND_DESC_2)).ToString();

				// The popup receives this object along with the names OnConfirmButton and
				// OnCancelButton; those strings must match the methods below.
				popuControl_.SetShowPopup( GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ADD_FRIEND_TITLE)
					                                                  , bodyMessage
					                                                  , this.gameObject
					                                                  , false
					                                                  , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM)
					                                                  , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL)
					                                                  , "OnConfirmButton"
					                                                  , "OnCancelButton" );
			}
			else {
				gameUIManager_.MenuButtonLastQuest();
			}
		}
	}
	
	void ShowWorldStateMapUI() {
		// The map UI is enabled first, and the state map is filled 0.2 s later for the stored
		// currentStateIndex_.
		gameUIManager_.worldMainUIManager_.worldMapUIControl_.SetEnableUI( true );
		Invoke("WaitShowWorldStateMapUI", 0.2f );
	}
	
	void WaitShowWorldStateMapUI() {
		gameUIManager_.worldMainUIManager_.worldMapUIControl_.stateMapUIControl_.SetStateMapUI( gameUIManager_.worldMainUIManager_.worldMapUIControl_.stateMapUIControl_.currentStateIndex_, true );
	}
	
	void ShowWorldUI() {
		gameUIManager_.worldMainUIManager_.SetUIEnable( true );
	}
	
	public void OnConfirmButton() {
		// This object is registered as the network handler before the add-friend request goes out.
		gameUIManager_.networkManager_.SetHandler( this.gameObject );
		gameUIManager_.networkManager_.SendAddFriend( gameUIManager_.supportFriendUIManager_.selectedFriendUId_ );
	}
	
	public void OnCancelButton() {
		gameUIManager_.MenuButtonLastQuest();
	}
	
	/// <summary>
	/// Success and cancel both end in MenuButtonLastQuest.
	/// </summary>
	public void RecvAddFriendSuccess() {
		gameUIManager_.MenuButtonLastQuest();
	}
	
	/// <summary>
	/// Plays both tweens in reverse. It does not cancel pending Invoke calls such as the reveals or
	/// SetRepeatPlay.
	/// </summary>
	public void DismissUI() {
		bEnabledUI_ = false;
		
		sideBarType1_.Play(false);
		resultUITween_.Play(false);
	}
}
