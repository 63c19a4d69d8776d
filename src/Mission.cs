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
}
