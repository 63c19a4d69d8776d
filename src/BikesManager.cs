/*
 * Holds the catalogue of all playable bikes for the whole app run and answers ownership queries
 * through a persisted BikesProfile. On awake it loads the profile, builds one catalogue entry per
 * bike config, preferring an owned profile entry and otherwise a factory-made bike, grants free
 * bikes, then copies owned paint jobs onto catalogue entries. Locked and unlocked lists are
 * filtered by ownership and license level. A cloud load destroys the manager, and an app reset
 * destroys it and calls Instance.Create. The max-setting queries scan every bike and paint-job
 * pair for the highest stat.
 */
using UnityEngine;
using System.Collections.Generic;

public class BikesManager : AutoSingleton<BikesManager> 
{
	private BikesProfile _profile;

	private List<Bike> _allBikes;
	
	protected override void OnAwake()
	{
		// Keeps the manager alive across scene loads, so the catalogue is built once per awake.
		DontDestroyOnLoad(this);

		_profile = BikesProfile.Create();

		_allBikes = new List<Bike>();
		
		// Initialize all bikes
		Dictionary<string, BikeConfig> allBikeDatas = Database.BikesDB.GetConfigs();

		foreach (BikeConfig bikeData in allBikeDatas.Values)
		{
			Bike bike = _profile.GetBike(bikeData.BikeID);
			// An owned bike is reused only if all three prefabs exist; otherwise a fresh factory
			// bike is tried, and the profile entry itself is left as is.
			if (bike != null &&
			    bike.GamePrefab != null && 
			    bike.IconPrefab != null && 
			    bike.VisualPrefab != null)
			{
				_allBikes.Add(bike);

				continue;
			}

			// Just create some bikes
			bike = BikesFactory.Create(bikeData.BikeID);
			if (bike != null &&
			    bike.GamePrefab != null && 
			    bike.IconPrefab != null && 
			    bike.VisualPrefab != null)
			{
				// Bikes with a price of zero or less are granted automatically; AddBike also saves
				// the profile straight away.
				if (bike.Price.Amount <= 0 && !_profile.HasBike(bike))
				{
					_profile.AddBike(bike);
				}

				_allBikes.Add(bike);
			}
		}
		
		// Owned paint jobs must be copied over before the catalogue is used.
		SyncAllBikesWithProfile();
			
		base.OnAwake();
	}
	
	private void OnEnable()
	{
		BackendCloudEvents.GameLoadedFromCloudEvent += OnGameLoadedFromCloud;
		
		SystemEvents.AppResetEvent += OnAppReset;
	}
	
	private void OnDisable()
	{
		BackendCloudEvents.GameLoadedFromCloudEvent -= OnGameLoadedFromCloud;
		
		SystemEvents.AppResetEvent -= OnAppReset;
	}
	
	private void OnGameLoadedFromCloud()
	{
		Destroy();
	}
	
	private void OnAppReset()
	{
		Destroy();
		
		Instance.Create();
	}

	private void SyncAllBikesWithProfile()
	{
		// Copies the owned paint job onto the matching catalogue entry, matched by BikeID. An owned
		// bike left out of the catalogue, its prefabs missing, has no entry to copy onto.
		foreach (Bike bike in _profile.GetBikeInventory())
		{
			Bike inBike = _allBikes.Find(b => { return b.BikeConfig.BikeID == bike.BikeConfig.BikeID; });

			if (inBike != null)
			{
				inBike.PaintJobConfig = bike.PaintJobConfig;
			}
		}
	}
	
	public Bike GetRandomUnlockedBike()
	{
		List<Bike> unlocked = _profile.GetBikeInventory();
		
		if(unlocked != null && unlocked.Count > 0)
		{
			// The integer Random.Range excludes its maximum, so the index runs from 0 to Count −
			// 1.
			return unlocked[Random.Range(0, unlocked.Count)];
		}
		
		return null;
	}

