using UnityEngine;

public static class LootItemFactory
{
	/// <summary>
	/// An ID the LootItems table does not hold gives an item with no prefab.
	/// </summary>
	public static LootItem Create(string id)
	{
		LootItemConfig config = Database.LootItemsDB.GetLootItemConfig(id);
		return new LootItem(id, Resources.Load(config.Prefab) as GameObject);
	}
}
