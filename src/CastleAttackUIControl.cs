/*
 * Drives the castle defence panel. SetEnableUI plays the open tweens and fills the title, rank and
 * help-corps labels from GlobalManager's castle table and the current castle detail. The three
 * buttons send a guard-deploy request, send a help-corps request or close the panel. Each send
 * first calls SetHandler with this object, and the RecvWorld...Success methods here act on the
 * result code by showing popups whose callbacks are passed by method name. All buttons share one
 * half-second lock, so a double tap sends one request.
 */
using UnityEngine;
using System.Collections.Generic;

public class CastleAttackUIControl : MonoBehaviour 
{
	#region public value
	public GameUIManager gameUIManager_ = null;
	public WorldStateMapUIControl stateMapUIControl_ = null;
	public PopupControl popupControl_ = null;

	public UIPlayTween attackAndDefenseTween_ = null;
	public UIPlayTween backTween_ = null;

	public GameObject callHelpCorpsButton_ = null;
	public GameObject defenseDepolyButton_ = null;
	public GameObject closeButton_ = null;

	public UISprite titleNationIconImage_ = null;
	public UILabel titleText_ = null;
	public UILabel myRankText_ = null;
	public UILabel helpCorpsCntText_ = null;
	public UILabel helpCorpsButtonText_ = null;
	public UILabel defenseDepolyButtonText_ = null;
	public UILabel closeButtonText_ = null;
	#endregion
	
	#region private value
	/// <summary>
	/// Click lock shared by all three buttons. A click sets it, and EnableButton clears it 0.5
	/// seconds later through Invoke by name, so renaming EnableButton would leave the buttons
	/// locked.
	/// </summary>
	bool bDisableButton_ = false;
	#endregion
	
