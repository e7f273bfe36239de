/*
 * Shows a banner before each level of a battle. It fills episode and stage or world-battle labels,
 * an incoming-battle line, and up to five enemy generals from gameFieldManager_.enemyList_.
 * ShowNextLevelInfo fills everything, plays the show tweens and schedules DismissUI four seconds
 * later. DismissUI hides the banner and calls StartGameLevel, so the next level begins only
 * through that timer.
 */
using UnityEngine;

using System.Text;

public class NextLevelInfoControl : MonoBehaviour {
	
	public GameFieldManager gameFieldManager_;
	
	public UILabel epNameText_;
	public UILabel stageNameText_;
	public UILabel stageLevelText_;
	
	public UISprite[] generalFaceIcon_;
	public UISprite[] generalFaceEdgeIcon_;
	public UISprite[] generalFaceOutEdgeIcon_;
	
	public UILabel[] generalLevelAndTroopsText_;
	public UILabel[] generalNameAndClassText_;
	
	public UIPlayTween NextLevelInfoTween_;
	public UIPlayTween backImageTween_;
	
	/// <summary>
	/// Shared by every label in ShowNextLevelInfo and emptied before each AppendFormat so that
	/// earlier text doesn't leak into the next label.
	/// </summary>
	public StringBuilder stringBuilder_ = new StringBuilder();
	
