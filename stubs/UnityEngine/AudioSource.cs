// Engine stand-in: UnityEngine.AudioSource. It plays nothing.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
		}
	}
}
