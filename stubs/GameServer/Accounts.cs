// Stand-in for the game server's accounts (its database): kept in memory while the program runs.
// Each answer is computed from the request and the account, with the rules below.
using System;
using System.Collections.Generic;
using System.Linq;
using CsProtoBuf.Common;
using CsProtoBuf.ReturnCode;

namespace GameServerStandIn
{
	public partial class Account
	{
		public string password = string.Empty;
		public AvatarData avatar = new AvatarData();
		public List<GeneralData> generals = new List<GeneralData>();
		public List<ItemData> items = new List<ItemData>();
		public FormationData[] teams = new FormationData[5];
		public FormationData[] worldTeams = new FormationData[5];
		/// <summary>Cleared quests by mission type (0 normal, 1 boss, 2 secret, 3 quarters).</summary>
		public List<QuestClearData>[] questClears = { new List<QuestClearData>(), new List<QuestClearData>(), new List<QuestClearData>(), new List<QuestClearData>() };
		public int premiumRemainTime;
		public int[] secretMissionIds = new int[4];
		public int[] secretMissionRemainTimes = new int[4];
		/// <summary>The login event: days checked in and the date of the last check (yyyymmdd).</summary>
		public int loginAccumulate;
		public int lastCheckDate;
	}

	public partial class Accounts
	{
		/// <summary>
		/// What a new account holds besides its generals and items: gold for a ten draw and four gold draws,
		/// friend points for a friend draw, a free and a high draw ticket.
		/// </summary>
		public const int START_MONEY = 10000;
		public const int START_CASH = 390;
		public const int START_FRIEND_POINT = 250;
		public const int START_DRAW_TICKETS = 1;
		public const int START_HIGH_DRAW_TICKETS = 1;
		/// <summary>The starter general shown for each nation slot of the title screen (W, C, O, H, G).</summary>
		public static readonly int[] STARTER_GENERALS = { 109, 349, 126, 355, 344 };
		/// <summary>Generals a new account holds: the starter and the lowest-grade others of its nation.</summary>
		public const int START_GENERAL_COUNT = 3;
		/// <summary>The login event: 28 days, the reward type turning over 1..8 (LoginEventDay).</summary>
		public const int EVENT_DAYS = 28;
		static readonly int[] EVENT_AMOUNTS = { 0, 5, 1000, 50, 1, 1, 1, 1, 10 };
		/// <summary>The mail reward kind of each login-event reward type; none for the item draw (5), which no mail carries.</summary>
		static readonly int[] EVENT_MAIL_GAINS = { 0, MailData.GAIN_CASH, MailData.GAIN_MONEY, MailData.GAIN_FRIEND_POINT, MailData.GAIN_DRAW,
			MailData.GAIN_NONE, MailData.GAIN_ITEM, MailData.GAIN_GENERAL, MailData.GAIN_STAMINA };

		readonly Tables tables_;
		readonly Dictionary<long, Account> byUid_ = new Dictionary<long, Account>();
		readonly object lock_ = new object();
		long nextUid_ = 10001;
		long nextDbId_ = 1;

		public Accounts(Tables tables) { tables_ = tables; }

		public int Count { get { lock (lock_) return byUid_.Count; } }

		public Account Get(long uid)
		{
			lock (lock_)
			{
				Account a;
				return byUid_.TryGetValue(uid, out a) ? a : null;
			}
		}

		public Account FindByNickName(string nickName)
		{
			lock (lock_) return byUid_.Values.FirstOrDefault(a => a.avatar.nickName == nickName);
		}

		/// <summary>User make: a free nickname (not empty, not a blocked word) and a password.</summary>
		public byte Make(string nickName, string password, int nation, out long uid)
		{
			uid = 0;
			if (nickName.Length < 2 || password.Length == 0 || tables_.BlockWords.Contains(nickName))
				return Result.INVALID_NAME;
			if (nation < 0 || nation >= STARTER_GENERALS.Length)
				return Result.FAIL;
			lock (lock_)
			{
				if (byUid_.Values.Any(a => a.avatar.nickName == nickName))
					return Result.ALREADY_USE_ID;

				Account account = NewAccount(nextUid_++, nickName, password, nation);
				byUid_[account.avatar.uid] = account;
				uid = account.avatar.uid;
				return Result.SUCCESS;
			}
		}

		/// <summary>Recovery: the account with that nickname, when the password matches.</summary>
		public byte Recover(string nickName, string password, out long uid)
		{
			uid = 0;
			Account account = FindByNickName(nickName);
			if (account == null) return Result.NO_USER;
			if (account.password != password) return Result.WRONG_PASSWORD;
			uid = account.avatar.uid;
			return Result.SUCCESS;
		}

