// Stand-in for the game server, one area: Generals, formation and items. Answers in the layouts of CsProtoBufCorps.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CsProtoBuf.ClientMessage;
using CsProtoBuf.Common;
using CsProtoBuf.ReturnCode;

namespace GameServerStandIn
{
	/// <summary>A general's table row as the corps rules need it.</summary>
	public class CorpsGeneralRow { public int id, grade, maxGrade, nation, class1, skill, price, exp; public string name; }

	/// <summary>The corps rules' tables: generals, item prices, grow-up exp and money (the client's same RTS_*.xml).</summary>
	public class CorpsTables
	{
		public readonly Dictionary<int, CorpsGeneralRow> Generals = new Dictionary<int, CorpsGeneralRow>();
		public readonly Dictionary<int, int[]> ItemTypeAndPrice = new Dictionary<int, int[]>();
		readonly Dictionary<int, XElement> giveExp_ = new Dictionary<int, XElement>();
		readonly Dictionary<int, XElement> spendMoney_ = new Dictionary<int, XElement>();
		readonly Dictionary<int, XElement> needExp_ = new Dictionary<int, XElement>();

		static CorpsTables loaded_;
		public static CorpsTables Get()
		{
			if (loaded_ == null) loaded_ = new CorpsTables(Tables.FindResources());
			return loaded_;
		}

		CorpsTables(string resources)
		{
			foreach (XElement e in Rows(resources, "RTS_GeneralTable", "General"))
				Generals[Int(e, "id")] = new CorpsGeneralRow { id = Int(e, "id"), grade = Int(e, "grade"), maxGrade = Int(e, "maxGrade"), nation = Int(e, "nation"),
					class1 = Int(e, "class1"), skill = Int(e, "cs1"), price = Int(e, "price"), exp = Int(e, "exp"), name = (string)e.Attribute("name") };
			foreach (XElement e in Rows(resources, "RTS_ItemTable", "Item"))
				ItemTypeAndPrice[Int(e, "id")] = new[] { Int(e, "itemType"), Int(e, "price") };
			foreach (XElement e in Rows(resources, "RTS_GeneralGiveExpTable", "Exp")) giveExp_[Int(e, "level")] = e;
			foreach (XElement e in Rows(resources, "RTS_GrowUpSpendMoneyTable", "Exp")) spendMoney_[Int(e, "level")] = e;
			foreach (XElement e in Rows(resources, "RTS_GeneralNeedExpTable", "Exp")) needExp_[Int(e, "level")] = e;
		}

		static IEnumerable<XElement> Rows(string resources, string table, string row)
		{
			return XDocument.Load(Path.Combine(resources, table + ".xml")).Descendants(row).ToList();
		}

		static int Int(XElement e, string attribute)
		{
			int n;
			return e != null && int.TryParse((string)e.Attribute(attribute), out n) ? n : 0;
		}

		static int At(Dictionary<int, XElement> table, int level, string attribute)
		{
			XElement e;
			return table.TryGetValue(level, out e) ? Int(e, attribute) : 0;
		}

		public int GiveExp(int level, int grade) { return At(giveExp_, level, "giveExp" + grade); }
		public int SpendMoney(int level, int grade) { return At(spendMoney_, level, "spendMoney" + grade); }
		public int NeedTotalExp(int level, int grade) { return At(needExp_, level, "totalExp" + grade); }

		public CorpsGeneralRow General(int id) { CorpsGeneralRow r; return Generals.TryGetValue(id, out r) ? r : new CorpsGeneralRow { grade = 1, maxGrade = 1 }; }
		public int ItemType(int id) { int[] r; return ItemTypeAndPrice.TryGetValue(id, out r) ? r[0] : -1; }
		public int ItemPrice(int id) { int[] r; return ItemTypeAndPrice.TryGetValue(id, out r) ? r[1] : 0; }

		/// <summary>The same general one grade up (same name, next grade), null at its max grade.</summary>
		public CorpsGeneralRow NextGrade(CorpsGeneralRow row)
		{
			if (row.grade >= row.maxGrade) return null;
			return Generals.Values.FirstOrDefault(g => g.name == row.name && g.grade == row.grade + 1);
		}
	}

