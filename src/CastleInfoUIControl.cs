/*
 * Fills a castle's detail panel and counts down its battle-ready time. SetEnableUI plays the open
 * tweens, sets bShow_ and calls SetCastleInfo. SetCastleInfo reads the castle table row at the
 * state map's current index, and reads worldCastleDetailInfo_g for guard counts, the attacker
 * nation and five affair levels. While bShow_ is true, FixedUpdate takes one second off truceTime_
 * each time the timer reaches 1.0 and rewrites the ready-time label. CloseButton clears bShow_,
 * which stops the countdown.
 */
using UnityEngine;
using System.Collections.Generic;

public class CastleInfoUIControl : MonoBehaviour 
{
	#region public value
	public GameUIManager gameUIManager_ = null;
	public WorldStateMapUIControl stateMapUIControl_ = null;

	public UIPlayTween castleInfoTween_ = null;
	public UIPlayTween backTween_ = null;

	public GameObject closeButton_ = null;

	public UISprite titleNationIconImage_ = null;
	public UILabel titleText_ = null;
	public UILabel postInfoText_ = null;
	public UILabel defenseCntText_ = null;
	public UILabel subDefenseCntText_ = null;
	public UILabel attackerNameText_ = null;
	public UILabel battleReadyTimeText_ = null;
	public UILabel affairsInfoText_ = null;
	public UILabel[] affairsNameText_;
	public UILabel[] affairsLevelText_;
	public UILabel closeButtonText_ = null;

	/// <summary>
	/// Gates the countdown in FixedUpdate; SetEnableUI sets it and CloseButton clears it.
	/// </summary>
	public bool bShow_ = false;

	/// <summary>
	/// Seconds left, loaded from the castle row by SetCastleInfo and lowered by one per tick in
	/// FixedUpdate.
	/// </summary>
	int truceTime_ = 0;		//停滞的时间

	public SimpleTimer truceTimeTimer_ = null;
	#endregion
	
