using System.Collections.Generic;

/// <summary>
/// A pack the app store sells, as the IAP table describes it.
/// </summary>
public class IAP
{
	private IAPConfig _config;

	public IAP(IAPConfig config)
	{
		_config = config;
	}

	public string ProductID
	{
		get { return _config.ProductID; }
	}

	public string DefaultPrice
	{
		get { return _config.DefaultPrice; }
	}

	public string Icon
	{
		get { return _config.Icon; }
	}

	public int Bonus
	{
		get { return _config.Bonus; }
	}

	public List<Reward> GetRewards()
	{
		return _config.Rewards.GetRewards();
	}

	public string LootItemID
	{
		get { return _config.LootItemID; }
	}
}
