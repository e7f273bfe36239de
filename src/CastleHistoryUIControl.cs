/*
 * Lists a castle's battle records in pages of ten from GlobalManager.worldBattleRecordList_g and
 * fetches more from the server when the scroll view is dragged past its bottom. SetEnableUI waits
 * 0.2 seconds and then calls FirstLoad. FirstLoad destroys old rows, clears the global list and
 * requests records from battle id 0. Each successful RecvBattleListSuccess then appends the next
 * page. Choosing a row requests that battle's corps; on success the list is hidden and the enemy
 * corps panel opens.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CastleHistoryUIControl : MonoBehaviour 
{
	#region public value
	public GameUIManager gameUIManager_ = null;
	public WorldEnemyCorpsUIControl enemyCorpsUIControl_ = null;
	public WorldStateMapUIControl stateMapUIControl_ = null;

	public UIGrid grid_ = null;
	public UIScrollView rankListPanel_ = null;
	public UIScrollBar scrollBar_ = null;

	public GameObject battleRecordItem_ = null;
	public GameObject historyItem_ = null;

	public UIPlayTween castleHistoryTween_ = null;
	public UIPlayTween backTween_ = null;
	public UIPlayTween recordListTween_ = null;

	public GameObject closeButton_ = null;
	public GameObject battleTabButton_ = null;
	public GameObject historyTabButton_ = null;

	public UISprite battleTabButtonImage_ = null;
	public UISprite historyTabButtonImage_ = null;

	public UISprite titleNationIconImage_ = null;
	public UILabel titleText_ = null;
	public UILabel tabDescText_ = null;
	public UILabel closeButtonText_ = null;

	public UILabel battleTabButtonText_ = null;
	public UILabel historyTabButtonText_ = null;

	public List<GameObject> recordList_ = new List<GameObject>();
	#endregion
	
	#region private value
	bool bDisableButton_ = false;
	bool bBattleTabState_ = false;
	string strUserName_ = string.Empty;
	/// <summary>
	/// Index into worldBattleRecordList_g where the next page starts; FirstLoad resets it to 0.
	/// </summary>
	int listCnt_ = 0;
	#endregion

	// Use this for initialization
	void Awake() 
	{
		UIEventListener.Get(closeButton_).onClick = null;
		UIEventListener.Get(closeButton_).onClick += CloseButton;

		UIEventListener.Get(battleTabButton_).onClick = null;
		UIEventListener.Get(battleTabButton_).onClick += BattleTabButton;

		UIEventListener.Get(historyTabButton_).onClick = null;
		UIEventListener.Get(historyTabButton_).onClick += HistoryTabButton;

		bDisableButton_ = false;
		closeButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLOSE);

		// The check for whether the list was pulled past an edge happens when a drag ends.
		rankListPanel_.onDragFinished = OnDragFinished;

		battleTabButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE);
		historyTabButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_RECORD);

		battleTabButtonImage_.spriteName = "bt_s_purple";
	}

	void OnDragFinished()
	{
		// This is the offset needed to bring the content back inside the panel; its sign tells
		// which edge was passed.
		Vector3 vector = rankListPanel_.panel.CalculateConstrainOffset(rankListPanel_.bounds.min, rankListPanel_.bounds.max);

		if(vector.y > 0)
		{
			Debug.Log("Top!!!");
		}
		else if(vector.y < 0)
		{
			// A negative y counts as the bottom edge. It asks for the records after
			// lastBattleId_g, and a successful reply adds another page.
			Debug.Log("Bottom!!!");

			gameUIManager_.networkManager_.SetHandler(this.gameObject);
			gameUIManager_.networkManager_.SendBattleList(GlobalManager.Instance.lastBattleId_g);
		}
	}

	public void SetEnableUI()
	{
		backTween_.Play(true);
		castleHistoryTween_.Play(true);
		recordListTween_.Play(true);

		bBattleTabState_ = true;

		//Battle 전투기록
		CastleInfo castleInfo = GlobalManager.Instance.castleTable_g[stateMapUIControl_.currentCastleIndex_];

		titleNationIconImage_.spriteName = GlobalScript.GetUnitNationIcon(castleInfo.ownNation_);
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		titleText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1} {2}", castleInfo.name_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_DETAIL), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_DEFENSE_RECORD)).ToString();

		tabDescText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_BATTLE_RECORD);

		// FirstLoad is called by name through Invoke, 0.2 seconds after the tweens start.
		Invoke("FirstLoad", 0.2f);
	}

	public void FirstLoad()
	{
		// Rows, counter and global list are all reset before the request for id 0, so the reply
		// fills an empty list from the start.
		RemoveItem();
		listCnt_ = 0;
		
		GlobalManager.Instance.worldBattleRecordList_g.Clear();
		
		gameUIManager_.networkManager_.SetHandler(this.gameObject);
		gameUIManager_.networkManager_.SendBattleList(0);
	}

	public void RecvBattleListSuccess(int result)
	{
		if(result == 0)
		{
			AddBattleListItem();
		}
	}

	public void CloseButton(GameObject button)
	{
		if(bDisableButton_ == true) return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);

		backTween_.Play(false);
		castleHistoryTween_.Play(false);
		recordListTween_.Play(false);
	}

	public void BattleTabButton(GameObject button)
	{
		if(bDisableButton_ == true) return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
	}

	public void HistoryTabButton(GameObject button)
	{
		if(bDisableButton_ == true) return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
	}

	public void OnSelectedBattleRecordItem(long battleId)
	{
		Debug.Log("battleId : " + battleId);

		// This is a linear scan for the chosen id. If none matches, strUserName_ keeps its
		// previous value and the corps request is still sent.
		for(int i=0; i< GlobalManager.Instance.worldBattleRecordList_g.Count; ++i)
		{
			WorldBattleRecordInfo battleRecordInfo = GlobalManager.Instance.worldBattleRecordList_g[i];

			if(battleRecordInfo.battleId_ == battleId)
			{
				strUserName_ = battleRecordInfo.userName_;
				break;
			}
		}

		gameUIManager_.networkManager_.SetHandler(this.gameObject);
		gameUIManager_.networkManager_.SendBattleCorps(battleId);
	}

	public void RecvBattleCorpsSuccess(int result)
	{
		if(result == 0)
		{
			// The list's scroll view is hidden before the enemy corps panel opens.
			rankListPanel_.gameObject.SetActive(false);
			enemyCorpsUIControl_.SetEnableUI();
		}
	}

	#region BuildingList
	public void AddBattleListItem()
	{
		// Reads at most ten records starting at listCnt_ and stops early at the end of the list.
		// Records with battle id 0 are read but get no row. For example, with 25 records and
		// listCnt_ at 20, indexes 20 to 24 are read and listCnt_ becomes min(30, 25) = 25.
		for(int i=0; i<10; ++i)
		{
			if(GlobalManager.Instance.worldBattleRecordList_g.Count <= (listCnt_ + i))
			{
				break;
			}

			WorldBattleRecordInfo battleRecordInfo = GlobalManager.Instance.worldBattleRecordList_g[i + listCnt_];

			if(battleRecordInfo.battleId_ != 0)
			{
				GameObject item = Instantiate(battleRecordItem_, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				
				// Setting the parent keeps the world scale, so localScale is reset to 1 afterwards
				// to match the grid.
				item.transform.parent = grid_.transform;
				item.transform.localScale = new Vector3(1, 1, 1);
				
				WorldBattleRecordListItemControl itemControl = item.GetComponent<WorldBattleRecordListItemControl>();
				
				itemControl.SetSlotInfo(battleRecordInfo.battleId_, battleRecordInfo.result_, battleRecordInfo.nation_, battleRecordInfo.userName_, battleRecordInfo.rankPoint_, this.gameObject);
				
				recordList_.Add(item);
			}
		}
		
		// listCnt_ follows the records read, not the rows made, so a skipped id-0 record does not
		// shift where the next page starts.
		listCnt_ = Mathf.Min(listCnt_ + 10, GlobalManager.Instance.worldBattleRecordList_g.Count);
		// Reposition lays the new rows out in the grid before the scroll view's position is reset.
		grid_.Reposition();
		rankListPanel_.ResetPosition();
	}

	public void ResetUI()
	{
		grid_.Reposition();
	}
	#endregion

	public void RemoveItem()
	{
		for(int i=0; i<recordList_.Count; ++i)
		{
			// DestroyImmediate removes each row at once, so the Reposition below no longer sees
			// them.
			DestroyImmediate(recordList_[i]);
			recordList_[i] = null;
		}
		
		recordList_.Clear();
		grid_.Reposition();
		rankListPanel_.ResetPosition();
		// The scroll bar value goes back to 0 along with the emptied list.
		scrollBar_.value = 0f;
	}

	void EnableButton()
	{
		// Releases the click lock set by the close and tab buttons.
		bDisableButton_ = false;
	}
}