	// Use this for initialization
	void Awake() 
	{
		bShow_ = false;

		UIEventListener.Get(closeButton_).onClick = null;
		UIEventListener.Get(closeButton_).onClick += CloseButton;

		postInfoText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_DETAIL_INFO_POST);
		affairsInfoText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_AFFAIRS_TITLE);

		// Both label arrays must hold at least five entries; the names come from consecutive text
		// ids starting at TEXT_WORLD_CASTLE_AFFAIRS_1.
		for(int i=0; i<5; ++i)
		{
			affairsNameText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_AFFAIRS_1 + i);
			affairsLevelText_[i].text = "Lv.1";
		}

		closeButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLOSE);

		// The timer is added at run time, replacing any value in the public field, and runs from
		// Awake onward.
		truceTimeTimer_ = gameObject.AddComponent<SimpleTimer>();
		truceTimeTimer_.Start();
	}

	void FixedUpdate() 
	{
		if(bShow_ == true)
		{
			if(truceTime_ > 0)
			{
				// Restarting the timer on each tick makes each step one second, however many fixed
				// frames pass in between.
				if(truceTimeTimer_.GetCurrentTime() >= 1.0f)
				{
					truceTimeTimer_.Start();

					--truceTime_;
				
					// On reaching zero the label is set to 00:00; the formatting below then runs
					// with every part at 0.
					if(truceTime_ <= 0)
					{
						truceTime_ = 0;

						gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
						battleReadyTimeText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} : 00:00", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_BATTLE_READY_TIME)).ToString();
					}

					// Worked example: 3725 seconds gives 1 hour, 2 minutes and 5 seconds and reads
					// "01:02:05". 125 seconds reads "02:05". 90000 seconds is 25 hours, so only
					// whole days show: "1" plus the day text.
					int hour = (int)(truceTime_ / 3600);
					int min = (int)(truceTime_ % 3600 / 60);
					int sec = (int)(truceTime_ % 3600 % 60);

					gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
					gameUIManager_.stringBuilder_.AppendFormat("{0} : ", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_BATTLE_READY_TIME));

					if(hour >= 24)
					{
						int day = hour / 24;
						gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", day, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DAY));
					}
					else if(hour >= 1)
					{
						// Values under 10 get a leading 0 so each part has two digits.
						if(hour > 9)
						{
							gameUIManager_.stringBuilder_.AppendFormat("{0}:", hour);
						}
						else
						{
							gameUIManager_.stringBuilder_.AppendFormat("0{0}:", hour);
						}

						if(min > 9)
						{
							gameUIManager_.stringBuilder_.AppendFormat("{0}:", min);
						}
						else
						{
							gameUIManager_.stringBuilder_.AppendFormat("0{0}:", min);
						}

						if(sec > 9)
						{
							gameUIManager_.stringBuilder_.AppendFormat("{0}", sec);
						}
						else
						{
							gameUIManager_.stringBuilder_.AppendFormat("0{0}", sec);
						}
					}
					else
					{
						if(min > 9)
						{
							gameUIManager_.stringBuilder_.AppendFormat("{0}:", min);
						}
						else
						{
							gameUIManager_.stringBuilder_.AppendFormat("0{0}:", min);
						}

						if(sec > 9)
						{
							gameUIManager_.stringBuilder_.AppendFormat("{0}", sec);
						}
						else
						{
							gameUIManager_.stringBuilder_.AppendFormat("0{0}", sec);
						}
					}

					battleReadyTimeText_.text = gameUIManager_.stringBuilder_.ToString();
				}
			}
		}
	}

	public void SetEnableUI()
	{
		castleInfoTween_.Play(true);
		backTween_.Play(true);

		bShow_ = true;

		SetCastleInfo();
	}

	public void SetCastleInfo()
	{
		CastleInfo castleInfo = GlobalManager.Instance.castleTable_g[stateMapUIControl_.currentCastleIndex_];
		// Reloading truceTime_ here restarts the countdown from the castle row each time the panel
		// opens.
		truceTime_ = castleInfo.truceTime_;

		titleNationIconImage_.spriteName = GlobalScript.GetUnitNationIcon(castleInfo.ownNation_);
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		titleText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", castleInfo.name_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_DETAIL_INFO_TITLE)).ToString();

		int guardMaxCnt = 25; //수비병 배치 가능 개수
		int guardBackupMaxCnt = 10; //예비대 배치 가능 개수

		// Sizes 0, 1 and 2 allow 5, 10 and 15 guards; any other size uses 25.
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
		// The reserve limit is ten per level of the second affair; for example, level 3 allows 30.
		guardBackupMaxCnt = GlobalManager.Instance.worldCastleDetailInfo_g.affairLevel_[1] * 10;
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		defenseCntText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} : {1}/{2}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_DEFENSE_CNT), GlobalManager.Instance.worldCastleDetailInfo_g.guardCnt_, guardMaxCnt).ToString();
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		subDefenseCntText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} : {1}/{2}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_SUB_DEFENSE_CNT), GlobalManager.Instance.worldCastleDetailInfo_g.guardBackupCnt_, guardBackupMaxCnt).ToString();
		
		// The attacker name is found by offsetting TEXT_TITLE_NATION_NAME_1 by battleNation_; a
		// value of 5 replaces it with the TEXT_NOTHING text.
		string strBattleNation = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_NATION_NAME_1 + GlobalManager.Instance.worldCastleDetailInfo_g.battleNation_);
		
		if(GlobalManager.Instance.worldCastleDetailInfo_g.battleNation_ == 5)
		{
			strBattleNation = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTHING);
		}
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		attackerNameText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_ATTACKER_NAME), strBattleNation).ToString();
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		// The ready-time label starts at 00:00, and the countdown first overwrites it about one
		// second later.
		battleReadyTimeText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} : 00:00", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_BATTLE_READY_TIME)).ToString();
		
		for(int i=0; i<5; ++i)
		{
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			// Overwrites the "Lv.1" placeholders set in Awake with the castle's current levels.
			affairsLevelText_[i].text = gameUIManager_.stringBuilder_.AppendFormat("Lv.{0}", GlobalManager.Instance.worldCastleDetailInfo_g.affairLevel_[i]).ToString();
		}
	}

	public void CloseButton(GameObject button)
	{
		// Clearing bShow_ freezes the countdown; truceTime_ keeps its value until SetCastleInfo
		// reloads it.
		bShow_ = false;

		castleInfoTween_.Play(false);
		backTween_.Play(false);
	}
}
