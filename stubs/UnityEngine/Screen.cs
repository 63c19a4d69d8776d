// Engine stand-in: UnityEngine.Screen, a phone held in landscape.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
		public static int sleepTimeout = -2;
	}
}
