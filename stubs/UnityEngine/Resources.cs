// Engine stand-in: UnityEngine.Resources, loading from the Resources folder beside the game.
// A .txt file is a TextAsset. A .prefab file is a GameObject, one line for each thing it holds,
// indented under the object it belongs to:
//   TypeName field=value ...   a component, with the fields the game expects set on it: a number,
//                              a vector (x,y,z), or the names of objects of the prefab (a path
//                              from its root, "." for the root, "@path" for another prefab, several
//                              joined by commas), which give the object, its transform or its
//                              component of the field's type;
//   [Name] x y scale           a child object at that local position and uniform scale.
// Art and sound are not shipped, so their paths load nothing. As in Unity, each path gives the
// same asset every time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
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
				return LoadPrefab(Path.GetFileName(path), File.ReadAllLines(file + ".prefab"));
			}
			return null;
		}

		private static GameObject LoadPrefab(string name, string[] lines)
		{
			GameObject root = GameObject.CreateAsset(name);
			List<GameObject> parents = new List<GameObject> { root };
			List<KeyValuePair<Component, string[]>> fields = new List<KeyValuePair<Component, string[]>>();
			foreach (string line in lines.Where(l => l.Trim().Length > 0))
			{
				int depth = line.Length - line.TrimStart().Length;
				string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
				GameObject owner = parents[Math.Min(depth, parents.Count - 1)];
				if (words[0].StartsWith("["))
				{
					GameObject child = GameObject.CreateAsset(words[0].Trim('[', ']'));
					child.transform.parent = owner.transform;
					float[] numbers = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
					child.transform.localPosition = new Vector3(numbers.Length > 0 ? numbers[0] : 0f, numbers.Length > 1 ? numbers[1] : 0f, 0f);
					child.transform.localScale = Vector3.one * (numbers.Length > 2 ? numbers[2] : 1f);
					parents.RemoveRange(depth + 1, parents.Count - depth - 1);
					parents.Add(child);
				}
				else
				{
					fields.Add(new KeyValuePair<Component, string[]>(owner.AddComponent(FindType(words[0])), words.Skip(1).ToArray()));
				}
			}
			foreach (KeyValuePair<Component, string[]> component in fields)
			{
				foreach (string assignment in component.Value)
				{
					string[] parts = assignment.Split('=');
					FieldInfo field = component.Key.GetType().GetField(parts[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					field.SetValue(component.Key, Parse(root, field.FieldType, parts[1]));
				}
			}
			return root;
		}

		private static object Parse(GameObject root, Type type, string text)
		{
			if (type.IsArray)
			{
				string[] items = text.Split(',', StringSplitOptions.RemoveEmptyEntries);
				Array array = Array.CreateInstance(type.GetElementType(), items.Length);
				for (int i = 0; i < items.Length; i++)
				{
					array.SetValue(Parse(root, type.GetElementType(), items[i]), i);
				}
				return array;
			}
			if (type == typeof(Vector3))
			{
				float[] v = text.Trim('(', ')').Split(',').Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
				return new Vector3(v[0], v[1], v[2]);
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				Transform found = text == "." ? root.transform : (text.StartsWith("@") ? ((GameObject)Load(text.Substring(1))).transform : root.transform.Find(text));
				if (type == typeof(GameObject))
				{
					return found.gameObject;
				}
				return type == typeof(Transform) ? found : (object)found.gameObject.Components.Find(c => type.IsInstanceOfType(c));
			}
			return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}

		private static Type FindType(string name)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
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
