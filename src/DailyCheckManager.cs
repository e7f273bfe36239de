/*
 * Fills a login-reward calendar of up to 31 NGUI slots from
 * GlobalManager.Instance.loginEventInfo_g and prepares today's reward text for the popup. Start
 * blanks every slot, copies the per-day reward types into the shared dailyNumList_g, then sorts
 * each day into past, today or upcoming by comparing its index with the zero-based todayDate.
 * SetDailyCheckInfo makes the same pass with localized title text and labels on every day.
 * ChangeImageToday leaves the reward text in dailyGiveText_, and DailyCheckPopupShow hands that
 * text to DailyCheckPopup, so one of those passes must run before the popup is shown. All the
 * image helpers share stringBuilder_ and empty it before use.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyCheckManager : MonoBehaviour 
{
    public System.Text.StringBuilder stringBuilder_ = new System.Text.StringBuilder();

    public GameObject pReceiver_;

    /// <summary>
    /// The five slot lists are parallel, so one index is one calendar day. Each list must hold at
    /// least 31 entries, because Start walks indexes 0 to 30 unconditionally.
    /// </summary>
    public List<UISprite> dailyCheckBox_ = new List<UISprite>(); //빈상자ui오브젝트 보이게
    public List<GameObject> dailyCheckImage_ = new List<GameObject>();//날짜 체크 보이
    public List<GameObject> dailyDateText_ = new List<GameObject>();
    public List<GameObject> dailyItemImage_ = new List<GameObject>();
    public List<GameObject> dailyItemText_ = new List<GameObject>();

    public UILabel titleText_;
    public UILabel confirmButtonText_;
	public DailyCheckPopup dailyCheckPopup_;
	/// <summary>
	/// This is the number of event days. It must not exceed the slot list sizes or the length of
	/// gainType_g and attachInfo_g, which are indexed by the same day.
	/// </summary>
	private int listMaxCount = 0;
    /// <summary>
    /// Zero-based index of today: a login count of 3 gives 2, so days 0 and 1 are past.
    /// </summary>
    private int todayDate = 0;
    public int myTodayDate = 0;
    /// <summary>
    /// Today's reward as an amount plus a localized name. Only ChangeImageToday writes it, and
    /// DailyCheckPopupShow reads it.
    /// </summary>
    private string dailyGiveText_;
    public UILabel todayText_;

	// Use this for initialization
	void Start () 
	{
		listMaxCount = GlobalManager.Instance.loginEventInfo_g.eventCount_;
		todayDate = GlobalManager.Instance.loginEventInfo_g.myLoginAccumulate_ - 1;
        Debug.Log("myLoginAccmulate : " + GlobalManager.Instance.loginEventInfo_g.myLoginAccumulate_);
        
        // Blank every slot first so that slots beyond eventCount_ show nothing. This bound is
        // fixed at 31 rather than listMaxCount.
        for (int index = 0; index < 31; index++)
        {
            dailyCheckBox_[index].spriteName = string.Empty;
            dailyCheckImage_[index].GetComponent<UISprite>().spriteName = string.Empty;
            dailyItemImage_[index].GetComponent<UISprite>().spriteName = string.Empty;
            dailyDateText_[index].GetComponent<UILabel>().text = string.Empty;
            dailyItemText_[index].GetComponent<UILabel>().text = string.Empty;
        }

        GlobalManager.Instance.dailyNumList_g.Clear();

        for (int i = 0; i < listMaxCount; i++)
		{
            dailyCheckBox_[i].spriteName = "empty_box3";//빈상자ui오브젝트 보이게

            // This appends to the shared global list, which is cleared above, so reading
            // dailyNumList_g[i] below gets this event's entries.
            GlobalManager.Instance.dailyNumList_g.Add(GlobalManager.Instance.loginEventInfo_g.gainType_g[i]);
        }

        // Worked case: with eventCount_ 7 and myLoginAccumulate_ 3, days 0 and 1 get only the
        // check mark. Day 2 gets the check mark and builds dailyGiveText_. Days 3 to 6 get date,
        // icon and reward name. Past days and today keep the labels blanked above.
        for (int i = 0; i < listMaxCount; i++)
        {
            if (i < todayDate)
            {
                ChangeImageBack(i, GlobalManager.Instance.dailyNumList_g[i]);
            }
            else if (i == todayDate)
            {
                ChangeImageToday(i, GlobalManager.Instance.dailyNumList_g[i]);
            }
            else
                ChangeImageGet(i, GlobalManager.Instance.dailyNumList_g[i]);
        }
    }
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    /// <summary>
    /// Same classification as Start, but days up to and including today also run ChangeImageGet, so
    /// every day gets date, icon and reward name. Since ChangeImageToday runs for each of those
    /// days in order, dailyGiveText_ ends with today's text, or with the last event day's text when
    /// myLoginAccumulate_ exceeds eventCount_.
    /// </summary>
    public void SetDailyCheckInfo()
    {
        titleText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DAILY_REWARD_EVENT_TITLE);
        confirmButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM);
        listMaxCount = GlobalManager.Instance.loginEventInfo_g.eventCount_;
        todayDate = GlobalManager.Instance.loginEventInfo_g.myLoginAccumulate_ - 1;
        for (int i = 0; i < listMaxCount; i++)
        {
            GlobalManager.Instance.dailyNumList_g.Add(GlobalManager.Instance.loginEventInfo_g.gainType_g[i]);
        }

        for (int i = 0; i < listMaxCount; i++)
        {
            if (i < todayDate)
            {
                ChangeImageGet(i, GlobalManager.Instance.dailyNumList_g[i]);
                ChangeImageToday(i, GlobalManager.Instance.dailyNumList_g[i]);
            }
            else if (i == todayDate)
            {
                // ChangeImageToday has already copied its text out with ToString, so
                // ChangeImageGet emptying the shared builder leaves dailyGiveText_ intact.
                ChangeImageToday(i, GlobalManager.Instance.dailyNumList_g[i]);
                ChangeImageGet(i, GlobalManager.Instance.dailyNumList_g[i]);
            }
            else
                ChangeImageGet(i, GlobalManager.Instance.dailyNumList_g[i]);
        }
    }

    /// <summary>
    /// todayDate must be a valid index into gainType_g, so the login count must be at least 1. The
    /// zero-based day passed last is shown by the popup as day + 1.
    /// </summary>
    public void DailyCheckPopupShow()
    {
        dailyCheckPopup_.SetDailyCheckPopup(GlobalManager.Instance.loginEventInfo_g.gainType_g[todayDate], dailyGiveText_, GlobalManager.Instance.loginEventInfo_g.myLoginAccumulate_ - 1);
    }

    void ChangeImageBack(int day, int dayStat)
    {
        // Past days get only the check-mark sprite, whatever their reward type.
        dailyCheckImage_[day].GetComponent<UISprite>().spriteName = "CheckImage";
    }

    void ChangeImageToday(int day, int dayStat)
    {
        // Empty the shared builder, since AppendFormat adds to whatever it already holds.
        stringBuilder_.Remove(0, stringBuilder_.Length);

        dailyCheckImage_[day].GetComponent<UISprite>().spriteName = "CheckImage";
        // Types 1 to 8 give attachInfo_g[day] followed by a localized reward name; for example,
        // 500 with type 2 gives "500 " plus the silver text. Any other type leaves dailyGiveText_
        // as it was.
        if (dayStat == 1)
        {
            dailyGiveText_ = stringBuilder_.AppendFormat("{0} {1}",GlobalManager.Instance.loginEventInfo_g.attachInfo_g[day], GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_GOLD)).ToString();
        }
        else if (dayStat == 2)
        {
            dailyGiveText_ = stringBuilder_.AppendFormat("{0} {1}", GlobalManager.Instance.loginEventInfo_g.attachInfo_g[day], GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MONEY_SILVER)).ToString();
        }
        else if (dayStat == 3)
        {
            dailyGiveText_ = stringBuilder_.AppendFormat("{0} {1}", GlobalManager.Instance.loginEventInfo_g.attachInfo_g[day], GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_POINT)).ToString();
        }
        else if (dayStat == 4)
        {
            dailyGiveText_ = stringBuilder_.AppendFormat("{0} {1}", GlobalManager.Instance.loginEventInfo_g.attachInfo_g[day], GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FREE_GENERAL_DRAW)).ToString();
        }
        else if (dayStat == 5)
        {
            dailyGiveText_ = stringBuilder_.AppendFormat("{0} {1}", GlobalManager.Instance.loginEventInfo_g.attachInfo_g[day], GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FREE_ITME_DRAW)).ToString();
        }

        else if (dayStat == 6)
        {
            dailyGiveText_ = stringBuilder_.AppendFormat("{0} {1}", GlobalManager.Instance.loginEventInfo_g.attachInfo_g[day], GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_ITEM)).ToString();
        }
        else if (dayStat == 7)
        {
            dailyGiveText_ = stringBuilder_.AppendFormat("{0} {1}", GlobalManager.Instance.loginEventInfo_g.attachInfo_g[day], GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_GENERAL)).ToString();
        }
        else if (dayStat == 8)
        {
            dailyGiveText_ = stringBuilder_.AppendFormat("{0} {1}", GlobalManager.Instance.loginEventInfo_g.attachInfo_g[day], GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_STAMINA)).ToString();
        }
    }

    void ChangeImageGet(int day, int dayStat)
    {
        stringBuilder_.Remove(0, stringBuilder_.Length);
        // The date label is one-based: day 0 becomes "1 " plus the localized day word.
        dailyDateText_[day].GetComponent<UILabel>().text = stringBuilder_.AppendFormat("{0} {1}", day + 1, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DAY)).ToString();

        // Types 4 and 5 share one label and icon. A type outside 1 to 8 leaves the item text and
        // icon as Start blanked them.
        if (dayStat == 1)
		{
			dailyItemText_[day].GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_GOLD);
			dailyItemImage_[day].GetComponent<UISprite>().spriteName = "sp_money";
		}
		else if (dayStat == 2)
		{
			dailyItemText_[day].GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MONEY_SILVER);
			dailyItemImage_[day].GetComponent<UISprite>().spriteName = "sp_silver";
		}
		else if (dayStat == 3)
		{
			dailyItemText_[day].GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_POINT);
			dailyItemImage_[day].GetComponent<UISprite>().spriteName = "FriendDrawIcon";
		}
        else if (dayStat == 4)
        {
            dailyItemText_[day].GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DRAW_FREE_BUTTON_2);
            dailyItemImage_[day].GetComponent<UISprite>().spriteName = "FreeDrawIcon";
        }
        else if (dayStat == 5)
        {
            dailyItemText_[day].GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DRAW_FREE_BUTTON_2);
            dailyItemImage_[day].GetComponent<UISprite>().spriteName = "FreeDrawIcon";
        }

        else if (dayStat == 6)
        {
            dailyItemText_[day].GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_ITEM);
            dailyItemImage_[day].GetComponent<UISprite>().spriteName = "get_item";
        }
        else if (dayStat == 7)
        {
            dailyItemText_[day].GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_GENERAL);
            dailyItemImage_[day].GetComponent<UISprite>().spriteName = "get_unit";
        }
        else if (dayStat == 8)
        {
            dailyItemText_[day].GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_STAMINA);
            dailyItemImage_[day].GetComponent<UISprite>().spriteName = "sp_food";
        }
    }
}