	public partial class Account
	{
		public GeneralData General(long dbId) { return dbId == 0 ? null : generals.Find(g => g.dbId == dbId); }
		public ItemData Item(long dbId) { return dbId == 0 ? null : items.Find(i => i.dbId == dbId); }
		/// <summary>Whether a general stands in one of the account's teams.</summary>
		public bool InTeam(long dbId) { return teams.Any(t => t.generalDbIds.Contains(dbId)) || worldTeams.Any(t => t.generalDbIds.Contains(dbId)); }

		/// <summary>The requested material generals: owned, not the target, not in a team, each once; null when one is not.</summary>
		public List<GeneralData> Materials(long targetDbId, IEnumerable<long> dbIds)
		{
			List<GeneralData> list = new List<GeneralData>();
			foreach (long dbId in dbIds.Where(d => d != 0))
			{
				GeneralData g = General(dbId);
				if (g == null || dbId == targetDbId || InTeam(dbId) || list.Contains(g)) return null;
				list.Add(g);
			}
			return list;
		}

		/// <summary>Removes generals with their equipped items; returns the items' dbIds.</summary>
		public List<long> RemoveGenerals(List<GeneralData> gone)
		{
			List<long> itemDbIds = new List<long>();
			foreach (GeneralData g in gone)
			{
				generals.Remove(g);
				foreach (ItemData item in items.Where(i => i.usedGeneralDbId == g.dbId).ToList())
				{
					itemDbIds.Add(item.dbId);
					items.Remove(item);
				}
			}
			return itemDbIds;
		}

		/// <summary>Pays money and stones, the stones short in cash (one cash a stone) when useCash; nothing is paid when short.</summary>
		public byte Pay(int money, int stones, bool useCash)
		{
			int cashForStones = Math.Max(0, stones - avatar.itemCintamaniCnt);
			if (avatar.money < money) return Result.NOT_ENOUGH_MONEY;
			if (cashForStones > 0 && (!useCash || avatar.cash < cashForStones)) return Result.NOT_ENOUGH_CASH;
			avatar.money -= money;
			avatar.cash -= cashForStones;
			avatar.itemCintamaniCnt -= stones - cashForStones;
			return Result.SUCCESS;
		}
	}

	public partial class Accounts
	{
		/// <summary>A new general of that id for the account (a reward or a test's fixture).</summary>
		public GeneralData GiveGeneral(Account a, int generalId) { lock (a) return AddGeneral(a, generalId); }
	}

	public partial class GameServer
	{
		static readonly Random corpsRandom_ = new Random();

		/// <summary>The answer to a request of this area; null when the id is not this area's.</summary>
		OverlapBuff AnswerCorps(Session session, ushort msgType, OverlapBuff request)
		{
			switch (msgType)
			{
				case MsgType.GENERAL_DEPOLY:
				case MsgType.TEAM_SELECT:
				case MsgType.CORPS_EXPANSION:
				case MsgType.GENERAL_GROWUP:
				case MsgType.GENERAL_GRADEUP:
				case MsgType.GENERAL_BUILDUP:
				case MsgType.CHANGE_CLASS:
				case MsgType.ABILITY_SETTING:
				case MsgType.ABILITY_RESET:
				case MsgType.GENERAL_SELL:
				case MsgType.ITEM_EQUIP:
				case MsgType.ITEM_BUILDUP:
				case MsgType.ITEM_SELL:
				case MsgType.ITEM_SLOT_CLEAR:
				{
					OverlapBuff reply = Reply(msgType);
					if (session.account == null)
						reply.AddByte(Result.NOT_LOGIN);
					else
						lock (session.account) AnswerCorps(session.account, msgType, request, reply);
					return Done(reply);
				}
				default:
					return null;
			}
		}

		static long[] LongLongs(OverlapBuff request, int count)
		{
			long[] ids = new long[count];
			for (int i = 0; i < count; i++) ids[i] = request.GetLongLong();
			return ids;
		}

