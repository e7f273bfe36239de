/*
 * Shows the popup for a single day's reward. SetDailyCheckPopup plays the popup tween forward and
 * fills in the day number, the reward icon and two reward texts from a reward type code of 1 to 8;
 * the confirm button plays the tween back. The type codes and sprite names match the calendar
 * slots in DailyCheckManager, which calls SetDailyCheckPopup through DailyCheckPopupShow. The
 * confirm click is handled only once Start has attached its handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyCheckPopup : MonoBehaviour 
{
    /// <summary>
    /// Shared by every branch of SetDailyCheckPopup. Each text is built from an emptied builder and
    /// then copied out by ToString.
    /// </summary>
    public System.Text.StringBuilder stringBuilder_ = new System.Text.StringBuilder();

	public UIPlayTween dailyPopupTween_;
	public GameObject dailyPopupButton_;

	public UILabel dailyCheckText1_;
	public UILabel dailyCheckText2_;
	public UILabel dailyCheckText3_;
	public UISprite todayItemImage_;
	public UILabel todayItemText_;

	public TitleUIManager titleUIManager_;

    public UILabel todayDate_;
    public UILabel dayText_;
    public UILabel confirmText_;
    // Use this for initialization
    void Start () 
	{
		UIEventListener.Get(dailyPopupButton_).onClick += DailyPopupButton;
		// The second text is the same localized notice for every reward type, and
		// SetDailyCheckPopup never changes it.
		dailyCheckText2_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TUTORIAL_REWARD_NOTICE);
	}

    /// <summary>
    /// ImageName is the reward type code, and day is the zero-based event day that also indexes
    /// attachInfo_g. The label shows day + 1, so day 2 reads "3". A code outside 1 to 8 sets no
    /// icon or reward text and leaves whatever an earlier call wrote.
    /// </summary>
    public void SetDailyCheckPopup(int ImageName, string CheckText1, int day)
    {
        dailyPopupTween_.Play(true);
        todayDate_.text = (day + 1).ToString();
        dayText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DAILY_TITLE_POPUP);
        confirmText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM);
        // Types 1 and 2 put the amount from attachInfo_g[day] first; for example, 100 with type 1
        // gives "100 " plus the gold text. The longer line places TEXT_AND_1 directly after the
        // reward name, with a space only before the notice text.
        if (ImageName == 1) //money,sima
        {
            todayItemImage_.spriteName = "sp_money";
            // Empty the reused builder before each AppendFormat, otherwise the second text would
            // start with the first.
            stringBuilder_.Remove(0, stringBuilder_.Length);
            todayItemText_.text = stringBuilder_.AppendFormat("{0} {1}",GlobalManager.Instance.loginEventInfo_g.attachInfo_g[day], GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_GOLD)).ToString();
            stringBuilder_.Remove(0, stringBuilder_.Length);
            dailyCheckText1_.text = stringBuilder_.AppendFormat("{0} {1}{2} {3}", GlobalManager.Instance.loginEventInfo_g.attachInfo_g[day], GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_GOLD), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_AND_1), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SUPPORT_FRIEND_IMPOSSIBLE_POINT)).ToString();
        }
        else if (ImageName == 2) //silver, yangsik
        {
            todayItemImage_.spriteName = "sp_silver";
            stringBuilder_.Remove(0, stringBuilder_.Length);
            todayItemText_.text = stringBuilder_.AppendFormat("{0} {1}", GlobalManager.Instance.loginEventInfo_g.attachInfo_g[day], GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MONEY_SILVER)).ToString();
            stringBuilder_.Remove(0, stringBuilder_.Length);
            dailyCheckText1_.text = stringBuilder_.AppendFormat("{0} {1}{2} {3}", GlobalManager.Instance.loginEventInfo_g.attachInfo_g[day], GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MONEY_SILVER), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_AND_1), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SUPPORT_FRIEND_IMPOSSIBLE_POINT)).ToString();
        }
        else if (ImageName == 3) // point, pungjan
        {
            // Types 3 to 8 show only the localized reward name, with no amount. Types 3 to 7 join
            // it to the notice with TEXT_AND_2, and type 8 uses TEXT_AND_1.
            todayItemImage_.spriteName = "FriendDrawIcon";
            stringBuilder_.Remove(0, stringBuilder_.Length);
            todayItemText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_POINT);
            stringBuilder_.Remove(0, stringBuilder_.Length);
            dailyCheckText1_.text = stringBuilder_.AppendFormat("{0} {1} {2}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_POINT), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_AND_2), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SUPPORT_FRIEND_IMPOSSIBLE_POINT)).ToString();
        }
        else if (ImageName == 4) //free pungjan
        {
            todayItemImage_.spriteName = "FreeDrawIcon";
            stringBuilder_.Remove(0, stringBuilder_.Length);
            todayItemText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FREE_GENERAL_DRAW);
            stringBuilder_.Remove(0, stringBuilder_.Length);
            dailyCheckText1_.text = stringBuilder_.AppendFormat("{0} {1} {2}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FREE_GENERAL_DRAW),GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_AND_2), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SUPPORT_FRIEND_IMPOSSIBLE_POINT)).ToString(); ;
        }
        else if (ImageName == 5) //free gbob
        {
            todayItemImage_.spriteName = "FreeDrawIcon";
            stringBuilder_.Remove(0, stringBuilder_.Length);
            todayItemText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FREE_ITME_DRAW);
            stringBuilder_.Remove(0, stringBuilder_.Length);
            dailyCheckText1_.text = stringBuilder_.AppendFormat("{0} {1} {2}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FREE_ITME_DRAW), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_AND_2), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SUPPORT_FRIEND_IMPOSSIBLE_POINT)).ToString();
        }

        else if (ImageName == 6) //team box
        {
            todayItemImage_.spriteName = "get_item";
            stringBuilder_.Remove(0, stringBuilder_.Length);
            todayItemText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_ITEM);
            stringBuilder_.Remove(0, stringBuilder_.Length);
            dailyCheckText1_.text = stringBuilder_.AppendFormat("{0} {1} {2}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_ITEM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_AND_2), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SUPPORT_FRIEND_IMPOSSIBLE_POINT)).ToString();
        }
        else if (ImageName == 7) //unit box
        {
            todayItemImage_.spriteName = "get_unit";
            stringBuilder_.Remove(0, stringBuilder_.Length);
            todayItemText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_GENERAL);
            stringBuilder_.Remove(0, stringBuilder_.Length);
            dailyCheckText1_.text = stringBuilder_.AppendFormat("{0} {1} {2}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_GENERAL), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_AND_2), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SUPPORT_FRIEND_IMPOSSIBLE_POINT)).ToString();
        }
        else if (ImageName == 8) //food ticket
        {
            todayItemImage_.spriteName = "sp_food";
            stringBuilder_.Remove(0, stringBuilder_.Length);
            todayItemText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FOOD_TICKET);
            stringBuilder_.Remove(0, stringBuilder_.Length);
            dailyCheckText1_.text = stringBuilder_.AppendFormat("{0} {1} {2}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FOOD_TICKET), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_AND_1), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SUPPORT_FRIEND_IMPOSSIBLE_POINT)).ToString();
        }
    }

	/// <summary>
	/// Plays this popup's tween in reverse, and also TitleUIManager's
	/// nationSelectConfirmBackTween_.
	/// </summary>
	void DailyPopupButton(GameObject Button)
	{
		dailyPopupTween_.Play(false);
		titleUIManager_.nationSelectConfirmBackTween_.Play(false);
	}
}
