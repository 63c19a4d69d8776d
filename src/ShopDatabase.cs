/*
 * Reads the tab-separated Shop sheet into offers grouped by LootItemID. Each row gives an icon,
 * and a price and rewards decoded from JSON text. GetConfigs needs ParseConfig to have run first,
 * because _shopConfigs is null until then.
 */
using System.Collections.Generic;

public class ShopDatabase : BackedDatabase
{
	private Dictionary<string, List<ShopConfig>> _shopConfigs;

	public ShopDatabase()
	{}

	public override string GetConfigName()
	{
		return "Shop";
	}

	protected override void ParseConfig(string config)
	{
		_shopConfigs = new Dictionary<string, List<ShopConfig>>();

		var database = new CSVData(config, '\t');
		for (var i = 0; i < database.Count; ++i)
		{
			var key = database.GetString(i, "LootItemID");
			if (key == string.Empty)
			{
				continue;
			}

			var shopConfig = new ShopConfig();
			shopConfig.LootItemID = key;
			shopConfig.Icon = database.GetString(i, "Icon");
			shopConfig.Price = Price.FromJsonData(MiniJsonExtensions.hashtableFromJson(database.GetString(i, "Price")));
			shopConfig.Rewards = RewardFactory.FromArrayList(MiniJsonExtensions.arrayListFromJson(database.GetString(i, "Rewards")));

			// Rows that share an id are all kept, in sheet order, instead of replacing one
			// another.
			if (!_shopConfigs.ContainsKey(key))
			{
				_shopConfigs[key] = new List<ShopConfig>();
			}
			_shopConfigs[key].Add(shopConfig);
		}
	}

	/// <summary>
	/// The offers that sell the given loot item, in sheet order; none gives an empty list.
	/// </summary>
	public List<ShopConfig> GetConfigs(string lootItemID)
	{
		if (_shopConfigs.ContainsKey(lootItemID))
		{
			// The stored list itself is returned, so a caller that changes it also changes the
			// database.
			return _shopConfigs[lootItemID];
		}

		return new List<ShopConfig>();
	}
}
