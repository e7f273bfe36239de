/*
 * Drives the world menu's first screen and hands off to its sub-screens. SetUIEnable sends a
 * world-info request. RecvWorldMyInfoSuccess then does one of three things: it requests castle
 * info, opens nation selection, or falls back to the main menu. RecvCastleInfoSuccess builds the
 * first screen through SetFirstUI. The uiState_ field records which screen is showing, so
 * DismissUI knows which tweens or child controls to close. All button handlers share one
 * bDisableButton_ lockout that is cleared 0.5 s later, and most screen switches also wait 0.5 s
 * after DismissUI. RecvCastleStateSuccess pushes castle ownership changes into the shared global
 * list and any open map views.
 */
using UnityEngine;

public class WorldMainUIManager : MonoBehaviour {
	
	/// <summary>
	/// Values for uiState_; the shown code assigns only FIRST, TEAM_FORMATION and WORLD_MAP.
	/// </summary>
	public const int WORLD_UI_FIRST				= 0;
	public const int WORLD_UI_TEAM_FORMATION	= 1;
	public const int WORLD_UI_WORLD_MAP			= 2;
	public const int WORLD_UI_BOARD				= 3;
	public const int WORLD_UI_FRIENDLY			= 4;

	public const int WORLD_CASTLE_SMALL_GUARD_MAX	= 5;
	/// <summary>
	/// WORLD_CASTLE_NORMAL_GUARD_MAX is also the nation_ value written in Awake and tested in
	/// RecvCastleInfoSuccess and RecvCastleStateSuccess.
	/// </summary>
	public const int WORLD_CASTLE_NORMAL_GUARD_MAX	= 10;
	public const int WORLD_CASTLE_BIG_GUARD_MAX		= 15;
	
	public GameUIManager 			gameUIManager_ = null;
	public NationSelectPopupUIControl nationSelectPopupControl_ = null;
	public WorldTeamFormationUIControl	teamFormationUIControl_ = null;
	public WorldMapUIControl			worldMapUIControl_		= null;
	public WorldBoardUIControl			worldBoardUIControl_	= null;
	public WorldFriendlyMatchUIControl	worldFriendlyMatchUIControl_ 	= null;
	
	/// <summary>
	/// The slot arrays below are walked in fixed loops of five, so each needs at least five entries
	/// assigned.
	/// </summary>
	public GameObject[]		slotButtons_    = null;
	public GameObject 		sideBackButtonObj_ = null;
	public GameObject		sideButtonObj_	= null;
	public GameObject		nationChangeButton_ = null;
	
	public UIPlayTween		nationChangeButtonTween_    = null;
	public UIPlayTween		sideBarTypeTween1_			= null;
	public UIPlayTween		sideBarTypeTween2_			= null;
	public UIPlayTween		sideButtonTween_			= null;
	
	public UIPlayTween[]	slotBarTween_			= null;
	public UIPlayTween		popupListTween_			= null;
	
	public UILabel[]	slotBarName_		= null;
	public UISprite[]	slotBarClearIcon_	= null;
	public UISprite[]	slotBarLockIcon_	= null;
	public UILabel[]	slotBarStaminaText_	= null;
	public UILabel[]	slotBarLevelCntText_    = null;
	public UILabel[]	slotBarSkilledText_	= null;
	
	public UILabel	nationChangeButtonText_		= null;
	public UILabel	sideBarNameType1_			= null;
	public UILabel	sideBarNameType2_			= null;
	public UILabel	sideButtonName_				= null;
	
	public ScrollPopupControl	scrollPopupControl_	= null;
	public PopupControl			popupControl_		= null;
	
	public SimpleTimer			missionTimeTimer_	= null;
	
	
	bool	bEnabledUI_		= false;
	/// <summary>
	/// Click lockout shared by every button here: a click sets it and EnableButton clears it 0.5 s
	/// later, so clicks inside that window are dropped.
	/// </summary>
	bool	bDisableButton_ = false;
	
