/*
 * Pairs a collectible's value with its prefab, loaded from Resources by the config's path.
 */
using UnityEngine;

public class Collectible
{
	public float Value { get; set; }
	public GameObject Prefab { get; private set; }

	public Collectible(CollectibleConfig cc)
	{
		Value = cc.Value;
		Prefab = Resources.Load(cc.Prefab) as GameObject;
	}
}
