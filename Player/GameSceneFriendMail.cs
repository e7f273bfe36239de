using UnityEngine;

/// <summary>
/// The friends-and-mail screens' scene data: the menu's slot bars and side bar, the friend, find and
/// mail screens' panels, the seven pooled rows of the friend and mail lists under their wrap content
/// (inside the list panel), and the mail read and get-all popups; each panel starts hidden.
/// </summary>
public static partial class GameScene
{
	public const int ListRowCount = 7;

	static partial void BuildFriendMail()
	{
		var menu = Find<MenuFriendMailUIManager>();
		for (int i = 0; i < 5; i++)
			TitleScene.Panel(menu.slotBar_[i], menu.slotButtons_[i], menu.slotBarName_[i], menu.slotBarClearIcon_[i], menu.slotBarLockIcon_[i],
				menu.slotBarStaminaText_[i], menu.slotBarLevelCntText_[i], menu.slotBarSkilledText_[i]);
		TitleScene.Panel(menu.sideBarType2_, menu.backButton_, menu.sideBarName_);

		var friend = Find<FriendUIControl>();
		TitleScene.Panel(friend.leftSideTween_, friend.leftSideButton_, friend.leftSideText_);
		var friendList = Find<FriendManageScrollListManager>();
		friendList.itemObj_ = ListRows(friendList.listTween_, friendList.listPanel_, friendList.listWrapContent_, friendList.itemObj_);

		var find = Find<FriendFindUIControl>();
		TitleScene.Panel(find.leftSideTween_, find.leftSideButton_, find.leftSideText_);
		TitleScene.Panel(find.friendFindTween_, find.searchButtonObject_, find.addFriendButtonObject_, find.idText_, find.desc1Text_,
			find.desc2Text_, find.searchButtonText_, find.addFriendButtonText_);

		var mail = Find<MailUIControl>();
		TitleScene.Panel(mail.leftSideTween_, mail.leftSideButton_, mail.leftSideText_);
		TitleScene.Panel(mail.rightSideTween_, mail.rightSideButton_, mail.rightSideText_);
		var mailList = Find<MailScrollListManager>();
		mailList.itemObj_ = ListRows(mailList.listTween_, mailList.listPanel_, mailList.listWrapContent_, mailList.itemObj_);

		var read = Find<MailReadPopup>();
		TitleScene.Panel(read.popupTween_, read.titleText_, read.mailMsgText_, read.rewardText_, read.confirmButtonText_, read.confirmButton_);
		var allGet = Find<MailAllGetControl>();
		TitleScene.Panel(allGet.popupTween_, allGet.titleText_, allGet.descText_, allGet.confirmButtonText_, allGet.confirmButton_);
		for (int i = 0; i < 8; i++)
			allGet.rewardText_[i].transform.SetParent(allGet.popupTween_.gameObject.transform, false);
	}

	/// <summary>A list's pool: the first rows go under the wrap content, which sits in the scroll view inside the list's panel.</summary>
	static GameObject[] ListRows(UIPlayTween tween, UIScrollView scroll, UIWrapContent wrap, GameObject[] rows)
	{
		GameObject[] pool = new GameObject[ListRowCount];
		for (int i = 0; i < ListRowCount; i++)
		{
			pool[i] = rows[i];
			pool[i].transform.SetParent(wrap.transform, false);
		}
		wrap.transform.SetParent(scroll.transform, false);
		TitleScene.Panel(tween, scroll);
		return pool;
	}
}
