/// <summary>
/// One offer row from the Shop sheet, as ShopDatabase builds it.
/// </summary>
public struct ShopConfig
{
	public string LootItemID;
	public string Icon;
	public Price Price;
	public RewardGroup Rewards;
}
