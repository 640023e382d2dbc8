using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: plays the host's part for the game's scripts, from "Splash" or the scene named on
/// the command line. Reads one command a line until input ends, then saves PlayerPrefs.
/// </summary>
public static class Program {
	const string prefsFile = "playerprefs.txt";

	public static void Main(string[] args) {
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		PlayerPrefs.LoadFrom(prefsFile);
		Host.Start(args.Length > 0 ? args[0] : "Splash");
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.Write(Host.Run(line));
		}
		PlayerPrefs.SaveTo(prefsFile);
	}
}
