using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the device does: a clean engine, its own save folder, then StartFlag and one frame.
/// The game's statics outlive the engine's objects in one process, so the start's registries are cleared first.
/// </summary>
static class GameBoot
{
	public static string Boot(string dataDir = null)
	{
		Engine.Reset();
		GooglePlayConnection.instance.Disconnect();
		StartFlag.isStart = false;
		GameControl.pauseDepth = 0;
		GameControl.adPause = false;
		DCAchievementOriginalData.dict = null;
		DCAchievementOriginalData.list = null;
		RankListUI.alreadyLoaded = null;
		dataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		// Network time points at a closed port of this machine: the game is offline unless a test serves it.
		Environment.SetEnvironmentVariable("GAME_TIME_URL", "http://127.0.0.1:1/");
		new GameObject("StartFlag").AddComponent<StartFlag>();
		Engine.Frame();
		return dataDir;
	}

	public static DataClass Data { get { return DataClass.Instance; } }

	/// <summary>What the engine logs while the action runs.</summary>
	public static string Logged(Action action)
	{
		TextWriter old = Console.Out, log = new StringWriter();
		Console.SetOut(log);
		try { action(); } finally { Console.SetOut(old); }
		return log.ToString();
	}
}
