// Stand-in for the game server: TCP on 127.0.0.1 (port 11245, where ServerSocket connects), one
// thread a connection. Each message is read as ServerSocket writes it (the 20-byte header, then the
// body, XORed with the same key), answered in the layout beside its id in CsProtoBuf, and sent back
// in one write, as ServerSocket reads it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CsProtoBuf.ClientMessage;
using CsProtoBuf.Common;
using CsProtoBuf.ReturnCode;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		public const int DEFAULT_PORT = 11245;
		/// <summary>List replies carry at most this many entries a page (well inside one message).</summary>
		public const int PAGE_SIZE = 50;

		// The XOR key: the same as ServerSocket's (1024 key bytes go there).
		static readonly int[] StrKey = new int[1024];

		readonly Accounts accounts_;
		readonly TcpListener listener_;
		Thread acceptThread_;
		volatile bool running_;

		/// <summary>Today as yyyymmdd: the setting GAME_SERVER_DATE if set, else the clock.</summary>
		public Func<int> Today = () =>
		{
			string date = Environment.GetEnvironmentVariable("GAME_SERVER_DATE");
			int d;
			if (!string.IsNullOrEmpty(date) && int.TryParse(date, out d)) return d;
			DateTime now = DateTime.Now;
			return now.Year * 10000 + now.Month * 100 + now.Day;
		};

		public Accounts Accounts { get { return accounts_; } }
		public int Port { get { return ((IPEndPoint)listener_.LocalEndpoint).Port; } }

		public GameServer(Accounts accounts, int port)
		{
			accounts_ = accounts;
			listener_ = new TcpListener(IPAddress.Loopback, port);
		}

		public void Start()
		{
			listener_.Start();
			running_ = true;
			acceptThread_ = new Thread(AcceptRun) { IsBackground = true, Name = "GameServer accept" };
			acceptThread_.Start();
			Console.WriteLine("Game server stand-in on 127.0.0.1:" + Port);
		}

		public void Stop()
		{
			running_ = false;
			listener_.Stop();
		}

		void AcceptRun()
		{
			while (running_)
			{
				Socket client;
				try { client = listener_.AcceptSocket(); }
				catch (Exception) { break; }
				new Thread(() => ClientRun(client)) { IsBackground = true, Name = "GameServer client" }.Start();
			}
		}

		/// <summary>The session of one connection: the account it logged in as.</summary>
		class Session { public Account account; public readonly List<OverlapBuff> notices = new List<OverlapBuff>(); }

		void ClientRun(Socket client)
		{
			Session session = new Session();
			try
			{
				using (NetworkStream stream = new NetworkStream(client, true))
				{
					byte[] header = new byte[OverlapBuff.MSG_HEADER_SIZE];
					while (running_)
					{
						if (!ReadFully(stream, header, header.Length)) break;
						ushort size = BitConverter.ToUInt16(header, 0);
						if (size < OverlapBuff.MSG_HEADER_SIZE || size > OverlapBuff.MAX_SOCKBUFFER_SIZE) break;

						OverlapBuff request = new OverlapBuff();
						request.ResetAll();
						request.m_PacketBuffer.m_wMsgSize = size;
						request.m_PacketBuffer.m_wMsgType = BitConverter.ToUInt16(header, 2);
						request.m_PacketBuffer.m_dwChecksum = BitConverter.ToUInt32(header, 4);
						request.m_PacketBuffer.m_dwRoomID = BitConverter.ToUInt32(header, 8);
						request.m_PacketBuffer.m_dwUserID = BitConverter.ToUInt32(header, 12);
						request.m_PacketBuffer.m_dwTransTime = BitConverter.ToUInt32(header, 16);
						if (!ReadFully(stream, request.m_PacketBuffer.m_Buffer, size - OverlapBuff.MSG_HEADER_SIZE)) break;
						XorCrypto(request.m_PacketBuffer.m_Buffer, size);

						OverlapBuff reply = Answer(session, request);
						if (reply == null) continue;
						XorCrypto(reply.GetPacketBuff(), (int)reply.GetTotalBytes());
						stream.Write(reply.GetPacketData(), 0, (int)reply.GetTotalBytes());
						// Notices the answer raised (ClientNotify) follow it.
						foreach (OverlapBuff notice in session.notices)
						{
							XorCrypto(notice.GetPacketBuff(), (int)notice.GetTotalBytes());
							stream.Write(notice.GetPacketData(), 0, (int)notice.GetTotalBytes());
						}
						session.notices.Clear();
					}
				}
			}
			catch (IOException) { }
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
		}

		static bool ReadFully(Stream stream, byte[] buffer, int count)
		{
			int read = 0;
			while (read < count)
			{
				int n = stream.Read(buffer, read, count - read);
				if (n <= 0) return false;
				read += n;
			}
			return true;
		}

		static void XorCrypto(byte[] data, int nBytes)
		{
			nBytes = nBytes - OverlapBuff.MSG_HEADER_SIZE;
			for (int i = 0; i < nBytes; i++)
				data[i] ^= (byte)StrKey[i % 1024];
		}

		static OverlapBuff Reply(ushort msgType)
		{
			OverlapBuff reply = new OverlapBuff();
			reply.InitMsg(msgType);
			return reply;
		}

		static OverlapBuff Done(OverlapBuff reply)
		{
			reply.EndMsgMaking();
			return reply;
		}

		/// <summary>The reply to one request (null for none).</summary>
		OverlapBuff Answer(Session session, OverlapBuff request)
		{
			ushort msgType = request.GetMessageType();
			switch (msgType)
			{
				case MsgType.USER_MAKE: return UserMake(request);
				case MsgType.USER_RECOVERY: return UserRecovery(request);
				case MsgType.LOGIN: return Login(session, request);
				case MsgType.LOGIN_EVENT: return LoginEvent(session);
				case MsgType.ITEM_LIST: return ItemList(session, request);
				case MsgType.GENERAL_LIST: return GeneralList(session, request);
				case MsgType.MISSION_LIST: return MissionList(session, request);
				default:
				{
					OverlapBuff answer = AnswerArea(session, msgType, request);
					if (answer != null)
						return answer;
					Console.WriteLine("Game server stand-in: no answer yet for message 0x" + msgType.ToString("X4"));
					OverlapBuff reply = Reply(msgType);
					reply.AddByte(Result.FAIL);
					return Done(reply);
				}
			}
		}

		/// <summary>The answers of the other areas, each in its own file; null when no area knows the id.</summary>
		OverlapBuff AnswerArea(Session session, ushort msgType, OverlapBuff request)
		{
			return AnswerMyInfo(session, msgType, request)
				?? AnswerCorps(session, msgType, request)
				?? AnswerShop(session, msgType, request)
				?? AnswerMission(session, msgType, request)
				?? AnswerFriendMail(session, msgType, request)
				?? AnswerWorld(session, msgType, request)
				?? AnswerOption(session, msgType, request);
		}

		OverlapBuff UserMake(OverlapBuff request)
		{
			string nickName = Text.Get(request, Text.NICKNAME_SIZE);
			string password = Text.Get(request, Text.PASSWORD_SIZE);
			byte nation = request.GetByte();
			long uid;
			byte result = accounts_.Make(nickName, password, nation, out uid);
			Console.WriteLine("user make " + nickName + " (nation " + nation + "): " + result + (uid != 0 ? ", uid " + uid : ""));

			OverlapBuff reply = Reply(MsgType.USER_MAKE);
			reply.AddByte(result);
			reply.AddLongLong(uid);
			return Done(reply);
		}

		OverlapBuff UserRecovery(OverlapBuff request)
		{
			string nickName = Text.Get(request, Text.NICKNAME_SIZE);
			string password = Text.Get(request, Text.PASSWORD_SIZE);
			long uid;
			byte result = accounts_.Recover(nickName, password, out uid);
			Console.WriteLine("user recovery " + nickName + ": " + result);

			OverlapBuff reply = Reply(MsgType.USER_RECOVERY);
			reply.AddByte(result);
			reply.AddLongLong(uid);
			return Done(reply);
		}

		OverlapBuff Login(Session session, OverlapBuff request)
		{
			long uid = request.GetLongLong();
			Account account = accounts_.Get(uid);
			OverlapBuff reply = Reply(MsgType.LOGIN);
			if (account == null)
			{
				Console.WriteLine("login " + uid + ": no such account");
				reply.AddByte(Result.NO_USER);
				return Done(reply);
			}
			session.account = account;
			account.lastLogin = DateTime.Now;
			Console.WriteLine("login " + uid + " (" + account.avatar.nickName + ")");

			reply.AddByte(Result.SUCCESS);
			lock (account)
			{
				account.avatar.Write(reply);
				reply.AddDword((uint)account.premiumRemainTime);
				for (int i = 0; i < account.secretMissionIds.Length; i++)
				{
					reply.AddDword((uint)account.secretMissionIds[i]);
					reply.AddDword((uint)account.secretMissionRemainTimes[i]);
				}
				foreach (FormationData team in account.teams) team.Write(reply);
				foreach (FormationData team in account.worldTeams) team.Write(reply);
			}
			return Done(reply);
		}

		OverlapBuff LoginEvent(Session session)
		{
			OverlapBuff reply = Reply(MsgType.LOGIN_EVENT);
			if (session.account == null)
			{
				reply.AddByte(Result.NOT_LOGIN);
				return Done(reply);
			}
			Account account = session.account;
			int today = Today();
			bool rewarded = accounts_.DailyCheck(account, today);
			List<LoginEventDay> days = Accounts.EventDays();
			Console.WriteLine("login event " + account.avatar.uid + ": day " + account.loginAccumulate + (rewarded ? ", rewarded" : ", already checked today"));

			reply.AddByte(Result.SUCCESS);
			reply.AddDword((uint)today);
			reply.AddByte((byte)(rewarded ? 1 : 0));
			reply.AddDword((uint)account.loginAccumulate);
			reply.AddByte((byte)days.Count);
			foreach (LoginEventDay day in days) day.Write(reply);
			lock (account) account.avatar.Write(reply);
			return Done(reply);
		}

		OverlapBuff ItemList(Session session, OverlapBuff request)
		{
			long lastDbId = request.GetLongLong();
			return ListPage(session, MsgType.ITEM_LIST, a => a.items.FindAll(i => i.dbId > lastDbId), (item, reply) => item.Write(reply));
		}

		OverlapBuff GeneralList(Session session, OverlapBuff request)
		{
			long lastDbId = request.GetLongLong();
			return ListPage(session, MsgType.GENERAL_LIST, a => a.generals.FindAll(g => g.dbId > lastDbId), (general, reply) => general.Write(reply));
		}

		/// <summary>A page of the account's list after the last one sent: result, bMore, count, the entries.</summary>
		static OverlapBuff ListPage<T>(Session session, ushort msgType, Func<Account, List<T>> rest, Action<T, OverlapBuff> write)
		{
			OverlapBuff reply = Reply(msgType);
			if (session.account == null)
			{
				reply.AddByte(Result.NOT_LOGIN);
				return Done(reply);
			}
			List<T> page;
			bool more;
			lock (session.account) Page(rest(session.account), out page, out more);

			reply.AddByte(Result.SUCCESS);
			reply.AddByte((byte)(more ? 1 : 0));
			reply.AddWord((ushort)page.Count);
			foreach (T entry in page) write(entry, reply);
			return Done(reply);
		}

		OverlapBuff MissionList(Session session, OverlapBuff request)
		{
			byte type = request.GetByte();
			uint lastQuestId = request.GetDWord();
			OverlapBuff reply = Reply(MsgType.MISSION_LIST);
			if (session.account == null || type >= session.account.questClears.Length)
			{
				reply.AddByte(session.account == null ? Result.NOT_LOGIN : Result.FAIL);
				return Done(reply);
			}
			List<QuestClearData> page;
			bool more;
			lock (session.account) Page(session.account.questClears[type].FindAll(q => q.questId > lastQuestId), out page, out more);

			reply.AddByte(Result.SUCCESS);
			reply.AddByte(type);
			reply.AddByte((byte)(more ? 1 : 0));
			reply.AddWord((ushort)page.Count);
			foreach (QuestClearData quest in page) quest.Write(reply);
			return Done(reply);
		}

		static void Page<T>(List<T> rest, out List<T> page, out bool more)
		{
			more = rest.Count > PAGE_SIZE;
			page = more ? rest.GetRange(0, PAGE_SIZE) : rest;
		}
	}
}
