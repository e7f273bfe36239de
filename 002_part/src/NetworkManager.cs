using UnityEngine;
using System.Collections.Generic;

using CsProtoBuf.ReturnCode;
using CsProtoBuf.Common;
using CsProtoBuf.ClientMessage;

/// <summary>
/// The game's link to the game server, shared by every scene (the object named "NetworkManager",
/// with NetworkCore beside it). Each Send builds its request in an OverlapBuff and queues it on
/// NetworkCore; Update sends the queue, reads the replies, puts their data into GlobalManager and
/// then calls the registered handler: the object given to SetHandler receives the Recv method
/// the screens define by SendMessage, and the title UI, my-info and world handlers get the calls
/// meant for them. The layouts are written beside the ids in CsProtoBuf.
/// </summary>
public class NetworkManager : MonoBehaviour
{
	// Quest clear lists are loaded by mission type, 0 to 3 (GlobalData.MissionType).
	public const int MISSION_TYPE_COUNT = 4;

	private NetworkCore networkCore_;
	private GameObject pHandler_;
	private TitleUIManager titleUIHandler_;
	private MonoBehaviour myInfoHandler_;
	private MonoBehaviour worldHandler_;

	// Replies still to come; a lost connection while waiting is reported to the handler.
	private int waitReplyCount_;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		waitReplyCount_ = 0;
	}

	NetworkCore Core
	{
		get
		{
			if (networkCore_ == null)
				networkCore_ = GetComponent<NetworkCore>();
			return networkCore_;
		}
	}

	// * 핸들러 -----------------------------------
	public void SetHandler(GameObject handler)
	{
		pHandler_ = handler;
	}

	public void SetTitleUIHandler(TitleUIManager handler)
	{
		titleUIHandler_ = handler;
	}

	public void SetMyInfoHandler(MonoBehaviour handler)
	{
		myInfoHandler_ = handler;
	}

	public void SetWorldHandler(MonoBehaviour handler)
	{
		worldHandler_ = handler;
	}

	void CallHandler(string method)
	{
		if (pHandler_ != null)
			pHandler_.SendMessage(method, SendMessageOptions.DontRequireReceiver);
	}

	void CallHandler(string method, object value)
	{
		if (pHandler_ != null)
			pHandler_.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}

	// * 연결 -------------------------------------
	bool IsConnected()
	{
		return Core.GetSocket() != null && Core.GetSocketStatus() == ServerSocket.CONNECTING;
	}

	/// <summary>
	/// Connects on the first request (and again after the connection was lost). The address is
	/// ServerSocket's.
	/// </summary>
	bool Connect()
	{
		if (IsConnected())
			return true;

		Core.SocketStart(string.Empty);
		return IsConnected();
	}

	void Send(OverlapBuff buffer)
	{
		buffer.EndMsgMaking();

		if (!Connect())
		{
			waitReplyCount_ = 0;
			CallHandler("ShowPopupNetworkError");
			return;
		}

		waitReplyCount_++;
		Core.SendServerMsg(buffer);
	}

	void Update()
	{
		if (Core == null || Core.GetSocket() == null)
			return;

		Core.NetworkUpdate();

		while (Core.GetRecvDataCount() > 0)
		{
			OverlapBuff recvBuffer = Core.GetRecvData();
			if (waitReplyCount_ > 0)
				waitReplyCount_--;
			ProcessMessage(recvBuffer);
		}

		if (waitReplyCount_ > 0 && Core.GetSocketStatus() == ServerSocket.DISCONNECT)
		{
			waitReplyCount_ = 0;
			CallHandler("ShowPopupNetworkError");
		}
	}

	void ProcessMessage(OverlapBuff buffer)
	{
		ushort msgType = buffer.GetMessageType();
		switch (msgType)
		{
			case MsgType.USER_MAKE:		RecvUserMake(buffer);		break;
			case MsgType.LOGIN:			RecvLogin(buffer);			break;
			case MsgType.USER_RECOVERY:	RecvUserRecorvery(buffer);	break;
			case MsgType.LOGIN_EVENT:	RecvLoginEvent(buffer);		break;
			case MsgType.ITEM_LIST:		RecvItemList(buffer);		break;
			case MsgType.GENERAL_LIST:	RecvGeneralList(buffer);	break;
			case MsgType.MISSION_LIST:	RecvMissionList(buffer);	break;
			default:
				Debug.Log("NetworkManager: unhandled message " + msgType);
				break;
		}
	}

	// * 계정 / 로그인 ------------------------------
	public void SendUserMake(string nickName, string passWord, byte nationCode)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.USER_MAKE);
		Text.Add(buffer, nickName, Text.NICKNAME_SIZE);
		Text.Add(buffer, passWord, Text.PASSWORD_SIZE);
		buffer.AddByte(nationCode);
		Send(buffer);
	}

	void RecvUserMake(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		long uid = buffer.GetLongLong();

		if (result == Result.SUCCESS)
			CallHandler("RecvUserGenerateSuccess", uid);
		else if (result == Result.ALREADY_USE_ID)
			CallHandler("ShowPopupAlreayId");
		else
			CallHandler("ShowPopupNetworkError");
	}

	public void SendUserRecorvery(string nickName, string passWord)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.USER_RECOVERY);
		Text.Add(buffer, nickName, Text.NICKNAME_SIZE);
		Text.Add(buffer, passWord, Text.PASSWORD_SIZE);
		Send(buffer);
	}

	void RecvUserRecorvery(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		long uid = buffer.GetLongLong();

		if (result == Result.SUCCESS)
			CallHandler("RecvUserRecorverySuccess", uid);
		else
			CallHandler("RecvUserRecorveryFail");
	}

	public void SendLogin(long uid)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.LOGIN);
		buffer.AddLongLong(uid);
		Send(buffer);
	}

	void RecvLogin(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		if (result != Result.SUCCESS)
		{
			Debug.Log("Login refused : " + result);
			CallHandler("ShowPopupNetworkError");
			return;
		}

		GlobalManager global = GlobalManager.Instance;
		SetAvatarInfo(AvatarData.Read(buffer));

		global.premiumRemainTimes_g = (int)buffer.GetDWord();
		for (int i = 0; i < GameInfo.MAX_SECRET_MISSION_COUNT; i++)
		{
			global.secretMissionIds_g[i] = (int)buffer.GetDWord();
			global.secretMissionRemainTimes_g[i] = (int)buffer.GetDWord();
		}

		for (int i = 0; i < global.myAvatarInfo_g.teamFormations_.Length; i++)
			global.myAvatarInfo_g.teamFormations_[i] = ToTeamFormation(FormationData.Read(buffer));
		for (int i = 0; i < global.myAvatarInfo_g.worldTeamFormations_.Length; i++)
			global.myAvatarInfo_g.worldTeamFormations_[i] = ToTeamFormation(FormationData.Read(buffer));

		CallHandler("RecvLoginSuccess");
	}

	/// <summary>
	/// The login event: the reply gives the event's days, how many days this account has checked
	/// in and today's date (kept as "TodayDate" for TitleUIManager.CheckDailyToday), and the
	/// account after today's reward.
	/// </summary>
	public void SendLoginEvent()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.LOGIN_EVENT);
		Send(buffer);
	}

	void RecvLoginEvent(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		if (result != Result.SUCCESS)
		{
			CallHandler("ShowPopupNetworkError");
			return;
		}

		GlobalManager global = GlobalManager.Instance;
		int todayDate = (int)buffer.GetDWord();
		byte bRewarded = buffer.GetByte();

		LoginEventInfo eventInfo = global.loginEventInfo_g;
		eventInfo.myLoginAccumulate_ = (int)buffer.GetDWord();
		eventInfo.eventCount_ = buffer.GetByte();
		eventInfo.loginAccumulate_g.Clear();
		eventInfo.gainType_g.Clear();
		eventInfo.attachInfo_g.Clear();
		global.dailyNumList_g.Clear();
		for (int i = 0; i < eventInfo.eventCount_; i++)
		{
			LoginEventDay day = LoginEventDay.Read(buffer);
			eventInfo.loginAccumulate_g.Add(day.loginAccumulate);
			eventInfo.gainType_g.Add(day.gainType);
			eventInfo.attachInfo_g.Add(day.attachInfo);
		}
		SetAvatarInfo(AvatarData.Read(buffer));

		global.todayinfo_g.todayNum = todayDate;
		global.todayinfo_g.dailyNum = eventInfo.myLoginAccumulate_;
		PlayerPrefs.SetInt("TodayDate", todayDate);
		Debug.Log("Login event : day " + eventInfo.myLoginAccumulate_ + " of " + eventInfo.eventCount_ + (bRewarded == 1 ? ", rewarded" : ""));

		if (titleUIHandler_ != null)
			titleUIHandler_.RecvDailyCheckSuccess();
		CallHandler("RecvDailyCheckSuccess");
	}

	// * 로그인 데이터: 아이템 -> 장수 -> 퀘스트 클리어 목록 -----
	public void SendItemList(long lastItemDbId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.ITEM_LIST);
		buffer.AddLongLong(lastItemDbId);
		Send(buffer);
	}

	/// <summary>
	/// Items come a page at a time; after the last page the generals follow, except when only
	/// the items were reloaded (bItemDelState_g, after a grade-up that used items).
	/// </summary>
	void RecvItemList(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		if (result != Result.SUCCESS)
		{
			CallHandler("ShowPopupNetworkError");
			return;
		}

		GlobalManager global = GlobalManager.Instance;
		byte bMore = buffer.GetByte();
		int count = buffer.GetWord();
		long lastDbId = 0;
		for (int i = 0; i < count; i++)
		{
			ItemData data = ItemData.Read(buffer);
			global.AddMyItem(data.dbId, data.itemId);
			ItemInfo itemInfo = global.myItemList_g[global.myItemList_g.Count - 1];
			itemInfo.buildUp_ = data.buildUp;
			itemInfo.usedGeneralDbId_ = data.usedGeneralDbId;
			lastDbId = data.dbId;
		}

		if (bMore == 1)
		{
			SendItemList(lastDbId);
			return;
		}

		if (global.bItemDelState_g)
		{
			global.bItemDelState_g = false;
			LinkEquipItems(global.networkGeneralUnitList_g);
			LinkEquipItems(global.myGeneralUnitList_g);
			return;
		}

		SendGeneralList(0);
	}

	public void SendGeneralList(long lastGeneralDbId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.GENERAL_LIST);
		buffer.AddLongLong(lastGeneralDbId);
		Send(buffer);
	}

	/// <summary>
	/// Generals come a page at a time, each with its equipped items and team places. After the
	/// last page: the mail claim-all reload ends here (RecvGeneralListSuccess), the login goes on
	/// to the quest clear lists.
	/// </summary>
	void RecvGeneralList(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		if (result != Result.SUCCESS)
		{
			CallHandler("ShowPopupNetworkError");
			return;
		}

		GlobalManager global = GlobalManager.Instance;
		byte bMore = buffer.GetByte();
		int count = buffer.GetWord();
		long lastDbId = 0;
		List<UnitInfo> added = new List<UnitInfo>();
		for (int i = 0; i < count; i++)
		{
			GeneralData data = GeneralData.Read(buffer);
			UnitInfo unitInfo = new UnitInfo();
			unitInfo.dbId_ = data.dbId;
			unitInfo.id_ = data.generalId;
			unitInfo.unitClass_ = data.unitClass;
			unitInfo.level_ = data.level;
			unitInfo.totalExp_ = data.totalExp;
			unitInfo.currentExp_ = data.currentExp;
			unitInfo.levelRemainPoint_ = data.levelRemainPoint;
			for (int k = 0; k < 5; k++)
			{
				unitInfo.levelPoint_[k] = data.levelPoint[k];
				unitInfo.maxGradeCategoryUpCnt_[k] = data.maxGradeCategoryUpCnt[k];
			}
			unitInfo.generalUpCnt_ = data.generalUpCnt;
			unitInfo.sameGeneralUpCnt_ = data.sameGeneralUpCnt;
			unitInfo.maxGradeUpExceptionGeneralCnt_ = data.maxGradeUpExceptionGeneralCnt;

			global.networkGeneralUnitList_g.Add(unitInfo);
			added.Add(unitInfo);
			lastDbId = data.dbId;
		}
		LinkEquipItems(added);
		SetTeamIndexes(added);

		if (bMore == 1)
		{
			SendGeneralList(lastDbId);
			return;
		}

		if (global.bAllGetState_)
		{
			CallHandler("RecvGeneralListSuccess");
			return;
		}

		global.networkMissionType_g = 0;
		SendMissionList((byte)global.networkMissionType_g, 0);
	}

	public void SendMissionList(byte type, uint lastMissionId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.MISSION_LIST);
		buffer.AddByte(type);
		buffer.AddDword(lastMissionId);
		Send(buffer);
	}

	/// <summary>
	/// The cleared quests of one mission type a page at a time; after the last type the login's
	/// data is complete (RecvLoginAllDataSuccess).
	/// </summary>
	void RecvMissionList(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		if (result != Result.SUCCESS)
		{
			CallHandler("ShowPopupNetworkError");
			return;
		}

		GlobalManager global = GlobalManager.Instance;
		byte type = buffer.GetByte();
		byte bMore = buffer.GetByte();
		int count = buffer.GetWord();
		uint lastQuestId = 0;
		List<QuestInfo> list = GetQuestClearList(type);
		for (int i = 0; i < count; i++)
		{
			QuestClearData data = QuestClearData.Read(buffer);
			QuestInfo questInfo = new QuestInfo();
			questInfo.questId_ = data.questId;
			questInfo.missionType_ = data.missionType;
			questInfo.difficulty_ = data.difficulty;
			questInfo.currentMastery_ = data.currentMastery;
			questInfo.completion_ = data.completion;
			if (list != null)
				list.Add(questInfo);
			lastQuestId = (uint)data.questId;
		}

		if (bMore == 1)
		{
			SendMissionList(type, lastQuestId);
			return;
		}

		global.networkMissionType_g = type + 1;
		if (global.networkMissionType_g < MISSION_TYPE_COUNT)
		{
			SendMissionList((byte)global.networkMissionType_g, 0);
			return;
		}

		global.bNetworkLoginReadyState_g = true;
		CallHandler("RecvLoginAllDataSuccess");
	}

	// * 다른 화면들의 요청 ---------------------------
	// The requests of the other screens: each writes its arguments in order (long LONGLONG, int and
	// uint DWORD, text TEXT(size)), as CsProtoBuf says; their replies come with the issues of their
	// screens.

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

	public void SendStaminaCharge(int chargeType)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.STAMINA_CHARGE);
		buffer.AddDword((uint)chargeType);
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

	public void SendGoldConsumption()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.GOLD_CONSUMPTION);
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

	public void SendCorpsExpansion()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.CORPS_EXPANSION);
		Send(buffer);
	}

	public void SendConnectionCheck()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.CONNECTION_CHECK);
		Send(buffer);
	}

	public void SendTutorialReward()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.TUTORIAL_REWARD);
		Send(buffer);
	}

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

	public void SendGeneralDepoly(long generalDbId, long prevGeneralDbId, int teamSlotIndex, int generalIndex)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.GENERAL_DEPOLY);
		buffer.AddLongLong(generalDbId);
		buffer.AddLongLong(prevGeneralDbId);
		buffer.AddDword((uint)teamSlotIndex);
		buffer.AddDword((uint)generalIndex);
		Send(buffer);
	}

	public void SendTeamSelect(int teamIndex)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.TEAM_SELECT);
		buffer.AddDword((uint)teamIndex);
		Send(buffer);
	}

	public void SendGeneralGrowUp(long generalDbId, long spendDbId1, long spendDbId2, long spendDbId3, long spendDbId4, long spendDbId5)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.GENERAL_GROWUP);
		buffer.AddLongLong(generalDbId);
		buffer.AddLongLong(spendDbId1);
		buffer.AddLongLong(spendDbId2);
		buffer.AddLongLong(spendDbId3);
		buffer.AddLongLong(spendDbId4);
		buffer.AddLongLong(spendDbId5);
		Send(buffer);
	}

	public void SendGeneralGradeUp(long generalDbId, long spendGeneralDbId, int useCash)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.GENERAL_GRADEUP);
		buffer.AddLongLong(generalDbId);
		buffer.AddLongLong(spendGeneralDbId);
		buffer.AddDword((uint)useCash);
		Send(buffer);
	}

	public void SendGeneralBuildUp(long generalDbId, int useCash)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.GENERAL_BUILDUP);
		buffer.AddLongLong(generalDbId);
		buffer.AddDword((uint)useCash);
		Send(buffer);
	}

	public void SendChangeClass(long generalDbId, int classIndex, long spendDbId1, long spendDbId2, long spendDbId3, long spendDbId4)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.CHANGE_CLASS);
		buffer.AddLongLong(generalDbId);
		buffer.AddDword((uint)classIndex);
		buffer.AddLongLong(spendDbId1);
		buffer.AddLongLong(spendDbId2);
		buffer.AddLongLong(spendDbId3);
		buffer.AddLongLong(spendDbId4);
		Send(buffer);
	}

	public void SendAbilitySetting(long generalDbId, int levelPoint1, int levelPoint2, int levelPoint3, int levelPoint4, int levelPoint5, int remainPoint)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.ABILITY_SETTING);
		buffer.AddLongLong(generalDbId);
		buffer.AddDword((uint)levelPoint1);
		buffer.AddDword((uint)levelPoint2);
		buffer.AddDword((uint)levelPoint3);
		buffer.AddDword((uint)levelPoint4);
		buffer.AddDword((uint)levelPoint5);
		buffer.AddDword((uint)remainPoint);
		Send(buffer);
	}

	public void SendAbilityReset(long generalDbId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.ABILITY_RESET);
		buffer.AddLongLong(generalDbId);
		Send(buffer);
	}

	public void SendGeneralSell(long dbId1, long dbId2, long dbId3, long dbId4, long dbId5, long dbId6, long dbId7, long dbId8, long dbId9, long dbId10)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.GENERAL_SELL);
		buffer.AddLongLong(dbId1);
		buffer.AddLongLong(dbId2);
		buffer.AddLongLong(dbId3);
		buffer.AddLongLong(dbId4);
		buffer.AddLongLong(dbId5);
		buffer.AddLongLong(dbId6);
		buffer.AddLongLong(dbId7);
		buffer.AddLongLong(dbId8);
		buffer.AddLongLong(dbId9);
		buffer.AddLongLong(dbId10);
		Send(buffer);
	}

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

	public void SendItemEquip(long generalDbId, long itemDbId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.ITEM_EQUIP);
		buffer.AddLongLong(generalDbId);
		buffer.AddLongLong(itemDbId);
		Send(buffer);
	}

	public void SendItemBuildUp(long itemDbId, int useCash)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.ITEM_BUILDUP);
		buffer.AddLongLong(itemDbId);
		buffer.AddDword((uint)useCash);
		Send(buffer);
	}

	public void SendItemSell(long dbId1, long dbId2, long dbId3, long dbId4, long dbId5, long dbId6, long dbId7, long dbId8, long dbId9, long dbId10)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.ITEM_SELL);
		buffer.AddLongLong(dbId1);
		buffer.AddLongLong(dbId2);
		buffer.AddLongLong(dbId3);
		buffer.AddLongLong(dbId4);
		buffer.AddLongLong(dbId5);
		buffer.AddLongLong(dbId6);
		buffer.AddLongLong(dbId7);
		buffer.AddLongLong(dbId8);
		buffer.AddLongLong(dbId9);
		buffer.AddLongLong(dbId10);
		Send(buffer);
	}

	public void SendItemSlotClear(long generalDbId, long itemDbId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.ITEM_SLOT_CLEAR);
		buffer.AddLongLong(generalDbId);
		buffer.AddLongLong(itemDbId);
		Send(buffer);
	}

	public void SendQuestStart(uint questId, int difficulty, int currentMastery, int missionType)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.QUEST_START);
		buffer.AddDword(questId);
		buffer.AddDword((uint)difficulty);
		buffer.AddDword((uint)currentMastery);
		buffer.AddDword((uint)missionType);
		Send(buffer);
	}

	public void SendQuestEnd(int result)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.QUEST_END);
		buffer.AddDword((uint)result);
		Send(buffer);
	}

	public void SendQuestRetry()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.QUEST_RETRY);
		Send(buffer);
	}

	public void SendSecretMissionTime()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.SECRET_MISSION_TIME);
		Send(buffer);
	}

	public void SendAchievementList(int lastAchievementId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.ACHIEVEMENT_LIST);
		buffer.AddDword((uint)lastAchievementId);
		Send(buffer);
	}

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

	public void SendFriendUse(long friendDbId, long friendUId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.FRIEND_USE);
		buffer.AddLongLong(friendDbId);
		buffer.AddLongLong(friendUId);
		Send(buffer);
	}

	public void SendFriendPaid(int friendNpcId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.FRIEND_PAID);
		buffer.AddDword((uint)friendNpcId);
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

	public void SendWorldInfo()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.WORLD_INFO);
		Send(buffer);
	}

	public void SendWorldMyInfo()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.WORLD_MY_INFO);
		Send(buffer);
	}

	public void SendGainStipend()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.GAIN_STIPEND);
		Send(buffer);
	}

	public void SendCastleInfo(int castleId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.CASTLE_INFO);
		buffer.AddDword((uint)castleId);
		Send(buffer);
	}

	public void SendNationChoice(int nation)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.NATION_CHOICE);
		buffer.AddDword((uint)nation);
		Send(buffer);
	}

	public void SendWorldCorpsDepoly(long generalDbId, int worldTeamIndex, int positionIndex, long prevGeneralDbId, int deployType)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.WORLD_CORPS_DEPOLY);
		buffer.AddLongLong(generalDbId);
		buffer.AddDword((uint)worldTeamIndex);
		buffer.AddDword((uint)positionIndex);
		buffer.AddLongLong(prevGeneralDbId);
		buffer.AddDword((uint)deployType);
		Send(buffer);
	}

	public void SendWorldGuardDepoly(int castleId, int deployType)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.WORLD_GUARD_DEPOLY);
		buffer.AddDword((uint)castleId);
		buffer.AddDword((uint)deployType);
		Send(buffer);
	}

	public void SendWorldCorpsReinforcement(int castleId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.WORLD_CORPS_REINFORCEMENT);
		buffer.AddDword((uint)castleId);
		Send(buffer);
	}

	public void SendCastleAttackStart(int castleId, int worldTeamSlot)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.CASTLE_ATTACK_START);
		buffer.AddDword((uint)castleId);
		buffer.AddDword((uint)worldTeamSlot);
		Send(buffer);
	}

	public void SendCastleAttackEnd(int result)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.CASTLE_ATTACK_END);
		buffer.AddDword((uint)result);
		Send(buffer);
	}

	public void SendInternalAffairs(int castleId, int targetLevel, int affairsType, int useCash)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.INTERNAL_AFFAIRS);
		buffer.AddDword((uint)castleId);
		buffer.AddDword((uint)targetLevel);
		buffer.AddDword((uint)affairsType);
		buffer.AddDword((uint)useCash);
		Send(buffer);
	}

	public void SendNationOfficerList(int nation)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.NATION_OFFICER_LIST);
		buffer.AddDword((uint)nation);
		Send(buffer);
	}

	public void SendCastleOfficerList(int castleId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.CASTLE_OFFICER_LIST);
		buffer.AddDword((uint)castleId);
		Send(buffer);
	}

	public void SendWorldTotalRank(int nation, int lastRank)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.WORLD_TOTAL_RANK);
		buffer.AddDword((uint)nation);
		buffer.AddDword((uint)lastRank);
		Send(buffer);
	}

	public void SendNationMissionRankInfo()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.NATION_MISSION_RANK_INFO);
		Send(buffer);
	}

	public void SendWorldBoardList(int boardTab, long lastBoardId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.WORLD_BOARD_LIST);
		buffer.AddDword((uint)boardTab);
		buffer.AddLongLong(lastBoardId);
		Send(buffer);
	}

	public void SendWorldBoardWrite(int boardTab, string message)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.WORLD_BOARD_WRITE);
		buffer.AddDword((uint)boardTab);
		Text.Add(buffer, message, Text.BOARD_MSG_SIZE);
		Send(buffer);
	}

	public void SendBattleList(long lastBattleId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.BATTLE_LIST);
		buffer.AddLongLong(lastBattleId);
		Send(buffer);
	}

	public void SendBattleCorps(long battleId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.BATTLE_CORPS);
		buffer.AddLongLong(battleId);
		Send(buffer);
	}

	public void SendFriendlyMatchStart(long friendUId, int worldTeamSlot)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.FRIENDLY_MATCH_START);
		buffer.AddLongLong(friendUId);
		buffer.AddDword((uint)worldTeamSlot);
		Send(buffer);
	}

	public void SendFriendlyMatchEnd(int result)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.FRIENDLY_MATCH_END);
		buffer.AddDword((uint)result);
		Send(buffer);
	}

	// * 변환 -------------------------------------
	List<QuestInfo> GetQuestClearList(int missionType)
	{
		GlobalManager global = GlobalManager.Instance;
		if (missionType == (int)GlobalData.MissionType.NORMAL) return global.networkNormalQuestClearList_g;
		if (missionType == (int)GlobalData.MissionType.BOSS) return global.networkSpecialQuestClearList_g;
		if (missionType == (int)GlobalData.MissionType.SECRET) return global.networkSecretQuestClearList_g;
		if (missionType == (int)GlobalData.MissionType.QUARTERS) return global.networkNationQuestClearList_g;
		return null;
	}

	void SetAvatarInfo(AvatarData data)
	{
		AvatarInfo avatar = GlobalManager.Instance.myAvatarInfo_g;
		avatar.uid_ = data.uid;
		avatar.nickName_ = data.nickName;
		avatar.systemId_ = data.systemId;
		avatar.level_ = data.level;
		avatar.totalExp_ = data.totalExp;
		avatar.nation_ = data.nation;
		avatar.cash_ = data.cash;
		avatar.money_ = data.money;
		avatar.stamina_ = data.stamina;
		avatar.maxStamina_ = data.maxStamina;
		avatar.staminaTime_ = data.staminaTime;
		avatar.cost_ = data.cost;
		avatar.generalBoost_ = data.generalBoost;
		avatar.itemBoost_ = data.itemBoost;
		avatar.generalSlotCnt_ = data.generalSlotCnt;
		avatar.friendPoint_ = data.friendPoint;
		avatar.friendGetPoint_ = data.friendGetPoint;
		avatar.itemSlotCnt_ = data.itemSlotCnt;
		avatar.friendSlotCnt_ = data.friendSlotCnt;
		avatar.teamSlotCnt_ = data.teamSlotCnt;
		avatar.selectedTeamSlotIndex_ = data.selectedTeamSlotIndex;
		avatar.gainFriendPoint_ = data.gainFriendPoint;
		avatar.freeRation_ = data.freeRation;
		avatar.highGeneralBoost_ = data.highGeneralBoost;
		avatar.useGold_ = data.useGold;
		avatar.freeAttackCnt_ = data.freeAttackCnt;
		avatar.itemCintamaniCnt_ = data.itemCintamaniCnt;
		avatar.currentWorldTeamSlot_ = data.currentWorldTeamSlot;
		avatar.currentPostCastleIndex_ = data.currentPostCastleIndex;
		avatar.worldTotalRankPoint_ = data.worldTotalRankPoint;
		avatar.worldWeekRankPoint_ = data.worldWeekRankPoint;
		avatar.worldGainRankPoint_ = data.worldGainRankPoint;
		avatar.worldRankPosition_ = data.worldRankPosition;
		avatar.worldRankId_ = data.worldRankId;
		avatar.resetNationChangeTime_ = data.resetNationChangeTime;
		avatar.nextGainStipendTime_ = data.nextGainStipendTime;
		avatar.worldCorpsReinforcementCnt_ = data.worldCorpsReinforcementCnt;
	}

	TeamFormationInfo ToTeamFormation(FormationData data)
	{
		TeamFormationInfo info = new TeamFormationInfo();
		for (int i = 0; i < FormationData.POSITION_COUNT; i++)
		{
			info.generalDbIds_[i] = data.generalDbIds[i];
			info.weaponDbIds_[i] = data.weaponDbIds[i];
			info.armorDbIds_[i] = data.armorDbIds[i];
			info.vehicleDbIds_[i] = data.vehicleDbIds[i];
			info.aiTypes_[i] = data.aiTypes[i];
		}
		return info;
	}

	/// <summary>
	/// Puts each general's equipped items (by the items' usedGeneralDbId_) into its three slots:
	/// weapon, armor, vehicle.
	/// </summary>
	void LinkEquipItems(List<UnitInfo> units)
	{
		List<ItemInfo> items = GlobalManager.Instance.myItemList_g;
		foreach (UnitInfo unitInfo in units)
		{
			for (int slot = 0; slot < unitInfo.equipItemInfos_.Length; slot++)
			{
				unitInfo.equipItemInfos_[slot] = null;
				unitInfo.equipItemIds_[slot] = 0;
			}
			foreach (ItemInfo itemInfo in items)
			{
				if (itemInfo.usedGeneralDbId_ != unitInfo.dbId_ || unitInfo.dbId_ == 0)
					continue;
				int slot = itemInfo.itemType_;
				if (slot < 0 || slot >= unitInfo.equipItemInfos_.Length)
					continue;
				unitInfo.equipItemInfos_[slot] = itemInfo;
				unitInfo.equipItemIds_[slot] = itemInfo.id_;
			}
		}
	}

	/// <summary>
	/// Team places from the formations: teamIndex_[team] is the team number from 1 and
	/// teamPositionIndex_[team] the place in it, as MailUIControl sets them after a reload.
	/// </summary>
	void SetTeamIndexes(List<UnitInfo> units)
	{
		AvatarInfo avatar = GlobalManager.Instance.myAvatarInfo_g;
		foreach (UnitInfo unitInfo in units)
		{
			for (int team = 0; team < avatar.teamFormations_.Length && team < unitInfo.teamIndex_.Length; team++)
			{
				unitInfo.teamIndex_[team] = 0;
				unitInfo.teamPositionIndex_[team] = 0;
				TeamFormationInfo formation = avatar.teamFormations_[team];
				if (formation == null || team >= avatar.teamSlotCnt_)
					continue;
				for (int position = 0; position < formation.generalDbIds_.Length; position++)
				{
					if (formation.generalDbIds_[position] != 0 && formation.generalDbIds_[position] == unitInfo.dbId_)
					{
						unitInfo.teamIndex_[team] = team + 1;
						unitInfo.teamPositionIndex_[team] = position;
					}
				}
			}
		}
	}
}
