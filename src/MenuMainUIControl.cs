/*
 * Runs the in-battle pause menu. The menu button or Escape opens it and sets Time.timeScale to 0.
 * The confirm button, a second Escape, DismissUI or the stop popup's cancel path closes it and
 * puts timeScale back to 1. The battle-end button hides the menu and opens a popup, which calls
 * back OnGameStopButton or OnGameStopCancelButton by name on this object. OnGameStopButton only
 * sends an end message over the network. BattleEnd then unpauses, stops the field, refreshes
 * stamina and premium data and changes screen. SetMissionInfoText fills three labels from the
 * current mission or world-battle selection.
 */
using UnityEngine;

public class MenuMainUIControl : MonoBehaviour {
	
	public GameFieldUIManager fieldUIManager_;
	public PopupControl popupControl_;
	
	public GameObject menuMainButton_;
	public GameObject[] menuButtons_;
	
	public UIPlayTween mainMenuControl_;
	public UIPlayTween backTween_;
	
	public UILabel[] missionInfoText_;
	public UILabel[] buttonText_;
	
	/// <summary>
	/// True while the menu is open. Update and MenuMainButton read it to decide between opening and
	/// closing, and each close path resets it.
	/// </summary>
	public bool isShowMenu_;
	
	/// <summary>
	/// Guards BattleEndButton and ConfirmButton against repeated clicks and is cleared by
	/// EnableButton after an Invoke delay. Update clears it before closing on Escape, so that close
	/// is never blocked.
	/// </summary>
	private bool bDisableButton_;
	
