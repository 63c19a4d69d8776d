/*
 * Parses the tab-separated Locations table and keeps only enabled locations, keyed by LocationID.
 * It looks up single locations and picks a random one for play. The random pick leaves out any
 * location listed in PersistenceManager's RemovedLocations.
 */
using System;
using System.Collections.Generic;
		
public struct LocationConfig
{
	public static LocationConfig Invalid = new LocationConfig { LocationID = string.Empty, Prefab = string.Empty, DisplayName = string.Empty };
	
	public string LocationID;
	public string Prefab;
	public string DisplayName;
	public bool Enabled;
}

public class LocationsDatabase : BackedDatabase
{
	private Dictionary<string, LocationConfig> _locationsConfigs;
	
	public LocationsDatabase()
	{}

	public override string GetConfigName()
	{
		return "Locations";
	}

	protected override void ParseConfig(string config)
	{
		var locationsConfigs = new Dictionary<string, LocationConfig>();

		var database = new CSVData(config, '\t');
		for (var i = 0; i < database.Count; ++i)
		{
			var key = database.GetString(i, "LocationID");
			if (key == string.Empty)
			{
				continue;
			}

			var location = new LocationConfig();
			location.LocationID = key;
			location.Prefab = database.GetString(i, "Prefab");
			location.DisplayName = database.GetString(i, "DisplayName");
			// A non-zero Enabled value keeps the row, and a zero drops it before it is stored.
			location.Enabled = Convert.ToBoolean(database.GetInt(i, "Enabled"));

			if (location.Enabled)
			{
				// A repeated enabled LocationID makes Add throw, so the previous table is kept.
				locationsConfigs.Add(key, location);
			}
		}

		_locationsConfigs = locationsConfigs;
	}

	public LocationConfig GetLocationConfig(string id)
	{
		if (_locationsConfigs.ContainsKey(id))
		{
			return _locationsConfigs[id];
		}

		return LocationConfig.Invalid;
	}


	public string GetRandomLocationKey()
	{
		// The keys are copied so that removing entries below doesn't touch the stored dictionary.
		var keys = new List<string>(_locationsConfigs.Keys);

		foreach (var location in AutoSingleton<PersistenceManager>.Instance.RemovedLocations)
		{
			// Entries of RemovedLocations that aren't strings, and ids that aren't among the
			// enabled keys, are ignored.
			string locationID = location as string;
			if (locationID != null && keys.Contains(locationID))
			{
				keys.Remove(locationID);
			}

		}

		// For example, with A, B and C enabled and B removed, the key returned is A or C.
		keys.Shuffle();

		// No key when every enabled location has been removed or none are enabled.
		return keys.Count > 0 ? keys[0] : string.Empty;
	}

	public Dictionary<string, LocationConfig> GetConfigs()
	{
		return _locationsConfigs;
	}
}
