/*
 * Keeps the prefab of each loot item, keyed by LootItemID, from the tab-separated LootItems table.
 * An id with no entry returns the Invalid value, whose fields are both empty strings.
 */
using System.Collections.Generic;
		
public struct LootItemConfig
{
	public static LootItemConfig Invalid = new LootItemConfig { LootItemID = string.Empty, Prefab = string.Empty };
	
	public string LootItemID;
	public string Prefab;
}

public class LootItemsDatabase : BackedDatabase
{
	private Dictionary<string, LootItemConfig> _lootItems;
	
	public LootItemsDatabase()
	{}

	public override string GetConfigName()
	{
		return "LootItems";
	}

	protected override void ParseConfig(string config)
	{
		var lootItems = new Dictionary<string, LootItemConfig>();

		var database = new CSVData(config, '\t');
		for (var i = 0; i < database.Count; ++i)
		{
			var key = database.GetString(i, "LootItemID");
			// Rows with no LootItemID are skipped.
			if (key == string.Empty)
			{
				continue;
			}
			
			var lootItem = new LootItemConfig();
			lootItem.LootItemID = key;
			lootItem.Prefab = database.GetString(i, "Prefab");
			
			// A repeated id makes Add throw, so _lootItems keeps the last good table.
			lootItems.Add(key, lootItem);
		}

		_lootItems = lootItems;
	}

	public LootItemConfig GetLootItemConfig(string id)
	{
		if (_lootItems.ContainsKey(id))
		{
			return _lootItems[id];
		}

		return LootItemConfig.Invalid;
	}
}
