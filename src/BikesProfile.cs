/*
 * Stores the player's owned bikes and unlocked paint-job IDs as one JSON string under the
 * "BikesProfile" preference key. Create parses the stored string, or "{}" when none is stored,
 * through FromJsonData. AddBike, AddPaintJob and SetBikePaintJob re-serialize everything through
 * ToJsonData and save at once; Clear empties memory without saving. Bikes are matched by BikeID,
 * not by reference.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BikesProfile
{
	private List<Bike> _inventory;
	private List<string> _paintJobIds;

	public BikesProfile()
	{
		_inventory = new List<Bike>();
		_paintJobIds = new List<string>();
	}
	
	public static BikesProfile Create()
	{
		Hashtable data = MiniJsonExtensions.hashtableFromJson(Preference.GetString("BikesProfile", "{}"));
		
		return FromJsonData(data);
	}
	
	private static BikesProfile FromJsonData(Hashtable data)
	{
		BikesProfile profile = new BikesProfile();
		
		ArrayList inventory = JsonUtil.ExtractArrayList(data, "Inventory");
		if (inventory != null)
		{
			foreach(object bikeData in inventory)
			{
				Hashtable itemData = bikeData as Hashtable;
				
				// Entries that do not yield a Bike are skipped, as are paint-job entries that are
				// not strings.
				Bike bike = Bike.FromJsonData(itemData);
				if (bike != null)
				{
					profile._inventory.Add(bike);
				}
			}
		}

		ArrayList paintJobIds = JsonUtil.ExtractArrayList(data, "PaintJobIds");
		if (paintJobIds != null)
		{
			foreach (object paintJobId in paintJobIds)
			{
				string paintJobIdData = paintJobId as string;
				if (paintJobIdData != null)
				{
					profile._paintJobIds.Add(paintJobIdData);
				}
			}
		}

		return profile;
	}
	
	private Hashtable ToJsonData()
	{
		Hashtable hashtable = new Hashtable();

		ArrayList bikeInventory = new ArrayList();
		
		foreach (Bike bike in _inventory)
		{
			bikeInventory.Add(bike.ToJsonData());
		}
		
		hashtable["Inventory"] = bikeInventory;

		ArrayList paintJobIds = new ArrayList();
		
		foreach (string paintJobId in _paintJobIds)
		{
			paintJobIds.Add(paintJobId);
		}
		
		hashtable["PaintJobIds"] = paintJobIds;

		return hashtable;
	}

	public bool HasBike(Bike bike)
	{
		// Ownership is by BikeID, so a freshly built Bike counts as owned if an inventory entry
		// shares its ID.
		return _inventory.Find(b => { return b.BikeConfig.BikeID == bike.BikeConfig.BikeID; }) != null;
	}

	public Bike GetBike(string bikeID)
	{
		return _inventory.Find(b => { return b.BikeConfig.BikeID == bikeID; });
	}

	public void AddBike(Bike bike)
	{
		_inventory.Add(bike);
		// Owning a bike also unlocks its current paint job. The ID list is not deduplicated;
		// HasPaintJob only tests presence.
		_paintJobIds.Add(bike.PaintJobConfig.PaintJobID);

		Save();
	}
	
	public bool HasPaintJob(string paintJobID)
	{
		return _paintJobIds.Contains(paintJobID);
	}

	public void AddPaintJob(string paintJobId)
	{
		_paintJobIds.Add(paintJobId);
		
		Save();
	}
	
	public void SetBikePaintJob(Bike bike, PaintJobConfig paintJobConfig)
	{
		Bike inBike = _inventory.Find(bi => { return bi.BikeConfig.BikeID == bike.BikeConfig.BikeID; });

		// The bike must already be owned, otherwise inBike is null here.
		inBike.PaintJobConfig = paintJobConfig;
		
		Save();
	}

	public PaintJobConfig GetBikePaintJob(Bike bike)
	{
		Bike inBike = _inventory.Find(bi => { return bi.BikeConfig.BikeID == bike.BikeConfig.BikeID; });

		// An unowned bike yields PaintJobConfig.Invalid.
		PaintJobConfig paintJobConfig = PaintJobConfig.Invalid;
		if (inBike != null)
		{
			return inBike.PaintJobConfig;
		}
		
		return paintJobConfig;
	}
	
	/// <summary>
	/// Not persisted until the next Save.
	/// </summary>
	public void Clear()
	{
		_inventory.Clear();
		_paintJobIds.Clear();
	}

	public void Save()
	{
		Preference.SetString("BikesProfile", MiniJsonExtensions.toJson(ToJsonData()));
		Preference.Save();
	}

	/// <summary>
	/// Returns the live inventory list; BikesManager reads it directly.
	/// </summary>
	public List<Bike> GetBikeInventory()
	{
		return _inventory;
	}
}
