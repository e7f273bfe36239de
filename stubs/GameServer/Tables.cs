// Stand-in for the game server's copy of the data tables: it reads the same Resources/RTS_*.xml the
// client loads (generals, items, account levels, blocked words), for the rows a new account and the
// rewards need.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace GameServerStandIn
{
	public class GeneralRow { public int id, nation, grade, class1; }
	public class ItemRow { public int id, itemType, grade; }
	public class AccountLevelRow { public int level, cost, stamina; }

	public class Tables
	{
		public readonly List<GeneralRow> Generals = new List<GeneralRow>();
		public readonly List<ItemRow> Items = new List<ItemRow>();
		public readonly Dictionary<int, AccountLevelRow> AccountLevels = new Dictionary<int, AccountLevelRow>();
		public readonly HashSet<string> BlockWords = new HashSet<string>();

		/// <summary>The Resources folder: the setting GAME_RESOURCES, else the first Resources folder
		/// holding the general table next to the program or above it.</summary>
		public static string FindResources()
		{
			string dir = Environment.GetEnvironmentVariable("GAME_RESOURCES");
			if (!string.IsNullOrEmpty(dir)) return dir;
			foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					string candidate = Path.Combine(d.FullName, "Resources");
					if (File.Exists(Path.Combine(candidate, "RTS_GeneralTable.xml"))) return candidate;
				}
			throw new DirectoryNotFoundException("no Resources folder with RTS_GeneralTable.xml (set GAME_RESOURCES)");
		}

		public static Tables Load(string resources)
		{
			Tables t = new Tables();
			foreach (XElement e in Rows(resources, "RTS_GeneralTable", "General"))
				t.Generals.Add(new GeneralRow { id = Int(e, "id"), nation = Int(e, "nation"), grade = Int(e, "grade"), class1 = Int(e, "class1") });
			foreach (XElement e in Rows(resources, "RTS_ItemTable", "Item"))
				t.Items.Add(new ItemRow { id = Int(e, "id"), itemType = Int(e, "itemType"), grade = Int(e, "grade") });
			foreach (XElement e in Rows(resources, "RTS_AccountExpTable", "Exp"))
				t.AccountLevels[Int(e, "level")] = new AccountLevelRow { level = Int(e, "level"), cost = Int(e, "cost"), stamina = Int(e, "stamina") };
			foreach (XElement e in Rows(resources, "BlockWordTable", "Text"))
				t.BlockWords.Add((string)e.Attribute("String") ?? "");
			return t;
		}

		static IEnumerable<XElement> Rows(string resources, string table, string row)
		{
			XDocument doc = XDocument.Load(Path.Combine(resources, table + ".xml"));
			return doc.Descendants(row).ToList();
		}

		static int Int(XElement e, string attribute)
		{
			string v = (string)e.Attribute(attribute);
			int n;
			return int.TryParse(v, out n) ? n : 0;
		}

		public GeneralRow General(int id) { return Generals.FirstOrDefault(g => g.id == id); }

		/// <summary>Generals of a nation, lowest grade first, then by id.</summary>
		public IEnumerable<GeneralRow> GeneralsOf(int nation)
		{
			return Generals.Where(g => g.nation == nation).OrderBy(g => g.grade).ThenBy(g => g.id);
		}

		/// <summary>Items of a type (0 weapon, 1 armor, 2 vehicle), lowest grade first, then by id.</summary>
		public IEnumerable<ItemRow> ItemsOf(int itemType)
		{
			return Items.Where(i => i.itemType == itemType).OrderBy(i => i.grade).ThenBy(i => i.id);
		}

		public AccountLevelRow Level(int level)
		{
			AccountLevelRow row;
			if (AccountLevels.TryGetValue(level, out row)) return row;
			return new AccountLevelRow { level = level, cost = 30, stamina = 20 };
		}
	}
}
