// The game server protocol: message ids (ClientMessage), result codes (ReturnCode), server-sent
// notices (ClientNotify) and the shared record layouts (Common). Every message travels in one
// OverlapBuff: the 20-byte header (size, type, ...) and a body written with AddByte / AddWord /
// AddDword / AddLongLong / AddArray, numbers in network byte order. A reply carries the id of its
// request. Each id's request and reply layout is written beside its constant; the compound records
// are written and read by the Common helpers, which both the client (NetworkManager) and the
// server use.
//
// Layout words: BYTE, WORD, DWORD (int values travel as DWORD), LONGLONG, TEXT(n) (AddArray of a
// UTF-16 string in a fixed field of n bytes, zero-padded), and the Common records by name.
// Every reply starts with result BYTE (ReturnCode); the rest of the layout follows only when the
// result is SUCCESS unless the comment says otherwise.
// The ids without a layout below are requested by the other screens: their request is the
// arguments of NetworkManager's Send method in order (long LONGLONG, int / uint DWORD, string
// TEXT(n) with the Text sizes); their reply layouts are written in the files of their areas.
namespace CsProtoBuf.ClientMessage
{
	public static partial class MsgType
	{
		// ---- Title: account, login and the login's data ---------------------------------------

		/// request: nickName TEXT(NICKNAME_SIZE), passWord TEXT(PASSWORD_SIZE), nation BYTE
		/// reply:   result BYTE (ALREADY_USE_ID for a taken nickname), uid LONGLONG
		public const ushort USER_MAKE				= 0x0101;
		/// request: uid LONGLONG
		/// reply:   result BYTE (NO_USER), AvatarData, premiumRemainTime DWORD,
		///          secret missions 4 x (missionId DWORD, remainTime DWORD),
		///          FormationData x 5 (teams), FormationData x 5 (world teams)
		public const ushort LOGIN					= 0x0102;
		/// request: nickName TEXT(NICKNAME_SIZE), passWord TEXT(PASSWORD_SIZE)
		/// reply:   result BYTE (NO_USER, WRONG_PASSWORD), uid LONGLONG
		public const ushort USER_RECOVERY			= 0x0103;
		/// request: (nothing)
		/// reply:   result BYTE, todayDate DWORD (yyyymmdd), bRewarded BYTE (1 when today's reward
		///          was given by this request), myLoginAccumulate DWORD, eventCount BYTE,
		///          LoginEventDay x eventCount, AvatarData (after the reward)
		public const ushort LOGIN_EVENT				= 0x0104;
		/// request: lastItemDbId LONGLONG (0 for the first page)
		/// reply:   result BYTE, bMore BYTE (1: ask again from the last dbId), count WORD,
		///          ItemData x count (ascending dbId)
		public const ushort ITEM_LIST				= 0x0105;
		/// request: lastGeneralDbId LONGLONG (0 for the first page)
		/// reply:   result BYTE, bMore BYTE, count WORD, GeneralData x count (ascending dbId)
		public const ushort GENERAL_LIST			= 0x0106;
		/// request: missionType BYTE (GlobalData.MissionType), lastQuestId DWORD (0 first)
		/// reply:   result BYTE, missionType BYTE, bMore BYTE, count WORD,
		///          QuestClearData x count (ascending questId)
		public const ushort MISSION_LIST			= 0x0107;
	}
}

namespace CsProtoBuf.ReturnCode
{
	public static class Result
	{
		public const byte SUCCESS			= 0;
		/// <summary>Any other refusal (unknown message, malformed request).</summary>
		public const byte FAIL				= 1;
		/// <summary>User make: the nickname is taken (TitleManager.ShowPopupAlreayId).</summary>
		public const byte ALREADY_USE_ID	= 2;
		/// <summary>No account with that uid or nickname.</summary>
		public const byte NO_USER			= 3;
		/// <summary>Recovery: the password does not match (TitleManager.RecvUserRecorveryFail).</summary>
		public const byte WRONG_PASSWORD	= 4;
		/// <summary>A request that needs a login came before one.</summary>
		public const byte NOT_LOGIN			= 5;
		/// <summary>User make: an empty nickname or password, or a blocked word.</summary>
		public const byte INVALID_NAME		= 6;
		public const byte NOT_ENOUGH_CASH	= 7;
		public const byte NOT_ENOUGH_MONEY	= 8;
		public const byte SLOT_FULL			= 9;
	}
}

