namespace Missions
{
	public class PowerupMission : Mission
	{
		public PowerupMission(MissionConfig config) : base(config)
		{
			MissionType = Mission.Type.PowerupMission;
		}

		public override void RegisterEvents(Bike bike)
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnPowerupPickedUp += OnPowerupPickedUp;
		}

		public override void UnRegisterEvents()
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnPowerupPickedUp -= OnPowerupPickedUp;
		}

		/// <summary>
		/// The count is this run's, so Objective powerups must be picked up in one run.
		/// </summary>
		public void OnPowerupPickedUp(int powerupCount)
		{
			if (!Completed && powerupCount >= Objective)
			{
				OnMissionCompleted();
			}
		}
	}
}
