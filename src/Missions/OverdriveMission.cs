namespace Missions
{
	public class OverdriveMission : Mission
	{
		public OverdriveMission(MissionConfig config) : base(config)
		{
			MissionType = Mission.Type.OverdriveMission;
		}

		public override void RegisterEvents(Bike bike)
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnOverdriveRecorded += OnOverdriveRecorded;
		}

		public override void UnRegisterEvents()
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnOverdriveRecorded -= OnOverdriveRecorded;
		}

		/// <summary>
		/// The count is this run's, so Objective overdrives must come in one run.
		/// </summary>
		public void OnOverdriveRecorded(int overdriveCount)
		{
			if (!Completed && overdriveCount >= Objective)
			{
				OnMissionCompleted();
			}
		}
	}
}
