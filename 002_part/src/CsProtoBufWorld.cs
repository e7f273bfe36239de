// Message ids and layouts of one area: World (jobs 33-38). Each id's request and reply layout is written beside it.
namespace CsProtoBuf.ClientMessage
{
	public static partial class MsgType
	{
		public const ushort WORLD_INFO				= 0x0701;
		public const ushort GAIN_STIPEND			= 0x0703;
		public const ushort CASTLE_INFO				= 0x0704;
		public const ushort NATION_CHOICE			= 0x0705;
		public const ushort WORLD_CORPS_DEPOLY		= 0x0706;
		public const ushort WORLD_GUARD_DEPOLY		= 0x0707;
		public const ushort WORLD_CORPS_REINFORCEMENT = 0x0708;
		public const ushort CASTLE_ATTACK_START		= 0x0709;
		public const ushort CASTLE_ATTACK_END		= 0x070A;
		public const ushort INTERNAL_AFFAIRS		= 0x070B;
		public const ushort NATION_OFFICER_LIST		= 0x070C;
		public const ushort CASTLE_OFFICER_LIST		= 0x070D;
		public const ushort WORLD_TOTAL_RANK		= 0x070E;
		public const ushort NATION_MISSION_RANK_INFO = 0x070F;
		public const ushort WORLD_BOARD_LIST		= 0x0710;
		public const ushort WORLD_BOARD_WRITE		= 0x0711;
		public const ushort BATTLE_LIST				= 0x0712;
		public const ushort BATTLE_CORPS			= 0x0713;
		public const ushort FRIENDLY_MATCH_START	= 0x0714;
		public const ushort FRIENDLY_MATCH_END		= 0x0715;
	}
}
