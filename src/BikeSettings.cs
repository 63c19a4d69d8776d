/*
 * Derives a bike's tuning. It scales default values by the bike's stats plus its paint-job stats,
 * each normalised against a database max level (default 15) and clamped to [0,1]. Some fields are
 * then replaced outright with config values.
 */
using UnityEngine;

public class BikeSettings
{
	/// <summary>
	/// The 20 is only a starting value; Create overwrites it from the database before any stat is
	/// normalised.
	/// </summary>
	private int _maxLevel = 20;
	
	public float _mass = 200f;
	public float _angularDrag = 0.05f;
	public float _gasFullAmount = 20f;
	
	public float _boostAcceleration = 1.25f;
	public float _boostExtraFactor = 1f;
	public float _megaBoostFactor = 4f;
	
	public float _tiltVelocity = 6f;
	public float _tiltOppositeBoost = 1.3f;
	public float _tiltVelocityLimit = 4f;
	
	public float _maxSpeed = 40f;
	public float _motorTorque = 35f;
	public float _brakeTorque = 100f;
	public float _slamForce = -0.5f;
	
	public float _suspensionDistance = 0.2f;
	public float _suspensionSpring = 4000f;
	public float _suspensionDamper = 200f;
	
	public float _magnetReach = 3f;
	
	public static BikeSettings Create(Bike bike)
	{
		BikeSettings bikeSettings = new BikeSettings();
		bikeSettings._maxLevel = Database.KeyValuesDB.Get<int>(STATS.MAX_VALUE, 15);
		
		int totalGas = bike.BikeConfig.Gas + bike.PaintJobConfig.Gas;
		float normalizedGas = Mathf.Clamp01(totalGas / (float)bikeSettings._maxLevel);
		// Gas can at most double. For example, 6 points with a max of 15 gives 0.4, so 20 × 1.4 =
		// 28.
		bikeSettings._gasFullAmount = bikeSettings._gasFullAmount * (1f + normalizedGas);

		bikeSettings.SetupSpeed(bike, 0);
		bikeSettings.SetupFlip(bike, 0);
		bikeSettings.SetupBoost(bike, 0);
		
		bikeSettings._megaBoostFactor = Database.KeyValuesDB.Get<float>(BIKE.MEGA_BOOST_FACTOR, bikeSettings._megaBoostFactor);
		
		int totalSlam = bike.BikeConfig.Slam + bike.PaintJobConfig.Slam;
		float normalizedSlam = Mathf.Clamp01(totalSlam / (float)bikeSettings._maxLevel);
		// The slam force stays negative; full slam stats give −0.5 × 2.3 = −1.15.
		bikeSettings._slamForce = bikeSettings._slamForce * (1f + 1.3f * normalizedSlam);
		
		// Max speed and mass are taken straight from the config, not scaled.
		bikeSettings._maxSpeed = bike.BikeConfig.MaxSpeed + bike.PaintJobConfig.MaxSpeed;
		bikeSettings._mass = bike.BikeConfig.Mass;
		
		bikeSettings._suspensionDistance = bike.BikeConfig.SuspensionDistance;
		bikeSettings._suspensionSpring = bike.BikeConfig.SuspensionSpring;
		bikeSettings._suspensionDamper = bike.BikeConfig.SuspensionDamper;
		
		return bikeSettings;
	}
	
	public void SetupSpeed(Bike bike, int extra = 0)
	{
		int totalSpeed = bike.BikeConfig.Speed + bike.PaintJobConfig.Speed + extra;
		float normalizedSpeed = Mathf.Clamp01(totalSpeed / (float)_maxLevel);
		
		// Each Setup call multiplies the current value, so calling it again compounds on earlier
		// results.
		_motorTorque = _motorTorque * (1f + normalizedSpeed);
	}
	
	public void SetupFlip(Bike bike, int extra = 0)
	{
		int totalFlip = bike.BikeConfig.Flip + bike.PaintJobConfig.Flip + extra;
		float normalizedFlip = Mathf.Clamp01(totalFlip / (float)_maxLevel);
		
		// Full flip stats turn a tilt velocity of 6 into 8.25.
		_tiltVelocity = _tiltVelocity * (1f + 0.375f * normalizedFlip);
		_tiltOppositeBoost = _tiltOppositeBoost * (1f + 0.4f * normalizedFlip);
		_tiltVelocityLimit = _tiltVelocityLimit * (1f + 0.325f * normalizedFlip);
	}
	
	public void SetupBoost(Bike bike, int extra = 0)
	{
		int totalBoost = bike.BikeConfig.Boost + bike.PaintJobConfig.Boost + extra;
		float normalizedBoost = Mathf.Clamp01(totalBoost / (float)_maxLevel);
		
		_boostAcceleration = _boostAcceleration * (1f + 0.4f * normalizedBoost);
		_boostExtraFactor = _boostExtraFactor * (1f + 0.4f * normalizedBoost);
	}
}
