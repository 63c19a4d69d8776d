/*
 * Parses the tab-separated Pickups table into PickupsConfig entries keyed by PickupsID. Each entry
 * holds a list of prefab names decoded from a JSON array, a frequency, a distance range and a
 * multiplayer flag. GetPickupsConfigs returns the stored dictionary itself.
 */
using System;
using System.Collections.Generic;
		
public struct PickupsConfig
{
	/// <summary>
	/// The Invalid distances of -1 set the sentinel apart from a real row, whose unset distances
	/// would read 0.
	/// </summary>
	public static PickupsConfig Invalid = new PickupsConfig { PickupsID = string.Empty, MinDistance = -1f, MaxDistance = -1f};
	
	public string PickupsID;
	public List<string> Prefabs;
	public int Frequency;
	public float MinDistance;
	public float MaxDistance;
    public bool Multiplayer;
}

public class PickupsDatabase : BackedDatabase
{
	private Dictionary<string, PickupsConfig> _pickupsSequences;
	
	public PickupsDatabase()
	{}

	public override string GetConfigName()
	{
		return "Pickups";
	}

	protected override void ParseConfig(string config)
	{
		var pickupsSequences = new Dictionary<string, PickupsConfig>();

		var database = new CSVData(config, '\t');
		for (var i = 0; i < database.Count; ++i)
		{
			var key = database.GetString(i, "PickupsID");
			var prefabs = MiniJsonExtensions.arrayListFromJson(database.GetString(i, "Prefabs"));
			// A row is skipped when its id is empty or when decoding the Prefabs cell yields null.
			if (key == string.Empty || prefabs == null)
			{
				continue;
			}
			
			var pickupsSequence = new PickupsConfig();
			pickupsSequence.PickupsID = key;
			// ToArray(typeof(string)) throws InvalidCastException if any array element is not a
			// string, such as a number. The exception leaves the previous table in place.
			pickupsSequence.Prefabs = new List<string>((string[])prefabs.ToArray(typeof(string)));
			pickupsSequence.Frequency = database.GetInt(i, "Frequency");
			pickupsSequence.MinDistance = database.GetFloat(i, "MinDistance");
			pickupsSequence.MaxDistance = database.GetFloat(i, "MaxDistance");
            // Any non-zero Multiplayer value counts as true.
            pickupsSequence.Multiplayer = Convert.ToBoolean(database.GetInt(i, "Multiplayer"));
			
			// A repeated PickupsID makes Add throw, which also aborts the parse.
			pickupsSequences.Add(key, pickupsSequence);
		}

		_pickupsSequences = pickupsSequences;
	}

	public Dictionary<string, PickupsConfig> GetPickupsConfigs()
	{
		return _pickupsSequences;
	}
}
