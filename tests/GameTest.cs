using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays in a working folder of its own, where PlayerPrefs and the backend's files live,
/// and starts the game as the host does.
/// </summary>
public abstract class GameTest : IDisposable
{
	private readonly string _previousFolder;
	private readonly string _folder;
	private StringWriter _log;

	protected GameTest()
	{
		_previousFolder = Directory.GetCurrentDirectory();
		_folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(_folder);
		Directory.SetCurrentDirectory(_folder);
	}

	/// <summary>
	/// What Debug printed since the last start.
	/// </summary>
	protected string Log
	{
		get { return _log.ToString(); }
	}

	/// <summary>
	/// A new start of the game: nothing in memory survives, the backend and the sign-in sessions
	/// included; PlayerPrefs and the stand-ins' files do.
	/// </summary>
	protected void Boot()
	{
		CloseMenu();
		PlayerLoop.Reset();
		BackendServer.Restart();
		FacebookClient.Logout();
		PlayGameServices.signOut();
		_log = new StringWriter();
		Console.SetOut(_log);
		new GameObject("GameBoot").AddComponent<GameBoot>();
		PlayerLoop.Frame(PlayerLoop.FrameTime);
	}

	protected void PutBackendConfig(string configId, string content)
	{
		Directory.CreateDirectory("backend/configs");
		File.WriteAllText(Path.Combine("backend/configs", configId + ".txt"), content);
	}

	/// <summary>
	/// Pages left open would still hear the static events in the next start.
	/// </summary>
	private static void CloseMenu()
	{
		while (AutoSingleton<MetroMenuStack>.IsCreated() && AutoSingleton<MetroMenuStack>.Instance.Peek() != null)
		{
			AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.none);
		}
	}

	public void Dispose()
	{
		CloseMenu();
		PlayerLoop.Reset();
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		Directory.SetCurrentDirectory(_previousFolder);
		Directory.Delete(_folder, true);
	}
}
