/*
 * Fills a recycled NGUI wrap list of seven pooled slots with the player's network friends.
 * SetItemList collects the UIds of friends whose general id is nonzero from the global friend
 * list. A tenth of a second later, ShowList resets the scroll state, renames and sorts the seven
 * pooled objects, and fills each one through SetItemData. The wrap content calls SetItemData again
 * as slots scroll, passing a non-positive real index that is negated to index itemUIdList_.
 * GetFriendUId and GetGeneralId map a row index back to one of the seven slots by taking it modulo
 * 7.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendManageScrollListManager : MonoBehaviour
{
    public GameUIManager gameUIManager_ = null;

    public UIWrapContent listWrapContent_ = null;
    public FriendUIControl friendUIReceiver_ = null;
    public UIPlayTween listTween_ = null;
    public UIScrollView listPanel_ = null;
    public GameObject[] itemObj_ = null;

    /// <summary>
    /// Ordered friend UIds, one per row: row n shows itemUIdList_[n]. SetItemList clears and
    /// rebuilds it on every call.
    /// </summary>
    public List<long> itemUIdList_ = new List<long>();
    /// <summary>
    /// ShowList writes this position and the clip offset below back to the scroll view, putting it
    /// back at the origin each time the list is shown.
    /// </summary>
    private Vector3 listPosition_ = new Vector3(0.0f, 0.0f, 0.0f);
    private Vector2 offSetPosition_ = new Vector2(0.0f, 0.0f);
    private Color enableColor_ = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    private Color enableColorRed_ = new Color(1.0f, 0.0f, 0.0f, 1.0f);
    /// <summary>
    /// Fully transparent. It hides the box and background images of rows past the end of the list.
    /// </summary>
    private Color disableColor_ = new Color(1.0f, 1.0f, 1.0f, 0.0f);

    private void Awake()
    {
        // Registers SetItemData as the callback the wrap content uses to refill a pooled slot when
        // that slot moves to another row.
        this.listWrapContent_.onInitializeItem = SetItemData;
    }

    public void SetItemList()
    {
        this.itemUIdList_.Clear();

        for (int i = 0; i < GlobalManager.Instance.networkFriendList_g.Count; ++i)
        {
            NetworkFriendInfo info = GlobalManager.Instance.networkFriendList_g[i];

            // Friends with no general set (generalId_ 0) are left out of the list.
            if(info.generalId_ == 0)
            {
                continue;
            }

            this.itemUIdList_.Add(info.friendUId_);
        }

        // Unity's Invoke finds ShowList by its name string after 0.1 seconds, so renaming ShowList
        // silently breaks this call.
        this.Invoke("ShowList", 0.1f);
    }

    private void ShowList()
    {
        Debug.Log("itemUIdList_.Count : " + this.itemUIdList_.Count);

        this.listTween_.Play(true);

        if (this.itemUIdList_.Count > 0)
        {
            // Rows run downward with negative real indices, so the lower bound is the negated
            // count: 5 friends gives minIndex -5. An empty list still gets -1.
            this.listWrapContent_.minIndex = this.itemUIdList_.Count * -1;
        }
        else
        {
            this.listWrapContent_.minIndex = -1;
        }

        // Names the seven pooled objects 00 to 06 so that SortAlphabetically orders them as in
        // itemObj_. This loop needs itemObj_ to hold at least seven objects.
        for (int i = 0; i < 7; ++i)
        {
            this.gameUIManager_.stringBuilder_.Remove(0, this.gameUIManager_.stringBuilder_.Length);
            this.itemObj_[i].name = this.gameUIManager_.stringBuilder_.AppendFormat("0{0}", i.ToString()).ToString();
        }

        this.listWrapContent_.SortAlphabetically();
        this.listWrapContent_.WrapContent();

        // Scroll, position and clip offset are reset before the slots are filled, so that row 0
        // starts at the origin.
        this.listPanel_.Scroll(0.0f);
        this.listPanel_.gameObject.transform.localPosition = this.listPosition_;
        this.listPanel_.panel.clipOffset = this.offSetPosition_;

        // Fills the first seven rows directly: slot i gets real index -i, which SetItemData turns
        // into row i.
        for (int i = 0; i < 7; ++i)
        {
            this.SetItemData(this.itemObj_[i], i, i * -1);
        }
    }

    public void DismissUI()
    {
        this.listTween_.Play(false);
    }

    private void SetItemData(GameObject go, int wrapIndex, int realIndex)
    {
        Debug.Log("go : " + go.name + ", wrapIndex : " + wrapIndex + ", realIndex : " + realIndex);

        // Real indices for rows in range are zero or negative, and negating gives the list index:
        // realIndex -3 shows itemUIdList_[3]. A positive realIndex becomes negative here and the
        // slot is left untouched.
        int index = realIndex * -1;

        if (index < 0)
        {
            return;
        }

        FriendItemControl itemCtr = go.GetComponent<FriendItemControl>( );

        if (itemCtr == null)
        {
            return;
        }

        // Rows past the end of the list are blanked. Status and UId are cleared, both images
        // become transparent, and the slot shows Empty.
        if (index >= this.itemUIdList_.Count)
        {
            itemCtr.selectText_.text = string.Empty;
            itemCtr.status_ = 0;
            itemCtr.friendUId_ = 0;
            itemCtr.startBoxImage_.color = this.disableColor_;
            itemCtr.slotBgImage_.color = this.disableColor_;
            itemCtr.SetSlotInfo("Empty", 1, 1, string.Empty, string.Empty, string.Empty, string.Empty);
        }
        else
        {
            itemCtr.slotBgImage_.color = this.enableColor_;

            NetworkFriendInfo info = GlobalManager.Instance.GetNetworkFriendInfo(this.itemUIdList_[index]);

            itemCtr.slotIndex_ = index;
            itemCtr.friendUId_ = info.friendUId_;
            itemCtr.friendDbId_ = info.friendDbId_;
            itemCtr.pReceiver_ = this.friendUIReceiver_;
            itemCtr.status_ = info.status_;

            // Status 1, 2 and 3 choose the button text and box color. Any other status leaves both
            // as the pooled slot had them from the row it showed before.
            if(info.status_ == 1)
            {
                itemCtr.selectText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FRIEND_ACCEPT_CONFIRM);
                itemCtr.startBoxImage_.color = Color.green;
            }
            else if (info.status_ == 2)
            {
                itemCtr.selectText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FRIEND_CANCEL);
                itemCtr.startBoxImage_.color = Color.magenta;
            }
            else if (info.status_ == 3)
            {
                itemCtr.selectText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FRIEND_DEL);
                itemCtr.startBoxImage_.color = Color.red;
            }

            UnitInfo unitInfo = GlobalManager.Instance.GetFriendNetworkGeneralUnitInfo(info.friendUId_);

            int leaderSkillId = GlobalManager.Instance.GetGeneralLeaderSkillId(info.generalId_);
            LeaderSkillInfo leaderSkillInfo = GlobalManager.Instance.GetLeaderSkillInfo(leaderSkillId);

            this.gameUIManager_.stringBuilder_.Remove(0, this.gameUIManager_.stringBuilder_.Length);
            string level = this.gameUIManager_.stringBuilder_.AppendFormat("Lv.{0}", info.level_).ToString();

            this.gameUIManager_.stringBuilder_.Remove(0, this.gameUIManager_.stringBuilder_.Length);
            // The class text id is TEXT_CLASS_SOLDIER offset by class_ - 1. Class 1 uses
            // TEXT_CLASS_SOLDIER itself, class 2 the next id, and so on.
            string generalName = this.gameUIManager_.stringBuilder_.AppendFormat("{0}Lv.{1} [{2}, {3}] {4}", GlobalManager.Instance.GetGeneralName(info.generalId_), info.level_, leaderSkillInfo.name_, GlobalManager.Instance.GetActiveSkillName(unitInfo.useSkillId_), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_SOLDIER + info.class_ - 1)).ToString();

            string desc = string.Empty;
            // lastLoginTime_ is split as seconds into whole hours and minutes: 5400 gives 1 hour
            // and 30 minutes.
            int lastLoginHour = (int)(info.lastLoginTime_ / 3600.0f);
            int lastLoginMinute = (int)((info.lastLoginTime_ % 3600.0f) / 60.0f);
            int lastLoginSecond = (int)((info.lastLoginTime_ % 3600.0f) % 60.0f);

            this.gameUIManager_.stringBuilder_.Remove(0, this.gameUIManager_.stringBuilder_.Length);
            // Only the largest unit is shown. 90000 is 25 hours, shown as 1 day; 1 to 23 hours is
            // shown in hours; anything shorter is shown in minutes.
            if (lastLoginHour >= 24)
            {
                int currentDay = lastLoginHour / 24;
                this.gameUIManager_.stringBuilder_.AppendFormat("{0}{1} {2}", currentDay, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DAY), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_AGO));
            }
            else if (lastLoginHour >= 1)
            {
                this.gameUIManager_.stringBuilder_.AppendFormat("{0}{1} {2}", lastLoginHour, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TIME), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_AGO));
            }
            else
            {
                // Less than a minute, such as 30, is shown as 1 minute rather than 0.
                if (lastLoginMinute < 1)
                {
                    lastLoginMinute = 1;
                }

                this.gameUIManager_.stringBuilder_.AppendFormat("{0}{1} {2}", lastLoginMinute, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MINUTE), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_AGO));
            }

            desc = this.gameUIManager_.stringBuilder_.ToString();

            this.gameUIManager_.stringBuilder_.Remove(0, this.gameUIManager_.stringBuilder_.Length);
            string userInfo = this.gameUIManager_.stringBuilder_.AppendFormat("{0} ({1})", info.userName_, desc).ToString();

            int soldierClass = info.class_;
            itemCtr.SetSlotInfo(GlobalManager.Instance.GetGeneralIconResourceName(info.generalId_), unitInfo.unitGrade_, unitInfo.unitMaxGrade_, GlobalManager.Instance.GetClassShortName(soldierClass), level, generalName, userInfo);
        }
    }

    /// <summary>
    /// Maps a row index to one of the seven slots among the SupportFriendItemControl children of
    /// the wrap content. Indices above 6 are taken modulo 7, so 9 reads slot 2, while 0 to 6 are
    /// used as they are.
    /// </summary>
    public long GetFriendUId(int index)
    {
        SupportFriendItemControl[] itemList = listWrapContent_.GetComponentsInChildren<SupportFriendItemControl>();

        Debug.Log("index : " + index);

        int tempIndex = index;
        if (tempIndex > 6)
        {
            tempIndex = tempIndex % 7;
        }

        return itemList[tempIndex].friendUId_;
    }

    /// <summary>
    /// Uses the same modulo 7 slot mapping as GetFriendUId but returns the slot's general id.
    /// </summary>
    public int GetGeneralId(int index)
    {
        SupportFriendItemControl[] itemList = listWrapContent_.GetComponentsInChildren<SupportFriendItemControl>();

        Debug.Log("index : " + index);

        int tempIndex = index;
        if (tempIndex > 6)
        {
            tempIndex = tempIndex % 7;
        }

        return itemList[tempIndex].generalId_;
    }
}
