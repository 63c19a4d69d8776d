// Engine stand-in: UnityEngine.Application. The scene name is the one the game's loading code
// last asked for; a URL to open is printed, as the browser is not there.
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; set; } = string.Empty;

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
