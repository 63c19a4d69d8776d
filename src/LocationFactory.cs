/*
 * Builds Location components from location configs: Create loads a config's prefab via Resources
 * and copies its ID and display name onto the Location component, and GetAllLocations and
 * CreateRandom both go through Create.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocationFactory
{
    public const string DESERT = "Desert";

    public static Location Create(string id)
    {
        LocationConfig locConfig = Database.LocationsDB.GetLocationConfig(id);
        // An empty LocationID is treated as a failed lookup.
        if (locConfig.LocationID != string.Empty)
        {
            GameObject locationAsset = Resources.Load(locConfig.Prefab) as GameObject;
            if (locationAsset != null)
            {
                Location newLocation = locationAsset.GetComponent<Location>();
                if (newLocation != null)
                {
                    newLocation.ID = locConfig.LocationID;
                    newLocation.DisplayName = locConfig.DisplayName;
                }
                // Returns null without the warning if the prefab has no Location component.
                return newLocation;
            }
        }

        Debug.LogWarning("Could not Create Location with ID " + id);
        return null;
    }

    public static Location CreateRandom(bool considerPreferences)
    {
        Location location = null;
        if (considerPreferences)
        {
            location = Create(Database.LocationsDB.GetRandomLocationKey());
        }
        // Falls back when preferences are off or the preferred key could not be created.
        if (!considerPreferences || location == null)
        {
            var locations = GetAllLocations();
            // The int overload of Random.Range excludes its upper bound, so every index is
            // reachable.
            location = locations[Random.Range(0, locations.Count)];
        }
        return location;
    }

    public static List<Location> GetAllLocations()
    {
        var locConfigs = Database.LocationsDB.GetConfigs();
        var allLocations = new List<Location>();
        foreach (var loc in locConfigs)
        {
            // Failed creations add null entries.
            allLocations.Add(Create(loc.Value.LocationID));
        }

        return allLocations;
    }
}
