using System;
using System.Globalization;
using UnityEngine;

/**
 * @brief The program's start: loads the scene, runs its frames for the engine seconds given, prints the log and the open screens
 *
 */
public static class Program
{
	public static void Main(string[] args)
	{
		float fSeconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 60;
		Application.logMessageReceived += (sMessage, sStack, type) =>
			Console.WriteLine("[" + Engine.time.ToString("0.0", CultureInfo.InvariantCulture) + " s] " + (LogType.Log == type ? "" : type + ": ") + sMessage);
		Scene.Load();
		Engine.Run(fSeconds, 0.1f);
		Console.WriteLine("Open screens: " + string.Join(", ", Scene.OpenScreens()));
	}
}
