// Message ids and layouts of one area: World. Each id's request and reply layout is written beside it.
namespace CsProtoBuf.ClientMessage
{
	public static partial class MsgType
	{
		/// <summary>Request: nothing. Reply: result BYTE, count BYTE, CastleSimpleData x count (every castle).</summary>
		public const ushort WORLD_INFO				= 0x0701;
		/// <summary>Request: nothing. Reply: result BYTE (NOT_YET before the next stipend time), gain DWORD, AvatarData.</summary>
		public const ushort GAIN_STIPEND			= 0x0703;
		/// <summary>Request: castleId DWORD. Reply: result BYTE, CastleDetailData.</summary>
		public const ushort CASTLE_INFO				= 0x0704;
		/// <summary>Request: nation DWORD. Reply: result BYTE (NOT_ENOUGH_CASH for a paid change), AvatarData.</summary>
		public const ushort NATION_CHOICE			= 0x0705;
		/// <summary>Request: leaving generalDbId LONGLONG, world team DWORD (from 1), position DWORD (from 1),
		/// coming generalDbId LONGLONG (0: the place is emptied), deployType DWORD. Reply: result BYTE.</summary>
		public const ushort WORLD_CORPS_DEPOLY		= 0x0706;
		/// <summary>Request: castleId DWORD, deployType DWORD (0 the free post, 1 paid with cash). Reply: result BYTE
		/// (TIME_OVER when the free post of the period is used), AvatarData.</summary>
		public const ushort WORLD_GUARD_DEPOLY		= 0x0707;
		/// <summary>Request: castleId DWORD. Reply: result BYTE, uid LONGLONG, name TEXT(NICKNAME_SIZE), rankPoint DWORD, AvatarData.</summary>
		public const ushort WORLD_CORPS_REINFORCEMENT = 0x0708;
		/// <summary>Request: castleId DWORD, world team DWORD (from 1). Reply: result BYTE (IN_TRUCE while the castle
		/// is in truce, NOT_ENOUGH_MONEY), AvatarData, EnemyCorpsData (one level of five for each guard, or the castle's own garrison).</summary>
		public const ushort CASTLE_ATTACK_START		= 0x0709;
		/// <summary>Request: result DWORD (1 won, 0 lost). Reply: result BYTE, castleId WORD, ownNation BYTE, gained rank
		/// point DWORD, AvatarData.</summary>
		public const ushort CASTLE_ATTACK_END		= 0x070A;
		/// <summary>Request: castleId DWORD, target level DWORD, affairs type DWORD (1..5), useCash DWORD. Reply: result BYTE,
		/// affairs level BYTE x 5, delItemDbId LONGLONG x 2, AvatarData.</summary>
		public const ushort INTERNAL_AFFAIRS		= 0x070B;
		/// <summary>Request: nation DWORD. Reply: result BYTE, count BYTE, RankEntryData x count (the nation's officers).</summary>
		public const ushort NATION_OFFICER_LIST		= 0x070C;
		/// <summary>Request: castleId DWORD. Reply: result BYTE, count BYTE, RankEntryData x count (the castle's guards).</summary>
		public const ushort CASTLE_OFFICER_LIST		= 0x070D;
		/// <summary>Request: nation DWORD, last rank DWORD. Reply: result BYTE, my position DWORD, count BYTE, RankEntryData x count.</summary>
		public const ushort WORLD_TOTAL_RANK		= 0x070E;
		/// <summary>Request: nothing. Reply: result BYTE, 5 x (myRankIndex BYTE, myRankPoint DWORD,
		/// 10 x (rewardType BYTE, rewardValue DWORD, rankPoint DWORD)).</summary>
		public const ushort NATION_MISSION_RANK_INFO = 0x070F;
		/// <summary>Request: tab DWORD (a nation, or 5 for all), last boardId LONGLONG. Reply: result BYTE, total DWORD,
		/// count BYTE, BoardEntryData x count (newest first, older than the last one).</summary>
		public const ushort WORLD_BOARD_LIST		= 0x0710;
		/// <summary>Request: tab DWORD, message TEXT(BOARD_MSG_SIZE). Reply: result BYTE (INVALID_NAME for an empty
		/// message or one with a blocked word), AvatarData.</summary>
		public const ushort WORLD_BOARD_WRITE		= 0x0711;
		/// <summary>Request: last battleId LONGLONG. Reply: result BYTE, count BYTE, BattleRecordData x count (newest first).</summary>
		public const ushort BATTLE_LIST				= 0x0712;
		/// <summary>Request: battleId LONGLONG. Reply: result BYTE, EnemyCorpsData (the other side of that battle).</summary>
		public const ushort BATTLE_CORPS			= 0x0713;
		/// <summary>Request: friend uid LONGLONG, world team DWORD (from 1). Reply: result BYTE, EnemyCorpsData (the friend's world team).</summary>
		public const ushort FRIENDLY_MATCH_START	= 0x0714;
		/// <summary>Request: result DWORD. Reply: result BYTE.</summary>
		public const ushort FRIENDLY_MATCH_END		= 0x0715;
	}
}

