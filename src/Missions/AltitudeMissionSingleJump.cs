/*
 * Listens to the current run's altitude records between RegisterEvents and UnRegisterEvents and
 * completes the mission once a recorded altitude is at or above Objective. The Completed check
 * stops later records from completing it again.
 */
using UnityEngine;

namespace Missions
{
	public class AltitudeMissionSingleJump : Mission
	{
		public AltitudeMissionSingleJump(MissionConfig config) : base(config)
		{
			MissionType = Mission.Type.AltitudeMissionSingleJump;
		}
		
		public override void RegisterEvents(Bike bike)
		{	
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnAltitudeRecorded += OnAltitudeRecorded;
		}
		
		public override void UnRegisterEvents()
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnAltitudeRecorded -= OnAltitudeRecorded;
		}
		
		public void OnAltitudeRecorded(float altitude)
		{
			if (!Completed && altitude >= Objective)
			{
				OnMissionCompleted();
			}
		}
	}
}
