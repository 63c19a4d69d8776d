// Engine stand-in: UnityEngine.AudioClip. Sound is not shipped: a clip is silent.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
