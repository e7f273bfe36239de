// Stand-in for the game's servers: starts the game server stand-in (TCP 127.0.0.1:11245) and the
// notice web server stand-in (HTTP 127.0.0.1, port NOTICE_PORT or 11246), then runs until stopped
// (Ctrl+C or a stop signal).
using System;
using System.Threading;

namespace GameServerStandIn
{
	public static class Servers
	{
		public static GameServer Game;
		public static NoticeServer Notice;

		/// <summary>Starts both servers with the tables from Resources.</summary>
		public static void Start(int gamePort, int noticePort)
		{
			Tables tables = Tables.Load(Tables.FindResources());
			Game = new GameServer(new Accounts(tables), gamePort);
			Game.Start();
			Notice = new NoticeServer(noticePort);
			Notice.Start();
		}

		public static void Stop()
		{
			if (Game != null) Game.Stop();
			if (Notice != null) Notice.Stop();
			Game = null;
			Notice = null;
		}
	}

	public static class Program
	{
		public static int Main(string[] args)
		{
			int noticePort = NoticeServer.DEFAULT_PORT;
			string setting = Environment.GetEnvironmentVariable("NOTICE_PORT");
			if (!string.IsNullOrEmpty(setting)) noticePort = int.Parse(setting);

			Servers.Start(GameServer.DEFAULT_PORT, noticePort);
			Console.WriteLine("Ready. Ctrl+C stops.");

			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
			AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
			stop.WaitOne();
			Servers.Stop();
			return 0;
		}
	}
}