	public void ShowNextLevelInfo() {
		// For missions, the title is TEXT_MISSION_NORMAL offset by currentMissionType_. The names
		// come from the current type, year, episode and stage.
		if(gameFieldManager_.gameUIManager_.bWorldBattleState_ == false) {
			stringBuilder_.Remove(0, stringBuilder_.Length);
			epNameText_.text = stringBuilder_.AppendFormat("{0} - {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MISSION_NORMAL + gameFieldManager_.currentMissionType_), GlobalManager.Instance.GetMissionEpisodeName(gameFieldManager_.currentMissionType_, gameFieldManager_.currentMissionYear_, gameFieldManager_.currentMissionEpId_)).ToString();
			
			stageNameText_.text = GlobalManager.Instance.GetMissionStageName(gameFieldManager_.currentMissionType_, gameFieldManager_.currentMissionYear_, gameFieldManager_.currentMissionEpId_, gameFieldManager_.currentMissionStageId_);
		} else {
			if(gameFieldManager_.gameUIManager_.bFriendlyMacth_) {
				epNameText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_FRIEND_BATTLE);
				stringBuilder_.Remove(0, stringBuilder_.Length);
				stageNameText_.text = stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_MATCH_USER), gameFieldManager_.gameUIManager_.worldMainUIManager_.worldFriendlyMatchUIControl_.selectedUserName_).ToString();
			}
			else {
				CastleInfo ci = GlobalManager.Instance.castleTable_g[
					gameFieldManager_.gameUIManager_.worldMainUIManager_.worldMapUIControl_.stateMapUIControl_.currentCastleIndex_];
				
				string str = "";
				// Nation 5 gets its own text, and state text ids are 1-based: currentStateIndex_ 1
				// maps to TEXT_WORLD_STATE_1.
				if(ci.ownNation_==5) {
					str = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_YELLOW_CAP_ENEMY);
				} else {
					str = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_NATION_NAME_1 + ci.ownNation_);
				}
				
				stringBuilder_.Remove(0, stringBuilder_.Length);
				epNameText_.text = stringBuilder_.AppendFormat("{0} {1} {2}{3}", str, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_1 + gameFieldManager_.gameUIManager_.worldMainUIManager_.worldMapUIControl_.stateMapUIControl_.currentStateIndex_ - 1), ci.name_,  GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_ATTACKING)).ToString();
				
				string nationStr = "";
				int value = 0;
				// For nation 5 the brackets hold the castle's state name, with stateIndex_
				// 1-based. Other nations use TEXT_SHORT_NATION_W offset by their number.
				if(ci.ownNation_==5) {
					nationStr = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_1 + ci.stateIndex_ - 1);
				} else {
					value = ci.ownNation_;
					nationStr = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHORT_NATION_W + value);
				}
				
				stringBuilder_.Remove(0, stringBuilder_.Length);
				stageNameText_.text = stringBuilder_.AppendFormat("{0} : {1}{2}{3}{4}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_MATCH_USER), 
						GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC_OPEN), 
						nationStr, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC_CLOSE), 
						GlobalManager.Instance.worldEnemyUserInfo_g.userName_).ToString();
			}
		}
		
		stringBuilder_.Remove(0, stringBuilder_.Length);
		// currentMissionLevel_ is zero-based. With a max of 3, level 1 shows the numbered line
		// with 2 and "(2/3)", while level 2, the last, shows the boss line.
		if(gameFieldManager_.currentMissionLevel_ == gameFieldManager_.currentMissionMaxLevel_-1) {
			stageLevelText_.text = stringBuilder_.AppendFormat("{0} {1}!!!", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE_INFO_BOSS_APPEAR), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE_INFO_BATTLE_INCOMING)).ToString();
		} else {
			stageLevelText_.text = stringBuilder_.AppendFormat("{0}{1}{2} ({3}/{4})", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE_INFO_FIRST), gameFieldManager_.currentMissionLevel_+1, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE_INFO_BATTLE_INCOMING), gameFieldManager_.currentMissionLevel_+1, gameFieldManager_.currentMissionMaxLevel_).ToString();
		}
		
		UnitControl enemyInfo;
		// Exactly five slots are read, so enemyList_ and all five UI arrays need at least five
		// entries. A null enemy blanks its slot.
		for(int i=0; i<5; i++ ) {
			enemyInfo = gameFieldManager_.enemyList_[i];
			if(enemyInfo != null) {
				generalFaceIcon_[i].spriteName = GlobalManager.Instance.GetGeneralIconResourceName(enemyInfo.unitInfo_.id_);
				generalFaceEdgeIcon_[i].spriteName = GlobalScript.GetGradeSlotLayoutString(enemyInfo.unitInfo_.unitGrade_);
				generalFaceOutEdgeIcon_[i].spriteName = GlobalScript.GetUnitFaceSlotOutEdgeString(enemyInfo.unitInfo_.unitMaxGrade_);
				
				stringBuilder_.Remove(0, stringBuilder_.Length);
				// Slot index i offsets TEXT_TEAM_UNIT_1, so slot 0 uses TEXT_TEAM_UNIT_1 itself.
				generalLevelAndTroopsText_[i].text = stringBuilder_.AppendFormat("{0} {1} Lv.{2} [{3} {4}]", 
						GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ENEMY), 
						GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_UNIT_1 + i),
						enemyInfo.unitInfo_.level_,
						GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TROOPS_POWER),
						enemyInfo.unitInfo_.troopsPoint_
						).ToString();
				stringBuilder_.Remove(0, stringBuilder_.Length);
				// unitClass_ is 1-based: class 1 maps to TEXT_CLASS_SOLDIER.
				generalNameAndClassText_[i].text = stringBuilder_.AppendFormat("{0} {1}", enemyInfo.unitInfo_.generalName_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_SOLDIER + enemyInfo.unitInfo_.unitClass_ - 1)).ToString();
			} else {
				// Empty slots get the sprite name "None" and blank labels, so no enemy from an
				// earlier level stays visible.
				generalFaceIcon_[i].spriteName = "None";
				generalFaceEdgeIcon_[i].spriteName = "None";
				generalFaceOutEdgeIcon_[i].spriteName = "None";
				generalLevelAndTroopsText_[i].text = "";
				generalNameAndClassText_[i].text = "";
			}
		}
		
		NextLevelInfoTween_.Play(true);
		backImageTween_.Play(true);
		// Invoke counts scaled time, so a timeScale of 0 holds back the level start.
		Invoke("DismissUI", 4.0f);
	}
	
	/// <summary>
	/// Reached only through the Invoke in ShowNextLevelInfo.
	/// </summary>
	private void DismissUI() {
		NextLevelInfoTween_.Play(false);
		backImageTween_.Play(false);
		gameFieldManager_.StartGameLevel();	
	}
}
