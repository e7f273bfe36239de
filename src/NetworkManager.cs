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
public partial class NetworkManager : MonoBehaviour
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

	/// <summary>A request with no body.</summary>
	void SendRequest(ushort msgType)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(msgType);
		Send(buffer);
	}

	/// <summary>A request of LONGLONG values, in order.</summary>
	void SendLongs(ushort msgType, params long[] values)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(msgType);
		foreach (long value in values)
			buffer.AddLongLong(value);
		Send(buffer);
	}

	/// <summary>A request of DWORD values, in order.</summary>
	void SendDwords(ushort msgType, params long[] values)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(msgType);
		foreach (long value in values)
			buffer.AddDword((uint)value);
		Send(buffer);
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
				if (!ProcessAreaMessage(msgType, buffer))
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
		SendLongs(MsgType.LOGIN, uid);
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
		SendRequest(MsgType.LOGIN_EVENT);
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
		SendLongs(MsgType.ITEM_LIST, lastItemDbId);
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
		SendLongs(MsgType.GENERAL_LIST, lastGeneralDbId);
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

	/// <summary>The replies of the other areas, each in its own file.</summary>
	bool ProcessAreaMessage(ushort msgType, OverlapBuff buffer)
	{
		return ProcessMyInfoMessage(msgType, buffer)
			|| ProcessCorpsMessage(msgType, buffer)
			|| ProcessShopMessage(msgType, buffer)
			|| ProcessMissionMessage(msgType, buffer)
			|| ProcessFriendMailMessage(msgType, buffer)
			|| ProcessWorldMessage(msgType, buffer)
			|| ProcessOptionMessage(msgType, buffer);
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
	/// teamPositionIndex_[team] the place in it, as MailUIControl sets them after a reload;
	/// worldTeamIndex_ and worldTeamPositionIndex_ alike from the world corps, as WorldTeamFormationUIControl sets them.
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
			for (int team = 0; team < avatar.worldTeamFormations_.Length; team++)
			{
				int position = avatar.worldTeamFormations_[team] == null ? -1 : System.Array.IndexOf(avatar.worldTeamFormations_[team].generalDbIds_, unitInfo.dbId_);
				if (position >= 0 && unitInfo.dbId_ != 0)
				{
					unitInfo.worldTeamIndex_ = team + 1;
					unitInfo.worldTeamPositionIndex_ = position;
				}
			}
		}
	}
}
