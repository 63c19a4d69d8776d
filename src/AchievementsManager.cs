/*
 * Completes achievements once each by keeping their enum names as one comma-separated string in
 * Preference under SaveKey. Each Check method compares a value from play with a threshold constant
 * and calls CompleteAchievement once that value is reached. OnGameStarted also keeps its own run
 * counter in Preference under RunsKey.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The achievements the player has completed, kept in their progress; each is completed once.
/// </summary>
public class AchievementsManager : AutoSingleton<AchievementsManager>
{
	private const string SaveKey = "Achievements";
	/// <summary>
	/// Every threshold below is compared with &gt;=, so reaching the value exactly is enough.
	/// </summary>
	private const int StarsSingleJump = 50;
	private const int ConsecutiveLandings = 5;
	private const int CrashDistance = 50;
	private const int Score = 1000;
	private const int StuntsCount = 20;
	private const int Runs = 10;
	private const string RunsKey = "AchievementsRuns";
	private const int AchievementLevel = 5;

	/// <summary>
	/// Reads the whole list and writes it back only when the name is new, so repeated calls for a
	/// completed achievement change and log nothing.
	/// </summary>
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

	/// <summary>
	/// Counts the runs the player starts.
	/// </summary>
	public void OnGameStarted()
	{
		// The count is stored as text and starts from "0" when nothing is saved. The first run
		// stores 1, and the tenth stores 10 and completes the achievement; later runs repeat the
		// call without effect.
		int runs = int.Parse(Preference.GetString(RunsKey, "0")) + 1;
		Preference.SetString(RunsKey, runs.ToString());
		if (runs >= Runs)
		{
			CompleteAchievement(AchievementType.runs);
		}
	}

	public void CheckCrashDistanceAchievements(int ragdollDistance)
	{
		if (ragdollDistance >= CrashDistance)
		{
			CompleteAchievement(AchievementType.crashDistance);
		}
	}

	public void CheckScoreAchievement(int distance)
	{
		if (distance >= Score)
		{
			CompleteAchievement(AchievementType.score);
		}
	}

	public void CheckStuntsCount(int stunts)
	{
		if (stunts >= StuntsCount)
		{
			CompleteAchievement(AchievementType.stuntsCount);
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
		// Only a perfect landing counts: five or more consecutive landings of any other stunt ID
		// complete nothing.
		if (landing == StuntID.perfectLanding && landings >= ConsecutiveLandings)
		{
			CompleteAchievement(AchievementType.consecutiveLandings);
		}
	}

	private List<string> Completed()
	{
		// When nothing is saved the result is an empty list, since RemoveEmptyEntries drops empty
		// pieces.
		return new List<string>(Preference.GetString(SaveKey, string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
	}

	/// <summary>
	/// A multiplayer round won on a bike of the last license.
	/// </summary>
	public void CheckMPVictory(LicenseID license)
	{
		if (license == LicenseID.LicenseMax)
		{
			CompleteAchievement(AchievementType.multiplayerVictory);
		}
	}

	public void CheckLevelAchievements(int level)
	{
		if (level >= AchievementLevel)
		{
			CompleteAchievement(AchievementType.level5);
		}
	}
}
