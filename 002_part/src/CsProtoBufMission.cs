// Message ids and layouts of one area: Missions, battle, result, tutorial and achievements (jobs 25-30). Each id's request and reply layout is written beside it.
namespace CsProtoBuf.ClientMessage
{
	public static partial class MsgType
	{
		public const ushort QUEST_START				= 0x0501;
		public const ushort QUEST_END				= 0x0502;
		public const ushort QUEST_RETRY				= 0x0503;
		public const ushort SECRET_MISSION_TIME		= 0x0504;
		public const ushort ACHIEVEMENT_LIST		= 0x0505;
		public const ushort TUTORIAL_REWARD			= 0x0109;
		public const ushort FRIEND_USE				= 0x0608;
		public const ushort FRIEND_PAID				= 0x0609;
	}
}
