// Message ids and layouts of one area: Options. Each id's request and reply layout is written beside it.
namespace CsProtoBuf.ClientMessage
{
	public static partial class MsgType
	{
		/// request: nickName TEXT(NICKNAME_SIZE)
		/// reply:   result BYTE (INVALID_NAME for a name under 2 characters or a blocked word,
		///          ALREADY_USE_ID for a taken one; the reply is the result alone)
		public const ushort CHANGE_ID				= 0x010A;
		/// request: oldPassWord TEXT(PASSWORD_SIZE), newPassWord TEXT(PASSWORD_SIZE)
		/// reply:   result BYTE (WRONG_PASSWORD when the old one does not match, INVALID_NAME for an
		///          empty new one; the reply is the result alone)
		public const ushort CHANGE_PASSWORD			= 0x010B;
		/// request: couponCode TEXT(COUPON_SIZE)
		/// reply:   result BYTE (FAIL for an unknown code or one this account has used),
		///          message TEXT(BOARD_MSG_SIZE) (the code's message, whatever the result),
		///          AvatarData (after the reward; only on SUCCESS)
		public const ushort COUPON_CODE				= 0x010C;
	}
}
