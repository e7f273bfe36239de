using UnityEngine;
using System.Collections.Generic;

using CsProtoBuf.ReturnCode;
using CsProtoBuf.Common;
using CsProtoBuf.ClientMessage;

/// <summary>NetworkManager's requests and replies of one area: Options (job 40).</summary>
public partial class NetworkManager
{
	public void SendChangeId(string nickName)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.CHANGE_ID);
		Text.Add(buffer, nickName, Text.NICKNAME_SIZE);
		Send(buffer);
	}

	public void SendChangePassword(string oldPassWord, string newPassWord)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.CHANGE_PASSWORD);
		Text.Add(buffer, oldPassWord, Text.PASSWORD_SIZE);
		Text.Add(buffer, newPassWord, Text.PASSWORD_SIZE);
		Send(buffer);
	}

	public void SendCouponCode(string couponCode)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.COUPON_CODE);
		Text.Add(buffer, couponCode, Text.COUPON_SIZE);
		Send(buffer);
	}

	/// <summary>Parses a reply of this area into GlobalManager and calls its handler; false when the id is not this area's.</summary>
	bool ProcessOptionMessage(ushort msgType, OverlapBuff buffer)
	{
		switch (msgType)
		{
			default:
				return false;
		}
	}
}
