using UnityEngine;
using System.Collections.Generic;

using CsProtoBuf.ReturnCode;
using CsProtoBuf.Common;
using CsProtoBuf.ClientMessage;

/// <summary>NetworkManager's requests and replies of one area: My info bar and main menu.</summary>
public partial class NetworkManager
{
	public void SendStaminaRefresh(long uid)
	{
		SendLongs(MsgType.STAMINA_REFRESH, uid);
	}

	public void SendPremiumRefresh()
	{
		SendRequest(MsgType.PREMIUM_REFRESH);
	}

	public void SendPremiumBuy(int premiumType)
	{
		SendDwords(MsgType.PREMIUM_BUY, premiumType);
	}

	public void SendConnectionCheck()
	{
		SendRequest(MsgType.CONNECTION_CHECK);
	}

	public void SendReview()
	{
		SendRequest(MsgType.REVIEW);
	}

	public void SendNewInfo()
	{
		SendRequest(MsgType.NEW_INFO);
	}

	public void SendWorldMyInfo()
	{
		SendRequest(MsgType.WORLD_MY_INFO);
	}

	/// <summary>Parses a reply of this area into GlobalManager and calls its handler; false when the id is not this area's.</summary>
	bool ProcessMyInfoMessage(ushort msgType, OverlapBuff buffer)
	{
		switch (msgType)
		{
			case MsgType.STAMINA_REFRESH:	RecvStaminaRefresh(buffer);		break;
			case MsgType.PREMIUM_REFRESH:	RecvPremiumRefresh(buffer);		break;
			case MsgType.PREMIUM_BUY:		RecvPremiumBuy(buffer);			break;
			case MsgType.CONNECTION_CHECK:	RecvConnectionCheck(buffer);	break;
			case MsgType.REVIEW:			RecvReview(buffer);				break;
			case MsgType.NEW_INFO:			RecvNewInfo(buffer);			break;
			case MsgType.WORLD_MY_INFO:		RecvWorldMyInfo(buffer);		break;
			default:
				return false;
		}
		return true;
	}

	/// <summary>The my info bar: the my-info handler itself, or the one of the game UI that the battlefield's handler belongs to.</summary>
	MyInfoManager MyInfo()
	{
		// The handler is either the my-info screen or a battlefield. For anything else this
		// returns null and the bar is not updated.
		MyInfoManager myInfo = myInfoHandler_ as MyInfoManager;
		GameFieldManager field = myInfoHandler_ as GameFieldManager;
		if (myInfo == null && field != null && field.gameUIManager_ != null)
			myInfo = field.gameUIManager_.myInfoManager_;
		return myInfo;
	}

	void RecvStaminaRefresh(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		if (result != Result.SUCCESS)
		{
			CallHandler("ShowPopupNetworkError");
			return;
		}

		// Stamina is stored in GlobalManager even when no bar is found. UpdateMyStamina takes the
		// time first.
		int stamina = (int)buffer.GetDWord();
		int staminaTime = (int)buffer.GetDWord();
		GlobalManager.Instance.myAvatarInfo_g.stamina_ = stamina;
		GlobalManager.Instance.myAvatarInfo_g.staminaTime_ = staminaTime;
		MyInfoManager myInfo = MyInfo();
		if (myInfo != null)
			myInfo.UpdateMyStamina(staminaTime, stamina);
	}

	void RecvPremiumRefresh(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		if (result != Result.SUCCESS)
		{
			CallHandler("ShowPopupNetworkError");
			return;
		}

		GlobalManager.Instance.premiumRemainTimes_g = (int)buffer.GetDWord();
		MyInfoManager myInfo = MyInfo();
		if (myInfo != null)
			myInfo.SetPremiumTime();
	}

	void RecvPremiumBuy(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		if (result != Result.SUCCESS)
		{
			Debug.Log("Premium buy refused : " + result);
			CallHandler("RecvPremiumBuyFail");
			return;
		}

		// Cash is replaced by the server's value, not reduced locally.
		GlobalManager.Instance.myAvatarInfo_g.cash_ = (int)buffer.GetDWord();
		GlobalManager.Instance.premiumRemainTimes_g = (int)buffer.GetDWord();
		CallHandler("RecvPremiumBuySuccess");
	}

	void RecvConnectionCheck(OverlapBuff buffer)
	{
		// A successful check is silent.
		if (buffer.GetByte() != Result.SUCCESS)
			CallHandler("ShowPopupNetworkError");
	}

	void RecvReview(OverlapBuff buffer)
	{
		Debug.Log("Review : " + buffer.GetByte());
	}

	void RecvNewInfo(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		// && stops early: the flag byte is read only on success, and a failure reports false.
		bool bNew = result == Result.SUCCESS && buffer.GetByte() == 1;
		CallHandler("RecvNewInfoSuccess", bNew);
	}

	void RecvWorldMyInfo(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		if (result == Result.SUCCESS)
			SetAvatarInfo(AvatarData.Read(buffer));
		CallHandler("RecvWorldMyInfoSuccess", (int)result);
	}
}
