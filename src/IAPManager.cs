using System.Collections.Generic;

/// <summary>
/// Sells the IAP table's packs through the app store. A pack's rewards are given only for a
/// purchase that the store confirms.
/// </summary>
public class IAPManager : AutoSingleton<IAPManager>
{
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
}
