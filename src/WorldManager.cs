using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The world of the run, seen through the game camera: the location picked among those the player
/// kept, the ground, the background that scrolls behind, and stars to pick up along the road.
/// </summary>
public class WorldManager : AutoSingleton<WorldManager>
{
	private const float StarEvery = 25f;
	private const float StarHeight = 1.5f;
	private const float StarsAhead = 150f;

	private Vector3 _lastCameraPosition;
	private Vector3 _deltaCameraPosition;
	private bool _player;
	private bool _stars;
	private float _starsTo = StarEvery;
	private List<CollectibleItem> _placedStars = new List<CollectibleItem>();
	private BikeController _bike;

	public Location Location { get; private set; }

	/// <summary>
	/// With player, the player's bike rides this world and picks up its stars; with props, the
	/// background scrolls behind it; with pickups, stars lie along the road.
	/// </summary>
	public void Create(GameMode mode, bool player, bool props, bool pickups)
	{
		_player = player;
		_stars = pickups;
		Location = LocationFactory.CreateRandom(true);
		if (Location != null)
		{
			Instantiate(Location.gameObject, Vector3.zero, Quaternion.identity);
		}
		AutoSingleton<GroundManager>.Instance.Create();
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
		if (!_stars)
		{
			return;
		}
		float cameraX = PrefabSingleton<CameraGame>.Instance.transform.position.x;
		while (_starsTo < cameraX + StarsAhead)
		{
			PlaceStar(_starsTo);
			_starsTo += StarEvery;
		}
		if (_player && _bike == null)
		{
			_bike = FindObjectOfType<BikeController>();
		}
		if (_bike != null && !_bike.IsCrashed())
		{
			foreach (CollectibleItem star in _placedStars.FindAll(s => (s.transform.position - _bike.Position).magnitude < _bike.Settings._magnetReach))
			{
				star.Collide(_bike, null);
				_placedStars.Remove(star);
			}
		}
	}

	private void PlaceStar(float x)
	{
		GameObject prefab = AutoSingleton<CollectibleManager>.Instance.GetCollectible(CollectibleType.star).Prefab;
		float y = AutoSingleton<GroundManager>.Instance.GetGroundHeight(x) + StarHeight;
		CollectibleItem star = ((GameObject)Instantiate(prefab, new Vector3(x, y, 0f), Quaternion.identity)).GetComponent<CollectibleItem>();
		star.Activate();
		_placedStars.Add(star);
	}

	private void LateUpdate()
	{
		Vector3 position = PrefabSingleton<CameraGame>.Instance.transform.position;
		_deltaCameraPosition = position - _lastCameraPosition;
		_lastCameraPosition = position;
	}
}
