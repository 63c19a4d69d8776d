/*
 * Pairs a loot item with an amount and converts it to and from JSON under the keys LootItemID and
 * Amount, which both directions share. A missing Amount reads as 0.
 */
using System.Collections;

/// <summary>
/// An amount of one loot item.
/// </summary>
public class Inventory
{
	public LootItem LootItem { get; private set; }
	public int Amount { get; set; }

	public Inventory(LootItem lootItem, int amount)
	{
		LootItem = lootItem;
		Amount = amount;
	}

	public Inventory(Hashtable data)
		: this(LootItemFactory.Create(JsonUtil.ExtractString(data, "LootItemID", string.Empty, true)), JsonUtil.ExtractInt(data, "Amount", 0, true))
	{
	}

	public Hashtable ToJsonData()
	{
		Hashtable result = new Hashtable();
		result["LootItemID"] = LootItem.ID;
		result["Amount"] = Amount;
		return result;
	}
}
