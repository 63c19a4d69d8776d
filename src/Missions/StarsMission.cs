/*
 * Counts stars down across runs. OnSetCurrent starts the remaining count at Objective, each pickup
 * during a registered run subtracts from it, and the mission completes once the count reaches zero
 * or less. The remaining count is saved and restored through the custom data hashtable under
 * "Remaining".
 */
using System.Collections;
using UnityEngine;

namespace Missions
{
	public class StarsMission : Mission
	{
		private float _remainingStarsToPick;

		public StarsMission(MissionConfig config) : base(config)
		{
			MissionType = Mission.Type.StarsMission;
		}

		public override void RegisterEvents(Bike bike)
		{
			Debug.Log("StarsMission._remainingStarsToPick = " + _remainingStarsToPick);
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnStarsPickedup += OnStarsPickedup;
		}

		public override void UnRegisterEvents()
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnStarsPickedup -= OnStarsPickedup;
		}

		public void OnStarsPickedup(int starsPickedup)
		{
			// The subtraction happens before the Completed check, so the count can go below zero:
			// with Objective 10 and pickups of 4, 4 and 3, it ends at -1.
			_remainingStarsToPick -= starsPickedup;
			if (!Completed && _remainingStarsToPick <= 0)
			{
				OnMissionCompleted();
			}
		}

		public override void OnSetCurrent(Bike currentBike)
		{
			_remainingStarsToPick = Objective;
		}

		public override Hashtable GetCustomData()
		{
			Hashtable result = new Hashtable();

			result["Remaining"] = _remainingStarsToPick;

			return result;
		}
		
		public override void SetCustomData(Hashtable customData)
		{
			_remainingStarsToPick = JsonUtil.ExtractFloat(customData, "Remaining", 0, true);
		}

		public override string GetRemainingValueBeforeCompletion()
		{
			// A completed mission shows no remaining-count text.
			if (Completed)
				return string.Empty;

			return string.Format(StringLocalizationExtension.Localize("txt_missionStarsRemaining"), _remainingStarsToPick);
		}
	}
}