		void AnswerCorps(Account a, ushort msgType, OverlapBuff request, OverlapBuff reply)
		{
			CorpsTables tables = CorpsTables.Get();
			AvatarData v = a.avatar;
			byte result = Result.FAIL;
			switch (msgType)
			{
				case MsgType.GENERAL_DEPOLY:
				{
					long occupant = request.GetLongLong(), dbId = request.GetLongLong();
					int team = (int)request.GetDWord() - 1, position = (int)request.GetDWord() - 1;
					if (team < 0 || team >= v.teamSlotCnt || position < 0 || position >= FormationData.POSITION_COUNT || (dbId != 0 && a.General(dbId) == null))
						break;
					FormationData formation = a.teams[team];
					for (int i = 0; i < FormationData.POSITION_COUNT; i++)
						if (dbId != 0 && formation.generalDbIds[i] == dbId) formation.generalDbIds[i] = 0;
					formation.generalDbIds[position] = dbId;
					Console.WriteLine("general deploy " + v.uid + ": team " + (team + 1) + " place " + (position + 1) + " " + occupant + " -> " + dbId);
					reply.AddByte(Result.SUCCESS);
					reply.AddDword((uint)(team + 1));
					formation.Write(reply);
					return;
				}
				case MsgType.TEAM_SELECT:
				{
					int team = (int)request.GetDWord();
					if (team < 1 || team > v.teamSlotCnt) break;
					v.selectedTeamSlotIndex = team - 1;
					reply.AddByte(Result.SUCCESS);
					reply.AddDword((uint)team);
					return;
				}
				case MsgType.CORPS_EXPANSION:
					if (v.teamSlotCnt >= CorpsRules.MAX_TEAM_COUNT) result = Result.SLOT_FULL;
					else if (v.cash < CorpsRules.CORPS_EXPANSION_CASH) result = Result.NOT_ENOUGH_CASH;
					else
					{
						v.cash -= CorpsRules.CORPS_EXPANSION_CASH;
						v.teamSlotCnt++;
						result = Result.SUCCESS;
					}
					reply.AddByte(result);
					v.Write(reply);
					return;
				case MsgType.GENERAL_GROWUP:
					GrowUp(a, tables, request.GetLongLong(), LongLongs(request, 5), reply);
					return;
				case MsgType.GENERAL_GRADEUP:
				{
					GeneralData g = a.General(request.GetLongLong());
					long spendDbId = request.GetLongLong();
					List<GeneralData> spend = a.Materials(g != null ? g.dbId : 0, new[] { spendDbId });
					bool useCash = request.GetDWord() == 1;
					CorpsGeneralRow row = g != null ? tables.General(g.generalId) : null;
					CorpsGeneralRow next = row != null ? tables.NextGrade(row) : null;
					if (next == null || spend == null || g.level < row.grade * 10) break;
					result = a.Pay(CorpsRules.GRADE_UP_COST[next.grade], 0, useCash);
					if (result != Result.SUCCESS) break;
					List<long> gone = a.RemoveGenerals(spend);
					g.generalId = next.id;
					g.unitClass = next.class1;
					g.level = 1;
					g.totalExp = g.currentExp = g.generalUpCnt = 0;
					g.levelRemainPoint += CorpsRules.ABILITY_POINTS_PER_GRADE;
					Console.WriteLine("general grade up " + v.uid + ": " + g.dbId + " to " + next.id + " (grade " + next.grade + ")");
					reply.AddByte(Result.SUCCESS);
					reply.AddDword((uint)next.id);
					reply.AddDword((uint)next.skill);
					reply.AddDword((uint)next.class1);
					reply.AddWord((ushort)gone.Count);
					foreach (long dbId in gone) reply.AddLongLong(dbId);
					v.Write(reply);
					return;
				}
				case MsgType.GENERAL_BUILDUP:
				case MsgType.ITEM_BUILDUP:
				{
					long dbId = request.GetLongLong();
					bool useCash = request.GetDWord() == 1;
					GeneralData g = msgType == MsgType.GENERAL_BUILDUP ? a.General(dbId) : null;
					ItemData item = msgType == MsgType.ITEM_BUILDUP ? a.Item(dbId) : null;
					if (g == null && item == null) break;
					int buildUp = g != null ? g.generalUpCnt : item.buildUp;
					int grade = g != null ? tables.General(g.generalId).grade : 1;
					if (buildUp >= CorpsRules.MAX_BUILD_UP) break;
					result = a.Pay(CorpsRules.BUILD_UP_COST[buildUp + 1], CorpsRules.BUILD_UP_STONES[buildUp], useCash);
					if (result != Result.SUCCESS) break;
					// The chance falls with the step and the grade: sure up to +3 on grade 1.
					bool success = corpsRandom_.Next(100) < 100 - 10 * Math.Max(0, buildUp - 2) - 10 * (grade - 1);
					if (success && g != null) g.generalUpCnt++;
					if (success && item != null) item.buildUp++;
					Console.WriteLine("build up " + v.uid + ": " + dbId + (success ? " to +" + (buildUp + 1) : " failed"));
					reply.AddByte(Result.SUCCESS);
					reply.AddByte((byte)(success ? 1 : 0));
					v.Write(reply);
					return;
				}
				case MsgType.CHANGE_CLASS:
				{
					GeneralData g = a.General(request.GetLongLong());
					int classIndex = (int)request.GetDWord();
					List<GeneralData> spend = a.Materials(g != null ? g.dbId : 0, LongLongs(request, 4));
					if (g == null || spend == null || spend.Count == 0 || classIndex < 1) break;
					// The list offers materials of the target's max grade or higher; the price and each material's share are the screens'.
					int maxGrade = tables.General(g.generalId).maxGrade;
					if (spend.Any(s => s.generalId >= 10000 || tables.General(s.generalId).maxGrade < maxGrade)) break;
					int price = maxGrade < 3 || maxGrade > 7 ? 0 : CorpsRules.CLASS_CHANGE_CASH[maxGrade - 3];
					if (v.cash < price) { result = Result.NOT_ENOUGH_CASH; break; }
					v.cash -= price;
					int rate = spend.Sum(s => CorpsRules.ClassChangeRate(tables.General(s.generalId).maxGrade));
					a.RemoveGenerals(spend);
					bool success = corpsRandom_.Next(100) < rate;
					if (success) g.unitClass = classIndex;
					Console.WriteLine("class change " + v.uid + ": " + g.dbId + (success ? " to class " + classIndex : " failed") + " at " + rate + "% for " + price + " cash");
					reply.AddByte(Result.SUCCESS);
					reply.AddByte((byte)(success ? 1 : 0));
					reply.AddDword((uint)g.unitClass);
					v.Write(reply);
					return;
				}
				case MsgType.ABILITY_SETTING:
				{
					GeneralData g = a.General(request.GetLongLong());
					int[] points = new int[5];
					for (int i = 0; i < 5; i++) points[i] = (int)request.GetDWord();
					int remain = (int)request.GetDWord();
					if (g == null || remain < 0 || points.Sum() + remain != g.levelPoint.Sum() + g.levelRemainPoint) break;
					if (Enumerable.Range(0, 5).Any(i => points[i] < g.levelPoint[i])) break;
					g.levelPoint = points;
					g.levelRemainPoint = remain;
					result = Result.SUCCESS;
					break;
				}
				case MsgType.ABILITY_RESET:
				{
					GeneralData g = a.General(request.GetLongLong());
					if (g == null) break;
					g.levelRemainPoint = Accounts.GradePoints(tables.General(g.generalId).grade);
					g.levelPoint = new int[5];
					result = Result.SUCCESS;
					break;
				}
				case MsgType.GENERAL_SELL:
				{
					List<GeneralData> sold = a.Materials(0, LongLongs(request, 10));
					if (sold == null || sold.Count == 0) break;
					a.RemoveGenerals(sold);
					v.money += sold.Sum(g => SalePrice(tables.General(g.generalId), g));
					Console.WriteLine("general sell " + v.uid + ": " + sold.Count + ", money " + v.money);
					reply.AddByte(Result.SUCCESS);
					v.Write(reply);
					return;
				}
				case MsgType.ITEM_EQUIP:
				{
					GeneralData g = a.General(request.GetLongLong());
					ItemData item = a.Item(request.GetLongLong());
					if (g == null || item == null) break;
					int type = tables.ItemType(item.itemId);
					foreach (ItemData other in a.items.Where(i => i.usedGeneralDbId == g.dbId && tables.ItemType(i.itemId) == type))
						other.usedGeneralDbId = 0;
					item.usedGeneralDbId = g.dbId;
					Console.WriteLine("item equip " + v.uid + ": " + item.dbId + " on " + g.dbId);
					result = Result.SUCCESS;
					break;
				}
				case MsgType.ITEM_SELL:
				{
					List<ItemData> sold = LongLongs(request, 10).Where(d => d != 0).Distinct().Select(d => a.Item(d)).ToList();
					if (sold.Count == 0 || sold.Any(i => i == null || i.usedGeneralDbId != 0)) break;
					foreach (ItemData item in sold) a.items.Remove(item);
					v.money += sold.Sum(i => tables.ItemPrice(i.itemId));
					reply.AddByte(Result.SUCCESS);
					v.Write(reply);
					return;
				}
				case MsgType.ITEM_SLOT_CLEAR:
				{
					long generalDbId = request.GetLongLong();
					ItemData item = a.Item(request.GetLongLong());
					if (item == null || generalDbId == 0 || item.usedGeneralDbId != generalDbId) break;
					if (v.cash < CorpsRules.SLOT_CLEAR_CASH) { result = Result.NOT_ENOUGH_CASH; break; }
					v.cash -= CorpsRules.SLOT_CLEAR_CASH;
					item.usedGeneralDbId = 0;
					reply.AddByte(Result.SUCCESS);
					v.Write(reply);
					return;
				}
			}
			reply.AddByte(result);
		}

