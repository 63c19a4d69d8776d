/*
 * Subscribes to the current run's jump-length event while registered and completes the mission the
 * first time a recorded jump reaches Objective, for example a 52-unit jump against an objective of
 * 50.
 */
namespace Missions
{
	public class AirMission : Mission
	{
		public AirMission(MissionConfig config) : base(config)
		{
			MissionType = Mission.Type.AirMission;
		}
		
		public override void RegisterEvents(Bike bike)
		{	
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnJumpLengthRecorded += OnJumpLengthRecorded;
		}
		
		public override void UnRegisterEvents()
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnJumpLengthRecorded -= OnJumpLengthRecorded;
		}
		
		public void OnJumpLengthRecorded(float jumpLength)
		{
			if (!Completed && jumpLength >= Objective)
			{
				OnMissionCompleted();
			}
		}
	}
}
