using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The player: it does the Unity host's part. It registers the prefabs and scenes, loads
/// LoadingScene, then reads typed commands, one a line, and runs one frame after each.
/// </summary>
public static class Program
{
	public static string DefaultDataFolder()
	{
		string setting = Environment.GetEnvironmentVariable("CATGAME_DATA");
		if (!string.IsNullOrEmpty(setting)) return setting;
		return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CatGame");
	}

	// Starts the game with its data (prefs, gallery, screenshots) in dataFolder.
	public static void Boot(string dataFolder)
	{
		Engine.Reset(dataFolder);
		Prefabs.Register();
		Scenes.Register();
		SceneManager.LoadScene("LoadingScene");
		Engine.Step();
	}

	public static void Main(string[] args)
	{
		Boot(DefaultDataFolder());
		bool typed = !Console.IsInputRedirected;
		if (typed) Console.WriteLine("Type a command (look, tap NAME, wait SECONDS, ... or help).");
		while (true)
		{
			if (typed) Console.Write("> ");
			string line = Console.ReadLine();
			if (line == null || !Commands.Run(line)) break;
		}
	}
}
