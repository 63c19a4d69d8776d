using System.Collections;

namespace Missions
{
	public class AfterCrashTravelMission : Mission
	{
		/// <summary>
		/// Metres travelled after crashes, summed over runs and carried through the custom data.
		/// </summary>
		private float m_traveled;

		public AfterCrashTravelMission(MissionConfig config) : base(config)
		{
			MissionType = Mission.Type.AfterCrashTravelMission;
		}

		public override void RegisterEvents(Bike bike)
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnAfterCrashDistanceRecorded += OnAfterCrashDistanceRecorded;
		}

		public override void UnRegisterEvents()
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnAfterCrashDistanceRecorded -= OnAfterCrashDistanceRecorded;
		}

		public void OnAfterCrashDistanceRecorded(float distance)
		{
			m_traveled += distance;
			if (!Completed && m_traveled >= Objective)
			{
				OnMissionCompleted();
			}
		}

		public override void OnSetCurrent(Bike currentBike)
		{
			m_traveled = 0;
		}

		public override Hashtable GetCustomData()
		{
			Hashtable result = new Hashtable();
			result["Traveled"] = m_traveled;
			return result;
		}

		public override void SetCustomData(Hashtable customData)
		{
			m_traveled = JsonUtil.ExtractFloat(customData, "Traveled", 0, true);
		}
	}
}
