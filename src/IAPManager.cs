using System.Collections.Generic;

/// <summary>
/// Sells the IAP table's packs through the app store. A pack's rewards are given only for a
/// purchase that the store confirms.
/// </summary>
public class IAPManager : AutoSingleton<IAPManager>
{
	private const string StarDoublerProductID = "stardoubler";

	public List<IAP> GetPurchases(string lootItemID)
	{
		List<IAP> purchases = new List<IAP>();
		foreach (IAPConfig config in Database.IAPDB.GetConfigs())
		{
			if (config.LootItemID == lootItemID)
			{
				purchases.Add(new IAP(config));
			}
		}
		return purchases;
	}

	public void Buy(IAP iap)
	{
		AppStore.Purchase(iap.ProductID, delegate(bool paid)
		{
			if (paid)
			{
				iap.GetRewards().ForEach(r => r.Redeem());
				SystemEvents.OnPurchaseSuccessful(iap);
			}
		});
	}

	/// <summary>
	/// The IAP table's star doubler, or null when the table does not sell it.
	/// </summary>
	public IAP GetStarDoublerUpgrade()
	{
		IAPConfig config = Database.IAPDB.GetConfigs().Find(c => c.ProductID == StarDoublerProductID);
		return config.ProductID == null ? null : new IAP(config);
	}

	/// <summary>
	/// On sale until the player owns it.
	/// </summary>
	public bool IsStarDoublerUpgradeAvailable()
	{
		IAP upgrade = GetStarDoublerUpgrade();
		return upgrade != null && AutoSingleton<LootManager>.Instance.Get(LootItemFactory.Create(upgrade.LootItemID)).Amount == 0;
	}

	public void BuyStarDoublerUpgrade()
	{
		Buy(GetStarDoublerUpgrade());
	}
}
