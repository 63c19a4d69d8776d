/*
 * Completes the mission when one upside-down distance from the current run reaches Objective;
 * shorter stretches are not added together, so 30 and then 30 never meet a goal of 50.
 */
namespace Missions
{
	public class UpsideDownDistanceMission : Mission
	{
		public UpsideDownDistanceMission(MissionConfig config) : base(config)
		{
			MissionType = Mission.Type.UpsideDownDistanceMission;
		}

		public override void RegisterEvents(Bike bike)
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnUpsideDownDistanceRecorded += OnUpsideDownDistanceRecorded;
		}

		public override void UnRegisterEvents()
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnUpsideDownDistanceRecorded -= OnUpsideDownDistanceRecorded;
		}

		/// <summary>
		/// Each upside-down stretch is checked on its own against Objective.
		/// </summary>
		public void OnUpsideDownDistanceRecorded(float distance)
		{
			if (!Completed && distance >= Objective)
			{
				OnMissionCompleted();
			}
		}
	}
}
