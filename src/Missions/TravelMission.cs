using System.Collections;

namespace Missions
{
	public class TravelMission : Mission
	{
		/// <summary>
		/// Metres travelled in earlier runs, carried between sessions through the custom data.
		/// </summary>
		private float _traveledBeforeRun;
		private float _runDistance;

		public TravelMission(MissionConfig config) : base(config)
		{
			MissionType = Mission.Type.TravelMission;
		}

		public override void RegisterEvents(Bike bike)
		{
			_runDistance = 0;
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnCurrentRunDistanceRecorded += OnCurrentRunDistanceRecorded;
		}

		public override void UnRegisterEvents()
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnCurrentRunDistanceRecorded -= OnCurrentRunDistanceRecorded;
			_traveledBeforeRun += _runDistance;
			_runDistance = 0;
		}

		/// <summary>
		/// The run's distance grows as the bike rides; added to earlier runs' it reaches Objective.
		/// </summary>
		public void OnCurrentRunDistanceRecorded(float currentRunDistance)
		{
			_runDistance = currentRunDistance;
			if (!Completed && _traveledBeforeRun + _runDistance >= Objective)
			{
				OnMissionCompleted();
			}
		}

		public override void OnSetCurrent(Bike currentBike)
		{
			_traveledBeforeRun = 0;
		}

		public override Hashtable GetCustomData()
		{
			Hashtable result = new Hashtable();
			result["Traveled"] = _traveledBeforeRun;
			return result;
		}

		public override void SetCustomData(Hashtable customData)
		{
			_traveledBeforeRun = JsonUtil.ExtractFloat(customData, "Traveled", 0, true);
		}
	}
}
