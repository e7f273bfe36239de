// Stand-in for the game server, one area: Missions, battle, result, tutorial and achievements. Answers in the layouts of CsProtoBufMission.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CsProtoBuf.ClientMessage;
using CsProtoBuf.ClientNotify;
using CsProtoBuf.Common;
using CsProtoBuf.ReturnCode;

namespace GameServerStandIn
{
	/// <summary>A quest being played: what QUEST_START chose, kept for QUEST_END and QUEST_RETRY.</summary>
	public class QuestPlay
	{
		public int questId, missionType, difficulty;
		public List<QuestNpcData> npcs = new List<QuestNpcData>();
	}

	public partial class Account
	{
		public QuestPlay playing;
		/// <summary>When each secret mission slot closes (UTC); secretMissionIds holds the ids.</summary>
		public DateTime[] secretMissionEnds = new DateTime[4];
		public HashSet<int> achievements = new HashSet<int>();
		public bool tutorialRewarded;
	}

	/// <summary>The rows of the mission, NPC, support NPC, achievement and account level tables this area's rules read.</summary>
	public class MissionTables
	{
		public class Mission { public int questId, missionType, year, epId, stageId, level, levelCnt, fixedLevel; public int[] rations = new int[3]; public int[] npcs = new int[5]; }
		public class Npc { public int id, generalId, gLevel, troops, generalRate, itemRate, gainItemId; }
		public class FriendNpc { public int id, costCash, costMoney; }
		public class Achievement { public int id, doType, doValue, rewardType, rewardValue; }

		public readonly List<Mission> Missions = new List<Mission>();
		public readonly Dictionary<int, Npc> Npcs = new Dictionary<int, Npc>();
		public readonly Dictionary<int, FriendNpc> FriendNpcs = new Dictionary<int, FriendNpc>();
		public readonly List<Achievement> Achievements = new List<Achievement>();
		/// <summary>Total exp needed for each account level.</summary>
		public readonly SortedDictionary<int, int> LevelExp = new SortedDictionary<int, int>();

		static MissionTables instance_;
		public static MissionTables Instance { get { return instance_ ?? (instance_ = Load(Tables.FindResources())); } }

		static MissionTables Load(string resources)
		{
			MissionTables t = new MissionTables();
			foreach (XElement e in Rows(resources, "RTS_MissionTable", "Mission"))
			{
				Mission m = new Mission { questId = Int(e, "questId"), missionType = Int(e, "missionType"), year = Int(e, "year"), epId = Int(e, "epId"),
					stageId = Int(e, "stageId"), level = Int(e, "level"), levelCnt = Math.Max(1, Int(e, "levelCnt")), fixedLevel = Int(e, "fixedLevel") };
				for (int i = 0; i < 3; i++) m.rations[i] = Int(e, "r" + (i + 1));
				for (int i = 0; i < 5; i++) m.npcs[i] = Int(e, "npc" + (i + 1));
				t.Missions.Add(m);
			}
			foreach (XElement e in Rows(resources, "RTS_NPCTable", "NPC"))
				t.Npcs[Int(e, "id")] = new Npc { id = Int(e, "id"), generalId = Int(e, "generalId"), gLevel = Int(e, "gLevel"), troops = Int(e, "troops"),
					generalRate = Int(e, "generalRate"), itemRate = Int(e, "itemRate"), gainItemId = Int(e, "gainItemId") };
			foreach (XElement e in Rows(resources, "RTS_FriendNpcTable", "Friend"))
				t.FriendNpcs[Int(e, "id")] = new FriendNpc { id = Int(e, "id"), costCash = Int(e, "costCash"), costMoney = Int(e, "costMoney") };
			foreach (XElement e in Rows(resources, "RTS_AchievementTable", "Achievement"))
				t.Achievements.Add(new Achievement { id = Int(e, "id"), doType = Int(e, "doType"), doValue = Int(e, "doValue1"), rewardType = Int(e, "rewardType"), rewardValue = Int(e, "rewardValue") });
			foreach (XElement e in Rows(resources, "RTS_AccountExpTable", "Exp"))
				t.LevelExp[Int(e, "level")] = Int(e, "totalExp");
			return t;
		}

		static IEnumerable<XElement> Rows(string resources, string table, string row)
		{
			return XDocument.Load(Path.Combine(resources, table + ".xml")).Descendants(row).ToList();
		}

		static int Int(XElement e, string attribute)
		{
			int n;
			return int.TryParse((string)e.Attribute(attribute), out n) ? n : 0;
		}

