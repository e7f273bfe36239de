// Message ids and layouts of one area: Friends and mail. Each id's request and reply layout is written beside it.
namespace CsProtoBuf.ClientMessage
{
	public static partial class MsgType
	{
		/// request: lastFriendDbId LONGLONG (0 for the first page)
		/// reply:   result BYTE, bMore BYTE (1: ask again from the last friendDbId), count WORD,
		///          FriendData x count (ascending friendDbId: friends, requests made and received)
		public const ushort FRIEND_LIST				= 0x0601;
		/// request: nickName TEXT(NICKNAME_SIZE)
		/// reply:   result BYTE (NO_USER: no such nickname, or one's own), uid LONGLONG
		public const ushort FIND_FRIEND				= 0x0602;
		/// request: friendUId LONGLONG
		/// reply:   result BYTE (NO_USER; FAIL: oneself or already linked; SLOT_FULL: friends and requests
		///          made fill friendSlotCnt). The other gets a request (status 1) and a friend mail.
		public const ushort ADD_FRIEND				= 0x0603;
		/// request: friendDbId LONGLONG, friendUId LONGLONG
		/// reply:   result BYTE (FAIL: no request received from that user; SLOT_FULL); both become friends
		public const ushort FRIEND_ACCEPT			= 0x0604;
		/// request: friendDbId LONGLONG, friendUId LONGLONG
		/// reply:   result BYTE (FAIL: no request received from that user); the request is gone on both sides
		public const ushort FRIEND_DENY				= 0x0605;
		/// request: friendDbId LONGLONG, friendUId LONGLONG
		/// reply:   result BYTE (FAIL: not a friend nor a request made); the link is gone on both sides
		public const ushort FRIEND_DEL				= 0x0606;
		/// request: (nothing)
		/// reply:   result BYTE, count WORD, FriendData x count: the friends (status 3), then up to
		///          FriendData.RECOMMEND_COUNT other users nearest in level (status 0)
		public const ushort FRIEND_RECOMMEND_LIST	= 0x0607;
		/// request: lastMailId LONGLONG (0 for the first page)
		/// reply:   result BYTE, bMore BYTE, count WORD, MailData x count (ascending mailId)
		public const ushort MAIL_LIST				= 0x060A;
		/// request: mailId LONGLONG
		/// reply:   result BYTE (FAIL: no such mail; SLOT_FULL: no room for its item or general, the mail
		///          stays), generalDbId LONGLONG, generalClass DWORD, itemDbId LONGLONG (the general or item
		///          made, 0 for none), AvatarData (after the reward); the mail is gone
		public const ushort MAIL_GET				= 0x060B;
		/// request: (nothing)
		/// reply:   result BYTE, MailGainData (what every mail gave; a mail with no room for its item or
		///          general stays), AvatarData (after)
		public const ushort MAIL_ALL_GET			= 0x060C;
	}
}

namespace CsProtoBuf.Common
{
	/// <summary>
	/// One friend link as its owner sees it (NetworkFriendInfo): friendDbId LONGLONG (the link, the same
	/// on both sides), friendUId LONGLONG, userName TEXT(NICKNAME_SIZE), status BYTE, used BYTE (1: lent
	/// today), then the friend's leader general: generalId DWORD, level DWORD, buildUp DWORD, unitClass
	/// DWORD, levelPoint DWORD x 5, lastLoginTime DWORD (seconds since the friend's last login),
	/// sameGeneralUpCnt DWORD, maxGradeUpExceptionGeneralCnt DWORD, maxGradeCategoryUpCnt DWORD x 5.
	/// </summary>
	public class FriendData
	{
		/// <summary>Status, as FriendItemControl reads it: a recommended stranger, a request received, one made, a friend.</summary>
		public const int STATUS_NONE = 0, STATUS_ACCEPT = 1, STATUS_WAIT = 2, STATUS_FRIEND = 3;
		public const int RECOMMEND_COUNT = 5;

		public long friendDbId, friendUId;
		public string userName = string.Empty;
		public int status, used, generalId, level = 1, buildUp, unitClass = 1;
		public int[] levelPoint = new int[5];
		public int lastLoginTime, sameGeneralUpCnt, maxGradeUpExceptionGeneralCnt;
		public int[] maxGradeCategoryUpCnt = new int[5];

		public void Write(OverlapBuff buff)
		{
			buff.AddLongLong(friendDbId);
			buff.AddLongLong(friendUId);
			Text.Add(buff, userName, Text.NICKNAME_SIZE);
			buff.AddByte((byte)status);
			buff.AddByte((byte)used);
			foreach (int n in new int[] { generalId, level, buildUp, unitClass })
				buff.AddDword((uint)n);
			for (int i = 0; i < 5; i++) buff.AddDword((uint)levelPoint[i]);
			buff.AddDword((uint)lastLoginTime);
			buff.AddDword((uint)sameGeneralUpCnt);
			buff.AddDword((uint)maxGradeUpExceptionGeneralCnt);
			for (int i = 0; i < 5; i++) buff.AddDword((uint)maxGradeCategoryUpCnt[i]);
		}

