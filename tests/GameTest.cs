using System;
using System.IO;
using System.Linq;
using MadLevelManager;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts an empty world with its own data folder and the example's scenes, then
/// plays through the example's commands.
/// </summary>
public abstract class GameTest
{
	protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Engine.Reset(DataDir);
		SaveDataManager.TGS_VER = false;
		AdfurikunMovieRewardUtility.videoReady = true;
		UnityEngine.Random.Seed(1);
		Scenes.Register();
	}

	/// <summary>
	/// Loads a level and runs its first frame; given saved prefs (key=value lines),
	/// the app starts anew on them first.
	/// </summary>
	protected void Load(string level, params string[] prefs)
	{
		if (prefs.Length > 0) {
			Engine.Reset(DataDir);
			File.WriteAllLines(Path.Combine(DataDir, "prefs.txt"), prefs);
		}
		MadLevel.LoadLevelByName(level);
		Engine.Run(0);
		Engine.Run(0);
	}

	protected void Do(params string[] commands)
	{
		foreach (string command in commands) Program.Execute(command);
	}

	protected static bool Printed(string text) { return Engine.Output.Any(line => line.Contains(text)); }
	protected static int Count(string text) { return Engine.Output.Count(line => line.Contains(text)); }
	protected static GameObject Obj(string path) { return Engine.Lookup(path); }
	protected static T Script<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
	protected string Saved { get { return File.ReadAllText(Path.Combine(DataDir, "prefs.txt")); } }
}