		/// <summary>The quest's first row (mission level 0).</summary>
		public Mission Quest(int questId) { return Missions.FirstOrDefault(m => m.questId == questId && m.level == 0); }
	}

	public partial class Accounts
	{
		/// <summary>Cash a retry after a loss costs; cash the tutorial gives; friend points a support friend gives.</summary>
		public const int RETRY_CASH = 1;
		public const int TUTORIAL_REWARD_CASH = 10;
		public const int FRIEND_USE_POINT = 5;
		public const int MAX_FRIEND_POINT = 1000;
		/// <summary>Friend points a support gives instead when it is one of the account's friends (RecvFriendUseSuccess adds the same).</summary>
		public const int OWN_FRIEND_USE_POINT = 20;
		/// <summary>How long an opened secret mission stays open.</summary>
		public const int SECRET_MISSION_SECONDS = 24 * 3600;
		public const int MAX_MASTERY = 100;

		static readonly Random random_ = new Random();

		/// <summary>Stamina a quest costs: the ration of its difficulty (from 1), halved on weekends as the menu shows it.</summary>
		public static int QuestCost(MissionTables.Mission quest, int difficulty, int today)
		{
			int cost = quest.rations[Math.Max(0, Math.Min(2, difficulty - 1))];
			DayOfWeek day = new DateTime(today / 10000, today / 100 % 100, today % 100).DayOfWeek;
			if (day == DayOfWeek.Saturday || day == DayOfWeek.Sunday)
				cost = (int)(cost / 2.0f + 0.5f);
			return cost;
		}

		/// <summary>
		/// Quest start: a known quest, open to the account (a normal quest after the one before it is cleared,
		/// a secret one while its slot is open), and stamina enough. Takes the stamina and picks each enemy's
		/// drop: a general (generalRate %), an item (itemRate %), else money (troops / 20 x difficulty).
		/// </summary>
		public byte QuestStart(Account a, int questId, int difficulty, int missionType, int today)
		{
			MissionTables tables = MissionTables.Instance;
			MissionTables.Mission quest = tables.Quest(questId);
			if (quest == null || quest.missionType != missionType) return Result.FAIL;
			lock (lock_)
			{
				if (quest.missionType == 0 && questId > 1 && !a.questClears[0].Any(q => q.questId == questId - 1)) return MissionResult.QUEST_LOCKED;
				if (quest.missionType == 2 && !SecretOpen(a, questId)) return MissionResult.QUEST_LOCKED;
				int cost = QuestCost(quest, difficulty, today);
				if (a.avatar.stamina < cost) return MissionResult.NOT_ENOUGH_STAMINA;
				a.avatar.stamina -= cost;

				QuestPlay play = new QuestPlay { questId = questId, missionType = missionType, difficulty = Math.Max(1, difficulty) };
				for (int level = 0; level < quest.levelCnt; level++)
				{
					MissionTables.Mission row = tables.Missions.FirstOrDefault(m => m.questId == questId && m.level == level && m.fixedLevel == 1) ?? quest;
					foreach (int npcId in row.npcs)
					{
						MissionTables.Npc npc;
						tables.Npcs.TryGetValue(npcId, out npc);
						QuestNpcData data = new QuestNpcData { npcId = npcId, resultType = 3 };
						int roll = random_.Next(100);
						if (npc != null && roll < npc.generalRate) { data.resultType = 2; data.resultValue = npc.generalId; }
						else if (npc != null && roll < npc.generalRate + npc.itemRate && npc.gainItemId != 0) { data.resultType = 1; data.resultValue = npc.gainItemId; }
						else data.resultValue = (npc != null ? npc.troops / 20 : 50) * play.difficulty;
						play.npcs.Add(data);
					}
				}
				a.playing = play;
				return Result.SUCCESS;
			}
		}

		bool SecretOpen(Account a, int questId)
		{
			for (int i = 0; i < a.secretMissionIds.Length; i++)
			{
				int id = a.secretMissionIds[i];
				if (id == 0 || a.secretMissionEnds[i] <= DateTime.UtcNow) continue;
				if (id == questId || (id < 21000 && questId >= id && questId < id + 3)) return true;
			}
			return false;
		}

		/// <summary>Exp an enemy gives: 5 + 5 a level of its general, times the difficulty.</summary>
		public static int NpcExp(int npcId, int difficulty)
		{
			MissionTables.Npc npc;
			MissionTables.Instance.Npcs.TryGetValue(npcId, out npc);
			return (5 + 5 * (npc != null ? npc.gLevel : 1)) * difficulty;
		}