namespace CsProtoBuf.ReturnCode
{
	/// <summary>The world's own result codes, the numbers its screens test.</summary>
	public static class WorldResult
	{
		/// <summary>WorldMainUIManager: the account has not chosen its world nation yet.</summary>
		public const byte NO_NATION	= 2;
		/// <summary>The stipend's period has not passed.</summary>
		public const byte NOT_YET	= 3;
		/// <summary>CastleAttackUIControl: the free guard post of the period is used.</summary>
		public const byte TIME_OVER	= 4;
		/// <summary>BattleReadyUIManager: the castle is in truce.</summary>
		public const byte IN_TRUCE	= 10;
	}
}

namespace CsProtoBuf.Common
{
	/// <summary>A castle on the world map: castleId WORD, ownNation BYTE, truceTime DWORD (seconds left).</summary>
	public class CastleSimpleData
	{
		public int castleId, ownNation, truceTime;

		public void Write(OverlapBuff buff)
		{
			buff.AddWord((ushort)castleId);
			buff.AddByte((byte)ownNation);
			buff.AddDword((uint)truceTime);
		}

		public static CastleSimpleData Read(OverlapBuff buff)
		{
			return new CastleSimpleData { castleId = buff.GetWord(), ownNation = buff.GetByte(), truceTime = (int)buff.GetDWord() };
		}
	}

	/// <summary>A castle's details: CastleSimpleData, battleNation BYTE (5: none), guardCnt WORD, guardBackupCnt WORD,
	/// affairLevel BYTE x 5.</summary>
	public class CastleDetailData
	{
		public CastleSimpleData castle = new CastleSimpleData();
		public int battleNation = 5, guardCnt, guardBackupCnt;
		public int[] affairLevel = new int[5];

		public void Write(OverlapBuff buff)
		{
			castle.Write(buff);
			buff.AddByte((byte)battleNation);
			buff.AddWord((ushort)guardCnt);
			buff.AddWord((ushort)guardBackupCnt);
			for (int i = 0; i < 5; i++) buff.AddByte((byte)affairLevel[i]);
		}

		public static CastleDetailData Read(OverlapBuff buff)
		{
			CastleDetailData d = new CastleDetailData();
			d.castle = CastleSimpleData.Read(buff);
			d.battleNation = buff.GetByte();
			d.guardCnt = buff.GetWord();
			d.guardBackupCnt = buff.GetWord();
			for (int i = 0; i < 5; i++) d.affairLevel[i] = buff.GetByte();
			return d;
		}
	}

	/// <summary>One row of a rank or officer list: uid LONGLONG, rankPosition DWORD, rankId DWORD, name TEXT(NICKNAME_SIZE),
	/// level DWORD, rankPoint DWORD.</summary>
	public class RankEntryData
	{
		public long uid;
		public int rankPosition, rankId, level = 1, rankPoint;
		public string name = string.Empty;

		public void Write(OverlapBuff buff)
		{
			buff.AddLongLong(uid);
			buff.AddDword((uint)rankPosition);
			buff.AddDword((uint)rankId);
			Text.Add(buff, name, Text.NICKNAME_SIZE);
			buff.AddDword((uint)level);
			buff.AddDword((uint)rankPoint);
		}

		public static RankEntryData Read(OverlapBuff buff)
		{
			RankEntryData r = new RankEntryData();
			r.uid = buff.GetLongLong();
			r.rankPosition = (int)buff.GetDWord();
			r.rankId = (int)buff.GetDWord();
			r.name = Text.Get(buff, Text.NICKNAME_SIZE);
			r.level = (int)buff.GetDWord();
			r.rankPoint = (int)buff.GetDWord();
			return r;
		}
	}

	/// <summary>One post: boardId LONGLONG, nation BYTE, worldRankId DWORD, userName TEXT(NICKNAME_SIZE), recordTime
	/// TEXT(NICKNAME_SIZE) ("MM-dd HH:mm"), msg TEXT(BOARD_MSG_SIZE).</summary>
	public class BoardEntryData
	{
		public long boardId;
		public int nation, worldRankId;
		public string userName = string.Empty, recordTime = string.Empty, msg = string.Empty;

		public void Write(OverlapBuff buff)
		{
			buff.AddLongLong(boardId);
			buff.AddByte((byte)nation);
			buff.AddDword((uint)worldRankId);
			Text.Add(buff, userName, Text.NICKNAME_SIZE);
			Text.Add(buff, recordTime, Text.NICKNAME_SIZE);
			Text.Add(buff, msg, Text.BOARD_MSG_SIZE);
		}

		public static BoardEntryData Read(OverlapBuff buff)
		{
			BoardEntryData b = new BoardEntryData();
			b.boardId = buff.GetLongLong();
			b.nation = buff.GetByte();
			b.worldRankId = (int)buff.GetDWord();
			b.userName = Text.Get(buff, Text.NICKNAME_SIZE);
			b.recordTime = Text.Get(buff, Text.NICKNAME_SIZE);
			b.msg = Text.Get(buff, Text.BOARD_MSG_SIZE);
			return b;
		}
	}

