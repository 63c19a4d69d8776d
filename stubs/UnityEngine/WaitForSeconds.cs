// Engine stand-in: UnityEngine.WaitForSeconds, yielded by a coroutine to wait game time.
namespace UnityEngine
{
	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds)
		{
			Seconds = seconds;
		}

		internal float Seconds { get; private set; }
	}
}
