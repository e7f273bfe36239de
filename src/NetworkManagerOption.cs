using UnityEngine;
using System.Collections.Generic;

using CsProtoBuf.ReturnCode;
using CsProtoBuf.Common;
using CsProtoBuf.ClientMessage;

/// <summary>NetworkManager's requests and replies of one area: Options.</summary>
public partial class NetworkManager
{
	public void SendChangeId(string nickName)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.CHANGE_ID);
		Text.Add(buffer, nickName, Text.NICKNAME_SIZE);
		Send(buffer);
	}

	/// <summary>A taken ID is told by popup; RecvIDChangeSuccess gets every result.</summary>
	void RecvChangeId(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		if (result == Result.ALREADY_USE_ID)
			ShowOptionPopup(GlobalScript.TEXT_ID_CHANGE, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MSG_ALREADY_USE_ID));
		CallHandler("RecvIDChangeSuccess", (int)result);
	}

	public void SendChangePassword(string oldPassWord, string newPassWord)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.CHANGE_PASSWORD);
		Text.Add(buffer, oldPassWord, Text.PASSWORD_SIZE);
		Text.Add(buffer, newPassWord, Text.PASSWORD_SIZE);
		Send(buffer);
	}

	void RecvChangePassword(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		int textId = GlobalScript.TEXT_NOTICE_MSG_NETWORK_ERROR;
		if (result == Result.SUCCESS)
			textId = GlobalScript.TEXT_NOTICE_MSG_CHANGEPASSWORD_DONE;
		else if (result == Result.WRONG_PASSWORD)
			textId = GlobalScript.TEXT_NOTICE_USER_RECOVERY;
		ShowOptionPopup(GlobalScript.TEXT_PASSWORD_CREATE_TITLE, GlobalManager.Instance.GetLocalText(textId));
	}

	public void SendCouponCode(string couponCode)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.COUPON_CODE);
		Text.Add(buffer, couponCode, Text.COUPON_SIZE);
		Send(buffer);
	}

	/// <summary>The reward is in the account that follows; the code's message shows either way.</summary>
	void RecvCouponCode(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		string message = Text.Get(buffer, Text.BOARD_MSG_SIZE);
		if (result == Result.SUCCESS)
			SetAvatarInfo(AvatarData.Read(buffer));
		GameUIManager gameUIManager = ShowOptionPopup(GlobalScript.TEXT_OPTION_SLOT_5, message);
		if (gameUIManager != null && result == Result.SUCCESS)
		{
			gameUIManager.myInfoManager_.UpdateCash();
			gameUIManager.myInfoManager_.UpdateMoney();
		}
	}

	/// <summary>The game scene's popup, answered by GameUIManager's empty confirm and cancel.</summary>
	GameUIManager ShowOptionPopup(int titleTextId, string message)
	{
		GameUIManager gameUIManager = FindObjectOfType<GameUIManager>();
		if (gameUIManager == null)
			return null;
		GlobalManager global = GlobalManager.Instance;
		gameUIManager.popupControl_.SetShowPopup(global.GetLocalText(titleTextId), message, gameUIManager.gameObject, true,
			global.GetLocalText(GlobalScript.TEXT_CONFIRM), global.GetLocalText(GlobalScript.TEXT_CANCEL), "OnConfirmButton", "OnCancelButton");
		return gameUIManager;
	}

	/// <summary>Parses a reply of this area into GlobalManager and calls its handler; false when the id is not this area's.</summary>
	bool ProcessOptionMessage(ushort msgType, OverlapBuff buffer)
	{
		switch (msgType)
		{
			case MsgType.CHANGE_ID:			RecvChangeId(buffer);		return true;
			case MsgType.CHANGE_PASSWORD:	RecvChangePassword(buffer);	return true;
			case MsgType.COUPON_CODE:		RecvCouponCode(buffer);		return true;
			default:
				return false;
		}
	}
}
