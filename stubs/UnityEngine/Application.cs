// Engine stand-in: UnityEngine.Application. The scene name is the one the game's loading code
// last asked for.
namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; set; } = string.Empty;
	}
}