		Account NewAccount(long uid, string nickName, string password, int nation)
		{
			Account a = new Account();
			a.password = password;
			for (int i = 0; i < 5; i++)
			{
				a.teams[i] = new FormationData();
				a.worldTeams[i] = new FormationData();
			}

			AccountLevelRow level = tables_.Level(1);
			AvatarData v = a.avatar;
			v.uid = uid;
			v.nickName = nickName;
			v.nation = nation;
			v.level = 1;
			v.cash = START_CASH;
			v.money = START_MONEY;
			v.friendPoint = START_FRIEND_POINT;
			v.generalBoost = START_DRAW_TICKETS;
			v.highGeneralBoost = START_HIGH_DRAW_TICKETS;
			v.maxStamina = level.stamina;
			v.stamina = level.stamina;
			v.cost = level.cost;

			// The starter general of the chosen slot, then the lowest-grade others of that nation.
			List<int> generalIds = new List<int>();
			GeneralRow starter = tables_.General(STARTER_GENERALS[nation]);
			if (starter != null) generalIds.Add(starter.id);
			foreach (GeneralRow g in tables_.GeneralsOf(nation))
			{
				if (generalIds.Count >= START_GENERAL_COUNT) break;
				if (!generalIds.Contains(g.id)) generalIds.Add(g.id);
			}
			for (int i = 0; i < generalIds.Count; i++)
			{
				GeneralData general = AddGeneral(a, generalIds[i]);
				a.teams[0].generalDbIds[i] = general.dbId;
				a.worldTeams[0].generalDbIds[i] = general.dbId;
			}
			// Every other team starts with the starter as its leader, so that a team can be picked and then filled.
			for (int t = 1; t < a.teams.Length; t++)
				a.teams[t].generalDbIds[0] = a.teams[0].generalDbIds[0];

			// One item of each kind (weapon, armor, vehicle), the lowest grade.
			for (int type = 0; type < 3; type++)
			{
				ItemRow item = tables_.ItemsOf(type).FirstOrDefault();
				if (item != null) AddItem(a, item.id);
			}
			return a;
		}

		GeneralData AddGeneral(Account a, int generalId)
		{
			GeneralRow row = tables_.General(generalId);
			GeneralData g = new GeneralData();
			lock (lock_) g.dbId = nextDbId_++;
			g.generalId = generalId;
			g.unitClass = row != null ? row.class1 : 0;
			g.level = 1;
			g.levelRemainPoint = row != null ? GradePoints(row.grade) : 0;
			a.generals.Add(g);
			return g;
		}

		/// <summary>The ability points a general of the grade holds before it spends any.</summary>
		public static int GradePoints(int grade) { return (grade - 1) * CorpsRules.ABILITY_POINTS_PER_GRADE; }

		ItemData AddItem(Account a, int itemId)
		{
			ItemData item = new ItemData();
			lock (lock_) item.dbId = nextDbId_++;
			item.itemId = itemId;
			a.items.Add(item);
			return item;
		}

		/// <summary>The login event's days: day d gives reward type ((d-1) % 8) + 1.</summary>
		public static List<LoginEventDay> EventDays()
		{
			List<LoginEventDay> days = new List<LoginEventDay>();
			for (int d = 1; d <= EVENT_DAYS; d++)
			{
				int type = (d - 1) % 8 + 1;
				days.Add(new LoginEventDay { loginAccumulate = d, gainType = type, attachInfo = EVENT_AMOUNTS[type] });
			}
			return days;
		}

		/// <summary>
		/// The daily check: the first request of a day moves the account to its next event day
		/// (after the last day, the first again) and sends that day's reward as a mail (the item draw,
		/// which no mail carries, is given at once). Returns whether it did.
		/// </summary>
		public bool DailyCheck(Account a, int today)
		{
			lock (lock_)
			{
				if (a.lastCheckDate == today) return false;
				a.lastCheckDate = today;
				a.loginAccumulate = a.loginAccumulate % EVENT_DAYS + 1;
				LoginEventDay day = EventDays()[a.loginAccumulate - 1];
				int gain = EVENT_MAIL_GAINS[day.gainType];
				if (gain == MailData.GAIN_NONE)
					GiveReward(a, day.gainType, day.attachInfo);
				else
				{
					int value = gain == MailData.GAIN_ITEM ? BoxItem(a).id : gain == MailData.GAIN_GENERAL ? BoxGeneral(a).id : day.attachInfo;
					SendMail(a, MailData.TYPE_EVENT, gain, value, "Login event day " + a.loginAccumulate);
				}
				return true;
			}
		}

		void GiveReward(Account a, int gainType, int amount)
		{
			AvatarData v = a.avatar;
			switch (gainType)
			{
				case 1: v.cash += amount; break;
				case 2: v.money += amount; break;
				case 3: v.friendPoint += amount; break;
				case 4: v.generalBoost += amount; break;
				case 5: v.itemBoost += amount; break;
				case 6:
					if (a.items.Count < v.itemSlotCnt) AddItem(a, BoxItem(a).id);
					break;
				case 7:
					if (a.generals.Count < v.generalSlotCnt) AddGeneral(a, BoxGeneral(a).id);
					break;
				case 8: v.freeRation += amount; break;
			}
		}

		/// <summary>An item box: the lowest-grade item of the kind the account holds fewest of.</summary>
		ItemRow BoxItem(Account a)
		{
			int type = Enumerable.Range(0, 3).OrderBy(t => a.items.Count(i => ItemType(i.itemId) == t)).First();
			return tables_.ItemsOf(type).First();
		}

		/// <summary>A general box: the lowest-grade general of the account's nation it does not hold yet.</summary>
		GeneralRow BoxGeneral(Account a)
		{
			return tables_.GeneralsOf(a.avatar.nation).FirstOrDefault(g => !a.generals.Any(h => h.generalId == g.id)) ?? tables_.GeneralsOf(a.avatar.nation).First();
		}

		int ItemType(int itemId)
		{
			ItemRow row = tables_.Items.FirstOrDefault(i => i.id == itemId);
			return row != null ? row.itemType : -1;
		}
	}
}
