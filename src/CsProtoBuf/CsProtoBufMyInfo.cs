// Message ids and layouts of one area: My info bar and main menu. Each id's request and reply layout is written beside it.
namespace CsProtoBuf.ClientMessage
{
	public static partial class MsgType
	{
		/// request: uid LONGLONG (the logged-in account's)
		/// reply:   result BYTE (NO_USER for another uid), stamina DWORD, staminaTime DWORD (seconds
		///          to the next point, 0 when full); the server first adds a point for every
		///          STAMINA_TIME seconds passed, up to the level's stamina
		public const ushort STAMINA_REFRESH			= 0x0201;
		/// request: (nothing)
		/// reply:   result BYTE, premiumRemainTime DWORD (seconds, 0 when not premium)
		public const ushort PREMIUM_REFRESH			= 0x0202;
		/// request: premiumType DWORD (0: 1 day for 5 cash, 1: 7 days for 30, 2: 30 days for 100)
		/// reply:   result BYTE (NOT_ENOUGH_CASH, FAIL for another type), cash DWORD,
		///          premiumRemainTime DWORD (the days added to what was left)
		public const ushort PREMIUM_BUY				= 0x0203;
		/// request: (nothing)
		/// reply:   result BYTE (NOT_LOGIN before a login)
		public const ushort CONNECTION_CHECK		= 0x0108;
		/// request: (nothing)
		/// reply:   result BYTE (FAIL when the account has already reviewed); the server keeps that it did
		public const ushort REVIEW					= 0x010D;
		/// request: (nothing)
		/// reply:   result BYTE, bNew BYTE (1 while the account has new info: mails, friend requests
		///          not yet seen)
		public const ushort NEW_INFO				= 0x010E;
		/// request: (nothing)
		/// reply:   result BYTE, AvatarData (the account's world fields with the rest)
		public const ushort WORLD_MY_INFO			= 0x0702;
	}
}
