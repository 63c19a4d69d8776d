using System.Collections;

/// <summary>
/// What something costs: an amount of one loot item.
/// </summary>
public class Price
{
	public LootItem LootItem { get; private set; }
	public int Amount { get; private set; }

	public Price(LootItem lootItem, int amount)
	{
		LootItem = lootItem;
		Amount = amount;
	}

	/// <summary>
	/// Reads {"LootItemID": "buck", "Amount": 100}.
	/// </summary>
	public static Price FromJsonData(Hashtable data)
	{
		Inventory inventory = new Inventory(data);
		return new Price(inventory.LootItem, inventory.Amount);
	}

	public Hashtable ToJsonData()
	{
		return new Inventory(LootItem, Amount).ToJsonData();
	}
}
