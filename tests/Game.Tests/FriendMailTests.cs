using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Friends and mail through the friends-and-mail menu as the Player joins it. The other player is a second
/// account on the server stand-in; its side of a request is made by the server's own rule.
/// </summary>
public class FriendMailTests
{
	// Layout values (CsProtoBuf's FriendData, MailData and Result; both the game and the server compile them).
	const int Received = 1, Waiting = 2, Friend = 3;
	const int EventMail = 1, FriendMail = 2;
	const int Gold = 1, Silver = 2, ItemGain = 6, GeneralGain = 7;
	const byte Fail = 1, NoUser = 3, SlotFull = 9;

	static Accounts Server { get { return Servers.Game.Accounts; } }

	static Account NewAccount()
	{
		string name = Play.NewName() + "x";
		// Make returns 0 on success and gives the new account's uid.
		Assert.Equal(0, Server.Make(name, "pass1", 0, out long uid));
		return Server.Get(uid);
	}

	static string Text(string name) { return Commands.Find(name, 0).GetComponent<UILabel>().text; }

	static string Local(int id) { return GlobalManager.Instance.GetLocalText(id); }

	/// <summary>The friends menu, then one of its slots (0 friend list, 1 find, 2 mailbox).</summary>
	static void OpenSlot(int slot)
	{
		Play.Run("click GameUIManager.hudMenuButtons_[5]");
		Commands.Wait(1.5f);
		Play.Run("click MenuFriendMailUIManager.slotButtons_[" + slot + "]");
		Commands.Wait(1.5f);
	}

	static Account StartWithRequestFrom(out Account other)
	{
		Account me = Play.StartInGame();
		other = NewAccount();
		// The other account's request is made on the server before the menu opens, so the list
		// shows it.
		Assert.Equal(0, Server.AddFriend(other, me.avatar.uid));
		OpenSlot(0);
		return me;
	}

	[Fact]
	public void FindAndAddFriend()
	{
		Account me = Play.StartInGame();
		Account other = NewAccount();
		OpenSlot(1);

		Play.Run("type FriendFindUIControl.idText_ NoSuchPlayer");
		Play.Run("click FriendFindUIControl.searchButtonObject_");
		Commands.Wait(0.6f);
		Assert.Equal(Local(GlobalScript.TEXT_FIND_ADD_NONE), Text("FriendFindUIControl.desc2Text_"));

		Play.Run("type FriendFindUIControl.idText_ " + other.avatar.nickName);
		Play.Run("click FriendFindUIControl.searchButtonObject_");
		Commands.Wait(0.6f);
		Assert.Equal(Local(GlobalScript.TEXT_FIND_ADD_OK), Text("FriendFindUIControl.desc2Text_"));
		Play.Run("click FriendFindUIControl.addFriendButtonObject_");
		Commands.Wait(0.5f);

		Assert.Equal(Local(GlobalScript.TEXT_FIND_ADD_SUCCESS), Text("PopupControl.msgText_"));
		Assert.Equal(Waiting, me.friends.Single().status);
		Assert.Equal(Received, other.friends.Single(f => f.uid == me.avatar.uid).status);
		Assert.Contains(other.mails, m => m.mailType == FriendMail && m.msg == me.avatar.nickName);
		Assert.Equal(1, other.newInfoCount);
	}

	[Fact]
	public void AcceptMakesBothFriends()
	{
		Account me = StartWithRequestFrom(out Account other);
		// A request made just now reads as one minute ago.
		Assert.Equal(other.avatar.nickName + " (1" + Local(GlobalScript.TEXT_MINUTE) + " " + Local(GlobalScript.TEXT_AGO) + ")", Text("00.slotInfoText2_"));
		Assert.Equal(Local(GlobalScript.TEXT_FRIEND_ACCEPT_CONFIRM), Text("00.selectText_"));

		Play.Run("click 00");
		// Confirm accepts the request. Cancel, in the deny test, refuses it.
		Play.Run("click PopupControl.confirmButton_");
		Commands.Wait(1f);

		Assert.EndsWith("(1/10)", Text("FriendUIControl.leftSideText_"));
		Assert.Equal(Local(GlobalScript.TEXT_FRIEND_DEL), Text("00.selectText_"));
		Assert.Equal(Friend, me.friends.Single().status);
		// The other account's row turns Friend too, not only the Player's.
		Assert.Equal(Friend, Server.FriendRows(other, 0).Single(f => f.friendUId == me.avatar.uid).status);
	}

