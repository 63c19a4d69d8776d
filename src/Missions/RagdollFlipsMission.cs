/*
 * Listens for the current run's largest ragdoll flip count and completes the mission once a
 * reported count reaches Objective, ignoring reports after completion.
 */
namespace Missions
{
	public class RagdollFlipsMission : Mission
	{
		public RagdollFlipsMission(MissionConfig config) : base(config)
		{
			MissionType = Mission.Type.RagdollFlipsMission;
		}

		public override void RegisterEvents(Bike bike)
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnMostRagdollFlipRecorded += OnMostRagdollFlipRecorded;
		}

		public override void UnRegisterEvents()
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnMostRagdollFlipRecorded -= OnMostRagdollFlipRecorded;
		}

		/// <summary>
		/// Compares the rider's flips after one crash against Objective.
		/// </summary>
		public void OnMostRagdollFlipRecorded(int flipCount)
		{
			// Example: an Objective of 2 is met by a count of 2 or 3, but not by 1.
			if (!Completed && flipCount >= Objective)
			{
				OnMissionCompleted();
			}
		}
	}
}
