// Engine stand-in: UnityEngine.AudioSource. It holds its settings and plays nothing.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public float pitch { get; set; } = 1f;

		public void PlayOneShot(AudioClip clip)
		{
		}
	}
}
