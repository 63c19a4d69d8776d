using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The world of the run, seen through the game camera: the location picked among those the player
/// kept, the ground, the background that scrolls behind, and the Pickups table's stars and gas cans
/// along the road.
/// </summary>
public class WorldManager : AutoSingleton<WorldManager>
{
	private const float PickupsAhead = 150f;

	private Vector3 _lastCameraPosition;
	private Vector3 _deltaCameraPosition;
	private bool _player;
	private bool _pickups;
	private bool _multiplayer;
	private System.Random _random;
	private float _pickupsTo;
	private List<CollectibleItem> _placedPickups = new List<CollectibleItem>();
	private BikeController _bike;

	public Location Location { get; private set; }

	/// <summary>
	/// With player, the player's bike rides this world and picks up its pickups; with props, the
	/// background scrolls behind it; with pickups, stars and gas cans lie along the road.
	/// </summary>
	public void Create(GameMode mode, bool player, bool props, bool pickups)
	{
		_player = player;
		_pickups = pickups;
		_multiplayer = mode != GameMode.single;
		Location = LocationFactory.CreateRandom(true);
		if (Location != null)
		{
			Instantiate(Location.gameObject, Vector3.zero, Quaternion.identity);
		}
		AutoSingleton<GroundManager>.Instance.Create();
		_random = new System.Random(SeedUtil.GetRandomSeed());
		if (props)
		{
			new GameObject("Background").AddComponent<ParallaxBackground>();
		}
	}

	/// <summary>
	/// How far the game camera moved during the last frame.
	/// </summary>
	public Vector3 GetDeltaCameraPosition()
	{
		return _deltaCameraPosition;
	}

	private void Update()
	{
		if (!_pickups)
		{
			return;
		}
		float cameraX = PrefabSingleton<CameraGame>.Instance.transform.position.x;
		while (_pickupsTo < cameraX + PickupsAhead)
		{
			_pickupsTo += Mathf.Lerp(Database.KeyValuesDB.Get(PICKUPS.MIN_DISTANCE, 25f), Database.KeyValuesDB.Get(PICKUPS.MAX_DISTANCE, 25f), (float)_random.NextDouble());
			PlacePickups(_pickupsTo);
		}
		if (_player && _bike == null)
		{
			_bike = FindObjectOfType<BikeController>();
		}
		if (_bike != null && !_bike.IsCrashed())
		{
			foreach (CollectibleItem pickup in _placedPickups.FindAll(p => (p.transform.position - _bike.Position).magnitude < _bike.Settings._magnetReach))
			{
				pickup.Collide(_bike, null);
				_placedPickups.Remove(pickup);
			}
		}
	}

	/// <summary>
	/// A row of the Pickups table drawn by its frequency among those that hold the distance x, and
	/// in a multiplayer game those for multiplayer: each child of its prefabs names the collectible
	/// laid at its place along the ground.
	/// </summary>
	private void PlacePickups(float x)
	{
		WeightedList<PickupsConfig> rows = new WeightedList<PickupsConfig>(_random.Next());
		foreach (PickupsConfig row in Database.PickupsDB.GetPickupsConfigs().Values)
		{
			if (row.MinDistance <= x && x <= row.MaxDistance && (row.Multiplayer || !_multiplayer))
			{
				rows.Add(row, row.Frequency);
			}
		}
		if (rows.GetList().Count == 0)
		{
			return;
		}
		foreach (string prefab in rows.Pick().Prefabs)
		{
			foreach (Transform place in ((GameObject)Resources.Load(prefab)).transform)
			{
				CollectibleType type = EnumUtil.Parse<CollectibleType>(place.name, CollectibleType.invalid);
				float px = x + place.localPosition.x;
				float py = AutoSingleton<GroundManager>.Instance.GetGroundHeight(px) + place.localPosition.y;
				CollectibleItem pickup = ((GameObject)Instantiate(AutoSingleton<CollectibleManager>.Instance.GetCollectible(type).Prefab, new Vector3(px, py, 0f), Quaternion.identity)).GetComponent<CollectibleItem>();
				pickup.Activate();
				_placedPickups.Add(pickup);
			}
		}
	}

	private void LateUpdate()
	{
		Vector3 position = PrefabSingleton<CameraGame>.Instance.transform.position;
		_deltaCameraPosition = position - _lastCameraPosition;
		_lastCameraPosition = position;
	}
}
