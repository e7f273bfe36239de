using System;
using System.IO;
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
