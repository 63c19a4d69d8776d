// Engine stand-in: UnityEngine.Resources, loading from the Resources folder beside the game.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!File.Exists(file))
			{
				return null;
			}
			return new TextAsset(Path.GetFileName(path), File.ReadAllText(file));
		}
	}
}
