// Engine stand-in: UnityEngine.PlayerPrefs, kept in PlayerPrefs.json in the working folder so
// that they survive a restart.
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private const string FileName = "PlayerPrefs.json";

		private static Dictionary<string, string> _prefs;

		private static Dictionary<string, string> Prefs
		{
			get
			{
				if (_prefs == null)
				{
					_prefs = File.Exists(FileName)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FileName))
						: new Dictionary<string, string>();
				}
				return _prefs;
			}
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Prefs.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
			Write();
		}

		public static void DeleteKey(string key)
		{
			Prefs.Remove(key);
			Write();
		}

		private static void Write()
		{
			File.WriteAllText(FileName, JsonSerializer.Serialize(Prefs, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, WriteIndented = true }));
		}

		// Every change is written at once, so there is nothing left to save.
		public static void Save()
		{
		}

		internal static void Reload()
		{
			_prefs = null;
		}
	}
}