	/// <summary>One battle of the account: battleId LONGLONG, result BYTE (1 won), nation BYTE, userName TEXT(NICKNAME_SIZE)
	/// (the other side), rankPoint DWORD.</summary>
	public class BattleRecordData
	{
		public long battleId;
		public int result, nation, rankPoint;
		public string userName = string.Empty;

		public void Write(OverlapBuff buff)
		{
			buff.AddLongLong(battleId);
			buff.AddByte((byte)result);
			buff.AddByte((byte)nation);
			Text.Add(buff, userName, Text.NICKNAME_SIZE);
			buff.AddDword((uint)rankPoint);
		}

		public static BattleRecordData Read(OverlapBuff buff)
		{
			BattleRecordData r = new BattleRecordData();
			r.battleId = buff.GetLongLong();
			r.result = buff.GetByte();
			r.nation = buff.GetByte();
			r.userName = Text.Get(buff, Text.NICKNAME_SIZE);
			r.rankPoint = (int)buff.GetDWord();
			return r;
		}
	}

	/// <summary>One unit of another player's corps (WorldNetworkUnitInfo): generalId DWORD, level DWORD, class DWORD,
	/// buildUp DWORD, aiType DWORD, levelPoint DWORD x 5, sameGeneralUpCnt DWORD, maxGradeUpExceptionGeneralCnt DWORD,
	/// itemId DWORD x 3, itemBuildUp DWORD x 3, maxGradeCategoryUpCnt DWORD x 5. An empty place has generalId 0.</summary>
	public class WorldUnitData
	{
		public int generalId, level = 1, unitClass = 1, buildUp, aiType, sameGeneralUpCnt, maxGradeUpExceptionGeneralCnt;
		public int[] levelPoint = new int[5], itemId = new int[3], itemBuildUp = new int[3], maxGradeCategoryUpCnt = new int[5];

		public void Write(OverlapBuff buff)
		{
			foreach (int v in new[] { generalId, level, unitClass, buildUp, aiType }) buff.AddDword((uint)v);
			foreach (int v in levelPoint) buff.AddDword((uint)v);
			buff.AddDword((uint)sameGeneralUpCnt);
			buff.AddDword((uint)maxGradeUpExceptionGeneralCnt);
			foreach (int[] list in new[] { itemId, itemBuildUp, maxGradeCategoryUpCnt })
				foreach (int v in list) buff.AddDword((uint)v);
		}

		public static WorldUnitData Read(OverlapBuff buff)
		{
			WorldUnitData u = new WorldUnitData();
			u.generalId = (int)buff.GetDWord();
			u.level = (int)buff.GetDWord();
			u.unitClass = (int)buff.GetDWord();
			u.buildUp = (int)buff.GetDWord();
			u.aiType = (int)buff.GetDWord();
			for (int i = 0; i < 5; i++) u.levelPoint[i] = (int)buff.GetDWord();
			u.sameGeneralUpCnt = (int)buff.GetDWord();
			u.maxGradeUpExceptionGeneralCnt = (int)buff.GetDWord();
			foreach (int[] list in new[] { u.itemId, u.itemBuildUp, u.maxGradeCategoryUpCnt })
				for (int i = 0; i < list.Length; i++) list[i] = (int)buff.GetDWord();
			return u;
		}
	}

	/// <summary>The other side of a battle: userName TEXT(NICKNAME_SIZE), rankId DWORD, accountLevel DWORD, affairsLevel
	/// BYTE x 5, count BYTE, WorldUnitData x count (five a level).</summary>
	public class EnemyCorpsData
	{
		public string userName = string.Empty;
		public int rankId, accountLevel = 1;
		public int[] affairsLevel = new int[5];
		public System.Collections.Generic.List<WorldUnitData> units = new System.Collections.Generic.List<WorldUnitData>();

		public void Write(OverlapBuff buff)
		{
			Text.Add(buff, userName, Text.NICKNAME_SIZE);
			buff.AddDword((uint)rankId);
			buff.AddDword((uint)accountLevel);
			for (int i = 0; i < 5; i++) buff.AddByte((byte)affairsLevel[i]);
			buff.AddByte((byte)units.Count);
			foreach (WorldUnitData u in units) u.Write(buff);
		}

		public static EnemyCorpsData Read(OverlapBuff buff)
		{
			EnemyCorpsData e = new EnemyCorpsData();
			e.userName = Text.Get(buff, Text.NICKNAME_SIZE);
			e.rankId = (int)buff.GetDWord();
			e.accountLevel = (int)buff.GetDWord();
			for (int i = 0; i < 5; i++) e.affairsLevel[i] = buff.GetByte();
			int count = buff.GetByte();
			for (int i = 0; i < count; i++) e.units.Add(WorldUnitData.Read(buff));
			return e;
		}
	}
}
