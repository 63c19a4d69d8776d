using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The achievements the player has completed, kept in their progress; each is completed once.
/// </summary>
public class AchievementsManager : AutoSingleton<AchievementsManager>
{
	private const string SaveKey = "Achievements";
	private const int StarsSingleJump = 50;
	private const int ConsecutiveLandings = 5;
	private const int AchievementLevel = 5;

	public void CompleteAchievement(AchievementType achievement)
	{
		List<string> completed = Completed();
		if (!completed.Contains(achievement.ToString()))
		{
			completed.Add(achievement.ToString());
			Preference.SetString(SaveKey, string.Join(",", completed));
			Debug.Log("Achievement completed: " + achievement);
		}
	}

	public void CheckSingleJumpStarsAchievements(int stars)
	{
		if (stars >= StarsSingleJump)
		{
			CompleteAchievement(AchievementType.starsSingleJump);
		}
	}

	public void OnConsecutiveLanding(int landings, StuntID landing)
	{
		if (landing == StuntID.perfectLanding && landings >= ConsecutiveLandings)
		{
			CompleteAchievement(AchievementType.consecutiveLandings);
		}
	}

	private List<string> Completed()
	{
		return new List<string>(Preference.GetString(SaveKey, string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
	}

	public void CheckLevelAchievements(int level)
	{
		if (level >= AchievementLevel)
		{
			CompleteAchievement(AchievementType.level5);
		}
	}
}
