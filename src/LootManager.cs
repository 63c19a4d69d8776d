using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The loot the player owns, saved in PlayerPrefs as {"LootInventory": {lootItemID: amount}}.
/// </summary>
public class LootManager : AutoSingleton<LootManager>
{
	/// <summary>
	/// A saved "LootInventory" object ({lootItemID: amount}) read as the loot it holds.
	/// </summary>
	public class LootInventory : Dictionary<LootItem, Inventory>
	{
		public LootInventory(Hashtable data)
		{
			foreach (DictionaryEntry entry in data)
			{
				LootItem lootItem = LootItemFactory.Create((string)entry.Key);
				this[lootItem] = new Inventory(lootItem, Convert.ToInt32(entry.Value));
			}
		}
	}

	private const string SaveKey = "LootManager";

	private Dictionary<string, int> _amounts;

	protected override void OnAwake()
	{
		UnityEngine.Object.DontDestroyOnLoad(gameObject);

		_amounts = new Dictionary<string, int>();
		Hashtable lootInventory = JsonUtil.ExtractHashtable(PlayerPrefs.GetString(SaveKey, string.Empty).hashtableFromJson(), "LootInventory", new Hashtable());
		foreach (DictionaryEntry entry in lootInventory)
		{
			_amounts[(string)entry.Key] = Convert.ToInt32(entry.Value);
		}

		base.OnAwake();
	}

	private void OnEnable()
	{
		BackendCloudEvents.GameLoadedFromCloudEvent += OnGameLoadedFromCloud;
	}

	private void OnDisable()
	{
		BackendCloudEvents.GameLoadedFromCloudEvent -= OnGameLoadedFromCloud;
	}

	/// <summary>
	/// A cloud load replaced the saved loot; the next Instance reads it again.
	/// </summary>
	private void OnGameLoadedFromCloud()
	{
		Destroy();
	}

	public Inventory Get(LootItem lootItem)
	{
		int amount;
		_amounts.TryGetValue(lootItem.ID, out amount);
		return new Inventory(lootItem, amount);
	}

	public void Add(Inventory inventory)
	{
		_amounts[inventory.LootItem.ID] = Get(inventory.LootItem).Amount + inventory.Amount;
		Save();
		GameEvents.OnInventoryChanged(Get(inventory.LootItem));
	}

	/// <summary>
	/// Whether the player owns any of the item, as for an upgrade such as the star doubler.
	/// </summary>
	public bool KnowsItem(LootItem lootItem)
	{
		return Get(lootItem).Amount > 0;
	}

	public bool CanAfford(Price price)
	{
		return Get(price.LootItem).Amount >= price.Amount;
	}

	/// <summary>
	/// Takes the price and calls onSuccess. When the player cannot afford it, nothing is taken and
	/// onCantAfford gets the price, a retry of this expense and a give-up action; with save, the
	/// loot is saved at once.
	/// </summary>
	public void Expense(Price price, Action onSuccess, Action<Price, Action, Action> onCantAfford, bool save)
	{
		if (!CanAfford(price))
		{
			if (onCantAfford != null)
			{
				onCantAfford(price, () => Expense(price, onSuccess, onCantAfford, save), () => {});
			}
			return;
		}

		_amounts[price.LootItem.ID] = Get(price.LootItem).Amount - price.Amount;
		if (save)
		{
			Save();
		}
		GameEvents.OnInventoryChanged(Get(price.LootItem));
		if (onSuccess != null)
		{
			onSuccess();
		}
	}

	private void Save()
	{
		Hashtable lootInventory = new Hashtable();
		foreach (KeyValuePair<string, int> amount in _amounts)
		{
			lootInventory[amount.Key] = amount.Value;
		}
		Hashtable data = new Hashtable();
		data["LootInventory"] = lootInventory;
		PlayerPrefs.SetString(SaveKey, data.toJson());
	}
}