		/// <summary>
		/// Quest end. A win gives the drops (money, generals and items while the slots allow), the exp (and the
		/// levels it reaches, each refilling stamina), the clear (mastery up by the difficulty) and, after the
		/// last stage of a normal episode, a secret mission in a free slot. A loss gives nothing.
		/// </summary>
		public byte QuestEnd(Account a, bool win, List<GeneralData> generals, List<ItemData> items)
		{
			lock (lock_)
			{
				QuestPlay play = a.playing;
				if (play == null) return MissionResult.NOT_PLAYING;
				a.playing = null;
				if (!win) return Result.SUCCESS;

				AvatarData v = a.avatar;
				foreach (QuestNpcData npc in play.npcs)
				{
					v.totalExp += NpcExp(npc.npcId, play.difficulty);
					if (npc.resultType == 3) v.money += npc.resultValue;
					else if (npc.resultType == 2 && a.generals.Count < v.generalSlotCnt && tables_.General(npc.resultValue) != null) generals.Add(AddGeneral(a, npc.resultValue));
					else if (npc.resultType == 1 && a.items.Count < v.itemSlotCnt) items.Add(AddItem(a, npc.resultValue));
				}
				SortedDictionary<int, int> levels = MissionTables.Instance.LevelExp;
				while (levels.ContainsKey(v.level + 1) && v.totalExp >= levels[v.level + 1])
				{
					v.level++;
					AccountLevelRow row = tables_.Level(v.level);
					v.maxStamina = row.stamina;
					v.stamina = Math.Max(v.stamina, row.stamina);
					v.cost = row.cost;
				}

				List<QuestClearData> clears = a.questClears[play.missionType];
				QuestClearData clear = clears.FirstOrDefault(q => q.questId == play.questId);
				if (clear == null)
				{
					AddClear(a, play.missionType, play.questId, play.difficulty);
					if (play.missionType == 0) OpenSecretMission(a, play.questId);
				}
				else if (play.missionType == 0)
					clear.currentMastery = Math.Min(MAX_MASTERY, clear.currentMastery + play.difficulty);
				return Result.SUCCESS;
			}
		}

		/// <summary>A quest cleared for the first time: mastery 1, the list kept in quest order.</summary>
		public void AddClear(Account a, int missionType, int questId, int difficulty)
		{
			lock (lock_)
			{
				List<QuestClearData> clears = a.questClears[missionType];
				clears.Add(new QuestClearData { questId = questId, missionType = missionType, difficulty = difficulty, currentMastery = 1, completion = 1 });
				clears.Sort((x, y) => x.questId.CompareTo(y.questId));
			}
		}

		/// <summary>After the last stage of normal episode n: secret episode ((n - 1) mod count) + 1 opens in the first free slot.</summary>
		void OpenSecretMission(Account a, int questId)
		{
			MissionTables tables = MissionTables.Instance;
			MissionTables.Mission quest = tables.Quest(questId);
			bool lastStage = !tables.Missions.Any(m => m.missionType == 0 && m.year == quest.year && m.epId == quest.epId && m.stageId > quest.stageId);
			List<MissionTables.Mission> secrets = tables.Missions.Where(m => m.missionType == 2 && m.level == 0 && m.stageId == 1).OrderBy(m => m.epId).ToList();
			int slot = Array.FindIndex(a.secretMissionEnds, end => end <= DateTime.UtcNow);
			if (!lastStage || secrets.Count == 0 || slot < 0) return;
			int count = a.questClears[0].Count(q => { MissionTables.Mission m = tables.Quest(q.questId); return m != null && !tables.Missions.Any(n => n.missionType == 0 && n.year == m.year && n.epId == m.epId && n.stageId > m.stageId); });
			a.secretMissionIds[slot] = secrets[(count - 1) % secrets.Count].questId;
			a.secretMissionEnds[slot] = DateTime.UtcNow.AddSeconds(SECRET_MISSION_SECONDS);
		}

		/// <summary>The secret mission slots: ids and seconds left (a closed slot reads 0, 0).</summary>
		public void SecretMissions(Account a)
		{
			lock (lock_)
				for (int i = 0; i < a.secretMissionIds.Length; i++)
				{
					int left = (int)Math.Ceiling((a.secretMissionEnds[i] - DateTime.UtcNow).TotalSeconds);
					if (left <= 0) { a.secretMissionIds[i] = 0; left = 0; }
					a.secretMissionRemainTimes[i] = left;
				}
		}