		public static FriendData Read(OverlapBuff buff)
		{
			FriendData f = new FriendData();
			f.friendDbId = buff.GetLongLong();
			f.friendUId = buff.GetLongLong();
			f.userName = Text.Get(buff, Text.NICKNAME_SIZE);
			f.status = buff.GetByte();
			f.used = buff.GetByte();
			f.generalId = (int)buff.GetDWord();
			f.level = (int)buff.GetDWord();
			f.buildUp = (int)buff.GetDWord();
			f.unitClass = (int)buff.GetDWord();
			for (int i = 0; i < 5; i++) f.levelPoint[i] = (int)buff.GetDWord();
			f.lastLoginTime = (int)buff.GetDWord();
			f.sameGeneralUpCnt = (int)buff.GetDWord();
			f.maxGradeUpExceptionGeneralCnt = (int)buff.GetDWord();
			for (int i = 0; i < 5; i++) f.maxGradeCategoryUpCnt[i] = (int)buff.GetDWord();
			return f;
		}
	}

	/// <summary>
	/// One mail (MailInfo): mailId LONGLONG, mailType BYTE, gainType BYTE, gainValue DWORD (the amount;
	/// the item id for GAIN_ITEM, the general id for GAIN_GENERAL), msg TEXT(MSG_SIZE) (a friend mail:
	/// the sender's nickname; an achievement mail: the achievement id).
	/// </summary>
	public class MailData
	{
		/// <summary>Mail types (GlobalScript.TEXT_MAIL_TYPE_EVENT_REWARD + type - 1).</summary>
		public const int TYPE_EVENT = 1, TYPE_FRIEND = 2, TYPE_ACHIEVEMENT = 3, TYPE_NATION_RANK = 4, TYPE_WORLD = 5, TYPE_NOTICE = 6;
		/// <summary>Reward kinds (GlobalScript.TEXT_MAIL_REWARD_GOLD + kind - 1); 0 for none.</summary>
		public const int GAIN_NONE = 0, GAIN_CASH = 1, GAIN_MONEY = 2, GAIN_FRIEND_POINT = 3, GAIN_DRAW = 4, GAIN_HIGH_DRAW = 5,
			GAIN_ITEM = 6, GAIN_GENERAL = 7, GAIN_STAMINA = 8, GAIN_EXP = 9, GAIN_PREMIUM_ITEM = 10;
		public const int MSG_SIZE = 200;

		public long mailId;
		public int mailType, gainType, gainValue;
		public string msg = string.Empty;

		public void Write(OverlapBuff buff)
		{
			buff.AddLongLong(mailId);
			buff.AddByte((byte)mailType);
			buff.AddByte((byte)gainType);
			buff.AddDword((uint)gainValue);
			Text.Add(buff, msg, MSG_SIZE);
		}

		public static MailData Read(OverlapBuff buff)
		{
			MailData m = new MailData();
			m.mailId = buff.GetLongLong();
			m.mailType = buff.GetByte();
			m.gainType = buff.GetByte();
			m.gainValue = (int)buff.GetDWord();
			m.msg = Text.Get(buff, MSG_SIZE);
			return m;
		}
	}

	/// <summary>
	/// What a get-all gave (GlobalManager's networkGain*_g): cash, money, friendPoint, draw, itemCnt,
	/// generalCnt, freeStaminaCnt, highDrawCnt, itemCintamaniCnt, DWORD each.
	/// </summary>
	public class MailGainData
	{
		public int cash, money, friendPoint, draw, itemCnt, generalCnt, freeStaminaCnt, highDrawCnt, itemCintamaniCnt;

		public void Write(OverlapBuff buff)
		{
			foreach (int n in new int[] { cash, money, friendPoint, draw, itemCnt, generalCnt, freeStaminaCnt, highDrawCnt, itemCintamaniCnt })
				buff.AddDword((uint)n);
		}

		public static MailGainData Read(OverlapBuff buff)
		{
			MailGainData g = new MailGainData();
			g.cash = (int)buff.GetDWord();
			g.money = (int)buff.GetDWord();
			g.friendPoint = (int)buff.GetDWord();
			g.draw = (int)buff.GetDWord();
			g.itemCnt = (int)buff.GetDWord();
			g.generalCnt = (int)buff.GetDWord();
			g.freeStaminaCnt = (int)buff.GetDWord();
			g.highDrawCnt = (int)buff.GetDWord();
			g.itemCintamaniCnt = (int)buff.GetDWord();
			return g;
		}
	}
}
