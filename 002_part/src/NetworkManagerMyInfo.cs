using UnityEngine;
using System.Collections.Generic;

using CsProtoBuf.ReturnCode;
using CsProtoBuf.Common;
using CsProtoBuf.ClientMessage;

/// <summary>NetworkManager's requests and replies of one area: My info bar and main menu (jobs 7-9).</summary>
public partial class NetworkManager
{
	public void SendStaminaRefresh(long uid)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.STAMINA_REFRESH);
		buffer.AddLongLong(uid);
		Send(buffer);
	}

	public void SendPremiumRefresh()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.PREMIUM_REFRESH);
		Send(buffer);
	}

	public void SendPremiumBuy(int premiumType)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.PREMIUM_BUY);
		buffer.AddDword((uint)premiumType);
		Send(buffer);
	}

	public void SendConnectionCheck()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.CONNECTION_CHECK);
		Send(buffer);
	}

	public void SendReview()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.REVIEW);
		Send(buffer);
	}

	public void SendNewInfo()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.NEW_INFO);
		Send(buffer);
	}

	public void SendWorldMyInfo()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.WORLD_MY_INFO);
		Send(buffer);
	}

	/// <summary>Parses a reply of this area into GlobalManager and calls its handler; false when the id is not this area's.</summary>
	bool ProcessMyInfoMessage(ushort msgType, OverlapBuff buffer)
	{
		switch (msgType)
		{
			default:
				return false;
		}
	}
}