namespace CsProtoBuf.ClientNotify
{
	/// <summary>
	/// Messages the server sends unasked; ids apart from the ClientMessage ids. Their layouts are
	/// written in the files of their receivers' areas (GameFieldManager.RecvSystemNoticeSuccess,
	/// RecvAchievementFinishSuccess, MyInfoManager.RecvRankAppointSuccess).
	/// </summary>
	public static class NotifyType
	{
		public const ushort SYSTEM_NOTICE		= 0x0901;
		public const ushort ACHIEVEMENT_FINISH	= 0x0902;
		/// <summary>After a world reply that made the account one of its nation's officers: result BYTE, AvatarData.</summary>
		public const ushort RANK_APPOINT		= 0x0903;
	}
}

namespace CsProtoBuf.Common
{
	/// <summary>Fixed text fields (UTF-16, so two bytes a character).</summary>
	public static class Text
	{
		/// <summary>Nicknames: the title screen allows 2 to 10 characters.</summary>
		public const int NICKNAME_SIZE = 24;
		public const int PASSWORD_SIZE = 40;
		public const int COUPON_SIZE = 40;
		public const int ORDER_ID_SIZE = 128;
		public const int BOARD_MSG_SIZE = 400;

		public static void Add(OverlapBuff buff, string text, int size)
		{
			if (text == null) text = string.Empty;
			if (text.Length * 2 > size) text = text.Substring(0, size / 2);
			buff.AddArray(text, size);
		}

		public static string Get(OverlapBuff buff, int size)
		{
			return buff.GetArray(size).TrimEnd('\0');
		}
	}

	/// <summary>
	/// The account as the login sends it (AvatarInfo's fields): uid LONGLONG, nickName
	/// TEXT(NICKNAME_SIZE), then DWORDs in this order.
	/// </summary>
	public class AvatarData
	{
		public long uid;
		public string nickName = string.Empty;
		public int systemId, level = 1, totalExp, nation, cash, money, stamina, maxStamina, staminaTime, cost;
		public int generalBoost, itemBoost, generalSlotCnt = 30, friendPoint, friendGetPoint, itemSlotCnt = 30;
		public int friendSlotCnt = 10, teamSlotCnt = 3, selectedTeamSlotIndex, gainFriendPoint, freeRation;
		public int highGeneralBoost, useGold, freeAttackCnt, itemCintamaniCnt;
		public int currentWorldTeamSlot, currentPostCastleIndex, worldTotalRankPoint, worldWeekRankPoint;
		public int worldGainRankPoint, worldRankPosition, worldRankId, resetNationChangeTime;
		public int nextGainStipendTime, worldCorpsReinforcementCnt;

		int[] Numbers()
		{
			return new int[] { systemId, level, totalExp, nation, cash, money, stamina, maxStamina, staminaTime, cost,
				generalBoost, itemBoost, generalSlotCnt, friendPoint, friendGetPoint, itemSlotCnt,
				friendSlotCnt, teamSlotCnt, selectedTeamSlotIndex, gainFriendPoint, freeRation,
				highGeneralBoost, useGold, freeAttackCnt, itemCintamaniCnt,
				currentWorldTeamSlot, currentPostCastleIndex, worldTotalRankPoint, worldWeekRankPoint,
				worldGainRankPoint, worldRankPosition, worldRankId, resetNationChangeTime,
				nextGainStipendTime, worldCorpsReinforcementCnt };
		}

		public void Write(OverlapBuff buff)
		{
			buff.AddLongLong(uid);
			Text.Add(buff, nickName, Text.NICKNAME_SIZE);
			foreach (int n in Numbers())
				buff.AddDword((uint)n);
		}

