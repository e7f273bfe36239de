// Message ids and layouts of one area: Generals, formation and items (jobs 10-22). Each id's request and reply layout is written beside it.
namespace CsProtoBuf.ClientMessage
{
	public static partial class MsgType
	{
		public const ushort GENERAL_DEPOLY			= 0x0301;
		public const ushort TEAM_SELECT				= 0x0302;
		public const ushort CORPS_EXPANSION			= 0x0209;
		public const ushort GENERAL_GROWUP			= 0x0303;
		public const ushort GENERAL_GRADEUP			= 0x0304;
		public const ushort GENERAL_BUILDUP			= 0x0305;
		public const ushort CHANGE_CLASS			= 0x0306;
		public const ushort ABILITY_SETTING			= 0x0307;
		public const ushort ABILITY_RESET			= 0x0308;
		public const ushort GENERAL_SELL			= 0x0309;
		public const ushort ITEM_EQUIP				= 0x0401;
		public const ushort ITEM_BUILDUP			= 0x0402;
		public const ushort ITEM_SELL				= 0x0403;
		public const ushort ITEM_SLOT_CLEAR			= 0x0404;
	}
}
