/*
 * Fills one NGUI grid with scroll rows for achievements, mail, friends or support friends, with
 * one Add method per kind. Each Add method first clears every previous row through DeleteItem. It
 * then instantiates that kind's prefab per entry, parents it under the grid and fills its control
 * with formatted text and the receiver for its clicks. Each row is recorded in scrollItemList_,
 * and the grid is repositioned once at the end. One StringBuilder is reused for every string and
 * emptied before each format. GetGeneralId and GetFriendUId read values back from rows by their
 * position in scrollItemList_.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class SupportFriendListManager : MonoBehaviour {
	public UIGrid grid_;
	public UIScrollBar scrollBar_;
	public UIScrollView scrollPanel_;
	
	public GameObject supportItem_;
	public GameObject friendItem_;
	public GameObject mailItem_;
	public GameObject achievementItem_;
	
	public SupportFriendUIManager supportFriendUIReceiver_ = null;
	public FriendUIControl friendUIReceiver_ = null;
	public MailUIControl mailUIReceiver_ = null;
	public AchievementUIManager achievementUIReceiver_ = null;
	
	private StringBuilder stringBuilder_ = new StringBuilder();

	/// <summary>
	/// Rows now in the grid, in creation order; GetGeneralId and GetFriendUId index into this list
	/// by position.
	/// </summary>
	public List<GameObject> scrollItemList_ = new List<GameObject>();	
	
	// 업적.
	public void AddAchieveListItem(List<AchievementInfo> itemList) {
		// Old rows are cleared first, so the grid shows only the list passed in; an empty list
		// leaves it empty.
		DeleteItem();
		
		for (int i = 0; i < itemList.Count; ++i) {			
			GameObject item = Instantiate(achievementItem_, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			item.transform.parent = grid_.gameObject.transform;
			// Setting parent keeps the world transform and so changes the local scale; it is reset
			// to 1 so the row takes the grid's scale.
			item.transform.localScale = new Vector3(1, 1, 1);
			
			AchievementInfo info = itemList[i];
			AchievementItemControl scrollItem = item.GetComponent<AchievementItemControl>();
			scrollItem.pReceiver_ = achievementUIReceiver_;
			
			string achieveName = string.Empty;
			string achieveDesc = string.Empty;
			string achieveReward = string.Empty;
			stringBuilder_.Remove(0, stringBuilder_.Length);
			achieveName = stringBuilder_.AppendFormat("{0}", info.name_).ToString();
			stringBuilder_.Remove(0, stringBuilder_.Length);
			achieveDesc = stringBuilder_.AppendFormat("{0}", info.desc_).ToString();
			
			// Reward types 1 gold, 2 silver, 3 friend points and 4 TEXT_DRAW put the amount before
			// the unit, e.g. type 2 with value 500 gives "500 " + silver text; 6 and 7 show the
			// item or general named by rewardValue_; 8 shows the stamina text; 5 and any other
			// value leave it empty.
			if (info.rewardType_ == 1) {
				stringBuilder_.Remove(0, stringBuilder_.Length);
				achieveReward = stringBuilder_.AppendFormat("{0} {1}", info.rewardValue_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_GOLD)).ToString();
			} else if (info.rewardType_ == 2) {
				stringBuilder_.Remove(0, stringBuilder_.Length);
				achieveReward = stringBuilder_.AppendFormat("{0} {1}", info.rewardValue_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MONEY_SILVER)).ToString();
			} else if (info.rewardType_ == 3) {
				stringBuilder_.Remove(0, stringBuilder_.Length);
				achieveReward = stringBuilder_.AppendFormat("{0} {1}", info.rewardValue_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FRIEND_POINT)).ToString();
			} else if (info.rewardType_ == 4) {
				stringBuilder_.Remove(0, stringBuilder_.Length);
				achieveReward = stringBuilder_.AppendFormat("{0} {1}", info.rewardValue_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DRAW)).ToString();
			} else if (info.rewardType_ == 6) {
				stringBuilder_.Remove(0, stringBuilder_.Length);
				achieveReward = stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetItemName(info.rewardValue_)).ToString();
			} else if (info.rewardType_ == 7) {
				stringBuilder_.Remove(0, stringBuilder_.Length);
				achieveReward = stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetGeneralName(info.rewardValue_)).ToString();
			} else if (info.rewardType_ == 8) {
				stringBuilder_.Remove(0, stringBuilder_.Length);
				achieveReward = stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_CHARGE_STAMINA)).ToString();
			}
				
			// The row's slot index is its position i in itemList.
			scrollItem.SetSlotInfo(i, info.achievementId_, info.category_, achieveName, achieveDesc, achieveReward, info.bClear_);

			scrollItemList_.Add(item);
		}
		
		grid_.Reposition();
	}	
	
	// 우편함.
	public void AddMailListItem(List<MailInfo> itemList) {
		DeleteItem();
		
		for (int i = 0; i < itemList.Count; ++i) {			
			GameObject item = Instantiate(mailItem_, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			item.transform.parent = grid_.gameObject.transform;
			item.transform.localScale = new Vector3(1, 1, 1);
			
			MailInfo info = itemList[i];
			MailItemControl scrollItem = item.GetComponent<MailItemControl>();
			scrollItem.pReceiver_ = mailUIReceiver_;
			
			// Mail titles are consecutive text ids from TEXT_MAIL_TYPE_EVENT_REWARD for type 1, so
			// type 3 reads the id two past it.
			string mailName = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_TYPE_EVENT_REWARD + info.mailType_-1);
			string mailReward = string.Empty;
			
			// Type 2 with gainType_ 0 stays empty; any nonzero gainType_ picks the id gainType_-1
			// past TEXT_MAIL_REWARD_GOLD; other mail with gainType_ 0 keeps the empty reward as
			// well.
			if (info.mailType_ == 2 && info.gainType_ == 0) {
				mailReward = string.Empty;
			} else if (info.gainType_ != 0) {
				mailReward = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_REWARD_GOLD + info.gainType_-1);
			}
			
			if (info.mailType_ == 3) {
				// Type 3 mail carries an achievement id as text; Convert.ToInt32 throws on text
				// that is not a number, and the table needs that id. The achievement's name and
				// description then replace the title and reward set above.
				int achieveId = System.Convert.ToInt32(info.mailMsg_);
				
				stringBuilder_.Remove(0, stringBuilder_.Length);
				mailName = stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.achievementTable_g[achieveId].name_).ToString();
				stringBuilder_.Remove(0, stringBuilder_.Length);
				mailReward = stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.achievementTable_g[achieveId].desc_).ToString();
			}
				
			scrollItem.SetSlotInfo(i, info.mailId_, mailName, mailReward, info.gainType_);

			scrollItemList_.Add(item);
		}
		
		grid_.Reposition();
	}		

	// 친구 도움.
	public void AddFriendListItem(List<SupportFriendItemInfo> itemList) {
		// Every entry gets a friend row; when no unit info exists for the friend, the row gets a
		// placeholder with empty texts.
		DeleteItem();
		
		for (int i = 0; i < itemList.Count; ++i) {
			SupportFriendItemInfo info = itemList[i];
			GameObject item = Instantiate(friendItem_, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			item.transform.parent = grid_.gameObject.transform;
			item.transform.localScale = new Vector3(1, 1, 1);
			
			FriendItemControl scrollItem = item.GetComponent<FriendItemControl>();

			scrollItem.slotIndex_ = i;
			scrollItem.status_ = info.status_;
			scrollItem.friendUId_ = info.friendUId_;
			scrollItem.friendDbId_ = info.friendDbId_;
			scrollItem.pReceiver_ = friendUIReceiver_;

			// 장성이 가지고 있는 리더스킬.
			int leaderSkillId = GlobalManager.Instance.GetGeneralLeaderSkillId(info.generalId_);
			// Looked up for every entry but read only when unit info is found.
			LeaderSkillInfo leaderSkillInfo = GlobalManager.Instance.GetLeaderSkillInfo(leaderSkillId);

			// 친구의 유닛 정보.
			UnitInfo unitInfo = GlobalManager.Instance.GetFriendNetworkGeneralUnitInfo(info.friendUId_);

			if (unitInfo != null) {
				stringBuilder_.Remove(0, stringBuilder_.Length);
				string generalLevel = stringBuilder_.AppendFormat("Lv.{0}", info.generalLevel_).ToString();
				
				stringBuilder_.Remove(0, stringBuilder_.Length);

				// Name, level, the leader and active skill names in brackets, then the class text;
				// class ids are consecutive from TEXT_CLASS_SOLDIER for class 1.
				string slotInfoText = stringBuilder_.AppendFormat("{0}Lv.{1} [{2}, {3}] {4}",
                    GlobalManager.Instance.GetGeneralName(info.generalId_), info.generalLevel_,
                    leaderSkillInfo.name_, GlobalManager.Instance.GetActiveSkillName(unitInfo.useSkillId_),
					GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_SOLDIER + info.generalClass_-1)).ToString();

				string achiveInfo = string.Empty;
				// lastLoginTime_ is split into hours and leftover minutes, and only the largest
				// unit is shown: 90000 gives 25 hours, shown as 1 day; 5400 gives 1 hour; 30 gives
				// 0 minutes, raised to 1.
				int timeH = (int)(info.lastLoginTime_/3600);
				int timeM = (int)(((int)(info.lastLoginTime_%3600))/60);
				int timeS = (int)(((int)(((int)(info.lastLoginTime_%3600))%60))%60);
				stringBuilder_.Remove(0, stringBuilder_.Length);
				if (timeH >= 24) {
					int timeDay = timeH / 24;
					stringBuilder_.AppendFormat("{0}{1} {2}", timeDay, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DAY), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_AGO));
				} else if (timeH >= 1){
					stringBuilder_.AppendFormat("{0}{1} {2}", timeH, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TIME), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_AGO));
				} else {
					if (timeM < 1) timeM = 1;
					stringBuilder_.AppendFormat("{0}{1} {2}", timeM, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MINUTE), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_AGO));
				}
				achiveInfo = stringBuilder_.ToString();

				stringBuilder_.Remove(0, stringBuilder_.Length);
				string slotInfoText2 = stringBuilder_.AppendFormat("{0} ({1})", info.userId_, achiveInfo).ToString();

				// Status 1 is green, 2 magenta and 3 red; any other value keeps the prefab's
				// color.
				if (info.status_ == 1) scrollItem.startBoxImage_.color = Color.green;
				else if (info.status_ == 2) scrollItem.startBoxImage_.color = Color.magenta;
				else if (info.status_ == 3) scrollItem.startBoxImage_.color = Color.red;

				scrollItem.SetSlotInfo(
						GlobalManager.Instance.GetGeneralIconResourceName(info.generalId_),
						unitInfo.unitGrade_, unitInfo.unitMaxGrade_,
						GlobalManager.Instance.GetClassShortName(info.generalClass_),
						generalLevel,
						slotInfoText,
						slotInfoText2
					);
			} else {
				scrollItem.SetSlotInfo("None" , 1, 1, string.Empty, string.Empty, string.Empty, string.Empty);
			}
			
			scrollItemList_.Add(item);
		}
		
		grid_.Reposition();
	}
	
	// 친구 도움.
	public void AddFriendListItem(List<SupportFriendItemInfo> itemList, bool bFree) {
		// With bFree the unit is the friend's own, looked up by friendUId_; otherwise it is the
		// NPC unit for generalId_. Entries with no leader skill info or no unit info get no row.
		DeleteItem();
		
		for (int i = 0; i < itemList.Count; ++i) {
			SupportFriendItemInfo info = itemList[i];

			int leaderSkillId = GlobalManager.Instance.GetGeneralLeaderSkillId(info.generalId_);
			LeaderSkillInfo leaderSkillInfo = GlobalManager.Instance.GetLeaderSkillInfo(leaderSkillId);
			if (leaderSkillInfo == null) continue;
			
			UnitInfo unitInfo;
			if (bFree) {
				unitInfo = GlobalManager.Instance.GetFriendNetworkGeneralUnitInfo(info.friendUId_);
			} else {
				unitInfo = GlobalManager.Instance.GetFriendNpcGeneralUnitInfo(info.generalId_);
			}
			if (unitInfo == null) continue;

			GameObject item = Instantiate(supportItem_, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			item.transform.parent = grid_.gameObject.transform;
			item.transform.localScale = new Vector3(1, 1, 1);
			
			SupportFriendItemControl scrollItem = item.GetComponent<SupportFriendItemControl>();

			// slotIndex_ is the index in itemList, so after skipped entries it can differ from the
			// row's position in scrollItemList_, which is what GetGeneralId and GetFriendUId use.
			scrollItem.slotIndex_ = i;
			scrollItem.generalId_ = info.generalId_;
			scrollItem.friendUId_ = info.friendUId_;
			scrollItem.friendDbId_ = info.friendDbId_;
			scrollItem.userName_ = info.userId_;
			scrollItem.pReceiver_ = supportFriendUIReceiver_;
			scrollItem.cash_ = info.cash_;
			scrollItem.money_ = info.money_;
			scrollItem.status_ = info.status_;

			// Green only for a free entry whose getFriendPoint_ is 5; every paid entry ends up
			// red.
			if (info.getFriendPoint_ == 5)
				scrollItem.startBoxImage_.color = Color.green;
			else
				scrollItem.startBoxImage_.color = Color.red;
			if (!bFree) scrollItem.startBoxImage_.color = Color.red;
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			string generalLevel = stringBuilder_.AppendFormat("Lv.{0}", info.generalLevel_).ToString();
					
			stringBuilder_.Remove(0, stringBuilder_.Length);

			string slotInfoText = stringBuilder_.AppendFormat("{0}Lv.{1}({2}) {3}",
                    GlobalManager.Instance.GetGeneralName(info.generalId_), info.generalLevel_,
					GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_SOLDIER + unitInfo.unitClass_-1), info.userId_).ToString();
			
			string slotInfoText2 = string.Empty;
			if (bFree) {
				stringBuilder_.Remove(0, stringBuilder_.Length);
			
				// Free rows show the leader and active skill names, then the friend point label
				// and getFriendPoint_.
				slotInfoText2 = stringBuilder_.AppendFormat("[{0}, {1}] {2} : {3}",
                    leaderSkillInfo.name_, GlobalManager.Instance.GetActiveSkillName(unitInfo.useSkillId_),
					GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SUPPORT_FRIEND_POINT), info.getFriendPoint_).ToString();
			} else {
				stringBuilder_.Remove(0, stringBuilder_.Length);

				// The paid case rebuilds the first line; its fourth field now shows the leader
				// skill name where the user id was.
				slotInfoText = stringBuilder_.AppendFormat("{0}Lv.{1}({2}) {3}",
                    GlobalManager.Instance.GetGeneralName(info.generalId_), info.generalLevel_,
					GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_SOLDIER + unitInfo.unitClass_-1),
					leaderSkillInfo.name_, GlobalManager.Instance.GetActiveSkillName(unitInfo.useSkillId_)).ToString();
				
				stringBuilder_.Remove(0, stringBuilder_.Length);
				// A nonzero cash_ shows cash in gold whatever money_ is; cash_ 0 with money_ 0
				// shows the free text; otherwise money_ is shown in silver, e.g. "300" + silver
				// text + pay description.
				if (info.cash_ == 0) {
					if (info.money_ == 0) {
						slotInfoText2 = stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_PAY_SUPPORT_FREE)).ToString();
					} else {
						slotInfoText2 = stringBuilder_.AppendFormat("{0}{1} {2}", info.money_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MONEY_SILVER),
						                                      					  GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_PAY_SUPPORT_DESC)).ToString();
					}
				} else {
					slotInfoText2 = stringBuilder_.AppendFormat("{0}{1} {2}", info.cash_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_GOLD),
					                               						      GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_PAY_SUPPORT_DESC)).ToString();
				}
			}

			// The short class name comes from info.generalClass_, while the class text above comes
			// from unitInfo.unitClass_.
			int generalClass = info.generalClass_;
			scrollItem.SetSlotInfo(
					GlobalManager.Instance.GetGeneralIconResourceName(info.generalId_),
					unitInfo.unitGrade_, unitInfo.unitMaxGrade_,
					GlobalManager.Instance.GetClassShortName(generalClass),
					generalLevel,
					slotInfoText,
					slotInfoText2
				);
			
			scrollItemList_.Add(item);
		}
		
		grid_.Reposition();
	}	
	
	public void ResetPosition() {
		grid_.Reposition();
	}
	
	public int GetGeneralId(int index) {
		// Indexes by row position; returns 0 when the row has no SupportFriendItemControl, and an
		// index outside the list throws.
		SupportFriendItemControl scrollItem = scrollItemList_[index].GetComponent<SupportFriendItemControl>();
		if (scrollItem != null) {
			return scrollItem.generalId_;	
		}
		return 0;
	}

	public long GetFriendUId(int index) {
		// Same lookup as GetGeneralId, returning the row's friendUId_ or 0.
		SupportFriendItemControl scrollItem = scrollItemList_[index].GetComponent<SupportFriendItemControl>();
		if (scrollItem != null) {
			return scrollItem.friendUId_;	
		}
		return 0;
	}
	
	/// <summary>
	/// Destroys every row and empties the list, then resets the grid layout, the scroll view and
	/// the scroll bar so the next list starts from the beginning.
	/// </summary>
	private void DeleteItem() {
		for (int i = 0; i < scrollItemList_.Count; ++i)
        {
            Destroy( scrollItemList_[i] );
			scrollItemList_[i] = null;
		}
		scrollItemList_.Clear();
		grid_.Reposition();
		scrollPanel_.ResetPosition();
		scrollBar_.value = 0f;
	}
}
