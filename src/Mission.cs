using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A goal a bike is set. While the bike rides, the mission listens to the run's statistics and
/// marks itself completed; MissionManager turns completed missions into stamps.
/// </summary>
public abstract class Mission
{
	public enum Type
	{
		Invalid = -1,
		TravelMission,
		TravelMissionSingleRun,
		StarsMissionSingleRun,
		StarsMissionSingleJump,
		StarsMission,
		MostFlipJumpMission,
		AirMission,
		AltitudeMissionSingleJump,
		AfterCrashTravelMission,
		AfterCrashTravelMissionSingleRun,
		WheelieMission,
		ConsecutiveLandingMission,
		UpsideDownDistanceMission,
		OverdriveMission,
		PowerupMission,
		RagdollFlipsMission,
		RagdollBoostsMission
	}

	private MissionConfig _config;

	protected Mission(MissionConfig config)
	{
		_config = config;
	}

	public Type MissionType { get; protected set; }
	public bool Completed { get; private set; }

	public string MissionID
	{
		get { return _config.MissionID; }
	}

	public int Priority
	{
		get { return _config.Priority; }
	}

	public int Objective
	{
		get { return _config.Objective; }
	}

	/// <summary>
	/// The localized description with the objective in it.
	/// </summary>
	public string Description
	{
		get { return string.Format(_config.Description.Localize(), Objective); }
	}

	public abstract void RegisterEvents(Bike bike);
	public abstract void UnRegisterEvents();

	/// <summary>
	/// Called when the mission is given to a bike.
	/// </summary>
	public virtual void OnSetCurrent(Bike currentBike)
	{
	}

	/// <summary>
	/// Progress that must survive between runs; null when there is none.
	/// </summary>
	public virtual Hashtable GetCustomData()
	{
		return null;
	}

	public virtual void SetCustomData(Hashtable customData)
	{
	}

	public virtual string GetRemainingValueBeforeCompletion()
	{
		return string.Empty;
	}

	protected void OnMissionCompleted()
	{
		Completed = true;
		GameEvents.OnMissionCompleted(this);
	}

	public Hashtable ToJsonData()
	{
		Hashtable result = new Hashtable();
		result["MissionID"] = MissionID;
		result["Completed"] = Completed;
		Hashtable customData = GetCustomData();
		if (customData != null)
		{
			result["CustomData"] = customData;
		}
		return result;
	}

	/// <summary>
	/// Null when the Missions table no longer holds the mission.
	/// </summary>
	public static Mission FromJsonData(Hashtable data)
	{
		string missionID = JsonUtil.ExtractString(data, "MissionID", string.Empty, true);
		foreach (List<Mission> group in MissionFactory.CreateMissionsGroups(LicenseID.LicenseMax).Values)
		{
			Mission mission = group.Find(m => m.MissionID == missionID);
			if (mission != null)
			{
				mission.Completed = data["Completed"] is bool && (bool)data["Completed"];
				Hashtable customData = JsonUtil.ExtractHashtable(data, "CustomData");
				if (customData != null)
				{
					mission.SetCustomData(customData);
				}
				return mission;
			}
		}
		return null;
	}
}
