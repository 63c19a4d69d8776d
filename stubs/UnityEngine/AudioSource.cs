// Engine stand-in: UnityEngine.AudioSource. It plays nothing.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public float volume = 1f;

		public AudioClip clip;

		public void Play()
		{
		}

		public void PlayOneShot(AudioClip clip)
		{
		}
	}
}
