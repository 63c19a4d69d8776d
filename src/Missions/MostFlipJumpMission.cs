/*
 * Completes the mission when a flip count reported by the current run's most-flip event reaches
 * Objective; the count is compared with Objective directly, so 3 flips meet an objective of 3.
 */
namespace Missions
{
	public class MostFlipJumpMission : Mission
	{
		public MostFlipJumpMission(MissionConfig config) : base(config)
		{
			MissionType = Mission.Type.MostFlipJumpMission;
		}
		
		public override void RegisterEvents(Bike bike)
		{	
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnMostFlipRecorded += OnMostFlipRecorded;
		}
		
		public override void UnRegisterEvents()
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnMostFlipRecorded -= OnMostFlipRecorded;
		}
		
		public void OnMostFlipRecorded(int flipCount)
		{
			if (!Completed && flipCount >= Objective)
			{
				OnMissionCompleted();
			}
		}
	}
}
