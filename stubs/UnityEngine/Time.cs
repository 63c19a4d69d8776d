// Engine stand-in: UnityEngine.Time, kept by the player loop.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }

		public static float deltaTime { get; internal set; }

		// Seconds of frames since the start, which time scale does not slow.
		public static float realtimeSinceStartup { get; internal set; }

		public static float fixedDeltaTime = 0.02f;

		// Game time runs at this rate of the frames' time; 0 stops it.
		public static float timeScale = 1f;
	}
}
