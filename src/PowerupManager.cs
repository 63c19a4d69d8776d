using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The powerups a run sells: the overdrive, a full megaboost, and the spring, a leap into the
/// air. Each is bought once a run.
/// </summary>
public class PowerupManager : AutoSingleton<PowerupManager>
{
	private const float SpringSpeed = 12f;

	private List<string> _bought = new List<string>();

	public bool IsBought(string powerupID)
	{
		return _bought.Contains(powerupID);
	}

	public void Activate(string powerupID, BikeController bike)
	{
		_bought.Add(powerupID);
		if (powerupID == "overdrive")
		{
			bike.BikeBoost.Overdrive();
		}
		else if (powerupID == "spring")
		{
			bike.Rigidbody.velocity += new Vector3(0f, SpringSpeed, 0f);
		}
		AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordPowerupPickedUp(bike.Bike);
	}

	/// <summary>
	/// The run is over: the next one sells every powerup again.
	/// </summary>
	public void Cleanup()
	{
		_bought.Clear();
	}
}