		/// <summary>A general's sale price, as the sale screen shows it: grade x level x price / 100 x the build-up factor (1, then 0.5 more a step from +2) + grade x 500.</summary>
		static int SalePrice(CorpsGeneralRow row, GeneralData g)
		{
			float factor = g.generalUpCnt <= 1 || g.generalUpCnt > 9 ? 1f : 1f + 0.5f * (g.generalUpCnt - 1);
			return (int)Math.Floor((float)row.grade * g.level * row.price / 100f * factor + row.grade * 500f);
		}

		/// <summary>
		/// Grow-up: each material gives the exp of its level and grade plus its table exp, 10% more for the
		/// target's nation and 10% more for its class (as the screen counts); the money is the target's rate
		/// times the materials. The level rises while the total reaches the next level's, up to grade x 10.
		/// </summary>
		void GrowUp(Account a, CorpsTables tables, long dbId, long[] spendDbIds, OverlapBuff reply)
		{
			GeneralData g = a.General(dbId);
			List<GeneralData> spend = a.Materials(dbId, spendDbIds);
			if (g == null || spend == null || spend.Count == 0) { reply.AddByte(Result.FAIL); return; }
			CorpsGeneralRow row = tables.General(g.generalId);
			byte result = a.Pay(tables.SpendMoney(g.level, row.grade) * spend.Count, 0, false);
			if (result != Result.SUCCESS) { reply.AddByte(result); return; }

			int gain = 0;
			foreach (GeneralData s in spend)
			{
				CorpsGeneralRow sRow = tables.General(s.generalId);
				int exp = tables.GiveExp(s.level, sRow.grade) + sRow.exp;
				float ratio = (row.nation == sRow.nation ? 0.1f : 0f) + (g.unitClass == s.unitClass || g.unitClass == s.unitClass + 5 || g.unitClass + 5 == s.unitClass ? 0.1f : 0f);
				gain += exp + (int)(exp * ratio);
				if (sRow.name == row.name) g.sameGeneralUpCnt++;
			}
			a.RemoveGenerals(spend);
			int maxLevel = row.grade * 10;
			g.totalExp = Math.Min(g.totalExp + gain, tables.NeedTotalExp(maxLevel, row.grade));
			while (g.level < maxLevel && g.totalExp >= tables.NeedTotalExp(g.level + 1, row.grade)) g.level++;
			g.currentExp = g.totalExp - tables.NeedTotalExp(g.level, row.grade);
			Console.WriteLine("general grow up " + a.avatar.uid + ": " + dbId + " +" + gain + " exp, level " + g.level);

			reply.AddByte(Result.SUCCESS);
			reply.AddDword((uint)g.level);
			reply.AddDword((uint)g.totalExp);
			reply.AddDword(0);
			reply.AddDword((uint)g.sameGeneralUpCnt);
			reply.AddDword((uint)g.maxGradeUpExceptionGeneralCnt);
			for (int i = 0; i < 5; i++) reply.AddDword((uint)g.maxGradeCategoryUpCnt[i]);
			a.avatar.Write(reply);
		}
	}
}
