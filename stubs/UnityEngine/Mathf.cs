// Engine stand-in: UnityEngine.Mathf.
namespace UnityEngine
{
	public static class Mathf
	{
		public static int Max(int a, int b)
		{
			return a > b ? a : b;
		}

		public static float Clamp01(float value)
		{
			return value < 0f ? 0f : (value > 1f ? 1f : value);
		}
	}
}
