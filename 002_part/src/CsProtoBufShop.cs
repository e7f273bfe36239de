// Message ids and layouts of one area: Draw and shop (jobs 23-24). Each id's request and reply layout is written beside it.
namespace CsProtoBuf.ClientMessage
{
	public static partial class MsgType
	{
		public const ushort GENERAL_BOOST			= 0x030A;
		public const ushort TEN_GENERAL_BOOST		= 0x030B;
		public const ushort CASH_CHARGE				= 0x0205;
		public const ushort STAMINA_CHARGE			= 0x0204;
		public const ushort FRIEND_EXPANSION		= 0x0207;
		public const ushort GENERAL_SLOT_EXPANSION	= 0x0208;
		public const ushort GOLD_CONSUMPTION		= 0x0206;
	}
}
