/*
 * Builds a list of config ID and data string pairs from the backend's JSON hashtable, in the order
 * the Configs array lists them.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The backend's current content for every config it holds.
/// </summary>
public class ConfigSnapshot
{
	public class Config
	{
		public string ConfigId;
		public string ConfigData;
	}

	public List<Config> Configs { get; private set; }

	public static ConfigSnapshot FromJsonData(Hashtable data)
	{
		ConfigSnapshot snapshot = new ConfigSnapshot();
		snapshot.Configs = new List<Config>();
		// A missing Configs array gives an empty list, and a config that lacks a field gets an
		// empty string for it.
		foreach (object item in JsonUtil.ExtractArrayList(data, "Configs", new ArrayList(), true))
		{
			Hashtable config = item as Hashtable;
			snapshot.Configs.Add(new Config
			{
				ConfigId = JsonUtil.ExtractString(config, "ConfigId", string.Empty, true),
				ConfigData = JsonUtil.ExtractString(config, "ConfigData", string.Empty, true)
			});
		}
		return snapshot;
	}
}
