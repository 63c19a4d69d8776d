// Engine stand-in: UnityEngine.TextAsset, a text file loaded from Resources.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset(string name, string text)
		{
			this.name = name;
			this.text = text;
		}

		public string text { get; private set; }

		public byte[] bytes
		{
			get { return Encoding.UTF8.GetBytes(text); }
		}
	}
}
