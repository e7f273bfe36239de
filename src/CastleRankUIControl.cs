/*
 * Shows a castle's ranking panel. SetEnableUI plays the open tweens, fills the title and
 * description from the selected castle, and sends a network request with this object as handler.
 * When RecvCastleRankListSuccess gets a result of zero, the grid is cleared and refilled from the
 * global castle rank list. The help button switches the same grid between that list and a fixed
 * set of nation rank descriptions. Both fill paths share RemoveItem, rankItemList_ and the UI
 * manager's string builder, and the close and help buttons share one half-second click lock.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CastleRankUIControl : MonoBehaviour
{
	public GameUIManager		gameUIManager_;
	public WorldStateMapUIControl	stateMapUIControl_;
	public UIGrid			grid_;
	public UIScrollView		rankListPanel_;
	public UIScrollBar		scrollBar_;
	public GameObject		rankItem_;
	public GameObject		rankHelpItem_;
	public UIPlayTween		castleRankTween_;
	public UIPlayTween		backTween_;
	public UIPlayTween		rankListTween_;

	public GameObject		closeButton_;
	public GameObject		helpButton_;
	public UISprite			titleNationIconImage_;
	public UILabel			titleText_;
	public UILabel			rankDescText_;
	public UILabel			closeButtonText_;
	public UILabel			helpButtonText_;

	/// <summary>
	/// Holds every row created under grid_ so RemoveItem can destroy them; both fill methods add to
	/// it.
	/// </summary>
	public List<GameObject>		rankItemList_ = new List<GameObject>();
	/// <summary>
	/// Set by a click and cleared by EnableButton 0.5 s later; while it is set, both the close and
	/// help buttons ignore clicks.
	/// </summary>
	private bool			bDisableButton_;
	/// <summary>
	/// True while the grid shows help rows; SetEnableUI clears it, so each opening starts on the
	/// ranking view.
	/// </summary>
	private bool			bHelpState_;
	
	private void Awake()
	{
		// Setting null first drops any handler already attached, so a repeated Awake cannot make
		// one click fire twice.
		UIEventListener.Get(closeButton_).onClick = null;
		UIEventListener.Get(closeButton_).onClick += CloseButton;
		UIEventListener.Get(helpButton_).onClick = null;
		UIEventListener.Get(helpButton_).onClick += HelpButton;
		bDisableButton_ = false;

		closeButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLOSE);
	}
	
	public void SetEnableUI()
	{
		backTween_.Play(true);
		castleRankTween_.Play(true);
		rankListTween_.Play(true);
		bHelpState_ = false;
		
		helpButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_HELP);
		
		CastleInfo		castleInfo = GlobalManager.Instance.castleTable_g[stateMapUIControl_.currentCastleIndex_];
		
		titleNationIconImage_.spriteName = GlobalScript.GetUnitNationIcon(castleInfo.ownNation_);
		// The string builder belongs to the UI manager and is shared, so it is emptied before
		// every use here.
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		titleText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", 
				castleInfo.name_,
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_RANK_INFO)
			).ToString();
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		rankDescText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", 
				castleInfo.name_,
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_RANK_STATE)
			).ToString();
		
		// Registers this object with the network manager before sending, so the reply is routed to
		// this component.
		gameUIManager_.networkManager_.SetHandler(gameObject);
		gameUIManager_.networkManager_.SendCastleOfficerList((ushort) GlobalManager.Instance.worldCastleDetailInfo_g.castleId_);
	}
	
	public void RecvCastleRankListSuccess(int result)
	{
		if(result == 0)
		{
			RemoveItem();
			AddRankItem();
			
			// Runs a second grid layout pass 0.1 s after the rebuild.
			Invoke("ResetUI", 0.1f);
		}
	}

	public void CloseButton(GameObject button)
	{
		if(bDisableButton_)
			return;
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);

		backTween_		.Play(false);
		castleRankTween_.Play(false);
		rankListTween_	.Play(false);
	}
	
	public void HelpButton(GameObject button)
	{
		if(bDisableButton_)
			return;
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
	
		CastleInfo	castleInfo = GlobalManager.Instance.castleTable_g[stateMapUIControl_.currentCastleIndex_];
		
		// Switching back to ranking rebuilds from the cached global rank list and sends no new
		// request.
		if(bHelpState_)
		{
			bHelpState_ = false;
			
			helpButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_HELP);
			
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			rankDescText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", 
					castleInfo.name_,
					GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_RANK_STATE)
				).ToString();
		
			RemoveItem();
			AddRankItem();
		}
		else
		{
			bHelpState_ = true;
			
			helpButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_RANK);
			
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			rankDescText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", 
					castleInfo.name_,
					GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_RANK_DESC)
				).ToString();
		
			RemoveItem();
			AddRankHelpItem();
		}
		
		Invoke("ResetUI", 0.1f);
	}
	
	public void AddRankItem()
	{
		Debug.Log("GlobalManager.Instance.worldCastleRankList_g.Count : " + GlobalManager.Instance.worldCastleRankList_g.Count);
		for ( int j = 0 ; j < GlobalManager.Instance.worldCastleRankList_g.Count ; j++ ) 
		{
			WorldRankListInfo rankInfo = GlobalManager.Instance.worldCastleRankList_g[j];
			Debug.Log("111 rankInfo.rankId_ : " + rankInfo.rankId_);
			// Entries whose rankId_ is zero get no row, but rank below still comes from the list
			// index, so they still use up a number: if index 1 is skipped, index 2 is shown as
			// "3.".
			if(rankInfo.rankId_ == 0)
				continue;
			Debug.Log("222  rankInfo.rankId_ : " + rankInfo.rankId_);
			
			GameObject item = Instantiate( rankItem_, new Vector3(0, 0, 0), Quaternion.identity ) as GameObject;
			item.transform.parent = grid_.transform;
			item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	
			WorldRankListItemControl 	itemControl = item.GetComponent<WorldRankListItemControl>();
			int 						rank = j + 1;
			
			string						rankText = string.Empty;
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			rankText = gameUIManager_.stringBuilder_.AppendFormat("{0}. {1}", rank, GlobalManager.Instance.GetWorldRankInfo(rankInfo.rankId_).name_).ToString();
	
			string						rankPointText = string.Empty;
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			// The point text is the raw value followed directly by the localized suffix, with no
			// space between them.
			rankPointText = gameUIManager_.stringBuilder_.AppendFormat("{0}{1}", rankInfo.rankPoint_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_RANK_POINT)).ToString();
	
			itemControl.SetRankInfo(rankText, rankInfo.name_, rankPointText);
	
			rankItemList_.Add(item);
		}
		
		// Layout, scroll position and bar value are reset only after all rows exist, so the list
		// opens at its top.
		grid_.Reposition();
		rankListPanel_.ResetPosition();
		scrollBar_.value = 0;
	}
	
	public void AddRankHelpItem()
	{
		CastleInfo	castleInfo = GlobalManager.Instance.castleTable_g[stateMapUIControl_.currentCastleIndex_];
		
		int			itemCount;
		int			startNationIndex;
		
		// Both cases end at key 1010: a capital reads keys 1001 to 1010 (ten rows) and any other
		// castle reads 1003 to 1010 (eight rows).
		if(true == castleInfo.bCapital_)
		{
			itemCount = 10;
			startNationIndex = 1001;
		}
		else
		{
			itemCount = 8;
			startNationIndex = 1003;
		}
		
		for ( int j = 0 ; j < itemCount ; j++ ) 
		{
			WorldNationRankInfo	infoRank = GlobalManager.Instance.worldNationRankTable_g[startNationIndex + j];
			
			GameObject item = Instantiate( rankHelpItem_, new Vector3(0, 0, 0), Quaternion.identity ) as GameObject;
			item.transform.parent = grid_.transform;
			item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	
			WorldRankListItemControl 	itemControl = item.GetComponent<WorldRankListItemControl>();
			int 						rank = j + 1;
			
			string						rankText = string.Empty;
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			rankText = gameUIManager_.stringBuilder_.AppendFormat("{0}. {1}", rank, infoRank.name_).ToString();
	
			itemControl.SetRankHelpInfo(rankText, infoRank.desc_);
	
			rankItemList_.Add(item);
		}
		
		grid_.Reposition();
		rankListPanel_.ResetPosition();
		scrollBar_.value = 0;
	}
	
	public void ResetUI()
	{
		grid_.Reposition();
	}
	
	public void RemoveItem()
	{
		for( int j = 0 ; j < rankItemList_.Count ; j++ )
		{
			// DestroyImmediate removes the row at once, so the Reposition below lays out only the
			// remaining children; a deferred Destroy would leave them in place until the frame
			// ends.
			DestroyImmediate(rankItemList_[j]);
			rankItemList_[j] = null;
		}
		// The list is cleared only after the loop so indices stay stable while rows are destroyed.
		rankItemList_.Clear();
		
		grid_.Reposition();
		rankListPanel_.ResetPosition();
		scrollBar_.value = 0;
	}
	
    void EnableButton()
    {
        bDisableButton_ = false;
    }
}
