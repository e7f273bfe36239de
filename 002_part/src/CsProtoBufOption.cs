// Message ids and layouts of one area: Options (job 40). Each id's request and reply layout is written beside it.
namespace CsProtoBuf.ClientMessage
{
	public static partial class MsgType
	{
		public const ushort CHANGE_ID				= 0x010A;
		public const ushort CHANGE_PASSWORD			= 0x010B;
		public const ushort COUPON_CODE				= 0x010C;
	}
}