		/// <summary>
		/// The achievements the account has just reached (type 1: account level, type 2: normal missions
		/// cleared); each is marked done and its reward given (the login event's reward kinds).
		/// </summary>
		public List<int> FinishAchievements(Account a)
		{
			List<int> done = new List<int>();
			lock (lock_)
				foreach (MissionTables.Achievement ach in MissionTables.Instance.Achievements)
				{
					if (a.achievements.Contains(ach.id)) continue;
					int progress = ach.doType == 1 ? a.avatar.level : ach.doType == 2 ? a.questClears[0].Count : -1;
					if (progress < ach.doValue || progress < 0) continue;
					a.achievements.Add(ach.id);
					GiveReward(a, ach.rewardType, ach.rewardValue);
					done.Add(ach.id);
				}
			return done;
		}

		/// <summary>The tutorial's reward, once an account: its gold as a mail.</summary>
		public byte TutorialReward(Account a)
		{
			lock (lock_)
			{
				if (a.tutorialRewarded) return MissionResult.ALREADY_REWARDED;
				a.tutorialRewarded = true;
				SendMail(a, MailData.TYPE_EVENT, MailData.GAIN_CASH, TUTORIAL_REWARD_CASH, "Tutorial");
				return Result.SUCCESS;
			}
		}

		/// <summary>Retry after a loss: the quest is played again for RETRY_CASH.</summary>
		public byte QuestRetry(Account a)
		{
			lock (lock_)
			{
				if (a.playing == null) return MissionResult.NOT_PLAYING;
				if (a.avatar.cash < RETRY_CASH) return Result.NOT_ENOUGH_CASH;
				a.avatar.cash -= RETRY_CASH;
				return Result.SUCCESS;
			}
		}

		/// <summary>A paid support NPC: its price in cash, else in money.</summary>
		public byte FriendPaid(Account a, int friendNpcId)
		{
			MissionTables.FriendNpc npc;
			if (!MissionTables.Instance.FriendNpcs.TryGetValue(friendNpcId, out npc)) return Result.FAIL;
			lock (lock_)
			{
				if (npc.costCash > 0)
				{
					if (a.avatar.cash < npc.costCash) return Result.NOT_ENOUGH_CASH;
					a.avatar.cash -= npc.costCash;
				}
				else if (npc.costMoney > 0)
				{
					if (a.avatar.money < npc.costMoney) return Result.NOT_ENOUGH_MONEY;
					a.avatar.money -= npc.costMoney;
				}
				return Result.SUCCESS;
			}
		}

		/// <summary>A support friend: friend points for the account (more from one of its friends; capped), and the friend leader's three items.</summary>
		public byte FriendUse(Account a, long friendUId, int[] itemIds, int[] buildUps)
		{
			Account friend = Get(friendUId);
			if (friend == null || friend == a) return Result.NO_USER;
			lock (lock_)
			{
				long leader = friend.teams[friend.avatar.selectedTeamSlotIndex].generalDbIds[0];
				foreach (ItemData item in friend.items.Where(i => i.usedGeneralDbId == leader && leader != 0))
				{
					int type = ItemType(item.itemId);
					if (type < 0 || type > 2) continue;
					itemIds[type] = item.itemId;
					buildUps[type] = item.buildUp;
				}
				a.avatar.friendPoint = Math.Min(MAX_FRIEND_POINT, a.avatar.friendPoint + (IsFriend(a, friendUId) ? OWN_FRIEND_USE_POINT : FRIEND_USE_POINT));
				return Result.SUCCESS;
			}
		}
	}

