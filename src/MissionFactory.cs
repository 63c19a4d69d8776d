/*
 * Builds one Mission object for each mission config in the missions database whose MinLicense is
 * at or below the given license, and groups the missions by the config's Type. Each group list is
 * created the first time its type comes up. The switch then picks the Mission subclass that
 * matches the type. A config whose type has no case only logs a warning and adds nothing, but its
 * group list has already been created, so a type can map to an empty list.
 */
using System.Collections.Generic;
using Missions;
using UnityEngine;

public class MissionFactory
{

	public static Dictionary<Mission.Type, List<Mission>> CreateMissionsGroups(LicenseID license)
	{
		var missionGroupsDict = new Dictionary<Mission.Type, List<Mission>>();
		Dictionary<string, MissionConfig>		missionConfigs = Database.MissionsDB.GetMissionConfigs();
		foreach (var keyValuePair in missionConfigs)
		{
			// Compares by the enum's underlying order, so a config that needs a higher license
			// than the one passed is skipped and creates no group.
			if(license >= keyValuePair.Value.MinLicense)
			{
				if (missionGroupsDict.ContainsKey(keyValuePair.Value.Type) == false)
				{
					missionGroupsDict[keyValuePair.Value.Type] = new List<Mission>();
				}

				List<Mission> missionList = missionGroupsDict[keyValuePair.Value.Type];
				Mission newMission = null;

				// Each case passes the whole config to the subclass constructor, which sets its
				// own MissionType. A new mission subclass needs a case here, or its configs will
				// only log a warning.
				switch (keyValuePair.Value.Type)
				{
					case Mission.Type.TravelMission:
						newMission = new TravelMission(keyValuePair.Value);
						break;
				
					case Mission.Type.TravelMissionSingleRun:
						newMission = new TravelMissionSingleRun(keyValuePair.Value);
						break;
					
					case Mission.Type.StarsMissionSingleRun:
						newMission = new StarsMissionSingleRun(keyValuePair.Value);
						break;

					case Mission.Type.StarsMissionSingleJump:
						newMission = new StarsMissionSingleJump(keyValuePair.Value);
						break;

					case Mission.Type.StarsMission:
						newMission = new StarsMission(keyValuePair.Value);
						break;

					case Mission.Type.MostFlipJumpMission:
						newMission = new MostFlipJumpMission(keyValuePair.Value);
						break;
		
					case Mission.Type.AirMission:
						newMission = new AirMission(keyValuePair.Value);
						break;

					case Mission.Type.AltitudeMissionSingleJump:
						newMission = new AltitudeMissionSingleJump(keyValuePair.Value);
						break;

					case Mission.Type.AfterCrashTravelMission:
						newMission = new AfterCrashTravelMission(keyValuePair.Value);
						break;

					case Mission.Type.AfterCrashTravelMissionSingleRun:
						newMission = new AfterCrashTravelMissionSingleRun(keyValuePair.Value);
						break;

					case Mission.Type.WheelieMission:
						newMission = new WheelieMission(keyValuePair.Value);
						break;

					case Mission.Type.ConsecutiveLandingMission:
						newMission = new ConsecutiveLandingMission(keyValuePair.Value);
						break;

					case Mission.Type.UpsideDownDistanceMission:
						newMission = new UpsideDownDistanceMission(keyValuePair.Value);
						break;
					
					case Mission.Type.OverdriveMission:
						newMission = new OverdriveMission(keyValuePair.Value);
						break;

					case Mission.Type.PowerupMission:
						newMission = new PowerupMission(keyValuePair.Value);
						break;

					case Mission.Type.RagdollFlipsMission:
						newMission = new RagdollFlipsMission(keyValuePair.Value);
						break;

					case Mission.Type.RagdollBoostsMission:
						newMission = new RagdollBoostsMission(keyValuePair.Value);
						break;

					default:
						Debug.LogWarning("MissionFactory.CreateMissionsGroups() : Unsupported Mission type");
						break;
				}

				if (newMission != null)
				{
					missionList.Add(newMission);
				}
			}
		}

		return missionGroupsDict;
	}
}
