namespace Missions
{
	public class WheelieMission : Mission
	{
		public WheelieMission(MissionConfig config) : base(config)
		{
			MissionType = Mission.Type.WheelieMission;
		}

		public override void RegisterEvents(Bike bike)
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnWheelieRecorded += OnWheelieRecorded;
		}

		public override void UnRegisterEvents()
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnWheelieRecorded -= OnWheelieRecorded;
		}

		/// <summary>
		/// Each wheelie is checked on its own: one of Objective metres completes the mission.
		/// </summary>
		public void OnWheelieRecorded(float distance)
		{
			if (!Completed && distance >= Objective)
			{
				OnMissionCompleted();
			}
		}
	}
}
