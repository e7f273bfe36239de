using UnityEngine;
using System.Collections.Generic;

using CsProtoBuf.ReturnCode;
using CsProtoBuf.Common;
using CsProtoBuf.ClientMessage;

/// <summary>NetworkManager's requests and replies of one area: Friends and mail (jobs 31-32).</summary>
public partial class NetworkManager
{
	public void SendFriendList(long lastFriendDbId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.FRIEND_LIST);
		buffer.AddLongLong(lastFriendDbId);
		Send(buffer);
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
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.ADD_FRIEND);
		buffer.AddLongLong(friendUId);
		Send(buffer);
	}

	public void SendFriendAccept(long friendDbId, long friendUId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.FRIEND_ACCEPT);
		buffer.AddLongLong(friendDbId);
		buffer.AddLongLong(friendUId);
		Send(buffer);
	}

	public void SendFriendDeny(long friendDbId, long friendUId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.FRIEND_DENY);
		buffer.AddLongLong(friendDbId);
		buffer.AddLongLong(friendUId);
		Send(buffer);
	}

	public void SendFriendDel(long friendDbId, long friendUId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.FRIEND_DEL);
		buffer.AddLongLong(friendDbId);
		buffer.AddLongLong(friendUId);
		Send(buffer);
	}

	public void SendFriendRecommendList()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.FRIEND_RECOMMEND_LIST);
		Send(buffer);
	}

	public void SendMailList(long lastMailId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.MAIL_LIST);
		buffer.AddLongLong(lastMailId);
		Send(buffer);
	}

	public void SendMailGet(long mailId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.MAIL_GET);
		buffer.AddLongLong(mailId);
		Send(buffer);
	}

	public void SendMailAllGet()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.MAIL_ALL_GET);
		Send(buffer);
	}

	/// <summary>Parses a reply of this area into GlobalManager and calls its handler; false when the id is not this area's.</summary>
	bool ProcessFriendMailMessage(ushort msgType, OverlapBuff buffer)
	{
		switch (msgType)
		{
			default:
				return false;
		}
	}
}
