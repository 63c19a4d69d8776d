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

	/// <summary>
	/// The run's world is made from this seed, as a match's is for both players.
	/// </summary>
	public static void SetSeed(int seed)
	{
		Random.seed = seed;
	}

	/// <summary>
	/// A new world, from the clock.
	/// </summary>
	public static void ResetSeed()
	{
		Random.seed = System.Environment.TickCount;
	}
}
