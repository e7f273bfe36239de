using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: runs the first scene and frames, and reads the commands that stand for the touch screen and the
/// display (click NAME [N], type NAME TEXT, key escape, wait SECONDS, show, quit) from standard input.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		SceneTable.Start();
		Engine.Frame();
		string line;
		while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit") break;
			string answer = Commands.Run(line);
			if (answer.Length > 0) Console.WriteLine(answer);
		}
		Engine.Quit();
	}
}
