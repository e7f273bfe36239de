/*
 * Fills a recycled NGUI wrap list of seven pooled slots with support candidates, taken either from
 * the player's network friends or from the NPC friend table. SetItemList stores the mode in bFree_
 * and builds itemUIdList_ from friend UIds or NPC ids. After 0.1 seconds ShowList resets the
 * scroll state and fills the seven slots through SetItemData. The wrap content calls SetItemData
 * again as slots scroll, and bFree_ decides which data source and text layout every fill uses, so
 * it must match the list built by the last SetItemList. GetFriendUId and GetGeneralId read values
 * back from a slot chosen by taking the row index modulo 7.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendScrollListManager : MonoBehaviour
{
    public GameUIManager gameUIManager_ = null;

    public UIWrapContent listWrapContent_ = null;
    public SupportFriendUIManager supportFriendUIReceiver_ = null;
    public FriendUIControl friendUIReceiver_ = null;
    public MailUIControl mailUIReceiver_ = null;
    public AchievementUIManager achievementUIReceiver_ = null;
    public UIPlayTween listTween_ = null;
    public UIScrollView listPanel_ = null;
    public GameObject[] itemObj_ = null;
    /// <summary>
    /// True lists network friends and false lists NPC friends. It also decides what each
    /// itemUIdList_ entry means.
    /// </summary>
    private bool bFree_ = false;

    /// <summary>
    /// Holds friend UIds when bFree_ is true and NPC ids when it is false. Row n of the list shows
    /// entry n.
    /// </summary>
    public List<long> itemUIdList_ = new List<long>();
    private Vector3 listPosition_ = new Vector3(0.0f, 0.0f, 0.0f);
    private Vector2 offSetPosition_ = new Vector2(0.0f, 0.0f);
    private Color enableColor_ = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    /// <summary>
    /// Box color given to every NPC row.
    /// </summary>
    private Color enableColorRed_ = new Color(1.0f, 0.0f, 0.0f, 1.0f);
    /// <summary>
    /// Fully transparent. It hides the box and background of rows past the end of the list.
    /// </summary>
    private Color disableColor_ = new Color(1.0f, 1.0f, 1.0f, 0.0f);

    private void Awake()
    {
        // Registers SetItemData as the callback the wrap content uses to refill a pooled slot when
        // that slot moves to another row.
        this.listWrapContent_.onInitializeItem = SetItemData;
    }

    public void SetItemList(bool free)
    {
        this.bFree_ = free;
        this.itemUIdList_.Clear();

        if (this.bFree_ == true)
        {
            for (int i = 0; i < GlobalManager.Instance.networkFriendList_g.Count; ++i)
            {
                NetworkFriendInfo info = GlobalManager.Instance.networkFriendList_g[i];

                // Friends with status 1 or 2 are left out. So are friends already used (used_ 1)
                // and friends with no general (generalId_ 0).
                if (info.status_ == 1 || info.status_ == 2)
                {
                    continue;
                }

                if (info.used_ == 1)
                {
                    continue;
                }

                if(info.generalId_ == 0)
                {
                    continue;
                }

                this.itemUIdList_.Add(info.friendUId_);
            }
        }
        else
        {
            // Every NPC in the table is listed in table order, with no filtering.
            for (int i = 0; i < GlobalManager.Instance.friendNpcTable_g.Count; ++i)
            {
                this.itemUIdList_.Add(GlobalManager.Instance.friendNpcTable_g[i].id_);
            }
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
            // count: 4 candidates gives minIndex -4. An empty list still gets -1.
            this.listWrapContent_.minIndex = this.itemUIdList_.Count * -1;
        }
        else
        {
            this.listWrapContent_.minIndex = -1;
        }

        for (int i = 0; i < 7; ++i)
        {
            this.gameUIManager_.stringBuilder_.Remove(0, this.gameUIManager_.stringBuilder_.Length);
            // Names the seven pooled objects 00 to 06 so that SortAlphabetically orders them as in
            // itemObj_. This loop needs at least seven objects in itemObj_.
            this.itemObj_[i].name = this.gameUIManager_.stringBuilder_.AppendFormat("0{0}", i.ToString()).ToString();
        }

        this.listWrapContent_.SortAlphabetically();
        this.listWrapContent_.WrapContent();

        // Scroll, position and clip offset are reset to the stored zero values before filling, so
        // that row 0 starts at the origin.
        this.listPanel_.Scroll(0.0f);
        this.listPanel_.gameObject.transform.localPosition = this.listPosition_;
        this.listPanel_.panel.clipOffset = this.offSetPosition_;

        for (int i = 0; i < 7; ++i)
        {
            // Fills the first seven rows directly: slot i gets real index -i, which SetItemData
            // turns into row i.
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

        // Negates the wrap content's real index into a list index: realIndex -2 shows
        // itemUIdList_[2]. A positive realIndex gives a negative index and the slot is left
        // untouched.
        int index = realIndex * -1;

        if (index < 0)
        {
            return;
        }

        // Both branches fill the same SupportFriendItemControl component. They differ only in data
        // source, stored ids and the texts built.
        if(this.bFree_ == true)
        {
            SupportFriendItemControl itemCtr = go.GetComponent<SupportFriendItemControl>();

            if (itemCtr == null)
            {
                return;
            }

            // Rows past the end are blanked with transparent images, an empty start text and an
            // Empty slot.
            if (index >= this.itemUIdList_.Count)
            {
                itemCtr.startText_.text = string.Empty;
                itemCtr.startBoxImage_.color = this.disableColor_;
                itemCtr.slotBgImage_.color = this.disableColor_;
                itemCtr.SetSlotInfo("Empty", 1, 1, string.Empty, string.Empty, string.Empty, string.Empty);
            }
            else
            {
                itemCtr.startText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SUPPORT_FRIEND_START);
                itemCtr.slotBgImage_.color = this.enableColor_;

                NetworkFriendInfo info = GlobalManager.Instance.GetNetworkFriendInfo(this.itemUIdList_[index]);

                itemCtr.slotIndex_ = index;
                itemCtr.generalId_ = info.generalId_;
                itemCtr.friendUId_ = info.friendUId_;
                itemCtr.friendDbId_ = info.friendDbId_;
                itemCtr.userName_ = info.userName_;
                itemCtr.pReceiver_ = this.supportFriendUIReceiver_;
                itemCtr.status_ = info.status_;
                
                int friendPoint = 0;
                // A status 3 friend is worth 20 friend points and gets a red box. Any other status
                // is worth 5 and gets a green box.
                if (info.status_ == 3)
                {
                    friendPoint = 20;
                    itemCtr.startBoxImage_.color = Color.red;
                }
                else
                {
                    friendPoint = 5;
                    itemCtr.startBoxImage_.color = Color.green;
                }

                // Unit details come from the friend's network general, looked up by friend UId
                // rather than by general id.
                UnitInfo unitInfo = GlobalManager.Instance.GetFriendNetworkGeneralUnitInfo(info.friendUId_);
                
                int leaderSkillId = GlobalManager.Instance.GetGeneralLeaderSkillId(info.generalId_);
                LeaderSkillInfo leaderSkillInfo = GlobalManager.Instance.GetLeaderSkillInfo(leaderSkillId);

                this.gameUIManager_.stringBuilder_.Remove(0, this.gameUIManager_.stringBuilder_.Length);
                string level = this.gameUIManager_.stringBuilder_.AppendFormat("Lv.{0}", info.level_).ToString();
                
                this.gameUIManager_.stringBuilder_.Remove(0, this.gameUIManager_.stringBuilder_.Length);
                // The class name in this line comes from unitInfo.unitClass_, using
                // TEXT_CLASS_SOLDIER plus class minus one. The short class name passed to
                // SetSlotInfo below comes from info.class_ instead.
                string generalName = this.gameUIManager_.stringBuilder_.AppendFormat("{0}Lv.{1}({2}) {3}", GlobalManager.Instance.GetGeneralName(info.generalId_), info.level_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_SOLDIER + unitInfo.unitClass_ - 1), info.userName_).ToString();
                
                this.gameUIManager_.stringBuilder_.Remove(0, this.gameUIManager_.stringBuilder_.Length);
                // The third line lists the leader skill, the active skill and the friend points
                // chosen above, for example 20 for a status 3 friend.
                string userInfo = this.gameUIManager_.stringBuilder_.AppendFormat("[{0}, {1}] {2} : {3}", leaderSkillInfo.name_, GlobalManager.Instance.GetActiveSkillName(unitInfo.useSkillId_), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SUPPORT_FRIEND_POINT), friendPoint).ToString();
                
                int soldierClass = info.class_;
                itemCtr.SetSlotInfo(GlobalManager.Instance.GetGeneralIconResourceName(info.generalId_), unitInfo.unitGrade_, unitInfo.unitMaxGrade_, GlobalManager.Instance.GetClassShortName(soldierClass), level, generalName, userInfo);
            }
        }
        else
        {
            SupportFriendItemControl itemCtr = go.GetComponent<SupportFriendItemControl>();

            if (itemCtr == null)
            {
                return;
            }

            if (index >= this.itemUIdList_.Count)
            {
                itemCtr.startText_.text = string.Empty;
                itemCtr.startBoxImage_.color = this.disableColor_;
                itemCtr.slotBgImage_.color = this.disableColor_;
                itemCtr.SetSlotInfo("Empty", 1, 1, string.Empty, string.Empty, string.Empty, string.Empty);
            }
            else
            {
                itemCtr.startText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SUPPORT_FRIEND_START);
                itemCtr.slotBgImage_.color = this.enableColor_;

                // NPC ids were stored as long in itemUIdList_ and are cast back to int for the NPC
                // table lookup.
                FriendInfo friendInfo = GlobalManager.Instance.GetFriendNpc((int)this.itemUIdList_[index]);

                int leaderSkillId = GlobalManager.Instance.GetGeneralLeaderSkillId(friendInfo.generalId_);
                LeaderSkillInfo leaderSkillInfo = GlobalManager.Instance.GetLeaderSkillInfo(leaderSkillId);

                // The NPC's unit info is looked up by its general id, and level, class, grade and
                // icon below all come from it.
                UnitInfo unitInfo = GlobalManager.Instance.GetFriendNpcGeneralUnitInfo(friendInfo.generalId_);

                // NPC rows always get the red box. Only slot index, general id and receiver are
                // stored on the slot, and no friend UId or status is set.
                itemCtr.startBoxImage_.color = this.enableColorRed_;
                
                itemCtr.slotIndex_ = index;
                itemCtr.generalId_ = friendInfo.generalId_;
                itemCtr.pReceiver_ = this.supportFriendUIReceiver_;

                this.gameUIManager_.stringBuilder_.Remove(0, this.gameUIManager_.stringBuilder_.Length);
                string level = this.gameUIManager_.stringBuilder_.AppendFormat("Lv.{0}", unitInfo.level_).ToString();
                
                this.gameUIManager_.stringBuilder_.Remove(0, this.gameUIManager_.stringBuilder_.Length);
                string generalName = this.gameUIManager_.stringBuilder_.AppendFormat("{0}Lv.{1}({2}) {3}", GlobalManager.Instance.GetGeneralName(unitInfo.id_), friendInfo.level_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_SOLDIER + unitInfo.unitClass_ - 1), string.Empty).ToString();

                this.gameUIManager_.stringBuilder_.Remove(0, this.gameUIManager_.stringBuilder_.Length);
                // generalName is rebuilt here, and this value is the one passed to SetSlotInfo.
                generalName = this.gameUIManager_.stringBuilder_.AppendFormat("{0}Lv.{1}({2}) {3}", GlobalManager.Instance.GetGeneralName(unitInfo.id_), friendInfo.level_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_SOLDIER + unitInfo.unitClass_ - 1), leaderSkillInfo.name_, GlobalManager.Instance.GetActiveSkillName(unitInfo.useSkillId_)).ToString();
                
                string cost = string.Empty;
                this.gameUIManager_.stringBuilder_.Remove(0, this.gameUIManager_.stringBuilder_.Length);
                // Cash cost takes priority over money. costCash_ 0 with costMoney_ 500 shows 500
                // with the silver and pay texts; both 0 shows the free text; any nonzero costCash_
                // shows the gold amount whatever costMoney_ is.
                if (friendInfo.costCash_ == 0)
                {
                    if (friendInfo.costMoney_ == 0)
                    {
                        cost = this.gameUIManager_.stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_PAY_SUPPORT_FREE)).ToString();
                    }
                    else
                    {
                        cost = this.gameUIManager_.stringBuilder_.AppendFormat("{0}{1} {2}", friendInfo.costMoney_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MONEY_SILVER), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_PAY_SUPPORT_DESC)).ToString();
                    }
                }
                else
                {
                    cost = this.gameUIManager_.stringBuilder_.AppendFormat("{0}{1} {2}", friendInfo.costCash_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_GOLD), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_PAY_SUPPORT_DESC)).ToString();
                }

                // For NPC rows the short class name and the icon both come from unitInfo, not from
                // friendInfo.
                int soldierClass = unitInfo.unitClass_;
                itemCtr.SetSlotInfo(GlobalManager.Instance.GetGeneralIconResourceName(unitInfo.id_), unitInfo.unitGrade_, unitInfo.unitMaxGrade_, GlobalManager.Instance.GetClassShortName(soldierClass), level, generalName, cost);
            }
        }
    }

    /// <summary>
    /// Maps a row index to one of the seven SupportFriendItemControl children of the wrap content.
    /// Indices above 6 are taken modulo 7, so 8 reads slot 1, while 0 to 6 are used directly.
    /// </summary>
    public long GetFriendUId(int index)
    {
        SupportFriendItemControl[] itemList = listWrapContent_.GetComponentsInChildren<SupportFriendItemControl>();
        
        Debug.Log("index : " + index);

        int tempIndex = index;
        if(tempIndex > 6)
        {
            tempIndex = tempIndex % 7;
        }

        return itemList[tempIndex].friendUId_;
    }

    /// <summary>
    /// Uses the same modulo 7 slot mapping as GetFriendUId but returns the general id stored on the
    /// slot. Both modes set that id in SetItemData.
    /// </summary>
    public int GetGeneralId(int index)
    {
        SupportFriendItemControl[] itemList = listWrapContent_.GetComponentsInChildren<SupportFriendItemControl>();
        
        Debug.Log("index : " + index);

        int tempIndex = index;
        if(tempIndex > 6)
        {
            tempIndex = tempIndex % 7;
        }

        return itemList[tempIndex].generalId_;
    }
}