	/// <summary>
	/// Tracks which screen is showing; DismissUI branches on it, and SideButton only advances when
	/// it is WORLD_UI_FIRST.
	/// </summary>
	int		uiState_	= WORLD_UI_FIRST;
	
	void Awake () {
		// Resets nation_ to the constant RecvCastleInfoSuccess tests, so unless nation_ is updated
		// before castle info arrives, the nation selection popup opens instead of the first
		// screen.
		GlobalManager.Instance.myAvatarInfo_g.nation_ = WORLD_CASTLE_NORMAL_GUARD_MAX;
		
		bEnabledUI_ = false;
		
		bDisableButton_ = false;

		// Restores the last world team slot from PlayerPrefs; GetInt returns 0 when the key was
		// never saved.
		GlobalManager.Instance.myAvatarInfo_g.currentWorldTeamSlot_ = PlayerPrefs.GetInt ("WorldTeamSlot");
	}


	// Use this for initialization
	void Start () {
		// Registers this component with the network manager for world traffic; Start runs after
		// every Awake in the scene.
		gameUIManager_.networkManager_.SetWorldHandler (this);
	}

	/// <summary>
	/// Entry point for the world menu: it stores the flag, then requests the player's world info,
	/// and nothing is drawn until RecvWorldMyInfoSuccess runs.
	/// </summary>
	public void SetUIEnable (bool bEnable) {
		bEnabledUI_ = bEnable;

		gameUIManager_.networkManager_.SetHandler			(this.gameObject);
		gameUIManager_.networkManager_.SendWorldMyInfo();
	}

