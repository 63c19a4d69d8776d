using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class RewardFactory
{
	/// <summary>
	/// Entries whose "Type" is missing or unknown are skipped. Fixed entries are all granted, while
	/// each random entry becomes one weighted list that yields one pick.
	/// </summary>
	public static RewardGroup FromArrayList(ArrayList al)
	{
		RewardGroup result = new RewardGroup();

		foreach (object item in al)
		{
			Hashtable type = item as Hashtable;
			RewardGroup.RewardsType rType = EnumUtil.Parse<RewardGroup.RewardsType>(JsonUtil.ExtractString(type, "Type", string.Empty, true), RewardGroup.RewardsType.invalid);
			if (rType != RewardGroup.RewardsType.invalid)
			{
				List<Reward> _group = new List<Reward>();
				ArrayList rewards = JsonUtil.ExtractArrayList(type, "Rewards", null, true);
				Hashtable[] jsonData = rewards.ToArray(typeof (Hashtable)) as Hashtable[];
				for (int i = 0; i < jsonData.Length; i++)
				{
					// An unknown RewardType gives no reward, and nothing is added.
					Reward reward = Create(jsonData[i]);
					if (reward != null)
					{
						_group.Add(reward);
					}
				}

				if (_group != null)
				{
					switch (rType)
					{
						case RewardGroup.RewardsType.fix:
							result.AddFixRewards(_group);
							break;
						case RewardGroup.RewardsType.random:
							// Each random group gets its own seed, so picks differ between loads.
							WeightedList<Reward> weightedRewards = new WeightedList<Reward>(SeedUtil.GetRandomSeed());
							_group.ForEach(r => weightedRewards.Add(r, r.Weight));

							result.AddWeightedRewards(weightedRewards);
							break;
					}
				}
			}
		}
		return result;
	}

	public static Reward Create(Hashtable jsonData)
	{
		RewardType type = EnumUtil.Parse<RewardType>(JsonUtil.ExtractString(jsonData, "RewardType", string.Empty, false), RewardType.invalid);
		// Weight defaults to 1 when it is absent.
		int weight = JsonUtil.ExtractInt(jsonData, "Weight", 1, false);
		switch (type)
		{
			case RewardType.lootItemReward:
				return CreateLootItemReward(jsonData, weight);
		}
		Debug.LogWarning("Invalid reward");
		return null;
	}

	private static Reward CreateLootItemReward(Hashtable jsonData, int weight)
	{
		Inventory loot = new Inventory(JsonUtil.ExtractHashtable(jsonData, "Inventory", null, true));
		return new LootItemReward(weight, loot);
	}
}
