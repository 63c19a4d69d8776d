using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bike of the catalogue with the paint job it wears, the missions it is on and those it has
/// completed. Its prefabs are in the folder that its config names.
/// </summary>
public class Bike
{
	public BikeConfig BikeConfig { get; private set; }
	public PaintJobConfig PaintJobConfig { get; set; }
	public List<Mission> CurrentMissions { get; private set; }
	public List<string> CompletedMissionIDs { get; private set; }

	public Bike(BikeConfig bikeConfig, PaintJobConfig paintJobConfig)
	{
		BikeConfig = bikeConfig;
		PaintJobConfig = paintJobConfig;
		CurrentMissions = new List<Mission>();
		CompletedMissionIDs = new List<string>();
	}

	public Price Price
	{
		get { return BikeConfig.Price; }
	}

	public GameObject GamePrefab
	{
		get { return Resources.Load(BikeConfig.Prefab + "/Game") as GameObject; }
	}

	public GameObject IconPrefab
	{
		get { return Resources.Load(BikeConfig.Prefab + "/Icon") as GameObject; }
	}

	public GameObject VisualPrefab
	{
		get { return Resources.Load(BikeConfig.Prefab + "/Visual") as GameObject; }
	}

	public Hashtable ToJsonData()
	{
		ArrayList missions = new ArrayList();
		foreach (Mission mission in CurrentMissions)
		{
			missions.Add(mission.ToJsonData());
		}

		Hashtable result = new Hashtable();
		result["BikeID"] = BikeConfig.BikeID;
		result["PaintJobID"] = PaintJobConfig.PaintJobID;
		result["Missions"] = missions;
		result["CompletedMissions"] = new ArrayList(CompletedMissionIDs);
		return result;
	}

	/// <summary>
	/// Null when the bike or its paint job is not in the tables; missions that are no longer in the
	/// Missions table are dropped.
	/// </summary>
	public static Bike FromJsonData(Hashtable data)
	{
		Bike bike = BikesFactory.Create(JsonUtil.ExtractString(data, "BikeID", string.Empty, true), JsonUtil.ExtractString(data, "PaintJobID", string.Empty, true));
		if (bike == null)
		{
			return null;
		}

		foreach (object missionData in JsonUtil.ExtractArrayList(data, "Missions", new ArrayList()))
		{
			Mission mission = Mission.FromJsonData(missionData as Hashtable);
			if (mission != null)
			{
				bike.CurrentMissions.Add(mission);
			}
		}

		foreach (object missionID in JsonUtil.ExtractArrayList(data, "CompletedMissions", new ArrayList()))
		{
			bike.CompletedMissionIDs.Add((string)missionID);
		}

		return bike;
	}

	/// <summary>
	/// A new copy of the visual prefab in the scene, wearing the paint job.
	/// </summary>
	public GameObject GameInstance
	{
		get { return ApplyPaintJob(Object.Instantiate(GamePrefab, Vector3.zero, Quaternion.identity) as GameObject); }
	}

	public GameObject VisualInstance
	{
		get { return ApplyPaintJob(Object.Instantiate(VisualPrefab, Vector3.zero, Quaternion.identity) as GameObject); }
	}

	/// <summary>
	/// The paint job's art is not shipped: the visual takes the paint job's name.
	/// </summary>
	public GameObject ApplyPaintJob(GameObject visual)
	{
		visual.name = PaintJobConfig.Path;
		return visual;
	}
}
