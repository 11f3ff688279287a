using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

/// <summary>
/// Starts the game's first scene and runs it until the game asks for the home level. GAME_WWW_BASE points the
/// game's servers at this machine (see README); GAME_SAVE_DIR chooses the save folder.
/// </summary>
public static class Program
{
	public static int Main()
	{
		EngineHost.PersistentDataPath = Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? Path.Combine(Path.GetTempPath(), "game-save");
		Directory.CreateDirectory(EngineHost.PersistentDataPath);
		if (EngineHost.WwwBase != null && !EngineHost.WwwBase.StartsWith("http")) EngineHost.WwwBase = Path.GetFullPath(EngineHost.WwwBase);
		EngineHost.EchoLog = true;
		EngineHost.Reset();

		int requested = -1;
		EngineHost.LevelRequested += level => requested = level;
		Scene0.Build();
		Stopwatch clock = Stopwatch.StartNew();
		for (int frame = 0; requested != 1 && frame < 30 * 60; frame++)
		{
			// Frames at the engine's pace, 30 a second, so the game's timers meet the network's real answers.
			int ahead = frame * 1000 / 30 - (int)clock.ElapsedMilliseconds;
			if (ahead > 0) Thread.Sleep(ahead);
			EngineHost.Frame();
			Scene0.EndSplashWhenPlayed();
		}
		Console.WriteLine(requested == 1 ? "The game asked for level 1 (" + EngineHost.Scenes[1] + ")." : "The game did not leave the splash.");
		return requested == 1 ? 0 : 1;
	}
}
