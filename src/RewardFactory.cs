/*
 * Turns hashtable data into rewards. FromArrayList reads a list of groups, each tagged "fix" or
 * "random", and builds each group's rewards through Create. It adds them to one RewardGroup either
 * as fixed rewards or as a single weighted list that later yields one pick. Create dispatches on
 * the "RewardType" string; only lootItemReward is built, and anything else logs a warning and
 * returns null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class RewardFactory
{
	public static RewardGroup FromArrayList(ArrayList groups)
	{
		RewardGroup result = new RewardGroup();

		foreach (object item in groups)
		{
			Hashtable groupData = item as Hashtable;
			// A group whose Type is missing or does not parse becomes invalid and is skipped
			// entirely.
			RewardGroup.RewardsType groupType = EnumUtil.Parse<RewardGroup.RewardsType>(JsonUtil.ExtractString(groupData, "Type", string.Empty, true), RewardGroup.RewardsType.invalid);
			if (groupType != RewardGroup.RewardsType.invalid)
			{
				List<Reward> group = new List<Reward>();
				ArrayList rewards = JsonUtil.ExtractArrayList(groupData, "Rewards", null, true);
				Hashtable[] jsonData = rewards.ToArray(typeof (Hashtable)) as Hashtable[];
				for (int i = 0; i < jsonData.Length; i++)
				{
					// An unknown RewardType gives no reward, and nothing is added.
					Reward reward = Create(jsonData[i]);
					if (reward != null)
					{
						group.Add(reward);
					}
				}

				if (group != null)
				{
					switch (groupType)
					{
						case RewardGroup.RewardsType.fix:
							result.AddFixRewards(group);
							break;
						case RewardGroup.RewardsType.random:
							// Each random group gets a fresh seed, and each reward's Weight
							// becomes its weight in the list.
							WeightedList<Reward> weightedRewards = new WeightedList<Reward>(SeedUtil.GetRandomSeed());
							group.ForEach(r => weightedRewards.Add(r, r.Weight));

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
		// Weight defaults to 1 when the key is missing.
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
		// The "Inventory" hashtable is passed straight to the Inventory constructor.
		Inventory loot = new Inventory(JsonUtil.ExtractHashtable(jsonData, "Inventory", null, true));
		return new LootItemReward(weight, loot);
	}
}