		public static AvatarData Read(OverlapBuff buff)
		{
			AvatarData a = new AvatarData();
			a.uid = buff.GetLongLong();
			a.nickName = Text.Get(buff, Text.NICKNAME_SIZE);
			int[] n = new int[a.Numbers().Length];
			for (int i = 0; i < n.Length; i++)
				n[i] = (int)buff.GetDWord();
			int k = 0;
			a.systemId = n[k++]; a.level = n[k++]; a.totalExp = n[k++]; a.nation = n[k++]; a.cash = n[k++];
			a.money = n[k++]; a.stamina = n[k++]; a.maxStamina = n[k++]; a.staminaTime = n[k++]; a.cost = n[k++];
			a.generalBoost = n[k++]; a.itemBoost = n[k++]; a.generalSlotCnt = n[k++]; a.friendPoint = n[k++];
			a.friendGetPoint = n[k++]; a.itemSlotCnt = n[k++];
			a.friendSlotCnt = n[k++]; a.teamSlotCnt = n[k++]; a.selectedTeamSlotIndex = n[k++];
			a.gainFriendPoint = n[k++]; a.freeRation = n[k++];
			a.highGeneralBoost = n[k++]; a.useGold = n[k++]; a.freeAttackCnt = n[k++]; a.itemCintamaniCnt = n[k++];
			a.currentWorldTeamSlot = n[k++]; a.currentPostCastleIndex = n[k++]; a.worldTotalRankPoint = n[k++];
			a.worldWeekRankPoint = n[k++];
			a.worldGainRankPoint = n[k++]; a.worldRankPosition = n[k++]; a.worldRankId = n[k++];
			a.resetNationChangeTime = n[k++];
			a.nextGainStipendTime = n[k++]; a.worldCorpsReinforcementCnt = n[k++];
			return a;
		}
	}

	/// <summary>
	/// One owned general (UnitInfo's network fields): dbId LONGLONG, generalId DWORD, unitClass
	/// DWORD, level DWORD, totalExp DWORD, currentExp DWORD, levelRemainPoint DWORD, levelPoint
	/// DWORD x 5, generalUpCnt DWORD, sameGeneralUpCnt DWORD, maxGradeUpExceptionGeneralCnt DWORD,
	/// maxGradeCategoryUpCnt DWORD x 5.
	/// </summary>
	public class GeneralData
	{
		public long dbId;
		public int generalId, unitClass, level = 1, totalExp, currentExp, levelRemainPoint;
		public int[] levelPoint = new int[5];
		public int generalUpCnt, sameGeneralUpCnt, maxGradeUpExceptionGeneralCnt;
		public int[] maxGradeCategoryUpCnt = new int[5];

		public void Write(OverlapBuff buff)
		{
			buff.AddLongLong(dbId);
			buff.AddDword((uint)generalId);
			buff.AddDword((uint)unitClass);
			buff.AddDword((uint)level);
			buff.AddDword((uint)totalExp);
			buff.AddDword((uint)currentExp);
			buff.AddDword((uint)levelRemainPoint);
			for (int i = 0; i < 5; i++) buff.AddDword((uint)levelPoint[i]);
			buff.AddDword((uint)generalUpCnt);
			buff.AddDword((uint)sameGeneralUpCnt);
			buff.AddDword((uint)maxGradeUpExceptionGeneralCnt);
			for (int i = 0; i < 5; i++) buff.AddDword((uint)maxGradeCategoryUpCnt[i]);
		}

		public static GeneralData Read(OverlapBuff buff)
		{
			GeneralData g = new GeneralData();
			g.dbId = buff.GetLongLong();
			g.generalId = (int)buff.GetDWord();
			g.unitClass = (int)buff.GetDWord();
			g.level = (int)buff.GetDWord();
			g.totalExp = (int)buff.GetDWord();
			g.currentExp = (int)buff.GetDWord();
			g.levelRemainPoint = (int)buff.GetDWord();
			for (int i = 0; i < 5; i++) g.levelPoint[i] = (int)buff.GetDWord();
			g.generalUpCnt = (int)buff.GetDWord();
			g.sameGeneralUpCnt = (int)buff.GetDWord();
			g.maxGradeUpExceptionGeneralCnt = (int)buff.GetDWord();
			for (int i = 0; i < 5; i++) g.maxGradeCategoryUpCnt[i] = (int)buff.GetDWord();
			return g;
		}
	}

	/// <summary>
	/// One owned item: dbId LONGLONG, itemId DWORD, buildUp DWORD, usedGeneralDbId LONGLONG (0 when
	/// not equipped). The rest (type, grade, specs...) comes from the item table.
	/// </summary>
	public class ItemData
	{
		public long dbId;
		public int itemId, buildUp;
		public long usedGeneralDbId;

