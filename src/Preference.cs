using UnityEngine;

/// <summary>
/// The player's saved progress, kept in PlayerPrefs. Its methods are static; the game also makes
/// it as a manager.
/// </summary>
public class Preference : AutoSingleton<Preference>
{
	public static string GetString(string key, string defaultValue)
	{
		return PlayerPrefs.GetString(key, defaultValue);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public static void Save(bool toCloud = true)
	{
		PlayerPrefs.Save();
		if (toCloud)
		{
			AutoSingleton<BackendCloudManager>.Instance.Save();
		}
	}
}
