/*
 * Parses the tab-separated Levels table into LevelConfig entries keyed by LevelID. Each entry
 * holds its rewards, decoded from a JSON array, and its XP amount. GetLevelConfigs hands out the
 * stored dictionary itself.
 */
using System.Collections.Generic;
		
public struct LevelConfig
{
	/// <summary>
	/// This sentinel has an empty LevelID, null Rewards and an XP of 0.
	/// </summary>
	public static LevelConfig Invalid = new LevelConfig { LevelID = string.Empty };
	
	public string LevelID;
	public RewardGroup Rewards;
	public int XP;
}

public class LevelsDatabase : BackedDatabase
{
	private Dictionary<string, LevelConfig> _levels;
	
	public LevelsDatabase()
	{}

	public override string GetConfigName()
	{
		return "Levels";
	}

	protected override void ParseConfig(string config)
	{
		var levels = new Dictionary<string, LevelConfig>();

		var database = new CSVData(config, '\t');
		for (var i = 0; i < database.Count; ++i)
		{
			var key = database.GetString(i, "LevelID");
			// Rows without a LevelID are dropped.
			if (key == string.Empty)
			{
				continue;
			}

			var level = new LevelConfig();
			level.LevelID = key;

            level.Rewards = RewardFactory.FromArrayList(MiniJsonExtensions.arrayListFromJson(database.GetString(i, "Rewards")));
			level.XP = database.GetInt(i, "XP");
			
			// A repeated LevelID makes Add throw, so _levels keeps its previous table.
			levels.Add(key, level);
		}

		_levels = levels;
	}

	public Dictionary<string, LevelConfig> GetLevelConfigs()
	{
		return _levels;
	}
}
