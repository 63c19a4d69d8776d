using System.Collections.Generic;

/// <summary>
/// The player's XP, saved with their progress, and the level it reaches.
/// </summary>
public class LevelsManager : AutoSingleton<LevelsManager>
{
	private const string XPKey = "XP";

	private List<List<Reward>> _levelUpRewards = new List<List<Reward>>();

	public Level Current
	{
		get { return new Level(int.Parse(Preference.GetString(XPKey, "0"))); }
	}

	public int GetLevelXPGap(Level level)
	{
		return level.NextLevelXP == int.MaxValue ? int.MaxValue : level.NextLevelXP - level.StartXP;
	}

	public int GetLevelNextLevelXP(Level level)
	{
		return level.NextLevelXP;
	}

	/// <summary>
	/// Adds the XP and tells whether the player went up a level. The rewards of every level
	/// reached are then the current level-up rewards.
	/// </summary>
	public bool RegisterXP(int xp)
	{
		Level previous = Current;
		Preference.SetString(XPKey, (previous.GetXP() + xp).ToString());
		Level current = Current;

		_levelUpRewards = new List<List<Reward>>();
		foreach (LevelConfig config in Level.GetLevelConfigs())
		{
			int value = int.Parse(config.LevelID);
			if (value > previous.Value && value <= current.Value)
			{
				_levelUpRewards.Add(config.Rewards.GetRewards());
			}
		}

		return current.Value > previous.Value;
	}

	public List<List<Reward>> GetCurrentLevelUpRewards()
	{
		return _levelUpRewards;
	}
}
