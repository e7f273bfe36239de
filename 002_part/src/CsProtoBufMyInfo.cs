// Message ids and layouts of one area: My info bar and main menu (jobs 7-9). Each id's request and reply layout is written beside it.
namespace CsProtoBuf.ClientMessage
{
	public static partial class MsgType
	{
		public const ushort STAMINA_REFRESH			= 0x0201;
		public const ushort PREMIUM_REFRESH			= 0x0202;
		public const ushort PREMIUM_BUY				= 0x0203;
		public const ushort CONNECTION_CHECK		= 0x0108;
		public const ushort REVIEW					= 0x010D;
		public const ushort NEW_INFO				= 0x010E;
		public const ushort WORLD_MY_INFO			= 0x0702;
	}
}