		public void Write(OverlapBuff buff)
		{
			buff.AddLongLong(dbId);
			buff.AddDword((uint)itemId);
			buff.AddDword((uint)buildUp);
			buff.AddLongLong(usedGeneralDbId);
		}

		public static ItemData Read(OverlapBuff buff)
		{
			ItemData d = new ItemData();
			d.dbId = buff.GetLongLong();
			d.itemId = (int)buff.GetDWord();
			d.buildUp = (int)buff.GetDWord();
			d.usedGeneralDbId = buff.GetLongLong();
			return d;
		}
	}

	/// <summary>
	/// One team (TeamFormationInfo): 5 positions x (generalDbId LONGLONG, weaponDbId LONGLONG,
	/// armorDbId LONGLONG, vehicleDbId LONGLONG, aiType BYTE).
	/// </summary>
	public class FormationData
	{
		public const int POSITION_COUNT = 5;
		public long[] generalDbIds = new long[POSITION_COUNT];
		public long[] weaponDbIds = new long[POSITION_COUNT];
		public long[] armorDbIds = new long[POSITION_COUNT];
		public long[] vehicleDbIds = new long[POSITION_COUNT];
		public int[] aiTypes = new int[POSITION_COUNT];

		public void Write(OverlapBuff buff)
		{
			for (int i = 0; i < POSITION_COUNT; i++)
			{
				buff.AddLongLong(generalDbIds[i]);
				buff.AddLongLong(weaponDbIds[i]);
				buff.AddLongLong(armorDbIds[i]);
				buff.AddLongLong(vehicleDbIds[i]);
				buff.AddByte((byte)aiTypes[i]);
			}
		}

		public static FormationData Read(OverlapBuff buff)
		{
			FormationData f = new FormationData();
			for (int i = 0; i < POSITION_COUNT; i++)
			{
				f.generalDbIds[i] = buff.GetLongLong();
				f.weaponDbIds[i] = buff.GetLongLong();
				f.armorDbIds[i] = buff.GetLongLong();
				f.vehicleDbIds[i] = buff.GetLongLong();
				f.aiTypes[i] = buff.GetByte();
			}
			return f;
		}
	}

	/// <summary>
	/// One cleared quest (QuestInfo): questId DWORD, missionType BYTE, difficulty BYTE,
	/// currentMastery DWORD, completion DWORD.
	/// </summary>
	public class QuestClearData
	{
		public int questId, missionType, difficulty = 1, currentMastery, completion;

		public void Write(OverlapBuff buff)
		{
			buff.AddDword((uint)questId);
			buff.AddByte((byte)missionType);
			buff.AddByte((byte)difficulty);
			buff.AddDword((uint)currentMastery);
			buff.AddDword((uint)completion);
		}

		public static QuestClearData Read(OverlapBuff buff)
		{
			QuestClearData q = new QuestClearData();
			q.questId = (int)buff.GetDWord();
			q.missionType = buff.GetByte();
			q.difficulty = buff.GetByte();
			q.currentMastery = (int)buff.GetDWord();
			q.completion = (int)buff.GetDWord();
			return q;
		}
	}

	/// <summary>
	/// One day of the login event (LoginEventInfo's lists): loginAccumulate DWORD (the day, from
	/// 1), gainType BYTE (1 cash, 2 money, 3 friend point, 4 free general draw, 5 free item draw,
	/// 6 item box, 7 general box, 8 stamina), attachInfo DWORD (the amount).
	/// </summary>
	public class LoginEventDay
	{
		/// <summary>The daily check board has 31 slots.</summary>
		public const int MAX_DAYS = 31;
		public int loginAccumulate, gainType, attachInfo;

		public void Write(OverlapBuff buff)
		{
			buff.AddDword((uint)loginAccumulate);
			buff.AddByte((byte)gainType);
			buff.AddDword((uint)attachInfo);
		}

		public static LoginEventDay Read(OverlapBuff buff)
		{
			LoginEventDay d = new LoginEventDay();
			d.loginAccumulate = (int)buff.GetDWord();
			d.gainType = buff.GetByte();
			d.attachInfo = (int)buff.GetDWord();
			return d;
		}
	}
}
