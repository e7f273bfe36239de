// Message ids and layouts of one area: Generals, formation and items. Each id's request and reply layout is written beside it.
namespace CsProtoBuf.ClientMessage
{
	public static partial class MsgType
	{
		/// request: occupantDbId LONGLONG (the general now at the place, 0 for none), generalDbId LONGLONG
		///          (the general to put there, 0 to empty it), team DWORD (from 1), position DWORD (from 1)
		/// reply:   result BYTE (FAIL: not owned, a locked team), team DWORD (from 1), FormationData (the team after)
		public const ushort GENERAL_DEPOLY			= 0x0301;
		/// request: team DWORD (from 1)
		/// reply:   result BYTE (FAIL: a locked team), team DWORD (from 1)
		public const ushort TEAM_SELECT				= 0x0302;
		/// request: (nothing)
		/// reply:   result BYTE (NOT_ENOUGH_CASH, SLOT_FULL), AvatarData (teamSlotCnt one more, cash less)
		public const ushort CORPS_EXPANSION			= 0x0209;
		/// request: generalDbId LONGLONG, spendDbId LONGLONG x 5 (0 for none)
		/// reply:   result BYTE (FAIL: no material or one in a team, NOT_ENOUGH_MONEY), level DWORD, totalExp DWORD,
		///          successType DWORD, sameGeneralUpCnt DWORD, maxGradeUpExceptionGeneralCnt DWORD,
		///          maxGradeCategoryUpCnt DWORD x 5, AvatarData
		public const ushort GENERAL_GROWUP			= 0x0303;
		/// request: generalDbId LONGLONG, spendGeneralDbId LONGLONG, useCash DWORD (1: cash for the money short)
		/// reply:   result BYTE (FAIL: max grade, no material or one in a team; NOT_ENOUGH_MONEY, NOT_ENOUGH_CASH),
		///          generalId DWORD, skillId DWORD (its active skill), unitClass DWORD, delItemCount WORD, itemDbId LONGLONG x delItemCount
		///          (the material's items, gone with it), AvatarData
		public const ushort GENERAL_GRADEUP			= 0x0304;
		/// request: generalDbId LONGLONG, useCash DWORD (1: cash for the stones short)
		/// reply:   result BYTE (FAIL: +9 already; NOT_ENOUGH_MONEY; NOT_ENOUGH_CASH: stones short), success BYTE (1: +1), AvatarData
		public const ushort GENERAL_BUILDUP			= 0x0305;
		/// request: generalDbId LONGLONG, classIndex DWORD (from 1), spendDbId LONGLONG x 4 (0 for none)
		/// reply:   result BYTE (FAIL: no material, one of a lower max grade or in a team; NOT_ENOUGH_CASH), success BYTE (1; 0: failed,
		///          the materials spent all the same), classIndex DWORD (the general's class after it), AvatarData (cash less CLASS_CHANGE_CASH)
		public const ushort CHANGE_CLASS			= 0x0306;
		/// request: generalDbId LONGLONG, levelPoint DWORD x 5, remainPoint DWORD
		/// reply:   result BYTE (FAIL: the points do not add up to the general's, or one is taken back)
		public const ushort ABILITY_SETTING			= 0x0307;
		/// request: generalDbId LONGLONG
		/// reply:   result BYTE (FAIL: not owned); the spent points go back to the remaining points
		public const ushort ABILITY_RESET			= 0x0308;
		/// request: dbId LONGLONG x 10 (0 for none)
		/// reply:   result BYTE (FAIL: none, not owned, or one in a team), AvatarData (money plus the generals' sale prices)
		public const ushort GENERAL_SELL			= 0x0309;
		/// request: generalDbId LONGLONG, itemDbId LONGLONG
		/// reply:   result BYTE (FAIL: not owned)
		public const ushort ITEM_EQUIP				= 0x0401;
		/// request: itemDbId LONGLONG, useCash DWORD (1: cash for the stones short)
		/// reply:   result BYTE (FAIL: +9 already; NOT_ENOUGH_MONEY; NOT_ENOUGH_CASH: stones short), success BYTE (1: +1), AvatarData
		public const ushort ITEM_BUILDUP			= 0x0402;
		/// request: dbId LONGLONG x 10 (0 for none)
		/// reply:   result BYTE (FAIL: none, not owned, or one equipped), AvatarData (money plus the items' prices)
		public const ushort ITEM_SELL				= 0x0403;
		/// request: generalDbId LONGLONG, itemDbId LONGLONG
		/// reply:   result BYTE (FAIL: not equipped on that general; NOT_ENOUGH_CASH), AvatarData (cash less CorpsRules.SLOT_CLEAR_CASH)
		public const ushort ITEM_SLOT_CLEAR			= 0x0404;
	}
}

namespace CsProtoBuf.Common
{
	/// <summary>The corps rules the server applies (the costs the screens show come from GlobalScript's same values).</summary>
	public static class CorpsRules
	{
		public const int MAX_TEAM_COUNT = 5;
		public const int CORPS_EXPANSION_CASH = 10;
		public const int SLOT_CLEAR_CASH = 1;
		public const int MAX_BUILD_UP = 9;
		/// <summary>Ability points a general holds for each grade above the first (GeneralStatAddControl's reset).</summary>
		public const int ABILITY_POINTS_PER_GRADE = 10;
		/// <summary>Money for a grade-up to grade n (index n): GlobalScript.GRADE_UP_COST_TO_n.</summary>
		public static readonly int[] GRADE_UP_COST = { 0, 0, 1000, 5000, 20000, 50000, 100000, 200000 };
		/// <summary>Money for a build-up to +n (index n): GlobalScript.BUILD_UP_COST_TO_n.</summary>
		public static readonly int[] BUILD_UP_COST = { 0, 1000, 2000, 4000, 8000, 15000, 30000, 50000, 80000, 120000 };
		/// <summary>Stones (itemCintamaniCnt) for a build-up from +n (index n), as the build-up screens' GetNeedItemCnt.</summary>
		public static readonly int[] BUILD_UP_STONES = { 1, 3, 5, 10, 30, 60, 70, 80, 90 };
		/// <summary>Cash for a class change of a target of max grade 3 to 7 (index grade - 3), as ClassChangePopupControl shows it.</summary>
		public static readonly int[] CLASS_CHANGE_CASH = { 5, 10, 15, 20, 30 };
		/// <summary>A material's share of the success rate in percent by its max grade, as ClassChangeUIControl.ResetRateText adds it.</summary>
		public static int ClassChangeRate(int maxGrade) { return maxGrade >= 7 ? 25 : maxGrade == 6 ? 9 : maxGrade == 5 ? 6 : maxGrade == 4 ? 3 : 1; }
	}
}