	[Fact]
	public void DenyRemovesTheRequest()
	{
		Account me = StartWithRequestFrom(out Account other);
		Play.Run("click 00");
		Play.Run("click PopupControl.cancelButton_");
		Commands.Wait(1f);

		Assert.Empty(me.friends);
		Assert.Empty(other.friends);
		Assert.Equal(string.Empty, Text("00.slotInfoText2_"));
	}

	[Fact]
	public void DeleteRemovesTheFriend()
	{
		Account me = Play.StartInGame();
		Account other = NewAccount();
		Server.AddFriend(me, other.avatar.uid);
		// The receiver accepts through its own row, the one the request created.
		Server.AcceptFriend(other, other.friends[0].dbId, me.avatar.uid);
		OpenSlot(0);
		Assert.EndsWith("(1/10)", Text("FriendUIControl.leftSideText_"));

		Play.Run("click 00");
		Assert.Equal(Local(GlobalScript.TEXT_FRIEND_DESC_DEL), Text("PopupControl.msgText_"));
		Play.Run("click PopupControl.confirmButton_");
		Commands.Wait(1f);

		Assert.EndsWith("(0/10)", Text("FriendUIControl.leftSideText_"));
		Assert.Empty(me.friends);
		Assert.Empty(other.friends);
	}

	[Fact]
	public void RecommendListHasFriendsThenOthers()
	{
		Account me = Play.StartInGame();
		Account other = NewAccount();
		NewAccount();
		Server.AddFriend(me, other.avatar.uid);
		Server.AcceptFriend(other, other.friends[0].dbId, me.avatar.uid);

		// What battle ready opens before a quest: the support list asks for the recommend list.
		GameScene.Find<SupportFriendUIManager>().ShowSupportFriendUI();
		Commands.Wait(0.5f);

		Assert.Equal(Local(GlobalScript.TEXT_SUPPORTER_LIST) + "(1/10)", Text("SupportFriendUIManager.leftSideText_"));
		Assert.EndsWith(other.avatar.nickName, Text("00.slotInfoText1_"));
		var list = GlobalManager.Instance.networkFriendList_g;
		Assert.True(list.Count > 1);
		Assert.Equal(Friend, list[0].status_);
		// The rest of the list are strangers, with status 0, and it leaves out the Player and the
		// friend.
		Assert.True(list.Skip(1).All(f => f.status_ == 0 && f.friendUId_ != me.avatar.uid && f.friendUId_ != other.avatar.uid));
	}

	[Fact]
	public void FriendRules_RefusalsAndSlots()
	{
		// Only the servers start here: these rules are called on the server directly.
		Play.StartServers();
		Account a = NewAccount(), b = NewAccount();
		Assert.Equal(Fail, Server.AddFriend(a, a.avatar.uid));
		// A uid that no account holds.
		Assert.Equal(NoUser, Server.AddFriend(a, 1));
		Assert.Equal(Fail, Server.AcceptFriend(a, 0, b.avatar.uid));
		a.avatar.friendSlotCnt = 0;
		Assert.Equal(SlotFull, Server.AddFriend(a, b.avatar.uid));
		// Sending a request is refused for lack of friend slots on the sender's side, but a
		// refused sender can still receive one.
		Assert.Equal(0, Server.AddFriend(b, a.avatar.uid));
		// A second request to the same player fails.
		Assert.Equal(Fail, Server.AddFriend(b, a.avatar.uid));
		Assert.Equal(SlotFull, Server.AcceptFriend(a, a.friends[0].dbId, b.avatar.uid));
		// b sent the request, so its row is Waiting and removing it as Received is refused.
		Assert.Equal(Fail, Server.RemoveFriend(b, b.friends[0].dbId, a.avatar.uid, Received));
	}

