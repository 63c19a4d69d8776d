// Engine stand-in: UnityEngine.Resources, loading from the Resources folder beside the game.
// A .txt file is a TextAsset. A .prefab file is a GameObject: each line names a component type
// that the prefab holds. Art and sound are not shipped, so their paths load nothing. As in Unity,
// each path gives the same asset every time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object asset;
			if (!_assets.TryGetValue(path, out asset))
			{
				asset = LoadFromDisk(path);
				_assets[path] = asset;
			}
			return asset;
		}

		internal static void UnloadAll()
		{
			_assets.Clear();
		}

		private static Object LoadFromDisk(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".txt"))
			{
				return new TextAsset(Path.GetFileName(path), File.ReadAllText(file + ".txt"));
			}
			if (File.Exists(file + ".prefab"))
			{
				GameObject prefab = GameObject.CreateAsset(Path.GetFileName(path));
				foreach (string line in File.ReadAllLines(file + ".prefab").Select(l => l.Trim()).Where(l => l.Length > 0))
				{
					prefab.AddComponent(FindType(line));
				}
				return prefab;
			}
			return null;
		}

		private static Type FindType(string name)
		{
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type type = assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
				if (type != null)
				{
					return type;
				}
			}
			throw new InvalidOperationException("No component type named " + name);
		}
	}
}
