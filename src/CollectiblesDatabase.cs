/*
 * Keeps one CollectibleConfig per CollectibleType, built from the tab-separated Collectibles
 * table. Lookups for a type that is not in the table return the Invalid value. That value has an
 * empty Prefab and a Value of 0.
 */
using System.Collections.Generic;
		
public struct CollectibleConfig
{
	public static CollectibleConfig Invalid = new CollectibleConfig { CollectibleType = CollectibleType.invalid, Prefab = string.Empty };
	
	public CollectibleType CollectibleType;
	public string Prefab;
	public float Value;
}

public class CollectiblesDatabase : BackedDatabase
{
	private Dictionary<CollectibleType, CollectibleConfig> _collectibles;
	
	public CollectiblesDatabase()
	{}

	public override string GetConfigName()
	{
		return "Collectibles";
	}

	protected override void ParseConfig(string config)
	{
		var collectibles = new Dictionary<CollectibleType, CollectibleConfig>();

		var database = new CSVData(config, '\t');
		for (var i = 0; i < database.Count; ++i)
		{
			var type = EnumUtil.Parse<CollectibleType>(database.GetString(i, "CollectibleType"), CollectibleType.invalid);
			// A row is skipped when its type text is missing or doesn't parse, since the parser
			// then returns invalid.
			if (type == CollectibleType.invalid)
			{
				continue;
			}

			var collectible = new CollectibleConfig();
			collectible.CollectibleType = type;
			collectible.Prefab = database.GetString(i, "Prefab");
			collectible.Value = database.GetFloat(i, "Value");

			// A repeated type makes Add throw, and _collectibles keeps the table from the previous
			// parse.
			collectibles.Add(type, collectible);
		}

		_collectibles = collectibles;
	}

	public CollectibleConfig GetCollectibleConfig(CollectibleType type)
	{
		if (_collectibles.ContainsKey(type))
		{
			return _collectibles[type];
		}

		return CollectibleConfig.Invalid;
	}
}
