namespace Missions
{
	public class RagdollBoostsMission : Mission
	{
		public RagdollBoostsMission(MissionConfig config) : base(config)
		{
			MissionType = Mission.Type.RagdollBoostsMission;
		}

		public override void RegisterEvents(Bike bike)
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnRagdollBoostRecorded += OnRagdollBoostRecorded;
		}

		public override void UnRegisterEvents()
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnRagdollBoostRecorded -= OnRagdollBoostRecorded;
		}

		/// <summary>
		/// The count is this run's, so Objective ragdoll boosts must come in one run.
		/// </summary>
		public void OnRagdollBoostRecorded(int boostCount)
		{
			if (!Completed && boostCount >= Objective)
			{
				OnMissionCompleted();
			}
		}
	}
}