	private void Start() {
		isShowMenu_ = false;
		bDisableButton_ = false;
		
		// Label slots 0 and 1 match menuButtons_ 0 and 1, which are wired below to the battle-end
		// and confirm handlers.
		buttonText_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIELD_BATTLE_END);
		buttonText_[1].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM);
		
		// Assigning null before += drops any handler already on the listener, so each button ends
		// up with exactly one click handler.
		UIEventListener.Get(menuMainButton_).onClick = null;
		UIEventListener.Get(menuMainButton_).onClick += MenuMainButton;
		
		UIEventListener.Get(menuButtons_[0]).onClick = null;
		UIEventListener.Get(menuButtons_[0]).onClick += BattleEndButton;
		
		UIEventListener.Get(menuButtons_[1]).onClick = null;
		UIEventListener.Get(menuButtons_[1]).onClick += ConfirmButton;
	}
	
	/// <summary>
	/// Label 0 shows the category title with level progress; currentLevel 2 and maxLevel 5 give
	/// "... [2/5]". Labels 1 and 2 come from the selection state on gameUIManager_. They depend on
	/// whether this is a friendly match, a castle attack, or mission category 0, 2 or any other.
	/// </summary>
	public void SetMissionInfoText(int currentLevel, int maxLevel, int year, int epId, int stageId) {
		// The category title id is TEXT_MISSION_NORMAL offset by selectCategoryStep1_, so category
		// text ids must be consecutive in category order.
		missionInfoText_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MISSION_NORMAL + fieldUIManager_.fieldManager_.gameUIManager_.menuMissionUIManager_.selectCategoryStep1_) + " [" + currentLevel  + "/" + maxLevel + "]";
		
		if(fieldUIManager_.fieldManager_.gameUIManager_.bWorldBattleState_) {
			if(fieldUIManager_.fieldManager_.gameUIManager_.bFriendlyMacth_) {
				missionInfoText_[1].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_FRIEND_BATTLE);
				// The StringBuilder on gameUIManager_ is shared, so it is emptied before each
				// AppendFormat; otherwise earlier text would be prepended to the label.
				fieldUIManager_.fieldManager_.gameUIManager_.stringBuilder_.Remove(0, fieldUIManager_.fieldManager_.gameUIManager_.stringBuilder_.Length);
				missionInfoText_[2].text = fieldUIManager_.fieldManager_.gameUIManager_.stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_MATCH_USER), fieldUIManager_.fieldManager_.gameUIManager_.worldMainUIManager_.worldFriendlyMatchUIControl_.selectedUserName_).ToString();
			}
			else {
				CastleInfo ci = GlobalManager.Instance.castleTable_g[
					fieldUIManager_.fieldManager_.gameUIManager_.worldMainUIManager_.worldMapUIControl_.stateMapUIControl_.currentCastleIndex_];
				
				string str = "";
				// Nation 5 gets its own text; every other nation indexes TEXT_TITLE_NATION_NAME_1
				// by its number.
				if(ci.ownNation_==5) {
					str = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_YELLOW_CAP_ENEMY);
				} else {
					str = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_NATION_NAME_1 + ci.ownNation_);
				}
				
				fieldUIManager_.fieldManager_.gameUIManager_.stringBuilder_.Remove(0, fieldUIManager_.fieldManager_.gameUIManager_.stringBuilder_.Length);
				// State text ids are 1-based: currentStateIndex_ 1 maps to TEXT_WORLD_STATE_1
				// itself.
				missionInfoText_[1].text = fieldUIManager_.fieldManager_.gameUIManager_.stringBuilder_.AppendFormat("{0} {1} {2}{3}", str, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_1 + fieldUIManager_.fieldManager_.gameUIManager_.worldMainUIManager_.worldMapUIControl_.stateMapUIControl_.currentStateIndex_ - 1), ci.name_,  GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_ATTACKING)).ToString();
				
				int value = 0;
				// value offsets TEXT_SHORT_NATION_W. Nation 10 is remapped to offset 4, and every
				// other nation uses its own number.
				if(ci.ownNation_==10) {
					value = 4;
				} else {
					value = ci.ownNation_;	
				}
				
				fieldUIManager_.fieldManager_.gameUIManager_.stringBuilder_.Remove(0, fieldUIManager_.fieldManager_.gameUIManager_.stringBuilder_.Length);
				missionInfoText_[2].text = fieldUIManager_.fieldManager_.gameUIManager_.stringBuilder_.AppendFormat("{0} : {1}{2}{3}{4}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_MATCH_USER), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC_OPEN), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHORT_NATION_W + value), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC_CLOSE), GlobalManager.Instance.worldEnemyUserInfo_g.userName_).ToString();
			}
		} else {	
			// The step selections are zero-based and the shown numbers 1-based, so
			// selectCategoryStep2_ 0 displays "EP.1".
			int epNum = fieldUIManager_.fieldManager_.gameUIManager_.menuMissionUIManager_.selectCategoryStep2_ + 1;
			int stageNum = fieldUIManager_.fieldManager_.gameUIManager_.menuMissionUIManager_.selectCategoryStep3_ + 1;
			
			// Category 0 uses the chosen normal-mission year. Categories other than 0 and 2 use
			// GlobalScript.YEAR_184.
			if(fieldUIManager_.fieldManager_.gameUIManager_.menuMissionUIManager_.selectCategoryStep1_ == 0) {
				missionInfoText_[1].text = "EP." + epNum + " " + GlobalManager.Instance.GetMissionEpisodeName(0, fieldUIManager_.fieldManager_.gameUIManager_.menuMissionUIManager_.selectedNormalMissionYear_, epNum);
				missionInfoText_[2].text = "Stage." + stageNum + " " + GlobalManager.Instance.GetMissionStageName(0, fieldUIManager_.fieldManager_.gameUIManager_.menuMissionUIManager_.selectedNormalMissionYear_, epNum, stageNum);
				
			} else if(fieldUIManager_.fieldManager_.gameUIManager_.menuMissionUIManager_.selectCategoryStep1_ == 2) {
				// Category 2 looks up the quest by secretQuestId_. A null result sets epNumber to
				// 0 and leaves labels 1 and 2 empty.
				MissionInfo mi = GlobalManager.Instance.GetQuestInfo(fieldUIManager_.fieldManager_.gameUIManager_.battleReadyUIManager_.secretQuestId_);
				
				int epNumber = mi != null ? mi.epNumbers_ : 0;
				// Episodes above 5 take names from the secret-mission tables, with the stage taken
				// from selectCategoryStep3_ + 1. Episodes 5 or below use the names stored on the
				// MissionInfo.
				if(epNumber > 5) {
					if(mi != null) {
						missionInfoText_[1].text = GlobalManager.Instance.GetMissionEpisodeName(GlobalScript.MENU_MISSION_TYPE_SECRET, GlobalScript.YEAR_184, epNumber);
						missionInfoText_[2].text = GlobalManager.Instance.GetMissionStageName(GlobalScript.MENU_MISSION_TYPE_SECRET, GlobalScript.YEAR_184, epNumber, fieldUIManager_.fieldManager_.gameUIManager_.menuMissionUIManager_.selectCategoryStep3_ + 1);
					} else {
						missionInfoText_[1].text = "";
						missionInfoText_[2].text = "";
					}
				}
				else {
					if(mi != null) {
						missionInfoText_[1].text = mi.epNames_;
						missionInfoText_[2].text = mi.stageName_;
					} else {
						missionInfoText_[1].text = "";
						missionInfoText_[2].text = "";
					}
				}
			} else {
				missionInfoText_[1].text = GlobalManager.Instance.GetMissionEpisodeName(fieldUIManager_.fieldManager_.gameUIManager_.menuMissionUIManager_.selectCategoryStep1_, GlobalScript.YEAR_184, epNum);
				missionInfoText_[2].text = GlobalManager.Instance.GetMissionStageName(fieldUIManager_.fieldManager_.gameUIManager_.menuMissionUIManager_.selectCategoryStep1_, GlobalScript.YEAR_184, epNum, stageNum);
			}
		}
	}
	
	/// <summary>
	/// Escape uses the same guards as MenuMainButton (field started, not in tutorial). It opens the
	/// menu when closed. When open, it clears bDisableButton_ and calls ConfirmButton so the menu
	/// always closes.
	/// </summary>
	private void Update() {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(!fieldUIManager_.fieldManager_.bStart_) {
				return;	
			}
			
			if(fieldUIManager_.bTurorial_) {
				return;
			}
			
			if(!isShowMenu_) {
				isShowMenu_ = true;
				
				// A timeScale of 0 pauses scaled game time, including Invoke timers; every close
				// path sets it back to 1.
				Time.timeScale = 0.0f;
				
				mainMenuControl_.Play(true);
				backTween_.Play(true);
			} else{
				bDisableButton_ = false;
				ConfirmButton(null);
			}
		}
	}
	
	/// <summary>
	/// Opens the menu like Escape does; clicking while the menu is already open does nothing.
	/// </summary>
	public void MenuMainButton(GameObject button) {
		if(!fieldUIManager_.fieldManager_.bStart_) {
			return;	
		}
		
		if(fieldUIManager_.bTurorial_) {
			return;
		}
		
		if(!isShowMenu_) {
			isShowMenu_ = true;
			
			Time.timeScale = 0.0f;
			
			mainMenuControl_.Play(true);
			backTween_.Play(true);
		}
	}
	
	/// <summary>
	/// In the tutorial only the EnableButton timer is scheduled. Otherwise the menu tweens hide,
	/// but timeScale stays 0 and isShowMenu_ stays true until a popup callback runs.
	/// </summary>
	public void BattleEndButton(GameObject button) {
		if(bDisableButton_) {
			return;	
		}
		Invoke("EnableButton", 1.0f);
		
		if(fieldUIManager_.bTurorial_) {
		} else {
			mainMenuControl_.Play(false);
			backTween_.Play(false);
			
			// The popup calls OnGameStopButton or OnGameStopCancelButton by name on this
			// gameObject, so renaming those methods breaks it.
			popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIELD_BATTLE_END), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIELD_BATTLE_STOP_DESC), gameObject, false, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIELD_BATTLE_STOP), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnGameStopButton", "OnGameStopCancelButton");
		}
	}
	
	/// <summary>
	/// Clears queued field messages, then sends the end message for the current battle kind with
	/// argument 0. It neither unpauses nor changes screen itself.
	/// </summary>
	public void OnGameStopButton() {
		fieldUIManager_.ResetMessageQue();
		
		if(fieldUIManager_.fieldManager_.gameUIManager_.bWorldBattleState_) {
			if(fieldUIManager_.fieldManager_.gameUIManager_.bFriendlyMacth_) {
				fieldUIManager_.fieldManager_.gameUIManager_.networkManager_.SendFriendlyMatchEnd(0);	
			}
			else {
				fieldUIManager_.fieldManager_.gameUIManager_.networkManager_.SendCastleAttackEnd(0);	
			}
			
		} else {
		   	fieldUIManager_.fieldManager_.gameUIManager_.networkManager_.SendQuestEnd(0);	
		}
	}
	
	/// <summary>
	/// The menu tweens were already hidden by BattleEndButton, so cancelling only restores the flag
	/// and the time scale.
	/// </summary>
	public void OnGameStopCancelButton() {
		isShowMenu_ = false;
		Time.timeScale = 1.0f;	
	}
	
	/// <summary>
	/// CancelInvoke drops every pending Invoke on this component before EnableButton is
	/// rescheduled. Setting bStart_ false makes Escape and the menu button ignored. The screen
	/// change at the end follows the battle kind: friendly match, castle attack or mission.
	/// </summary>
	public void BattleEnd() {
		isShowMenu_ = false;
		Time.timeScale = 1.0f;
		CancelInvoke();
		Invoke("EnableButton", 1.0f);
		
		Debug.Log("DismissDemageText ~~~~~~~~~~~~~~~~~~~");
		fieldUIManager_.fieldManager_.bStart_ = false;
		fieldUIManager_.fieldManager_.unitManager_.resourcesManager_.DismissDemageText();
		mainMenuControl_.Play(false);
		backTween_.Play(false);
		fieldUIManager_.fieldManager_.gameUIManager_.networkManager_.SendStaminaRefresh(GlobalManager.Instance.myAvatarInfo_g.uid_);
		fieldUIManager_.fieldManager_.gameUIManager_.networkManager_.SendPremiumRefresh();
		
		if(fieldUIManager_.fieldManager_.gameUIManager_.bWorldBattleState_ == true) {
			if(fieldUIManager_.fieldManager_.gameUIManager_.bFriendlyMacth_) {
				fieldUIManager_.fieldManager_.GoWorldUI();
			}
			else {
				fieldUIManager_.fieldManager_.GoWorldMapUI();
			}
		}
		else {
			fieldUIManager_.fieldManager_.GoMissionUI();
		}
		
	}
	
	/// <summary>
	/// Besides its own button, this is the path Update takes when Escape is pressed with the menu
	/// open.
	/// </summary>
	public void ConfirmButton(GameObject button) {
		if(bDisableButton_) {
			return;
		}
		Invoke("EnableButton", 0.5f);
		
		isShowMenu_ = false;
		
		Time.timeScale = 1.0f;
		
		mainMenuControl_.Play(false);
		backTween_.Play(false);
	}
	
	/// <summary>
	/// Closes the menu like ConfirmButton, but skips the bDisableButton_ check and the re-enable
	/// timer.
	/// </summary>
	public void DismissUI() {
		isShowMenu_ = false;
		
		Time.timeScale = 1.0f;
		
		mainMenuControl_.Play(false);
		backTween_.Play(false);	
	}
	
	/// <summary>
	/// Called by name through Invoke, so the method name must stay as it is.
	/// </summary>
	private void EnableButton() {
		bDisableButton_ = false;	
	}
}
