/*
 * Checks reward groups and the loot store against the booted game data. A group is built from a
 * JSON array and gives every reward of a fixed group plus one weighted pick from each random
 * group. Loot amounts pass through the loot manager and survive a Boot.
 */
using System.Collections;
using System.Collections.Generic;
using Xunit;

public class LootTests : GameTest
{
	[Fact]
	public void RewardGroupGivesEveryFixedRewardAndOnePickOfEachRandomGroup()
	{
		Boot();
		// A reward of an unknown type, in either kind of group, gives nothing.
		string json = "[{\"Type\":\"fix\",\"Rewards\":[{\"RewardType\":\"lootItemReward\",\"Inventory\":{\"LootItemID\":\"buck\",\"Amount\":20}},{\"RewardType\":\"gift\"}]},"
			+ "{\"Type\":\"random\",\"Rewards\":[{\"RewardType\":\"lootItemReward\",\"Weight\":0,\"Inventory\":{\"LootItemID\":\"star\",\"Amount\":1}},"
			+ "{\"RewardType\":\"lootItemReward\",\"Weight\":2,\"Inventory\":{\"LootItemID\":\"star\",\"Amount\":300}},{\"RewardType\":\"gift\"}]},"
			+ "{\"Type\":\"random\",\"Rewards\":[{\"RewardType\":\"lootItemReward\",\"Inventory\":{\"LootItemID\":\"buck\",\"Amount\":5}}]},"
			+ "{\"Type\":\"unknown\",\"Rewards\":[]}]";
		// The second group's weight-0 star can never be picked and its unknown reward gives
		// nothing, so its only possible pick is 300 stars; the last group of unknown type adds
		// nothing.
		RewardGroup group = RewardFactory.FromArrayList(json.arrayListFromJson());

		List<Reward> rewards = group.GetRewards();
		Assert.Equal(new[] { "buck - 20", "star - 300", "buck - 5" }, rewards.ConvertAll(r => r.ToString()));

		rewards.ForEach(r => r.Redeem());
		Assert.Equal(300, LootManager.Instance.Get(LootItemFactory.Create("star")).Amount);

		// Written out and read back, the group gives the same rewards, a pick from each random group.
		RewardGroup reloaded = RewardFactory.FromArrayList(group.ToJsonData());
		Assert.Equal(new[] { "buck - 20", "star - 300", "buck - 5" }, reloaded.GetRewards().ConvertAll(r => r.ToString()));
	}

	[Fact]
	public void LootIsAddedSpentOnlyWhenAffordableAndKeptAfterARestart()
	{
		Boot();
		LootItem buck = LootItemFactory.Create("buck");
		LootManager.Instance.Add(new Inventory(buck, 100));

		bool paid = false;
		LootManager.Instance.Expense(new Price(buck, 60), () => paid = true, null, true);
		Assert.True(paid);

		Price missing = null;
		// Only 40 bucks remain, so the failure callback runs with the full price of 60 and the
		// success callback never runs.
		LootManager.Instance.Expense(new Price(buck, 60), () => Assert.Fail("paid without the bucks"), (p, retry, fail) => missing = p, true);
		Assert.Equal(60, missing.Amount);

		// Restarting shows the 100 added minus the 60 paid was kept.
		Boot();
		Assert.Equal(40, LootManager.Instance.Get(LootItemFactory.Create("buck")).Amount);
	}
}
