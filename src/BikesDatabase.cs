/*
 * Turns a tab-separated bike table into a dictionary of BikeConfig keyed by BikeID. ParseConfig
 * fills a local dictionary row by row and stores it in _bikes only at the end. GetBikeConfig and
 * GetConfigs read from whichever table was stored last.
 */
using System;
using System.Collections.Generic;

public class BikesDatabase : BackedDatabase
{
	private Dictionary<string, BikeConfig> _bikes;

	public BikesDatabase()
	{
	}

	public override string GetConfigName()
	{
		return "Bikes";
	}

	protected override void ParseConfig(string config)
	{
		var bikes = new Dictionary<string, BikeConfig>();

		var database = new CSVData(config, '\t');
		for (var i = 0; i < database.Count; ++i)
		{
			var key = database.GetString(i, "BikeID");
			// A row with no BikeID can't be looked up, so it is dropped before any other column is
			// read.
			if (key == string.Empty)
			{
				continue;
			}

			var bike = new BikeConfig();
			bike.BikeID = key;

			bike.DefaultPaintJobID = database.GetString(i, "DefaultPaintJobID");
			bike.Prefab = database.GetString(i, "Prefab");
			bike.Description = database.GetString(i, "Description");
			// An unknown or empty Category text becomes BikeCategory.invalid instead of failing
			// the row.
			bike.Category = EnumUtil.Parse<BikeCategory>(database.GetString(i, "Category"), BikeCategory.invalid);
			bike.DisplayName = database.GetString(i, "DisplayName");

			// The Price cell holds a JSON object, which is parsed into a hashtable first and then
			// handed to Price.FromJsonData.
			bike.Price = Price.FromJsonData(MiniJsonExtensions.hashtableFromJson(database.GetString(i, "Price")));

			bike.Mass = database.GetFloat(i, "Mass");
			bike.SuspensionDistance = database.GetFloat(i, "SuspensionDistance");
			bike.SuspensionSpring = database.GetFloat(i, "SuspensionSpring");
			bike.SuspensionDamper = database.GetFloat(i, "SuspensionDamper");
			bike.MaxSpeed = database.GetFloat(i, "MaxSpeed");
			bike.Gas = database.GetInt(i, "Gas");
			bike.Flip = database.GetInt(i, "Flip");
			bike.Speed = database.GetInt(i, "Speed");
			bike.Boost = database.GetInt(i, "Boost");
			bike.Slam = database.GetInt(i, "Slam");
			bike.LicenseID = EnumUtil.Parse<LicenseID>(database.GetString(i, "License"), LicenseID.Invalid);

			bike.HeadMinAngle = database.GetFloat(i, "HeadMinAngle");
			bike.HeadMaxAngle = database.GetFloat(i, "HeadMaxAngle");
			bike.HeadTargetAngle = database.GetFloat(i, "HeadTargetAngle");

			// Any non-zero Enabled value counts as true, for example 2. Disabled bikes are never
			// stored, so GetBikeConfig returns Invalid for them.
			bike.Enabled = Convert.ToBoolean(database.GetInt(i, "Enabled"));

			if (bike.Enabled)
			{
				// Dictionary.Add throws on a second enabled row with the same BikeID. The
				// exception leaves the method before the assignment below, so the previous table
				// stays in place.
				bikes.Add(key, bike);
			}
		}

		_bikes = bikes;
	}

	public BikeConfig GetBikeConfig(string id)
	{
		if (_bikes.ContainsKey(id))
		{
			return _bikes[id];
		}

		return BikeConfig.Invalid;
	}

	public Dictionary<string, BikeConfig> GetConfigs()
	{
		// Returns the stored dictionary itself, so a caller that changes it changes what
		// GetBikeConfig sees.
		return _bikes;
	}
}
