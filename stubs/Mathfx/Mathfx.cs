// Stand-in for Mathfx, the community script of interpolation helpers: the two that the game calls.
using System;

public static class Mathfx
{
	// Eases in and out: slow at both ends.
	public static float Hermite(float start, float end, float value)
	{
		return start + (end - start) * value * value * (3f - 2f * value);
	}

	// Eases out past the end and settles back on it.
	public static float Berp(float start, float end, float value)
	{
		const float overshoot = 1.7f;
		float t = Math.Max(0f, Math.Min(1f, value)) - 1f;
		return start + (end - start) * (1f + t * t * ((overshoot + 1f) * t + overshoot));
	}
}
