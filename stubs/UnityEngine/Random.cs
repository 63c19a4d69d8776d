// Engine stand-in: UnityEngine.Random, one seedable generator for the whole game.
namespace UnityEngine
{
	public static class Random
	{
		private static int _seed = System.Environment.TickCount;
		private static System.Random _random = new System.Random(_seed);

		// Setting it starts the generator over, as in Unity 4.
		public static int seed
		{
			get { return _seed; }
			set
			{
				_seed = value;
				_random = new System.Random(value);
			}
		}

		// The upper bound is excluded, as in Unity's int overload.
		public static int Range(int min, int max)
		{
			return max <= min ? min : _random.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)_random.NextDouble() * (max - min);
		}
	}
}
