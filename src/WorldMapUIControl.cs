/*
 * Shows the world map as fourteen state buttons coloured by castle ownership. SetEnableUI
 * activates the map object and requests world info. RecvWorldInfoSuccess then plays the show
 * tweens and calls SetWorldInfo. SetWorldInfo copies ownership from the global simple list into
 * castleTable_g and derives the icons and button backgrounds. WorldMainUIManager also calls
 * SetWorldInfo when ownership changes while the map is active. Back rebuilds WorldMainUIManager's
 * first screen and deactivates the map after 0.5 s, and all buttons share a 0.5 s click lockout.
 */
using UnityEngine;

public class WorldMapUIControl : MonoBehaviour {

	public GameUIManager 		gameUIManager_	= null;
	public WorldMainUIManager	worldMainUIManager_	= null;
	
	public WorldStateMapUIControl	stateMapUIControl_	= null;
	public WorldRankUIControl		worldRankUIControl_	= null;
	public PopupControl				popupControl_		= null;
	
	public UIPlayTween 	worldMapUITween_	= null;
	public UIPlayTween	leftSideTween_		= null;
	public UIPlayTween	sideButtonTween_	= null;
	
	public GameObject	worldMapObj_ 		= null;
	public GameObject	leftSideButton_		= null;
	public GameObject	sideButtonObj_		= null;
	
	public GameObject[]	stateButton_	= null;
	public GameObject	dayPayButton_	= null;

	public UISprite[]	nationIcon_				= null;
	public UISprite[]	stateButtonBgImage_		= null;
	
	public UILabel	leftSideText_	= null;
	public UILabel	sideButtonName_ = null;
	
	public bool	bEnableUI_ 		 = false;
	/// <summary>
	/// Click lockout shared by every button on this screen; EnableButton clears it 0.5 s after a
	/// click.
	/// </summary>
	bool		bDisableButton_	 = false;
	
	void Awake () {
		bEnableUI_	= false;
		bDisableButton_ = false;
		
		// Fourteen states are assumed, so stateButton_, nationIcon_ and stateButtonBgImage_ each
		// need at least 14 entries.
		for( int i = 0 ; i < 14 ; ++i ) {
			UIEventListener.Get (stateButton_[i]).onClick = null;
			nationIcon_[i].gameObject.SetActive (false);
			stateButtonBgImage_[i].spriteName = "Btn_Castle_Normal";
		}
		
		// Day pay is wired once here, whereas the state and side buttons are rewired on every
		// SetWorldInfo call.
		UIEventListener.Get (dayPayButton_).onClick = null;
		UIEventListener.Get (dayPayButton_).onClick += DayPayButton;
	}
	
	/// <summary>
	/// Only activates the map and sends the request; the tweens and contents wait for
	/// RecvWorldInfoSuccess.
	/// </summary>
	public void SetEnableUI (bool enable) {
		bEnableUI_	= enable;
		worldMapObj_.SetActive (true);
		
		gameUIManager_.networkManager_.SetHandler (this.gameObject);
		gameUIManager_.networkManager_.SendWorldInfo ();
	}

	public void RecvWorldInfoSuccess () {
		worldMapUITween_.Play(true);
		leftSideTween_.Play (true);
		sideButtonTween_.Play (true);
		
		gameUIManager_.menuState_ = GameUIManager.MenuState.WorldMenu;
		
		SetWorldInfo ();
	}
	
