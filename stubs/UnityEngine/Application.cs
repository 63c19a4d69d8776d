// Engine stand-in: UnityEngine.Application. The scene name is the one the game's loading code
// last asked for; a URL to open is printed, as the browser is not there.
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; private set; } = string.Empty;

		// The scene left is unloaded: every object goes but those kept by DontDestroyOnLoad. The
		// game builds what the new scene holds itself.
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			PlayerLoop.UnloadScene();
		}

		// Not Unity's: set once the game asked to quit, for the host to stop.
		internal static bool IsQuitting { get; set; }

		public static void Quit()
		{
			IsQuitting = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("Open URL: " + url);
		}
	}
}
