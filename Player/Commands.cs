using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>The typed commands of the Player (the stand-in for the touch screen and the display).</summary>
public static class Commands
{
	/// <summary>Runs one command line and returns what it shows; every command but wait and show ends with one frame.</summary>
	public static string Run(string line)
	{
		string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		switch (words[0])
		{
			case "click":
			{
				if (words.Length < 2) return "usage: click NAME [N]";
				int n = words.Length > 2 && int.TryParse(words[2], out int k) ? k : 0;
				GameObject go = Find(words[1], n);
				if (go == null) return "no active object named " + words[1];
				NGUIInput.Click(go);
				Engine.Frame();
				return "";
			}
			case "type":
			{
				if (words.Length < 3) return "usage: type NAME TEXT";
				GameObject go = Find(words[1], 0);
				if (go == null) return "no active object named " + words[1];
				UIInput input = go.GetComponents<UIInput>().FirstOrDefault();
				UILabel label = go.GetComponents<UILabel>().FirstOrDefault();
				if (input != null) input.value = words[2];
				else if (label != null) label.text = words[2];
				else return words[1] + " has no input or label";
				Engine.Frame();
				return "";
			}
			case "drag":
			{
				// A finger put down at one screen point (pixels from the lower left) and lifted at another: the game reads
				// the press on the frame after it, and the lift on the frame after that.
				float[] p = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1)
					.Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
				if (p.Length != 4 || p.Any(float.IsNaN)) return "usage: drag X1 Y1 X2 Y2";
				Input.Touch(new Vector3(p[0], p[1], 0f));
				Engine.Frame();
				Engine.Frame();
				Input.mousePosition = new Vector3(p[2], p[3], 0f);
				Engine.Frame();
				return "";
			}
			case "key":
				if (words.Length < 2 || words[1] != "escape") return "usage: key escape";
				Input.PressKey(KeyCode.Escape);
				Engine.Frame();
				return "";
			case "wait":
			{
				if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) return "usage: wait SECONDS";
				Wait(seconds);
				return "";
			}
			case "show":
				return Show();
			default:
				return "unknown command: " + words[0];
		}
	}

	/// <summary>Runs frames for a simulated time, each paced a little so that a server's reply arrives within it.</summary>
	public static void Wait(float seconds)
	{
		int frames = (int)Math.Ceiling(seconds / Engine.FrameStep);
		for (int i = 0; i < frames && !Application.QuitRequested; i++)
		{
			Engine.Frame();
			Thread.Sleep(1);
		}
	}

	/// <summary>The n-th active object of that name (from 0).</summary>
	public static GameObject Find(string name, int n)
	{
		return Engine.Objects.Where(g => g.name == name && g.activeInHierarchy).Skip(n).FirstOrDefault();
	}

	/// <summary>Every active object with a label that shows a text: `name: text`.</summary>
	public static string Show()
	{
		var sb = new StringBuilder();
		foreach (GameObject go in Engine.Objects.Where(g => g.activeInHierarchy))
			foreach (UILabel label in go.GetComponents<UILabel>())
				if (label.enabled && !string.IsNullOrEmpty(label.text)) sb.AppendLine(go.name + ": " + label.text);
		return sb.ToString().TrimEnd();
	}
}
