using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one world per process: tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the host's game from scene 0 on a fresh profile file and drives it with the
/// commands a player types.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "sniper-test-" + Guid.NewGuid().ToString("N") + ".txt");

	protected GameTest()
	{
		PlayerPrefs.FilePath = PrefsFile;
		Restart();
	}

	// A fresh start of the game, as a new process: only the profile file carries over.
	protected void Restart()
	{
		UnityEngine.Random.InitState(7);
		GameHost.Start();
	}

	// Profile values written before a restart, as an earlier session would have left them.
	protected void Profile(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	protected string Run(params string[] commands)
	{
		string output = "";
		foreach (string command in commands)
			output += GameHost.Run(command);
		return output;
	}

	// From the main menu through the map and the gun shop into a mission; shop commands go between.
	protected string PlayMission(string mapButton, params string[] shopCommands)
	{
		return Run("tap Play", "tap " + mapButton, "tap Go", "wait 1") + Run(shopCommands) + Run("tap Fight", "wait 3.5");
	}

	// The remote config answers on a worker thread in real time, while the menu reads it after 3 s
	// of game time, which passes here in milliseconds: wait for the answer, then for the read.
	protected string AwaitRemoteConfig()
	{
		for (int i = 0; i < 500 && Parsetest.Instance.ad_end_game == 0; i++)
			System.Threading.Thread.Sleep(10);
		return Run("wait 3.5");
	}

	protected static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static string Text(string label)
	{
		return Find<dfLabel>(label).Text;
	}

	public void Dispose()
	{
		File.Delete(PrefsFile);
		Assert.Empty(Engine.Errors);
	}
}
