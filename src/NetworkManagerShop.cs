using UnityEngine;
using System.Collections.Generic;

using CsProtoBuf.ReturnCode;
using CsProtoBuf.Common;
using CsProtoBuf.ClientMessage;

/// <summary>NetworkManager's requests and replies of one area: Draw and shop.</summary>
public partial class NetworkManager
{
	public void SendGeneralBoost(int boostType)
	{
		SendDwords(MsgType.GENERAL_BOOST, boostType);
	}

	public void SendTenGeneralBoost()
	{
		SendRequest(MsgType.TEN_GENERAL_BOOST);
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
		SendDwords(MsgType.STAMINA_CHARGE, chargeType);
	}

	public void SendFriendExpansion()
	{
		SendRequest(MsgType.FRIEND_EXPANSION);
	}

	public void SendGeneralSlotExpansion()
	{
		SendRequest(MsgType.GENERAL_SLOT_EXPANSION);
	}

	public void SendGoldConsumption()
	{
		SendRequest(MsgType.GOLD_CONSUMPTION);
	}

	/// <summary>Parses a reply of this area into GlobalManager and calls its handler; false when the id is not this area's.</summary>
	bool ProcessShopMessage(ushort msgType, OverlapBuff buffer)
	{
		switch (msgType)
		{
			case MsgType.GENERAL_BOOST:			RecvGeneralBoost(buffer);			break;
			case MsgType.TEN_GENERAL_BOOST:		RecvTenGeneralBoost(buffer);		break;
			case MsgType.CASH_CHARGE:			RecvShopBalance(buffer, "RecvCashChargeSuccess");				break;
			case MsgType.STAMINA_CHARGE:		RecvShopBalance(buffer, "RecvStaminaChargeSuccess");			break;
			case MsgType.GENERAL_SLOT_EXPANSION:	RecvShopBalance(buffer, "RecvGeneralSlotExpansionSuccess");	break;
			case MsgType.FRIEND_EXPANSION:
				if (RecvShopBalance(buffer, null) == Result.SUCCESS)
					CallHandler("RecvFriendExpansionSuccess");
				break;
			case MsgType.GOLD_CONSUMPTION:
				if (buffer.GetByte() == Result.SUCCESS)
					GlobalManager.Instance.myAvatarInfo_g.useGold_ = (int)buffer.GetDWord();
				break;
			default:
				return false;
		}
		return true;
	}

	/// <summary>A single draw: the drawn general into networkGeneralBoostInfo_g, the account's gold and high draw tickets.</summary>
	void RecvGeneralBoost(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		if (result != Result.SUCCESS)
		{
			Debug.Log("General draw refused : " + result);
			CallHandler("RecvGeneralBoostFail");
			return;
		}

		GlobalManager global = GlobalManager.Instance;
		SetBoostInfo(global.networkGeneralBoostInfo_g, DrawnGeneral.Read(buffer));
		ReadDrawCash(buffer);
		global.myAvatarInfo_g.highGeneralBoost_ = (int)buffer.GetDWord();
		CallHandler("RecvGeneralBoostSuccess");
	}

	/// <summary>A ten draw: the drawn generals into networkGeneralTenBoostList_g and the account's gold.</summary>
	void RecvTenGeneralBoost(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		if (result != Result.SUCCESS)
		{
			Debug.Log("Ten general draw refused : " + result);
			CallHandler("RecvGeneralTenBoostFail");
			return;
		}

		List<GeneralBoostInfo> list = GlobalManager.Instance.networkGeneralTenBoostList_g;
		ReadDrawCash(buffer);
		int count = buffer.GetByte();
		list.Clear();
		for (int i = 0; i < count; i++)
		{
			GeneralBoostInfo info = new GeneralBoostInfo();
			SetBoostInfo(info, DrawnGeneral.Read(buffer));
			list.Add(info);
		}
		CallHandler("RecvTenGeneralBoostSuccess");
	}

	void SetBoostInfo(GeneralBoostInfo info, DrawnGeneral drawn)
	{
		info.generalDbId_ = drawn.dbId;
		info.generalId_ = drawn.generalId;
		info.generalClass_ = drawn.generalClass;
	}

	void ReadDrawCash(OverlapBuff buffer)
	{
		AvatarInfo avatar = GlobalManager.Instance.myAvatarInfo_g;
		avatar.cash_ = (int)buffer.GetDWord();
		avatar.useGold_ = (int)buffer.GetDWord();
	}

	/// <summary>
	/// A shop purchase: the account's balance after it, then the handler's method with the result
	/// (the shop's Recv methods take it as an int); returns the result.
	/// </summary>
	byte RecvShopBalance(OverlapBuff buffer, string method)
	{
		byte result = buffer.GetByte();
		ShopBalance balance = ShopBalance.Read(buffer);
		AvatarInfo avatar = GlobalManager.Instance.myAvatarInfo_g;
		avatar.cash_ = balance.cash;
		avatar.useGold_ = balance.useGold;
		avatar.stamina_ = balance.stamina;
		avatar.friendPoint_ = balance.friendPoint;
		avatar.freeRation_ = balance.freeRation;
		avatar.generalSlotCnt_ = balance.generalSlotCnt;
		avatar.friendSlotCnt_ = balance.friendSlotCnt;
		if (result != Result.SUCCESS)
			Debug.Log("Shop request " + buffer.GetMessageType() + " refused : " + result);
		if (method != null)
			CallHandler(method, (int)result);
		return result;
	}
}
