/*
 * Holds fixed rewards and any number of weighted lists. GetRewards returns every fixed reward plus
 * one pick from each weighted list, so its count is the fixed count plus the number of lists.
 * ToJsonData writes the layout that RewardFactory.FromArrayList reads: one "fix" entry for all
 * fixed rewards, then one "random" entry per weighted list.
 */
using System.Collections;
using System.Collections.Generic;

public class RewardGroup
{
	public enum RewardsType
	{
		invalid = -1,
		fix = 0,
		random = 1
	}

	private List<Reward> _fixedRewards;
	private List<WeightedList<Reward>> _randomRewards;

	public RewardGroup()
	{
		_fixedRewards = new List<Reward>();
		_randomRewards = new List<WeightedList<Reward>>();
	}

	public void AddFixRewards(List<Reward> rewards)
	{
		_fixedRewards.AddRange(rewards);
	}

	public void AddWeightedRewards(WeightedList<Reward> rewards)
	{
		_randomRewards.Add(rewards);
	}

	public List<Reward> GetRewards()
	{ 
		List<Reward> result = new List<Reward>();
		result.AddRange(_fixedRewards);

		foreach(WeightedList<Reward> weightedList in _randomRewards)
		{
			// Pick runs on every call, so repeated GetRewards calls may return different rewards.
			result.Add(weightedList.Pick());
		}

		return result;
	}

	public ArrayList ToJsonData()
	{
		ArrayList rewards = new ArrayList();
		// With no fixed rewards, no "fix" entry is written.
		if (_fixedRewards != null && _fixedRewards.Count > 0)
		{
			Hashtable fixedRewards = new Hashtable();
			fixedRewards["Type"] = RewardsType.fix.ToString();
			ArrayList fixes = new ArrayList();

			foreach (Reward reward in _fixedRewards)
			{
				fixes.Add(reward.ToJson());
			}
			fixedRewards["Rewards"] = fixes;
			rewards.Add(fixedRewards);
		}

		// Each random list is its own "random" entry, so each still gives one pick once reloaded.
		if (_randomRewards != null && _randomRewards.Count > 0)
		{
			foreach (WeightedList<Reward> randomList in _randomRewards)
			{
				Hashtable randomRewards = new Hashtable();
				randomRewards["Type"] = RewardsType.random.ToString();

				ArrayList randomRewardList = new ArrayList();
				// Only the rewards are written; each weight goes inside that reward's own JSON as
				// Weight.
				List<WeightedList<Reward>.ListElement<Reward>> list = randomList.GetList();
				foreach(WeightedList<Reward>.ListElement<Reward> item in list)
				{
					randomRewardList.Add(item.obj.ToJson());
				}

				randomRewards["Rewards"] = randomRewardList;
				rewards.Add(randomRewards);
			}
		}

		return rewards;
	}
}
