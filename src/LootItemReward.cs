/*
 * Wraps an inventory entry, a loot item plus an amount, as a reward. Amount, prefab and name are
 * all read through that entry. Redeem adds the entry to the loot manager, and Expense charges the
 * same item and amount as a price. ToJson writes the entry with its weight and type tag so that
 * RewardFactory can rebuild it.
 */
using System;
using UnityEngine;
using System.Collections;

public class LootItemReward : Reward
{
	public Inventory Inventory { get; private set; }
	public LootItemReward(int weight, Inventory inventory) : base(weight)
	{
		Inventory = inventory;
	}
	public override int GetAmount()
	{
		return Inventory.Amount;
	}
	public override GameObject GetPrefab()
	{
		return Inventory.LootItem.Prefab;
	}

	public override Hashtable ToJson()
	{
		Hashtable result = new Hashtable();
		result["Weight"] = Weight;
		// RewardFactory.Create parses this tag string to choose this class when the data is read
		// back.
		result["RewardType"] = RewardType.lootItemReward.ToString();
		result["Inventory"] = Inventory.ToJsonData();
		return result;
	}

	public override string GetName()
	{
		// Without an inventory the name is an empty string, and Redeem and Expense do nothing.
		if (Inventory != null)
		{
			return Inventory.LootItem.ID.Localize();
		}
		return string.Empty;
	}

	public override void Redeem()
	{
		if (Inventory != null)
		{
			AutoSingleton<LootManager>.Instance.Add(Inventory);
		}
	}

	public override void Expense()
	{
		if(Inventory != null)
		{
			// The item and amount form a Price that LootManager.Expense charges; the success
			// callback here is empty.
			AutoSingleton<LootManager>.Instance.Expense(new Price(Inventory.LootItem, Inventory.Amount), () =>
			{ 
				//success
			},
			(Price p, Action cont, Action fail) =>
			{
			},
			true);
		}
	}

	public override void LogSourceEvent(string sourceType)
	{
		
	}

	public override string ToString()
	{
		return Inventory.LootItem.ID + " - " + Inventory.Amount;
	}
}
