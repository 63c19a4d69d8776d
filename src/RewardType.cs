/// <summary>
/// The reward kinds; invalid is -1, so lootItemReward is 0.
/// </summary>
public enum RewardType
{
	invalid = -1,
	lootItemReward
}