	public void SetWorldInfo () {
		// Copies each non-null simple entry's owner into castleTable_g, so each castleId_ must
		// already be a key there.
		for (int i = 0; i < GlobalManager.Instance.worldCastleSimpleList_g.Count; ++i) {
			CastleSimpleInfo simpleInfo = GlobalManager.Instance.worldCastleSimpleList_g[i];
			if( null == simpleInfo ) continue;
			
			GlobalManager.Instance.castleTable_g[simpleInfo.castleId_].ownNation_ = simpleInfo.ownNation_;
		}
		
		gameUIManager_.stringBuilder_.Remove (0, gameUIManager_.stringBuilder_.Length);
		leftSideText_.text = gameUIManager_.stringBuilder_.AppendFormat ("{0} ({1} {2})", 
		                                                                 GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_WORLD_MAP), 
		                                                                 GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_TITLE_NATION_NAME_1 + GlobalManager.Instance.myAvatarInfo_g.nation_), 
		                                                                 GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_WORLD_UNION)).ToString();
		
		sideButtonName_.text = GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_WORLD_RANK_LIST);
		
		UIEventListener.Get (leftSideButton_).onClick = null;
		UIEventListener.Get (leftSideButton_).onClick += BackButton;
		
		UIEventListener.Get (sideButtonObj_).onClick = null;
		UIEventListener.Get (sideButtonObj_).onClick += SideButton;
		
		// Backgrounds are reset to normal before ownership is applied, so a state that lost its
		// castles returns to normal.
		for (int i = 0; i < 14; ++i) {
			UIEventListener.Get (stateButton_[i]).onClick = null;
			stateButtonBgImage_[i].spriteName = "Btn_Castle_Normal";
		}
		
		// StateButtonN passes the 1-based state index N.
		UIEventListener.Get (stateButton_[0]).onClick += StateButton1;
		UIEventListener.Get (stateButton_[1]).onClick += StateButton2;
		UIEventListener.Get (stateButton_[2]).onClick += StateButton3;
		UIEventListener.Get (stateButton_[3]).onClick += StateButton4;
		UIEventListener.Get (stateButton_[4]).onClick += StateButton5;
		UIEventListener.Get (stateButton_[5]).onClick += StateButton6;
		UIEventListener.Get (stateButton_[6]).onClick += StateButton7;
		UIEventListener.Get (stateButton_[7]).onClick += StateButton8;
		UIEventListener.Get (stateButton_[8]).onClick += StateButton9;
		UIEventListener.Get (stateButton_[9]).onClick += StateButton10;
		UIEventListener.Get (stateButton_[10]).onClick += StateButton11;
		UIEventListener.Get (stateButton_[11]).onClick += StateButton12;
		UIEventListener.Get (stateButton_[12]).onClick += StateButton13;
		UIEventListener.Get (stateButton_[13]).onClick += StateButton14;

		CastleInfo info = null;
		// Castle ids 1 to 49 are scanned. stateIndex_ is 1-based, so state 3 maps to array slot 2.
		for (int i = 0; i < 49; ++i) {
			if ( GlobalManager.Instance.castleTable_g.ContainsKey(i + 1) ) {
				info = GlobalManager.Instance.castleTable_g[i + 1];
				
				// Only capital castles set an icon, picked by owner; a capital owned by any other
				// value leaves the icon as it was.
				if( true == info.bCapital_ && GlobalScript.Nation_W == info.ownNation_ ) {
					nationIcon_[info.stateIndex_- 1].gameObject.SetActive (true);
					nationIcon_[info.stateIndex_- 1].spriteName = "NationIconW";
				}
				else if( true == info.bCapital_ && GlobalScript.Nation_C == info.ownNation_ ) {
					nationIcon_[info.stateIndex_- 1].gameObject.SetActive (true);
					nationIcon_[info.stateIndex_- 1].spriteName = "NationIconC";
				}
				else if( true == info.bCapital_ && GlobalScript.Nation_O == info.ownNation_ ) {
					nationIcon_[info.stateIndex_- 1].gameObject.SetActive (true);
					nationIcon_[info.stateIndex_- 1].spriteName = "NationIconO";
				}
				else if( true == info.bCapital_ && GlobalScript.Nation_H == info.ownNation_ ) {
					nationIcon_[info.stateIndex_- 1].gameObject.SetActive (true);
					nationIcon_[info.stateIndex_- 1].spriteName = "NationIconH";
				}
				else if( true == info.bCapital_ && GlobalScript.Nation_G == info.ownNation_ ) {
					nationIcon_[info.stateIndex_- 1].gameObject.SetActive (true);
					nationIcon_[info.stateIndex_- 1].spriteName = "NationIconG";
				}
				
				// Any castle held by the player's nation marks its state as a war zone. For
				// example, castle 12 in state 3 owned by nation_ sets stateButtonBgImage_[2].
				if( info.ownNation_ == GlobalManager.Instance.myAvatarInfo_g.nation_ ) {
					stateButtonBgImage_[info.stateIndex_- 1].spriteName = "Btn_Castle_WarZone";
				}
			}
		}
		
		// Runs after the loop, so the post castle's background overrides a war zone mark; the
		// range 1 to 49 matches the loop's castle ids.
		if(	0 < GlobalManager.Instance.myAvatarInfo_g.currentPostCastleIndex_ &&
		   50 > GlobalManager.Instance.myAvatarInfo_g.currentPostCastleIndex_ &&
		   true == GlobalManager.Instance.castleTable_g.ContainsKey (GlobalManager.Instance.myAvatarInfo_g.currentPostCastleIndex_) ) {
			info = GlobalManager.Instance.castleTable_g[GlobalManager.Instance.myAvatarInfo_g.currentPostCastleIndex_];
			stateButtonBgImage_[info.stateIndex_- 1].spriteName = "Btn_Castle_Post";
		}
	}
	
	public void DismissUI () {
		worldMapUITween_.Play(false);
		leftSideTween_.Play (false);
		sideButtonTween_.Play(false);
	}
	
	/// <summary>
	/// Requests the day pay; RecvGainStipendSuccess shows the confirmation popup only when the
	/// result is 0.
	/// </summary>
	public void DayPayButton (GameObject button) {
		if (bDisableButton_) return;
		
		bDisableButton_ = true;
		Invoke ("EnableButton", 0.5f);

		gameUIManager_.networkManager_.SetHandler (this.gameObject);

		gameUIManager_.networkManager_.SendGainStipend ();
	}
	
	public void RecvGainStipendSuccess (int result) {
		if( 0 == result ) {
			popupControl_.SetShowPopup (GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_WORLD_GET_DAY_PAY), 
			                            GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_WORLD_GAIN_STIPEND_SUCCESS), 
			                            this.gameObject, 
			                            true, 
			                            GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_CONFIRM), 
			                            GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_CANCEL),
			                            "OnConfirmButton", "OnCancelButton");
		}
	}

	public void OnConfirmButton () {
		
	}
	
	public void OnCancelButton () {
		
	}
	
	/// <summary>
	/// Hides the map tweens now and rebuilds the first screen 0.5 s later.
	/// </summary>
	public void BackButton (GameObject button) {
		if (bDisableButton_) return;
		
		bDisableButton_ = true;
		Invoke ("EnableButton", 0.5f);
		
		DismissUI ();
		
		Invoke("ShowWorldMainUI", 0.5f);
	}
	
	void ShowWorldMainUI () {
		worldMainUIManager_.SetFirstUI ();
		// Deactivating the map after SetFirstUI also stops WorldMainUIManager refreshing it on
		// castle changes, since that check uses activeInHierarchy.
		worldMapObj_.SetActive (false);
	}

	/// <summary>
	/// Opens the rank list over the map without dismissing the map.
	/// </summary>
	public void SideButton (GameObject button) {
		if (bDisableButton_) return;
		
		bDisableButton_ = true;
		Invoke ("EnableButton", 0.5f);
		
		worldRankUIControl_.SetEnableUI ();
	}
	
	public void StateButton1 (GameObject button) {
		ShowStateMap (1);
	}
	
	public void StateButton2 (GameObject button) {
		ShowStateMap (2);
	}
	
	public void StateButton3 (GameObject button) {
		ShowStateMap (3);
	}
	
	public void StateButton4 (GameObject button) {
		ShowStateMap (4);
	}
	
	public void StateButton5 (GameObject button) {
		ShowStateMap (5);
	}
	
	public void StateButton6 (GameObject button) {
		ShowStateMap (6);
	}
	
	public void StateButton7 (GameObject button) {
		ShowStateMap (7);
	}
	
	public void StateButton8 (GameObject button) {
		ShowStateMap (8);
	}
	
	public void StateButton9 (GameObject button) {
		ShowStateMap (9);
	}
	
	public void StateButton10 (GameObject button) {
		ShowStateMap (10);
	}
	
	public void StateButton11 (GameObject button) {
		ShowStateMap (11);
	}
	
	public void StateButton12 (GameObject button) {
		ShowStateMap (12);
	}
	
	public void StateButton13 (GameObject button) {
		ShowStateMap (13);
	}
	
	public void StateButton14 (GameObject button) {
		ShowStateMap (14);
	}
	
	/// <summary>
	/// Shares the lockout with the other buttons, so a state click within 0.5 s of any other click
	/// is ignored.
	/// </summary>
	void ShowStateMap (int stateIndex) {
		if (bDisableButton_) return;
		
		bDisableButton_ = true;
		Invoke ("EnableButton", 0.5f);
		
		stateMapUIControl_.SetStateMapUI (stateIndex, true);
	}
	
	void EnableButton () {
		bDisableButton_ = false;
	}
}