	[Fact]
	public void ReadingMailAddsItsReward()
	{
		// The daily check's reward (day 1: gold) arrives as a mail; reading it adds the gold.
		Account me = Play.StartInGame();
		// Day 1's reward is gold, in the amount of its attachInfo.
		int cash = me.avatar.cash, gold = Accounts.EventDays()[0].attachInfo;
		Assert.Equal(Accounts.START_CASH, cash);
		OpenSlot(2);
		Assert.Equal(Local(GlobalScript.TEXT_MAIL_TYPE_EVENT_REWARD), Text("00.slotInfoText1_"));
		Assert.Equal(Local(GlobalScript.TEXT_MAIL_REWARD_GOLD), Text("00.slotInfoText2_"));
		Assert.Equal(0, me.newInfoCount);

		Play.Run("click 00");
		Assert.Equal(gold + " " + Local(GlobalScript.TEXT_MAIL_REWARD_GOLD), Text("MailReadPopup.rewardText_"));
		Play.Run("click MailReadPopup.confirmButton_");
		Commands.Wait(0.5f);

		Assert.Equal(cash + gold, me.avatar.cash);
		Assert.Equal(cash + gold, GlobalManager.Instance.myAvatarInfo_g.cash_);
		Assert.Equal((cash + gold).ToString(), Text("MyInfoManager.myCashText_"));
		Assert.Empty(me.mails);
		Assert.Null(Commands.Find("MailReadPopup.confirmButton_", 0));
		Assert.Equal(string.Empty, Text("00.slotInfoText1_"));
	}

	[Fact]
	public void GetAllTakesEveryReward()
	{
		// The daily reward's and the tutorial's gold (asked as the game scene starts), then a friend request.
		Account me = Play.StartInGame(morePrefs: "IsTutorialReward\t1\n");
		Account other = NewAccount();
		Server.AddFriend(other, me.avatar.uid);
		int cash = me.avatar.cash, gold = Accounts.EventDays()[0].attachInfo + Accounts.TUTORIAL_REWARD_CASH;
		OpenSlot(2);
		Assert.Equal(Local(GlobalScript.TEXT_MAIL_TYPE_EVENT_REWARD), Text("00.slotInfoText1_"));
		// Row 02 holds the tutorial's reward: its type text is the one after the event reward's.
		Assert.Equal(Local(GlobalScript.TEXT_MAIL_TYPE_EVENT_REWARD + 1), Text("02.slotInfoText1_"));

		Play.Run("click MailUIControl.rightSideButton_");
		Play.Run("click PopupControl.confirmButton_");
		Commands.Wait(1f);

		// Both rewards' gold is summed in one line.
		Assert.Equal(Local(GlobalScript.TEXT_MAIL_ALL_GET_REWARD_1) + " : " + gold, Text("MailAllGetControl.rewardText_[0]"));
		// Get all takes the friend request's mail as well.
		Assert.Empty(me.mails);
		Assert.Equal(cash + gold, me.avatar.cash);
		Assert.Equal(cash + gold, GlobalManager.Instance.myAvatarInfo_g.cash_);
	}

	[Fact]
	public void MailRules_NoRoomKeepsTheMail()
	{
		Account me = Play.StartInGame();
		// Every general slot is already taken.
		me.avatar.generalSlotCnt = me.generals.Count;
		Server.SendMail(me, EventMail, GeneralGain, me.generals[0].generalId, "Event");
		int generals = me.generals.Count;
		OpenSlot(2);

		Play.Run("click 00");
		Play.Run("click MailReadPopup.confirmButton_");
		Commands.Wait(0.5f);

		// A reward with no room is not given, and its mail stays in the box.
		Assert.Single(me.mails);
		Assert.Equal(generals, me.generals.Count);
		Assert.Null(Commands.Find("MailReadPopup.confirmButton_", 0));
	}
}
