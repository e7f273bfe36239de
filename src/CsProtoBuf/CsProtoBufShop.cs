// Message ids and layouts of one area: Draw and shop. Each id's request and reply layout is written beside it.
namespace CsProtoBuf.ClientMessage
{
	public static partial class MsgType
	{
		/// request: boostType DWORD (1 free, 2 gold, 3 friend point, 4 gold again, 5 high; DrawUIControl)
		/// reply:   result BYTE (NOT_ENOUGH_CASH for gold, FAIL for too few points or tickets, SLOT_FULL),
		///          DrawnGeneral, cash DWORD, useGold DWORD, highGeneralBoost DWORD (the friend points and
		///          free tickets the screen takes off itself)
		public const ushort GENERAL_BOOST			= 0x030A;
		/// request: (nothing)
		/// reply:   result BYTE (NOT_ENOUGH_CASH, SLOT_FULL), cash DWORD, useGold DWORD, count BYTE,
		///          DrawnGeneral x count
		public const ushort TEN_GENERAL_BOOST		= 0x030B;
		/// request: gold DWORD, price DWORD (one of the shop's packs), orderId TEXT(ORDER_ID_SIZE)
		/// reply:   result BYTE (FAIL for an unknown pack or an empty or used order id), ShopBalance
		public const ushort CASH_CHARGE				= 0x0205;
		/// request: chargeType DWORD (0: a free ration if any, else gold; 1: friend points)
		/// reply:   result BYTE (NOT_ENOUGH_CASH, FAIL for too few friend points), ShopBalance
		public const ushort STAMINA_CHARGE			= 0x0204;
		/// request: (nothing)
		/// reply:   result BYTE (NOT_ENOUGH_CASH, SLOT_FULL at the most), ShopBalance
		public const ushort FRIEND_EXPANSION		= 0x0207;
		/// request: (nothing)
		/// reply:   result BYTE (NOT_ENOUGH_CASH, SLOT_FULL at the most), ShopBalance
		public const ushort GENERAL_SLOT_EXPANSION	= 0x0208;
		/// request: (nothing)
		/// reply:   result BYTE, useGold DWORD (the gold this account has spent)
		public const ushort GOLD_CONSUMPTION		= 0x0206;
	}
}

namespace CsProtoBuf.Common
{
	/// <summary>One drawn general: dbId LONGLONG, generalId DWORD, generalClass DWORD (GeneralBoostInfo).</summary>
	public class DrawnGeneral
	{
		public long dbId;
		public int generalId, generalClass;

		public void Write(OverlapBuff buff)
		{
			buff.AddLongLong(dbId);
			buff.AddDword((uint)generalId);
			buff.AddDword((uint)generalClass);
		}

		public static DrawnGeneral Read(OverlapBuff buff)
		{
			DrawnGeneral g = new DrawnGeneral();
			g.dbId = buff.GetLongLong();
			g.generalId = (int)buff.GetDWord();
			g.generalClass = (int)buff.GetDWord();
			return g;
		}
	}

	/// <summary>
	/// What a shop purchase changes, sent whatever the result: cash DWORD, useGold DWORD, stamina DWORD,
	/// friendPoint DWORD, freeRation DWORD, generalSlotCnt DWORD, friendSlotCnt DWORD.
	/// </summary>
	public class ShopBalance
	{
		public int cash, useGold, stamina, friendPoint, freeRation, generalSlotCnt, friendSlotCnt;

		public void Write(OverlapBuff buff)
		{
			foreach (int n in new int[] { cash, useGold, stamina, friendPoint, freeRation, generalSlotCnt, friendSlotCnt })
				buff.AddDword((uint)n);
		}

		public static ShopBalance Read(OverlapBuff buff)
		{
			ShopBalance b = new ShopBalance();
			b.cash = (int)buff.GetDWord();
			b.useGold = (int)buff.GetDWord();
			b.stamina = (int)buff.GetDWord();
			b.friendPoint = (int)buff.GetDWord();
			b.freeRation = (int)buff.GetDWord();
			b.generalSlotCnt = (int)buff.GetDWord();
			b.friendSlotCnt = (int)buff.GetDWord();
			return b;
		}
	}
}
