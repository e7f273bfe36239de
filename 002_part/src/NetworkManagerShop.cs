using UnityEngine;
using System.Collections.Generic;

using CsProtoBuf.ReturnCode;
using CsProtoBuf.Common;
using CsProtoBuf.ClientMessage;

/// <summary>NetworkManager's requests and replies of one area: Draw and shop (jobs 23-24).</summary>
public partial class NetworkManager
{
	public void SendGeneralBoost(int boostType)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.GENERAL_BOOST);
		buffer.AddDword((uint)boostType);
		Send(buffer);
	}

	public void SendTenGeneralBoost()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.TEN_GENERAL_BOOST);
		Send(buffer);
	}

	public void SendCashCharge(uint gold, uint price, string orderId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.CASH_CHARGE);
		buffer.AddDword(gold);
		buffer.AddDword(price);
		Text.Add(buffer, orderId, Text.ORDER_ID_SIZE);
		Send(buffer);
	}

	public void SendStaminaCharge(int chargeType)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.STAMINA_CHARGE);
		buffer.AddDword((uint)chargeType);
		Send(buffer);
	}

	public void SendFriendExpansion()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.FRIEND_EXPANSION);
		Send(buffer);
	}

	public void SendGeneralSlotExpansion()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.GENERAL_SLOT_EXPANSION);
		Send(buffer);
	}

	public void SendGoldConsumption()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.GOLD_CONSUMPTION);
		Send(buffer);
	}

	/// <summary>Parses a reply of this area into GlobalManager and calls its handler; false when the id is not this area's.</summary>
	bool ProcessShopMessage(ushort msgType, OverlapBuff buffer)
	{
		switch (msgType)
		{
			default:
				return false;
		}
	}
}
