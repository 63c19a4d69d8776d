/*
 * Adds each after-crash distance the current run reports to a running sum and completes the
 * mission once the sum reaches Objective. GetCustomData and SetCustomData carry the sum under the
 * Traveled key, and OnSetCurrent starts it again from zero.
 */
using System.Collections;

namespace Missions
{
	public class AfterCrashTravelMission : Mission
	{
		/// <summary>
		/// Metres travelled after crashes, summed over runs and carried through the custom data.
		/// </summary>
		private float _traveled;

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
			_traveled += distance;
			// Example: with Objective 100, reports of 60 then 50 give 110 and complete on the
			// second one; the Completed test keeps later reports from completing it again.
			if (!Completed && _traveled >= Objective)
			{
				OnMissionCompleted();
			}
		}

		public override void OnSetCurrent(Bike currentBike)
		{
			_traveled = 0;
		}

		public override Hashtable GetCustomData()
		{
			Hashtable result = new Hashtable();
			result["Traveled"] = _traveled;
			return result;
		}

		public override void SetCustomData(Hashtable customData)
		{
			_traveled = JsonUtil.ExtractFloat(customData, "Traveled", 0, true);
		}
	}
}
