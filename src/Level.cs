using System.Collections.Generic;

/// <summary>
/// The player's level for an amount of XP, by the Levels table: the highest level whose XP the
/// amount reaches, and how far the amount has gone toward the next one.
/// </summary>
public class Level
{
	private int _xp;

	public int Value { get; private set; }

	/// <summary>
	/// From 0 at the level's XP toward 1 at the next level's; always 0 at the last level.
	/// </summary>
	public float Progress { get; private set; }

	public int StartXP { get; private set; }

	/// <summary>
	/// int.MaxValue at the last level.
	/// </summary>
	public int NextLevelXP { get; private set; }

	public Level(int xp)
	{
		_xp = xp;

		List<LevelConfig> levels = GetLevelConfigs();
		int index = 0;
		while (index + 1 < levels.Count && xp >= levels[index + 1].XP)
		{
			index++;
		}

		Value = int.Parse(levels[index].LevelID);
		StartXP = levels[index].XP;
		NextLevelXP = index + 1 < levels.Count ? levels[index + 1].XP : int.MaxValue;
		Progress = NextLevelXP == int.MaxValue ? 0f : (xp - StartXP) / (float)(NextLevelXP - StartXP);
	}

	public int GetXP()
	{
		return _xp;
	}

	/// <summary>
	/// The Levels table from the lowest XP up.
	/// </summary>
	public static List<LevelConfig> GetLevelConfigs()
	{
		List<LevelConfig> levels = new List<LevelConfig>(Database.LevelsDB.GetLevelConfigs().Values);
		levels.Sort((a, b) => a.XP.CompareTo(b.XP));
		return levels;
	}
}
