/// <summary>
/// Plain value data for one store product and the rewards it grants.
/// </summary>
public struct IAPConfig
{
	public string ProductID;
	public string Description;
	public string DefaultPrice;
	public string LootItemID;
	public string Icon;
	public RewardGroup Rewards;
	public int Bonus;
	public bool IsConsumable;
	public float CashValue;
}