	public void RecvWorldMyInfoSuccess (int result) {
		// On result 0, a nonzero currentPostCastleIndex_ needs that castle's data first; otherwise
		// castle loading is skipped by calling RecvCastleInfoSuccess(0) directly.
		if( 0 == result ) {
			if (0 != GlobalManager.Instance.myAvatarInfo_g.currentPostCastleIndex_ ) {
				gameUIManager_.networkManager_.SetHandler(this.gameObject);
				gameUIManager_.networkManager_.SendCastleInfo ((ushort)GlobalManager.Instance.myAvatarInfo_g.currentPostCastleIndex_);
			}
			else {
				RecvCastleInfoSuccess(0);
			}
		}
		else if( 2 == result ) {
			gameUIManager_.bWorldBattleState_ = true;
			nationSelectPopupControl_.SetUIEnable ();
		}
		else {
			bEnabledUI_ = false;
			gameUIManager_.bWorldBattleState_ = false;

			Invoke ("ShowMainUI", 0.5f);
		}
	}
	
	
	public void RecvCastleInfoSuccess (int result) {
		// Nonzero results are ignored and the screen stays as it was.
		if( 0 == result ) {
			gameUIManager_.bWorldBattleState_ = true;

			// If nation_ still holds the value set in Awake, the player goes to nation selection
			// rather than the first screen.
			if (WORLD_CASTLE_NORMAL_GUARD_MAX == GlobalManager.Instance.myAvatarInfo_g.nation_) {
				nationSelectPopupControl_.SetUIEnable ();
			}
			else {
				SetFirstUI ();

				// The popup opens only for a positive gained rank point. For example, 120 points
				// gives a body of "120" followed directly by the localized description, because
				// the format has no separator.
				if (0 < GlobalManager.Instance.myAvatarInfo_g.worldGainRankPoint_) {
					// stringBuilder_ belongs to gameUIManager_ and is shared, so it is emptied
					// before each use.
					gameUIManager_.stringBuilder_.Remove (0, gameUIManager_.stringBuilder_.Length);
					string str = gameUIManager_.stringBuilder_.AppendFormat ("{0}{1}", 
					                                                         GlobalManager.Instance.myAvatarInfo_g.worldGainRankPoint_, 
					                                                         GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_WORLD_DEFENSE_GAIN_RANK_POINT_DESC)).ToString();

					popupControl_.SetShowPopup (GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_WORLD_DEFENSE_GAIN_RANK_POINT), 
					                            str, 
					                            this.gameObject, 
					                            true, 
					                            GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_CANCEL),
					                            "OnConfirmButton", "OnCancelButton");
				}
			}
			
		}
	}
	
	/// <summary>
	/// Builds the first screen: rewires the buttons, fills the labels, plays the show tweens and
	/// sets uiState_ to WORLD_UI_FIRST. WorldMapUIControl also calls it when leaving the map.
	/// </summary>
	public void SetFirstUI () {
		gameUIManager_.menuState_	= GameUIManager.MenuState.WorldMenu;
		
		// Handlers are cleared before new ones are added, so repeated calls to SetFirstUI do not
		// stack duplicate click callbacks.
		for (int i = 0; i < 5; ++i) {
			UIEventListener.Get(slotButtons_[i]).onClick = null;
		}
		
		UIEventListener.Get (slotButtons_[0]).onClick += WorldButtonSlot1;
		UIEventListener.Get (slotButtons_[1]).onClick += WorldButtonSlot2;
		UIEventListener.Get (slotButtons_[2]).onClick += WorldButtonSlot3;
		UIEventListener.Get (slotButtons_[3]).onClick += WorldButtonSlot4;
		UIEventListener.Get (slotButtons_[4]).onClick += WorldButtonSlot5;
		
		UIEventListener.Get (sideBackButtonObj_).onClick = null;
		UIEventListener.Get (sideBackButtonObj_).onClick += BackButton;
		
		UIEventListener.Get (sideButtonObj_).onClick = null;
		UIEventListener.Get (sideButtonObj_).onClick += SideButton;
		
		UIEventListener.Get (nationChangeButton_).onClick = null;
		UIEventListener.Get (nationChangeButton_).onClick += NationChangeButton;
		
		gameUIManager_.stringBuilder_.Remove (0, gameUIManager_.stringBuilder_.Length);
		// The nation name's text id is an offset from TEXT_TITLE_NATION_NAME_1; for example,
		// nation_ 2 reads TEXT_TITLE_NATION_NAME_1 + 2.
		sideBarNameType2_.text = gameUIManager_.stringBuilder_.AppendFormat ("{0} ({1} {2})", 
		                                                                     GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_WORLD), 
		                                                                     GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_TITLE_NATION_NAME_1 + GlobalManager.Instance.myAvatarInfo_g.nation_), 
		                                                                     GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_WORLD_UNION)).ToString();
		
		nationChangeButtonText_.text	= GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_WORLD_NATION_CHANGE);
		
		sideButtonName_.text			= GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_TEAM_FORMATION);  
		
		gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text = string.Empty;
		gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text = string.Empty;
		
		sideBarTypeTween2_.Play (true);
		nationChangeButtonTween_.Play(true);
		sideButtonTween_.Play(true);
		
		for (int i = 0; i < 5; ++i) {
			// Slot names use consecutive text ids starting at TEXT_WORLD_BOARD, one per slot
			// index.
			slotBarName_[i].text	= GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_WORLD_BOARD + i);
		}
		
		// Each slot is blanked before its tween plays, so stamina, level or clear marks from an
		// earlier view do not show.
		for (int i = 0; i < 5; ++i) {
			slotBarClearIcon_[i].gameObject.SetActive (false);
			slotBarLockIcon_[i].gameObject.SetActive(false);
			slotBarStaminaText_[i].text		= string.Empty;
			slotBarLevelCntText_[i].text	= string.Empty;
			slotBarSkilledText_[i].text		= string.Empty;
			
			slotBarTween_[i].Play(true);
		}
		
		// Slots at indices 2 and 3 show a fully opaque lock icon; the other slots keep theirs
		// hidden.
		slotBarLockIcon_[2].gameObject.SetActive (true);
		slotBarLockIcon_[2].alpha = 1.0f;
		
		slotBarLockIcon_[3].gameObject.SetActive (true);
		slotBarLockIcon_[3].alpha = 1.0f;
		
		uiState_ = WORLD_UI_FIRST;
	}
	
	/// <summary>
	/// Plays the hide direction for the current uiState_. The nation change button hides in every
	/// state; board and friendly states hide nothing else.
	/// </summary>
	public void DismissUI () {
		nationChangeButtonTween_.Play(false);
		if ( uiState_ == WORLD_UI_FIRST ) {
			for (int i = 0; i < 5; ++i) {
				slotBarTween_[i].Play(false);
			}
			
			sideBarTypeTween2_.Play(false);
			sideButtonTween_.Play(false);
		}
		else if( uiState_ == WORLD_UI_TEAM_FORMATION ) {
			teamFormationUIControl_.DismissUI ();
		}
		else if( uiState_ == WORLD_UI_WORLD_MAP ) {
			worldMapUIControl_.DismissUI ();
		}
	}
	
	/// <summary>
	/// Hides the current screen and returns to the game's main menu after 0.5 s; uiState_ is left
	/// as is and reset by the next SetFirstUI.
	/// </summary>
	public void BackButton (GameObject button) {
		if (bDisableButton_) return;
		
		bDisableButton_ = true;
		// Invoke finds the method by its name string, so renaming EnableButton or the Show methods
		// breaks these calls without a compile error.
		Invoke ("EnableButton", 0.5f);
		
		DismissUI ();
		
		Invoke("ShowMainUI", 0.5f);
	}
	
	/// <summary>
	/// DismissUI runs in any state, but only from the first screen does the state advance and team
	/// formation open 0.5 s later.
	/// </summary>
	public void SideButton (GameObject button) {
		if (bDisableButton_) return;
		
		bDisableButton_ = true;
		Invoke ("EnableButton", 0.5f);
		
		DismissUI();
		
		if (uiState_ == WORLD_UI_FIRST) {
			uiState_ = WORLD_UI_TEAM_FORMATION;
			Invoke("ShowTeamFormationUI", 0.5f);
		}
	}
	
	/// <summary>
	/// Opens nation selection over the current screen without dismissing it or changing uiState_.
	/// </summary>
	public void NationChangeButton (GameObject button) {
		if (bDisableButton_) return;
		
		bDisableButton_ = true;
		Invoke ("EnableButton", 0.5f);
		
		nationSelectPopupControl_.SetUIEnable ();
	}
	
	void ShowTeamFormationUI () {
		teamFormationUIControl_.ShowTeamFormationUI ();
	}
	
	/// <summary>
	/// Clears the game manager's own button flag, then calls MenuButtonMain with no button object.
	/// </summary>
	void ShowMainUI () {
		gameUIManager_.bDisableButton_ = false;
		gameUIManager_.MenuButtonMain (null);
	}
	
	/// <summary>
	/// Each slot handler maps its button to a zero-based index for ProcessButtonSlot.
	/// </summary>
	public void WorldButtonSlot1 (GameObject button) {
		ProcessButtonSlot (0);
	}
	
	public void WorldButtonSlot2 (GameObject button) {
		ProcessButtonSlot (1);
	}
	
	public void WorldButtonSlot3 (GameObject button) {
	}
	
	public void WorldButtonSlot4 (GameObject button) {
	}
	
	public void WorldButtonSlot5 (GameObject button) {
		ProcessButtonSlot (4);
	}
	
	/// <summary>
	/// Index 0 opens the board over the first screen. Index 1 dismisses, records WORLD_UI_WORLD_MAP
	/// and opens the map 0.5 s later. Index 4 dismisses and opens friendly match 0.5 s later
	/// without changing uiState_. Other indices only set the lockout.
	/// </summary>
	void ProcessButtonSlot (int buttonIndex) {
		if (bDisableButton_) return;
		
		bDisableButton_ = true;
		Invoke ("EnableButton", 0.5f);
		
		if( 0 == buttonIndex ) {
			worldBoardUIControl_.SetEnableUI ();
		}
		else if( 1 == buttonIndex ) {
			DismissUI ();
			
			uiState_ = WORLD_UI_WORLD_MAP;
			Invoke ("ShowWorldMapUI", 0.5f);
		}
		else if( 4 == buttonIndex ) {
			DismissUI ();
			
			Invoke ("ShowFriendlyMacthUI", 0.5f);
		}
	}
	
	/// <summary>
	/// Applies a castle ownership change held in worldCastleStateId_g and worldCastleStateNation_g;
	/// only type 3 is handled.
	/// </summary>
	public void RecvCastleStateSuccess (int type) {
		if (3 == type) {
			// castle simple info
			for (int i = 0; i < GlobalManager.Instance.worldCastleSimpleList_g.Count; ++i) {
				CastleSimpleInfo simpleInfo = GlobalManager.Instance.worldCastleSimpleList_g[i];
				if( null == simpleInfo ) continue;
				
				// Only the first entry with the matching id is updated.
				if( simpleInfo.castleId_ == GlobalManager.Instance.worldCastleStateId_g ) {
					simpleInfo.ownNation_ = GlobalManager.Instance.worldCastleStateNation_g;
					
					break;
				}
			}
			
			// world map
			if( worldMapUIControl_.worldMapObj_.activeInHierarchy ) {
				worldMapUIControl_.SetWorldInfo ();
				
				CastleInfo info; 
				if ( GlobalManager.Instance.castleTable_g.ContainsKey(GlobalManager.Instance.worldCastleStateId_g) ) {
					info = GlobalManager.Instance.castleTable_g[GlobalManager.Instance.worldCastleStateId_g];
					
					if( true == worldMapUIControl_.stateMapUIControl_.enableUI_ ) {
						// The changed castle's stateIndex_ selects which state view to rebuild,
						// and the castle panel is refreshed only if it is showing.
						worldMapUIControl_.stateMapUIControl_.ResetStateInfo (info.stateIndex_);
						
						if( true == worldMapUIControl_.stateMapUIControl_.castleInfoUIControl_.bShow_ ) {
							worldMapUIControl_.stateMapUIControl_.castleInfoUIControl_.SetCastleInfo ();
						}
					}
				}
			}
			
			// in battle map
			if ( GlobalManager.Instance.castleTable_g.ContainsKey(GlobalManager.Instance.worldCastleStateId_g) ) {
				CastleInfo info = GlobalManager.Instance.castleTable_g[GlobalManager.Instance.worldCastleStateId_g];
				
				// The notice appears only before the field starts and once nation_ differs from
				// the Awake value. It puts the nation name and first text on one line and the
				// castle name and second text on the next.
				if( false == gameUIManager_.gameFieldManager_.bStart_ && 
				   WORLD_CASTLE_NORMAL_GUARD_MAX != GlobalManager.Instance.myAvatarInfo_g.nation_ ) {
					gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
					string str = gameUIManager_.stringBuilder_.AppendFormat ("{0} {1}\n{2} {3}",
					                                                         GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_TITLE_NATION_NAME_1 + GlobalManager.Instance.worldCastleStateNation_g),
					                                                         GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_WORLD_OCUPPY_INFO_1),
					                                                         info.name_,
					                                                         GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_WORLD_OCUPPY_INFO_2)) .ToString();
					
					gameUIManager_.gameFieldManager_.achievementPopupControl_.SetWorldMsg (str);
				}
				
			}
		}
	}
	
	void ShowWorldMapUI () {
		worldMapUIControl_.SetEnableUI (true);
	}
	
	void ShowFriendlyMacthUI () {
		worldFriendlyMatchUIControl_.SetEnableUI ();
	}

	public void OnConfirmButton () {
		
	}
	
	public void OnCancelButton () {
		
	}

	void EnableButton () {
		bDisableButton_ = false;
	}

}
