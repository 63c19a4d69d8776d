using UnityEngine;

public static class SeedUtil
{
	/// <summary>
	/// A seed drawn from the game's shared generator, so a run seeded as a whole draws the same
	/// seeds again.
	/// </summary>
	public static int GetRandomSeed()
	{
		return Random.Range(0, int.MaxValue);
	}
}
