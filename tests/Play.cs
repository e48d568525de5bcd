using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine and the game keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the player as a new process would, in a fresh data folder, and types its commands.
/// </summary>
static class Play
{
	public static string Start(string dataFolder = null)
	{
		FreshStatics();
		dataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "catgame-tests", Guid.NewGuid().ToString("N"));
		Program.Boot(dataFolder);
		return dataFolder;
	}

	// From the splash to the main menu.
	public static string ToMenu(string dataFolder = null)
	{
		dataFolder = Start(dataFolder);
		Do("tap Splash", "wait 0.1");
		return dataFolder;
	}

	// A round in GameScene, its stage, mode and target set as InitStage sets them.
	public static void Round(GameType mode, CatType target, int stage = 1)
	{
		ToMenu();
		StageInfo.InitStage();
		StageInfo.currentStage = stage;
		StageInfo.gameType = mode;
		StageInfo.targetCatType = target;
		CatConstants.currentGameStatus = GameStatus.Playing;
		Do("scene GameScene", "wait 0.2");
	}

	public static GameObject[] Cats() { return GameObject.FindGameObjectsWithTag("IngameCat"); }

	public static GameObject Target()
	{
		return Cats().Single(cat => cat.GetComponent<CatObject>().type == StageInfo.targetCatType);
	}

	public static GameObject Decoy()
	{
		return Cats().First(cat => cat.GetComponent<CatObject>().type != StageInfo.targetCatType);
	}

	public static void Tap(GameObject go) { Do("tap #" + go.GetInstanceID()); }

	public static void Do(params string[] commands)
	{
		foreach (string command in commands) Commands.Run(command);
	}

	// What the commands print.
	public static string Output(params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { Do(commands); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static string Text(string name) { return Find(name).GetComponentInChildren<Text>().text; }
	public static string Scene() { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }

	// The static fields as a new process has them.
	static void FreshStatics()
	{
		PlayerInfo.highStage = 0;
		PlayerInfo.heartCount = 0;
		PlayerInfo.playCount = 0;
		PlayerInfo.shareStatus = 0;
		PlayerInfo.collectionList = new List<int>();
		PlayerInfo.soundFx = 1;
		PlayerInfo.collectHeartDate = string.Empty;
		StageInfo.ResetStage();
		StageInfo.gameType = GameType.StaticGrid;
		CatConstants.currentGameStatus = GameStatus.Menu;
		foreach (string field in new[] { "m_StoreController", "m_StoreExtensionProvider" })
			typeof(IAPManager).GetField(field, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
	}
}
