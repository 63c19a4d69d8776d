using UnityEngine;

/// <summary>
/// A kind of loot the player can own, such as "star" or "buck". Two items with the same ID are the
/// same item.
/// </summary>
public class LootItem
{
	public string ID { get; private set; }
	public GameObject Prefab { get; private set; }

	public LootItem(string id, GameObject prefab)
	{
		ID = id;
		Prefab = prefab;
	}

	public override bool Equals(object obj)
	{
		LootItem other = obj as LootItem;
		return other != null && other.ID == ID;
	}

	public override int GetHashCode()
	{
		return ID.GetHashCode();
	}
}