	// Use this for initialization
	void Awake() 
	{
		bDisableButton_ = false;

		// Setting onClick to null before adding keeps exactly one handler per button, even if the
		// listener already held one.
		UIEventListener.Get(closeButton_).onClick = null;
		UIEventListener.Get(closeButton_).onClick += CloseButton;

		UIEventListener.Get(defenseDepolyButton_).onClick = null;
		UIEventListener.Get(defenseDepolyButton_).onClick += DefenseDepolyButton;

		UIEventListener.Get(callHelpCorpsButton_).onClick = null;
		UIEventListener.Get(callHelpCorpsButton_).onClick += CallHelpCorpsButton;

		helpCorpsButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CALL_HELP_CORPS);
		defenseDepolyButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_POST_MY_CORPS);
		closeButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLOSE);
	}

	public void SetEnableUI()
	{
		attackAndDefenseTween_.Play(true);
		backTween_.Play(true);

		titleNationIconImage_.spriteName = GlobalScript.GetUnitNationIcon(GlobalManager.Instance.worldCastleDetailInfo_g.ownNation_);

		// The castle row comes from the index the state map holds, while the nation icon and guard
		// count come from worldCastleDetailInfo_g, so both must describe the same castle.
		CastleInfo castleInfo = GlobalManager.Instance.castleTable_g[stateMapUIControl_.currentCastleIndex_];

		int guardMaxCnt = 5; //수비병 배치 가능 개수

		// Sizes 0, 1 and 2 give 5, 10 and 15 guard slots; any other size keeps the default of 5.
		if(castleInfo.castleSize_ == 0)
		{
			guardMaxCnt = 5;
		}
		else if(castleInfo.castleSize_ == 1)
		{
			guardMaxCnt = 10;
		}
		else if(castleInfo.castleSize_ == 2)
		{
			guardMaxCnt = 15;
		}

		// The string builder belongs to gameUIManager_ and is shared, so it is emptied before each
		// label is built; without that, earlier text would be kept in front of the new text.
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		// For example, a size-1 castle with 3 guards reads as its name, the defence-corps text,
		// then "(3/10)".
		titleText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1} ({2}/{3})", castleInfo.name_ ,GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_DEFENSE_CORPS), GlobalManager.Instance.worldCastleDetailInfo_g.guardCnt_, guardMaxCnt).ToString();

		string rankStr = string.Empty;
		WorldNationRankInfo rankInfo = GlobalManager.Instance.GetWorldRankInfo(GlobalManager.Instance.myAvatarInfo_g.worldRankId_);
		
		// When no rank info exists for the avatar's worldRankId_, the TEXT_NOTHING text is shown
		// in place of a rank name.
		if(rankInfo == null)
		{
			rankStr = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTHING);
		}
		else
		{
			rankStr = rankInfo.name_;
		}
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		myRankText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_MY_RANK_NAME), rankStr).ToString();

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		helpCorpsCntText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_MY_RECALL_CORPS_CNT), GlobalManager.Instance.myAvatarInfo_g.worldCorpsReinforcementCnt_).ToString();
	}

	public void CallHelpCorpsButton(GameObject button)
	{
		if(bDisableButton_ == true) return;

		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);

		// SetHandler runs before each send in this class, pointing the network manager at this
		// object.
		gameUIManager_.networkManager_.SetHandler(this.gameObject);
		// castleId_ is narrowed to ushort for the request.
		gameUIManager_.networkManager_.SendWorldCorpsReinforcement((ushort)GlobalManager.Instance.worldCastleDetailInfo_g.castleId_);
	}

	public void DefenseDepolyButton(GameObject button)
	{
		if(bDisableButton_ == true) return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);

		gameUIManager_.networkManager_.SetHandler(this.gameObject);
		// The first deploy request passes 0; OnUseCashConfirm repeats it for the same castle with
		// 1.
		gameUIManager_.networkManager_.SendWorldGuardDepoly((ushort)GlobalManager.Instance.worldCastleDetailInfo_g.castleId_, 0);
	}

	public void RecvWorldGuardDepolySuccess(int result)
	{
		// Only results 0 and 4 get a reaction; any other code shows no popup and changes nothing.
		if(result == 0)
		{
			// On success the avatar's post becomes this castle, and the state map's castle info
			// and the cash display are refreshed before the popup appears.
			GlobalManager.Instance.myAvatarInfo_g.currentPostCastleIndex_ = GlobalManager.Instance.worldCastleDetailInfo_g.castleId_;
			stateMapUIControl_.ResetCastleInfo();

			gameUIManager_.myInfoManager_.UpdateCash();

			popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_DEFENSE_CORPS),
			                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_DEFENSE_POST_SUCCESS),
			                           this.gameObject,
			                           true,
			                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM),
			                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
			                           "OnConfirmButton",
			                           "OnCancelButton");
		}
		else if(result == 4) //제한시간이 지남
		{
			// Here the popup's confirm callback is OnUseCashConfirm, so confirming resends the
			// deploy for this castle with 1.
			popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_DEFENSE_CORPS),
			                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_NETWORK_DEFENSE_TIME_OVER),
			                           this.gameObject,
			                           false,
			                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM),
			                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
			                           "OnUseCashConfirm",
			                           "OnCancelButton");
		}
	}

	public void RecvWorldCorpsReinforcementSuccess(int result)
	{
		if(result == 0)
		{
			// The count label is rebuilt the same way as in SetEnableUI, reading
			// worldCorpsReinforcementCnt_ again.
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			helpCorpsCntText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_MY_RECALL_CORPS_CNT), GlobalManager.Instance.myAvatarInfo_g.worldCorpsReinforcementCnt_).ToString();

			popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_DEFENSE_CORPS),
			                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_DEFENSE_POST_HELP_CORPS_SUCCESS),
			                           this.gameObject,
			                           true,
			                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM),
			                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
			                           "OnConfirmButton",
			                           "OnCancelButton");
		}
	}

	public void OnUseCashConfirm()
	{
		gameUIManager_.networkManager_.SetHandler(this.gameObject);
		// Unlike the button handlers, this send does not check or set the click lock.
		gameUIManager_.networkManager_.SendWorldGuardDepoly((ushort)GlobalManager.Instance.worldCastleDetailInfo_g.castleId_, 1);
	}

	public void OnConfirmButton()
	{

	}
	
	public void OnCancelButton()
	{
		
	}

	public void CloseButton(GameObject button)
	{
		if(bDisableButton_ == true) return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);

		// Closing plays both open tweens backwards.
		attackAndDefenseTween_.Play(false);
		backTween_.Play(false);
	}
	
	void EnableButton()
	{
		// Releases the lock set by a button click.
		bDisableButton_ = false;
	}
}
