/*
 * Completes the mission once the current run's recorded distance reaches Objective. Each reported
 * value is compared on its own, with no state kept between calls, and the Completed check stops
 * repeat completions.
 */
namespace Missions
{
	public class TravelMissionSingleRun : Mission
	{
		public TravelMissionSingleRun(MissionConfig config) : base(config)
		{
			MissionType = Mission.Type.TravelMissionSingleRun;
		}

		public override void RegisterEvents(Bike bike)
		{		
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnCurrentRunDistanceRecorded += OnCurrentRunDistanceRecorded;
		}

		public override void UnRegisterEvents()
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnCurrentRunDistanceRecorded -= OnCurrentRunDistanceRecorded;
		}

		public void OnCurrentRunDistanceRecorded(float currentRunDistance)
		{
			if (!Completed && currentRunDistance >= Objective)
			{
				OnMissionCompleted();
			}
		}
	}
}
