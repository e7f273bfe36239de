using System;
using System.IO;
using GameServerStandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the Player does, with its own PlayerPrefs file and the log kept.</summary>
public static class Play
{
	public static StringWriter Log;

	public static void Start(bool keepPrefs = false)
	{
		// The settings point the game at the stand-ins on this machine, never at the code's addresses.
		Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");
		Environment.SetEnvironmentVariable("NOTICE_SERVER", "http://127.0.0.1:11246");
		if (!keepPrefs) Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.GetTempFileName());
		Log = new StringWriter();
		Debug.Out = Log;
		Engine.ThrowErrors = true;
		SceneTable.Start();
	}

	static readonly object serverLock_ = new object();
	static int nameCount_;

	/// <summary>The server stand-ins, started once in this process on loopback.</summary>
	public static void StartServers()
	{
		lock (serverLock_)
			if (Servers.Game == null) Servers.Start(GameServer.DEFAULT_PORT, NoticeServer.DEFAULT_PORT);
	}

	public static string NewName() { return "Hero" + (++nameCount_) + "s" + DateTime.Now.Second; }

	/// <summary>Runs a command that answers nothing (a click on an active object, a wait...).</summary>
	public static void Run(string command)
	{
		string answer = Commands.Run(command);
		Assert.True(answer.Length == 0, command + ": " + answer);
	}

	/// <summary>
	/// A new account (made on the server, its UID saved, the tutorial played), started as the Player starts
	/// and logged in from the title to the game scene's main menu; setup may change the account before the login,
	/// morePrefs adds saved PlayerPrefs lines ("Key\tvalue\n").
	/// </summary>
	public static Account StartInGame(int nation = 0, Action<Account> setup = null, string morePrefs = "")
	{
		StartServers();
		string name = NewName();
		Assert.Equal(0, Servers.Game.Accounts.Make(name, "pass1", nation, out long uid));
		setup?.Invoke(Servers.Game.Accounts.Get(uid));
		string prefs = Path.GetTempFileName();
		File.WriteAllText(prefs, "IsPlayedTutorial\t1\nUID\t" + uid + "\n" + morePrefs);
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
		Start(keepPrefs: true);
		Until(() => Engine.LoadedScene == "SceneTitle");
		Commands.Wait(2.5f);
		Run("click TitleUIManager.startButton_");
		Until(() => Commands.Find("DailyCheckPopup.dailyPopupTween_", 0) != null, 10f);
		Run("click DailyCheckPopup.dailyPopupButton_");
		Run("click TitleUIManager.dailyCheckButton_");
		Until(() => Engine.LoadedScene == "SceneGame");
		Commands.Wait(2f);
		return Servers.Game.Accounts.FindByNickName(name);
	}

	/// <summary>The draw screen's ten draw, paid by a new account's gold: ten generals after its own, in no team.</summary>
	public static void TenDraw()
	{
		Run("click GameUIManager.hudMenuButtons_[2]");
		Commands.Wait(1.5f);
		Run("click DrawUIControl.draw10Button_");
		Run("click PopupControl.confirmButton_");
		Commands.Wait(3f);
	}

	/// <summary>Runs frames until the scene is loaded, failing after the given simulated seconds.</summary>
	public static void Until(Func<bool> done, float seconds = 30f)
	{
		for (int i = 0; i * Engine.FrameStep < seconds; i++)
		{
			if (done()) return;
			Commands.Wait(Engine.FrameStep);
		}
		Assert.Fail("not reached in " + seconds + " s; log:\n" + Log);
	}
}
