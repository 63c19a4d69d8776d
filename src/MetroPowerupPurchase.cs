using UnityEngine;

/// <summary>
/// The run's powerups for sale, a button each: bought, it takes effect at once and its button
/// goes. A powerup the player can't afford opens the store, which pauses the run while it is up.
/// </summary>
public class MetroPowerupPurchase : MetroLayout
{
	public static MetroPowerupPurchase Create(BikeController bike)
	{
		MetroPowerupPurchase purchase = new GameObject(typeof(MetroPowerupPurchase).ToString()).AddComponent<MetroPowerupPurchase>();
		purchase._direction = Direction.horizontal;
		foreach (string id in Database.PowerupsDB.GetPowerupIDs())
		{
			if (!AutoSingleton<PowerupManager>.Instance.IsBought(id))
			{
				purchase.AddPowerup(id, bike);
			}
		}
		return purchase;
	}

	private void AddPowerup(string powerupID, BikeController bike)
	{
		Price price = Database.PowerupsDB.GetPrice(powerupID);
		MetroButton button = MetroButton.Create(powerupID);
		button.Add(MetroWidgetPrice.Create(price));
		button.OnButtonClicked += () => AutoSingleton<LootManager>.Instance.Expense(price, () =>
		{
			AutoSingleton<PowerupManager>.Instance.Activate(powerupID, bike);
			Remove(button).Destroy();
			Reflow();
		}, (p, retry, giveUp) => MetroSkin.HandleCantAfford(p, retry, giveUp, true), true);
		Add(button);
	}
}
