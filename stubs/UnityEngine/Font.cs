// Engine stand-in: UnityEngine.Font, known by its name.
namespace UnityEngine
{
	public class Font : Object
	{
		public Font(string name)
		{
			this.name = name;
		}
	}
}
