/*
 * Base for rewards that carry a selection weight. Subclasses supply the amount, prefab, JSON form,
 * name, and the redeem and expense actions. FromJsonData hands the data to RewardFactory, which
 * picks the subclass.
 */
using System.Collections;
using UnityEngine;

public abstract class Reward 
{
	public int Weight { get; private set; }

	protected Reward(int weight)
	{
		Weight = weight;
	}
	
	public static Reward FromJsonData(Hashtable data)
	{
		return RewardFactory.Create(data);
	}

	public abstract int GetAmount();
	public abstract GameObject GetPrefab();
	public abstract Hashtable ToJson();

	public abstract void Redeem();
	public abstract string GetName();

	public abstract void Expense();
	public abstract void LogSourceEvent(string sourceType);

	public virtual string GetTitle()
	{
		return "txt_otherNewReward";
	}
}
