using UnityEngine;
using System.Collections.Generic;

using CsProtoBuf.ReturnCode;
using CsProtoBuf.Common;
using CsProtoBuf.ClientMessage;

/// <summary>NetworkManager's requests and replies of one area: Friends and mail.</summary>
public partial class NetworkManager
{
	public void SendFriendList(long lastFriendDbId)
	{
		SendLongs(MsgType.FRIEND_LIST, lastFriendDbId);
	}

	public void SendFindFriend(string nickName)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.FIND_FRIEND);
		Text.Add(buffer, nickName, Text.NICKNAME_SIZE);
		Send(buffer);
	}

	public void SendAddFriend(long friendUId)
	{
		SendLongs(MsgType.ADD_FRIEND, friendUId);
	}

	public void SendFriendAccept(long friendDbId, long friendUId)
	{
		SendLongs(MsgType.FRIEND_ACCEPT, friendDbId, friendUId);
	}

	public void SendFriendDeny(long friendDbId, long friendUId)
	{
		SendLongs(MsgType.FRIEND_DENY, friendDbId, friendUId);
	}

	public void SendFriendDel(long friendDbId, long friendUId)
	{
		SendLongs(MsgType.FRIEND_DEL, friendDbId, friendUId);
	}

	public void SendFriendRecommendList()
	{
		SendRequest(MsgType.FRIEND_RECOMMEND_LIST);
	}

	public void SendMailList(long lastMailId)
	{
		SendLongs(MsgType.MAIL_LIST, lastMailId);
	}

	public void SendMailGet(long mailId)
	{
		SendLongs(MsgType.MAIL_GET, mailId);
	}

	public void SendMailAllGet()
	{
		SendRequest(MsgType.MAIL_ALL_GET);
	}

	/// <summary>Parses a reply of this area into GlobalManager and calls its handler; false when the id is not this area's.</summary>
	bool ProcessFriendMailMessage(ushort msgType, OverlapBuff buffer)
	{
		// Unknown ids return false before anything is read from the buffer.
		switch (msgType)
		{
			case MsgType.FRIEND_LIST:			RecvFriendList(buffer);				break;
			case MsgType.FIND_FRIEND:			RecvFindFriend(buffer);				break;
			case MsgType.ADD_FRIEND:			RecvFriendChange(buffer, "RecvAddFriendSuccess");		break;
			case MsgType.FRIEND_ACCEPT:			RecvFriendChange(buffer, "RecvFriendAcceptSuccess");	break;
			case MsgType.FRIEND_DENY:			RecvFriendChange(buffer, "RecvFriendDenySuccess");		break;
			case MsgType.FRIEND_DEL:			RecvFriendChange(buffer, "RecvFriendDelSuccess");		break;
			case MsgType.FRIEND_RECOMMEND_LIST:	RecvFriendRecommendList(buffer);	break;
			case MsgType.MAIL_LIST:				RecvMailList(buffer);				break;
			case MsgType.MAIL_GET:				RecvMailGet(buffer);				break;
			case MsgType.MAIL_ALL_GET:			RecvMailAllGet(buffer);				break;
			default:
				return false;
		}
		return true;
	}

	/// <summary>Friends come a page at a time into networkFriendList_g (the screen empties it before asking).</summary>
	void RecvFriendList(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		if (result == Result.SUCCESS)
		{
			// bMore comes before the rows. On 1 the next page is asked for from the last friend
			// id, and the handler runs once, after the last page.
			byte bMore = buffer.GetByte();
			long lastDbId = ReadFriends(buffer);
			if (bMore == 1)
			{
				SendFriendList(lastDbId);
				return;
			}
		}
		// On failure the handler gets the result, and any pages already added stay in the list.
		CallHandler("RecvFriendListSuccess", (int)result);
	}

	/// <summary>The support list: friends and recommended users in one reply, for the same handler as the friend list.</summary>
	void RecvFriendRecommendList(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		if (result == Result.SUCCESS)
		{
			// Unlike the paged list, this reply empties the list itself. The returned id is not
			// needed here.
			GlobalManager.Instance.networkFriendList_g.Clear();
			ReadFriends(buffer);
		}
		CallHandler("RecvFriendListSuccess", (int)result);
	}

	/// <summary>Reads count WORD and that many FriendData into networkFriendList_g; returns the last friendDbId.</summary>
	long ReadFriends(OverlapBuff buffer)
	{
		int count = buffer.GetWord();
		// This stays 0 when the page is empty.
		long lastDbId = 0;
		for (int i = 0; i < count; i++)
		{
			FriendData data = FriendData.Read(buffer);
			NetworkFriendInfo info = new NetworkFriendInfo();
			info.friendDbId_ = data.friendDbId;
			info.friendUId_ = data.friendUId;
			info.userName_ = data.userName;
			info.status_ = data.status;
			info.used_ = data.used;
			info.generalId_ = data.generalId;
			info.level_ = data.level;
			info.buildUp_ = data.buildUp;
			info.class_ = data.unitClass;
			// levelPoint must hold at least five entries; indices 0 to 4 map to points 1 to 5.
			info.levelPoint1_ = data.levelPoint[0];
			info.levelPoint2_ = data.levelPoint[1];
			info.levelPoint3_ = data.levelPoint[2];
			info.levelPoint4_ = data.levelPoint[3];
			info.levelPoint5_ = data.levelPoint[4];
			info.lastLoginTime_ = data.lastLoginTime;
			info.sameGeneralUpCnt_ = data.sameGeneralUpCnt;
			info.maxGradeUpExceptionGeneralCnt_ = data.maxGradeUpExceptionGeneralCnt;
			for (int k = 0; k < 5; k++)
				info.maxGradeCategoryUpCnt_[k] = data.maxGradeCategoryUpCnt[k];
			GlobalManager.Instance.networkFriendList_g.Add(info);
			lastDbId = data.friendDbId;
		}
		return lastDbId;
	}

	void RecvFindFriend(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		// The uid is read whatever the result, so the reply carries it either way. A failed search
		// keeps the previous networkFindFriendUId_g.
		long uid = buffer.GetLongLong();
		if (result == Result.SUCCESS)
			GlobalManager.Instance.networkFindFriendUId_g = uid;
		CallHandler("RecvFindFriendSuccess", (int)result);
	}

	/// <summary>Add, accept, deny, delete: the handler's method on success; a refusal is logged.</summary>
	void RecvFriendChange(OverlapBuff buffer, string method)
	{
		byte result = buffer.GetByte();
		if (result == Result.SUCCESS)
			CallHandler(method);
		else
		{
			Debug.Log(method + " refused : " + result);
			// A refusal never calls the success method; it shows the generic error popup instead.
			CallHandler("ShowPopupNetworkError");
		}
	}

	/// <summary>Mail comes a page at a time into mailList_g (the screen empties it before asking).</summary>
	void RecvMailList(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		if (result == Result.SUCCESS)
		{
			// Same paging as the friend list: the handler is called only after the page with bMore
			// 0.
			byte bMore = buffer.GetByte();
			int count = buffer.GetWord();
			long lastMailId = 0;
			for (int i = 0; i < count; i++)
			{
				MailData data = MailData.Read(buffer);
				MailInfo mailInfo = new MailInfo();
				mailInfo.mailId_ = data.mailId;
				mailInfo.mailType_ = data.mailType;
				mailInfo.gainType_ = data.gainType;
				mailInfo.gainValue_ = data.gainValue;
				mailInfo.mailMsg_ = data.msg;
				GlobalManager.Instance.mailList_g.Add(mailInfo);
				lastMailId = data.mailId;
			}
			if (bMore == 1)
			{
				SendMailList(lastMailId);
				return;
			}
		}
		CallHandler("RecvMailListSuccess", (int)result);
	}

	/// <summary>The general or item a mail made goes to networkGetMailInfo_g; MailReadPopup adds it.</summary>
	void RecvMailGet(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		if (result == Result.SUCCESS)
		{
			// This fills the shared object in place. Fields the reply does not carry keep their
			// earlier values.
			MailInfo got = GlobalManager.Instance.networkGetMailInfo_g;
			got.generalDbId_ = buffer.GetLongLong();
			got.generalClass_ = (int)buffer.GetDWord();
			got.itemDbId_ = buffer.GetLongLong();
			SetAvatarInfo(AvatarData.Read(buffer));
		}
		CallHandler("RecvMailGetSuccess", (int)result);
	}

	/// <summary>What every mail gave, for MailAllGetControl; the screen then reloads items and generals.</summary>
	void RecvMailAllGet(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		// On failure the networkGain values keep the previous reply's numbers, and
		// RecvMailAllGetSuccess is not called.
		if (result != Result.SUCCESS)
		{
			CallHandler("ShowPopupNetworkError");
			return;
		}

		GlobalManager global = GlobalManager.Instance;
		MailGainData gain = MailGainData.Read(buffer);
		global.networkGainCash_g = gain.cash;
		global.networkGainMoney_g = gain.money;
		global.networkGainFriendPoint_g = gain.friendPoint;
		global.networkGainDraw_g = gain.draw;
		global.networkGainItemCnt_g = gain.itemCnt;
		global.networkGainGeneralCnt_g = gain.generalCnt;
		global.networkGainFreeStaminaCnt_g = gain.freeStaminaCnt;
		global.networkGainHighDrawCnt_g = gain.highDrawCnt;
		global.networkGainItemCintamaniCnt_g = gain.itemCintamaniCnt;
		SetAvatarInfo(AvatarData.Read(buffer));
		CallHandler("RecvMailAllGetSuccess");
	}
}
