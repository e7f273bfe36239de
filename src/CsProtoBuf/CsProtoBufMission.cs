// Message ids and layouts of one area: Missions, battle, result, tutorial and achievements. Each id's request and reply layout is written beside it.
namespace CsProtoBuf.ClientMessage
{
	public static partial class MsgType
	{
		/// request: questId DWORD, difficulty DWORD (from 1), currentMastery DWORD, missionType DWORD
		/// reply:   result BYTE (NOT_ENOUGH_STAMINA, QUEST_LOCKED, FAIL for an unknown quest),
		///          stamina DWORD (after the cost), count WORD, QuestNpcData x count (five a
		///          mission level: the enemy and what it drops)
		public const ushort QUEST_START				= 0x0501;
		/// request: result DWORD (1 win, 0 loss or give-up)
		/// reply:   result BYTE (NOT_PLAYING when no quest was started), win BYTE (a loss changes
		///          nothing), money DWORD, totalExp DWORD, level DWORD, stamina DWORD (the account after the
		///          rewards), generalCount BYTE, GeneralData x generalCount, itemCount BYTE,
		///          ItemData x itemCount (the drops)
		public const ushort QUEST_END				= 0x0502;
		/// request: (nothing)
		/// reply:   result BYTE (NOT_ENOUGH_CASH, NOT_PLAYING), cash DWORD (after RETRY_CASH)
		public const ushort QUEST_RETRY				= 0x0503;
		/// request: (nothing)
		/// reply:   result BYTE, 4 x (missionId DWORD, remainTime DWORD seconds)
		public const ushort SECRET_MISSION_TIME		= 0x0504;
		/// request: lastAchievementId DWORD (0 first)
		/// reply:   result BYTE, bMore BYTE, count WORD, clearedId DWORD x count (ascending)
		public const ushort ACHIEVEMENT_LIST		= 0x0505;
		/// request: (nothing)
		/// reply:   result BYTE (ALREADY_REWARDED), AvatarData (TUTORIAL_REWARD_CASH goes to the mailbox)
		public const ushort TUTORIAL_REWARD			= 0x0109;
		/// request: friendDbId LONGLONG, friendUId LONGLONG
		/// reply:   result BYTE (NO_USER), friendPoint DWORD (after the gain),
		///          3 x (itemId DWORD, buildUp DWORD): the friend leader's weapon, armor, vehicle
		public const ushort FRIEND_USE				= 0x0608;
		/// request: friendNpcId DWORD
		/// reply:   result BYTE (NOT_ENOUGH_CASH, NOT_ENOUGH_MONEY), cash DWORD, money DWORD (after the price)
		public const ushort FRIEND_PAID				= 0x0609;
	}
}

namespace CsProtoBuf.ClientNotify
{
	/// <summary>Layouts of the notices of this area.</summary>
	public static class MissionNotify
	{
		/// ACHIEVEMENT_FINISH: result BYTE, achievementId DWORD, AvatarData (after the reward).
		/// Sent after the reply that finished the achievement (quest end, tutorial reward).
		public const ushort ACHIEVEMENT_FINISH = NotifyType.ACHIEVEMENT_FINISH;
	}
}

namespace CsProtoBuf.ReturnCode
{
	/// <summary>Result codes of this area (after the shared ones).</summary>
	public static class MissionResult
	{
		public const byte NOT_ENOUGH_STAMINA	= 20;
		public const byte QUEST_LOCKED			= 21;
		public const byte NOT_PLAYING			= 22;
		public const byte ALREADY_REWARDED		= 23;
	}
}

namespace CsProtoBuf.Common
{
	/// <summary>One enemy of a quest (QuestNpcResultInfo): npcId DWORD, resultType BYTE (1 item, 2 general, 3 money), resultValue DWORD.</summary>
	public class QuestNpcData
	{
		public int npcId, resultType, resultValue;

		public void Write(OverlapBuff buff)
		{
			buff.AddDword((uint)npcId);
			buff.AddByte((byte)resultType);
			buff.AddDword((uint)resultValue);
		}

		public static QuestNpcData Read(OverlapBuff buff)
		{
			QuestNpcData d = new QuestNpcData();
			d.npcId = (int)buff.GetDWord();
			d.resultType = buff.GetByte();
			d.resultValue = (int)buff.GetDWord();
			return d;
		}
	}
}