	public partial class GameServer
	{
		/// <summary>The answer to a request of this area; null when the id is not this area's.</summary>
		OverlapBuff AnswerMission(Session session, ushort msgType, OverlapBuff request)
		{
			switch (msgType)
			{
				case MsgType.QUEST_START:
				case MsgType.QUEST_END:
				case MsgType.QUEST_RETRY:
				case MsgType.SECRET_MISSION_TIME:
				case MsgType.ACHIEVEMENT_LIST:
				case MsgType.TUTORIAL_REWARD:
				case MsgType.FRIEND_USE:
				case MsgType.FRIEND_PAID:
					break;
				default:
					return null;
			}
			OverlapBuff reply = Reply(msgType);
			Account a = session.account;
			if (a == null)
			{
				reply.AddByte(Result.NOT_LOGIN);
				return Done(reply);
			}
			switch (msgType)
			{
				case MsgType.QUEST_START:
				{
					int questId = (int)request.GetDWord();
					int difficulty = (int)request.GetDWord();
					request.GetDWord();
					int missionType = (int)request.GetDWord();
					byte result = accounts_.QuestStart(a, questId, difficulty, missionType, Today());
					Console.WriteLine("quest start " + a.avatar.uid + ": quest " + questId + ", " + result);
					reply.AddByte(result);
					if (result != Result.SUCCESS) break;
					lock (a)
					{
						reply.AddDword((uint)a.avatar.stamina);
						reply.AddWord((ushort)a.playing.npcs.Count);
						foreach (QuestNpcData npc in a.playing.npcs) npc.Write(reply);
					}
					break;
				}
				case MsgType.QUEST_END:
				{
					bool win = request.GetDWord() == 1;
					List<GeneralData> generals = new List<GeneralData>();
					List<ItemData> items = new List<ItemData>();
					byte result = accounts_.QuestEnd(a, win, generals, items);
					Console.WriteLine("quest end " + a.avatar.uid + ": " + (win ? "win" : "loss") + ", " + result);
					reply.AddByte(result);
					if (result != Result.SUCCESS) break;
					reply.AddByte((byte)(win ? 1 : 0));
					lock (a)
					{
						reply.AddDword((uint)a.avatar.money);
						reply.AddDword((uint)a.avatar.totalExp);
						reply.AddDword((uint)a.avatar.level);
						reply.AddDword((uint)a.avatar.stamina);
					}
					reply.AddByte((byte)generals.Count);
					foreach (GeneralData g in generals) g.Write(reply);
					reply.AddByte((byte)items.Count);
					foreach (ItemData i in items) i.Write(reply);
					NoticeAchievements(session);
					break;
				}
				case MsgType.QUEST_RETRY:
				{
					byte result = accounts_.QuestRetry(a);
					reply.AddByte(result);
					if (result == Result.SUCCESS) reply.AddDword((uint)a.avatar.cash);
					break;
				}
				case MsgType.SECRET_MISSION_TIME:
					accounts_.SecretMissions(a);
					reply.AddByte(Result.SUCCESS);
					for (int i = 0; i < a.secretMissionIds.Length; i++)
					{
						reply.AddDword((uint)a.secretMissionIds[i]);
						reply.AddDword((uint)a.secretMissionRemainTimes[i]);
					}
					break;
				case MsgType.ACHIEVEMENT_LIST:
				{
					uint lastId = request.GetDWord();
					if (lastId == 0) NoticeAchievements(session);
					List<int> page;
					bool more;
					lock (a) Page(a.achievements.Where(id => id > lastId).OrderBy(id => id).ToList(), out page, out more);
					reply.AddByte(Result.SUCCESS);
					reply.AddByte((byte)(more ? 1 : 0));
					reply.AddWord((ushort)page.Count);
					foreach (int id in page) reply.AddDword((uint)id);
					break;
				}
				case MsgType.TUTORIAL_REWARD:
				{
					byte result = accounts_.TutorialReward(a);
					reply.AddByte(result);
					if (result == Result.SUCCESS) lock (a) a.avatar.Write(reply);
					break;
				}
				case MsgType.FRIEND_USE:
				{
					request.GetLongLong();
					long friendUId = request.GetLongLong();
					int[] itemIds = new int[3], buildUps = new int[3];
					byte result = accounts_.FriendUse(a, friendUId, itemIds, buildUps);
					reply.AddByte(result);
					if (result != Result.SUCCESS) break;
					reply.AddDword((uint)a.avatar.friendPoint);
					for (int i = 0; i < 3; i++)
					{
						reply.AddDword((uint)itemIds[i]);
						reply.AddDword((uint)buildUps[i]);
					}
					break;
				}
				case MsgType.FRIEND_PAID:
				{
					byte result = accounts_.FriendPaid(a, (int)request.GetDWord());
					reply.AddByte(result);
					if (result != Result.SUCCESS) break;
					reply.AddDword((uint)a.avatar.cash);
					reply.AddDword((uint)a.avatar.money);
					break;
				}
			}
			return Done(reply);
		}

		/// <summary>An ACHIEVEMENT_FINISH notice, after the reply, for each achievement the account has just reached.</summary>
		void NoticeAchievements(Session session)
		{
			foreach (int id in accounts_.FinishAchievements(session.account))
			{
				Console.WriteLine("achievement " + id + " finished by " + session.account.avatar.uid);
				OverlapBuff notice = Reply(NotifyType.ACHIEVEMENT_FINISH);
				notice.AddByte(Result.SUCCESS);
				notice.AddDword((uint)id);
				lock (session.account) session.account.avatar.Write(notice);
				session.notices.Add(Done(notice));
			}
		}
	}
}
