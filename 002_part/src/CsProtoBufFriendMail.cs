// Message ids and layouts of one area: Friends and mail (jobs 31-32). Each id's request and reply layout is written beside it.
namespace CsProtoBuf.ClientMessage
{
	public static partial class MsgType
	{
		public const ushort FRIEND_LIST				= 0x0601;
		public const ushort FIND_FRIEND				= 0x0602;
		public const ushort ADD_FRIEND				= 0x0603;
		public const ushort FRIEND_ACCEPT			= 0x0604;
		public const ushort FRIEND_DENY				= 0x0605;
		public const ushort FRIEND_DEL				= 0x0606;
		public const ushort FRIEND_RECOMMEND_LIST	= 0x0607;
		public const ushort MAIL_LIST				= 0x060A;
		public const ushort MAIL_GET				= 0x060B;
		public const ushort MAIL_ALL_GET			= 0x060C;
	}
}
