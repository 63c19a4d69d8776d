using System.Collections.Generic;

/// <summary>
/// Gives each bike its missions, turns the completed ones into stamps and tells the licence that
/// the stamps reach. Stamps are saved in the player's progress.
/// </summary>
public class MissionManager : AutoSingleton<MissionManager>
{
	public const int MissionsPerBike = 3;

	private const string StampsKey = "MissionStamps";

	private List<Reward> _lastReward;

	public static int GetStampCount()
	{
		return int.Parse(Preference.GetString(StampsKey, "0"));
	}

	/// <summary>
	/// The highest licence whose required stamps the count reaches.
	/// </summary>
	public static LicenseID GetLicenseID(int stamps)
	{
		LicenseID license = LicenseID.Invalid;
		foreach (LicenseConfig config in Database.LicensesDB.GetConfigs())
		{
			if (stamps >= config.StampsRequired && config.LicenseID > license)
			{
				license = config.LicenseID;
			}
		}
		return license;
	}

	public static LicenseID GetCurrentLicenseID()
	{
		return GetLicenseID(GetStampCount());
	}

	/// <summary>
	/// How far the stamps have gone from the current licence toward the next: 1 at the last.
	/// </summary>
	public static float GetLicenseProgress(int stamps)
	{
		LicenseConfig current = Database.LicensesDB.GetConfig(GetLicenseID(stamps));
		LicenseConfig next = Database.LicensesDB.GetConfig(current.LicenseID + 1);
		if (next.LicenseID == LicenseID.Invalid)
		{
			return 1f;
		}
		return (stamps - current.StampsRequired) / (float)(next.StampsRequired - current.StampsRequired);
	}

	public static string GetLicenseIconName(LicenseID license)
	{
		return "MenuSprite/icon" + license;
	}

	/// <summary>
	/// Every this many stamps, the player gets the missions reward.
	/// </summary>
	public static int GetStampProgressCeiling()
	{
		return Database.KeyValuesDB.Get<int>(MISSIONS.PROGRESS_CEILING, 10);
	}

	/// <summary>
	/// A bike with no missions gets its missions first; then they listen to the run.
	/// </summary>
	public void OnGameStarted(Bike bike)
	{
		if (bike.CurrentMissions.Count == 0)
		{
			UpdateCurrentMissions(bike);
		}

		foreach (Mission mission in bike.CurrentMissions)
		{
			mission.RegisterEvents(bike);
		}
	}

	public void EndGame(Bike bike)
	{
		UnRegisterGameEvents(bike);
	}

	public void UnRegisterGameEvents(Bike bike)
	{
		foreach (Mission mission in bike.CurrentMissions)
		{
			mission.UnRegisterEvents();
		}
	}

	/// <summary>
	/// Each completed mission leaves the bike for a stamp, and the bike gets new missions in their
	/// place. Returns the stamp count from before.
	/// </summary>
	public int AchieveCompletedMissions(Bike bike)
	{
		int previousStamps = GetStampCount();

		List<Mission> completed = bike.CurrentMissions.FindAll(m => m.Completed);
		foreach (Mission mission in completed)
		{
			bike.CurrentMissions.Remove(mission);
			bike.CompletedMissionIDs.Add(mission.MissionID);
		}
		Preference.SetString(StampsKey, (previousStamps + completed.Count).ToString());

		UpdateCurrentMissions(bike);
		AutoSingleton<BikesManager>.Instance.Save();

		return previousStamps;
	}

	/// <summary>
	/// Fills the bike's missions up to MissionsPerBike from those of the current licence that it
	/// has not completed, lowest Priority first and no two of one type.
	/// </summary>
	public void UpdateCurrentMissions(Bike bike)
	{
		List<Mission> candidates = new List<Mission>();
		foreach (List<Mission> group in MissionFactory.CreateMissionsGroups(GetCurrentLicenseID()).Values)
		{
			candidates.AddRange(group.FindAll(m => !bike.CompletedMissionIDs.Contains(m.MissionID)));
		}
		candidates.Sort((a, b) => a.Priority.CompareTo(b.Priority));

		foreach (Mission mission in candidates)
		{
			if (bike.CurrentMissions.Count >= MissionsPerBike)
			{
				break;
			}
			if (!bike.CurrentMissions.Exists(m => m.MissionType == mission.MissionType || m.MissionID == mission.MissionID))
			{
				mission.OnSetCurrent(bike);
				bike.CurrentMissions.Add(mission);
			}
		}
	}

	public int GetCompletedMissionCount(Bike bike)
	{
		return bike.CompletedMissionIDs.Count;
	}

	/// <summary>
	/// True when none of the bike's missions is left to do.
	/// </summary>
	public bool AreAllMissionsCompleted(Bike bike)
	{
		return bike.CurrentMissions.TrueForAll(m => m.Completed);
	}

	/// <summary>
	/// The missions reward when the stamps have passed a multiple of the progress ceiling since
	/// previousStamps; otherwise null.
	/// </summary>
	public List<Reward> GetReward(int stamps, int previousStamps)
	{
		int ceiling = GetStampProgressCeiling();
		if (stamps / ceiling <= previousStamps / ceiling)
		{
			return null;
		}
		return GetReward(true);
	}

	/// <summary>
	/// The missions reward: drawn anew, or the one drawn last, which the end screen shows.
	/// </summary>
	public List<Reward> GetReward(bool draw)
	{
		if (draw || _lastReward == null)
		{
			_lastReward = RewardFactory.FromArrayList(Database.KeyValuesDB.Get<string>(MISSIONS.COMPLETED_REWARD, "[]").arrayListFromJson()).GetRewards();
		}
		return _lastReward;
	}

	/// <summary>
	/// Gives the stamps that the licence requires, when the player has fewer.
	/// </summary>
	public static void UnlockLicense(LicenseID license)
	{
		int stamps = Database.LicensesDB.GetConfig(license).StampsRequired;
		if (stamps > GetStampCount())
		{
			Preference.SetString(StampsKey, stamps.ToString());
		}
	}
}
