/*
 * Listens to the current run's count of consecutive landings and completes the mission the first
 * time a reported count reaches Objective; once Completed is set, later reports change nothing.
 */
namespace Missions
{
	public class ConsecutiveLandingMission : Mission
	{
		public ConsecutiveLandingMission(MissionConfig config) : base(config)
		{
			MissionType = Mission.Type.ConsecutiveLandingMission;
		}

		public override void RegisterEvents(Bike bike)
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnConsecutiveLandingRecorded += OnConsecutiveLandingRecorded;
		}

		public override void UnRegisterEvents()
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnConsecutiveLandingRecorded -= OnConsecutiveLandingRecorded;
		}

		/// <summary>
		/// Completes when Objective landings of the same kind come in a row.
		/// </summary>
		public void OnConsecutiveLandingRecorded(int landingCount)
		{
			// A count above Objective also completes, so 4 meets a goal of 3.
			if (!Completed && landingCount >= Objective)
			{
				OnMissionCompleted();
			}
		}
	}
}