	/// <summary>
	/// Returns the live list, so changes made by callers alter the catalogue.
	/// </summary>
	public List<Bike> GetAllBikes()
	{
		return _allBikes;
	}
	
	public List<Bike> GetUnlockedBikes()
	{
		// Re-synced first so the returned bikes carry their current owned paint jobs.
		SyncAllBikesWithProfile();

		List<Bike> unlocked = new List<Bike>();

		LicenseID currentLicense = MissionManager.GetCurrentLicenseID();
		
		foreach (Bike bike in _allBikes)
		{
			if (_profile.HasBike(bike))
			{
				// Owned bikes more than one license above the current one are hidden: at license
				// 2, bikes up to license 3 are listed. At LicenseMax nothing is filtered.
				if (currentLicense != LicenseID.LicenseMax && (int)bike.BikeConfig.LicenseID > (int)currentLicense + 1) continue;

				unlocked.Add(bike);
			}
		}

		return unlocked;
	}
	
	public List<Bike> GetLockedBikes()
	{
		SyncAllBikesWithProfile();

		List<Bike> locked = new List<Bike>();
		
		foreach (Bike bike in _allBikes)
		{
			if (!_profile.HasBike(bike))
			{
				// Unowned bikes whose license is beyond LicenseMax are never offered.
				if (bike.BikeConfig.LicenseID > LicenseID.LicenseMax) continue;

				locked.Add(bike);
			}
		}

		return locked;
	}

	/// <summary>
	/// Adds without a duplicate check and saves via the profile.
	/// </summary>
	public void UnlockBike(Bike bike)
	{
		_profile.AddBike(bike);
	}

	public bool IsBikeUnlocked(Bike bike)
	{
		return _profile.HasBike(bike);
	}

	public void AddPaintJob(string paintJobID)
	{
		_profile.AddPaintJob(paintJobID);
	}

	public PaintJobConfig GetBikePaintJob(Bike bike)
	{
		return _profile.GetBikePaintJob(bike);
	}

	public void SetBikePaintJob(Bike bike, PaintJobConfig paintJobConfig)
	{
		_profile.SetBikePaintJob(bike, paintJobConfig);
	}

	public bool IsPaintJobUnlocked(string paintJobID)
	{
		return _profile.HasPaintJob(paintJobID);
	}

	public void Save()
	{
		_profile.Save();
	}
	
	public int GetMaxSpeedSetting()
	{
		int speed = 0;
		
		Dictionary<string, PaintJobConfig> paintJobs = Database.PaintJobsDB.GetConfigs();
		
		// Each bike is paired with every paint job whose BikeID matches; the result is the highest
		// base-plus-paint sum, or 0 when nothing matches.
		foreach (Bike b in _allBikes)
		{
			foreach (PaintJobConfig p in paintJobs.Values)
			{
				if (p.BikeID == b.BikeConfig.BikeID)
				{
					speed = Mathf.Max(speed, b.BikeConfig.Speed + p.Speed);
				}
			}
		}
		
		return speed;
	}
	
	public int GetMaxFlipSetting()
	{
		int flip = 0;
	
		Dictionary<string, PaintJobConfig> paintJobs = Database.PaintJobsDB.GetConfigs();

		foreach (Bike b in _allBikes)
		{
			foreach (PaintJobConfig p in paintJobs.Values)
			{
				if (p.BikeID == b.BikeConfig.BikeID)
				{
					flip = Mathf.Max(flip, b.BikeConfig.Flip + p.Flip);
				}
			}
		}
		return flip;
	}

	public int GetMaxBoostSetting()
	{
		int boost = 0;
		
		Dictionary<string, PaintJobConfig> paintJobs = Database.PaintJobsDB.GetConfigs();		

		foreach (Bike b in _allBikes)
		{
			foreach (PaintJobConfig p in paintJobs.Values)
			{
				if (p.BikeID == b.BikeConfig.BikeID)
				{
					boost = Mathf.Max(boost, b.BikeConfig.Boost + p.Boost);
				}
			}
		}
		return boost;
	}
}
