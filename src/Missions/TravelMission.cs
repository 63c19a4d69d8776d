using System.Collections;

namespace Missions
{
	public class TravelMission : Mission
	{
		/// <summary>
		/// Metres travelled in earlier runs, carried between sessions through the custom data.
		/// </summary>
		private float m_traveledBeforeRun;
		private float m_runDistance;

		public TravelMission(MissionConfig config) : base(config)
		{
			MissionType = Mission.Type.TravelMission;
		}

		public override void RegisterEvents(Bike bike)
		{
			m_runDistance = 0;
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnCurrentRunDistanceRecorded += OnCurrentRunDistanceRecorded;
		}

		public override void UnRegisterEvents()
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnCurrentRunDistanceRecorded -= OnCurrentRunDistanceRecorded;
			m_traveledBeforeRun += m_runDistance;
			m_runDistance = 0;
		}

		/// <summary>
		/// The run's distance grows as the bike rides; added to earlier runs' it reaches Objective.
		/// </summary>
		public void OnCurrentRunDistanceRecorded(float currentRunDistance)
		{
			m_runDistance = currentRunDistance;
			if (!Completed && m_traveledBeforeRun + m_runDistance >= Objective)
			{
				OnMissionCompleted();
			}
		}

		public override void OnSetCurrent(Bike currentBike)
		{
			m_traveledBeforeRun = 0;
		}

		public override Hashtable GetCustomData()
		{
			Hashtable result = new Hashtable();
			result["Traveled"] = m_traveledBeforeRun;
			return result;
		}

		public override void SetCustomData(Hashtable customData)
		{
			m_traveledBeforeRun = JsonUtil.ExtractFloat(customData, "Traveled", 0, true);
		}
	}
}
