/*
 * Builds one Collectible for each CollectibleType value when awakened, loading each from the
 * collectibles database's config, and then serves them by type. The map exists only after OnAwake,
 * and GetCollectible returns null for any type missing from it.
 */
using System;
using System.Collections.Generic;

public class CollectibleManager : AutoSingleton<CollectibleManager>
{
	private Dictionary<CollectibleType, Collectible> _collectibles;

	public CollectibleManager()
	{
	}

	protected override void OnAwake()
	{
		_collectibles = new Dictionary<CollectibleType, Collectible>();

		CollectiblesDatabase collectiblesDatabase = Database.CollectiblesDB;
		foreach (CollectibleType type in Enum.GetValues(typeof(CollectibleType)))
		{
			_collectibles.Add(type, new Collectible(collectiblesDatabase.GetCollectibleConfig(type)));
		}

		base.OnAwake();
	}

	public Collectible GetCollectible(CollectibleType type)
	{
		if (_collectibles.ContainsKey(type))
		{
			return _collectibles[type];
		}

		return null;
	}
}
