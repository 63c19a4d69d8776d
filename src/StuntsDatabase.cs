/*
 * Parses the tab-separated Stunts sheet, keyed by the StuntID column read as the enum, into a star
 * value for each stunt and a set of stunts marked as landings. Both lookups need ParseConfig to
 * have run first.
 */
using System.Collections.Generic;

/// <summary>
/// The Stunts table: the stars of each stunt, and which stunts are landings.
/// </summary>
public class StuntsDatabase : BackedDatabase
{
	private Dictionary<StuntID, float> _stars;
	private HashSet<StuntID> _landings;

	public StuntsDatabase()
	{}

	public override string GetConfigName()
	{
		return "Stunts";
	}

	protected override void ParseConfig(string config)
	{
		_stars = new Dictionary<StuntID, float>();
		_landings = new HashSet<StuntID>();
		CSVData data = new CSVData(config, '\t');
		for (int i = 0; i < data.Count; ++i)
		{
			StuntID id = EnumUtil.Parse<StuntID>(data.GetString(i, "StuntID"), StuntID.invalid);
			// A repeated id overwrites the earlier entry, so the last row's stars win.
			_stars[id] = data.GetFloat(i, "Stars");
			if (data.GetInt(i, "Landing") == 1)
			{
				_landings.Add(id);
			}
		}
	}

	public float GetStars(StuntID stuntID)
	{
		float stars;
		// A stunt with no row gives 0 stars.
		return _stars.TryGetValue(stuntID, out stars) ? stars : 0f;
	}

	public bool IsLanding(StuntID stuntID)
	{
		return _landings.Contains(stuntID);
	}
}
