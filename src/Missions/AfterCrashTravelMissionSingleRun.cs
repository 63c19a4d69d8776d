/*
 * Completes the mission when a single after-crash distance from the current run reaches Objective;
 * nothing is summed, so 60 then 50 never meet an Objective of 100.
 */
namespace Missions
{
	public class AfterCrashTravelMissionSingleRun : Mission
	{
		public AfterCrashTravelMissionSingleRun(MissionConfig config) : base(config)
		{
			MissionType = Mission.Type.AfterCrashTravelMissionSingleRun;
		}

		public override void RegisterEvents(Bike bike)
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnAfterCrashDistanceRecorded += OnAfterCrashDistanceRecorded;
		}

		public override void UnRegisterEvents()
		{
			// Removes the handler from whatever CurrentRun is at this moment, so it has to run
			// before the run that RegisterEvents used is replaced.
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnAfterCrashDistanceRecorded -= OnAfterCrashDistanceRecorded;
		}

		/// <summary>
		/// Completes when the distance travelled after one crash reaches Objective.
		/// </summary>
		public void OnAfterCrashDistanceRecorded(float distance)
		{
			if (!Completed && distance >= Objective)
			{
				OnMissionCompleted();
			}
		}
	}
}
