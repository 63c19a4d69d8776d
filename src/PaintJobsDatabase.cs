/*
 * Parses the tab-separated PaintJobs table into PaintJobConfig entries keyed by PaintJobID. Each
 * entry names the bike it belongs to and the asset path. It also carries a JSON-decoded price,
 * integer stat values and a MaxSpeed. A lookup of an unknown id returns the Invalid value.
 * GetConfigs hands out the stored dictionary itself.
 */
using System.IO;
using System.Collections.Generic;

public struct PaintJobConfig
{
	/// <summary>
	/// The sentinel has empty strings for its ids and path, and zeros for its stats.
	/// </summary>
	public static PaintJobConfig Invalid = new PaintJobConfig { PaintJobID = string.Empty, BikeID = string.Empty, Path = string.Empty };
	
	public string PaintJobID;
	public string BikeID;
	public string Path;
	public Price Price;
	public int Gas;
	public int Flip;
	public int Speed;
	public int Boost;
	public int Slam;
	public float MaxSpeed;
}

public class PaintJobsDatabase : BackedDatabase
{
	private Dictionary<string, PaintJobConfig> _paintJobs;
	
	public PaintJobsDatabase()
	{}

	public override string GetConfigName()
	{
		return "PaintJobs";
    }

	protected override void ParseConfig(string config)
	{
		var paintJobs = new Dictionary<string, PaintJobConfig>();

		var database = new CSVData(config, '\t');
		for (var i = 0; i < database.Count; ++i)
		{
			var key = database.GetString(i, "PaintJobID");
			// Rows without a PaintJobID are skipped.
			if (key == string.Empty)
			{
				continue;
			}
			
			var paintJob = new PaintJobConfig();
			paintJob.PaintJobID = key;
			// The BikeID is stored as written, without checking it against the bikes table.
			paintJob.BikeID = database.GetString(i, "BikeID");
            paintJob.Path = database.GetString(i, "Path");
            // The Price cell holds a JSON object, which is parsed into a hashtable for
            // Price.FromJsonData.
            paintJob.Price = Price.FromJsonData(MiniJsonExtensions.hashtableFromJson(database.GetString(i, "Price")));
            paintJob.Gas = database.GetInt(i, "Gas");
            paintJob.Flip = database.GetInt(i, "Flip");
            paintJob.Speed = database.GetInt(i, "Speed");
            paintJob.Boost = database.GetInt(i, "Boost");
            paintJob.Slam = database.GetInt(i, "Slam");
			paintJob.MaxSpeed = database.GetFloat(i, "MaxSpeed");

			// A repeated PaintJobID makes Add throw, so _paintJobs keeps the table from the last
			// parse that succeeded.
			paintJobs.Add(key, paintJob);
		}

		_paintJobs = paintJobs;
	}

	public PaintJobConfig GetPaintJobConfig(string id)
	{
		if (_paintJobs.ContainsKey(id))
		{
			return _paintJobs[id];
		}

		return PaintJobConfig.Invalid;
	}

    /// <summary>
    /// Callers get the live dictionary, not a copy.
    /// </summary>
    public Dictionary<string, PaintJobConfig> GetConfigs()
    {
        return _paintJobs;
    }
}
