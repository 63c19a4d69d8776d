// Engine stand-in: UnityEngine.Mathf.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public static int Max(int a, int b)
		{
			return a > b ? a : b;
		}

		public static float Abs(float value)
		{
			return Math.Abs(value);
		}

		// Halves go to the even number, as in Unity.
		public static int RoundToInt(float value)
		{
			return (int)System.Math.Round(value);
		}

		public static float Clamp01(float value)
		{
			return value < 0f ? 0f : (value > 1f ? 1f : value);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}
	}
}
