using System;

public static class GameEvents
{
	public static event Action FriendsInvitedEvent;
	public static event Action<Inventory> InventoryChangedEvent;
	public static event Action<bool> MatchupPushReceivedEvent;
	public static event Action<BikeConfig> BikePurchasedEvent;
	public static event Action<PaintJobConfig> PaintJobPurchasedEvent;

	public static void OnInventoryChanged(Inventory inventory)
	{
		if (InventoryChangedEvent != null)
		{
			InventoryChangedEvent(inventory);
		}
	}

	public static void OnFriendsInvited()
	{
		if (FriendsInvitedEvent != null)
		{
			FriendsInvitedEvent();
		}
	}

	public static void OnBikePurchased(BikeConfig bike)
	{
		if (BikePurchasedEvent != null)
		{
			BikePurchasedEvent(bike);
		}
	}

	public static void OnPaintJobPurchased(PaintJobConfig paintJob)
	{
		if (PaintJobPurchasedEvent != null)
		{
			PaintJobPurchasedEvent(paintJob);
		}
	}

	/// <summary>
	/// A push about the player's matches came; atLaunch when it is what started the game.
	/// </summary>
	public static void OnMatchupPushReceived(bool atLaunch)
	{
		if (MatchupPushReceivedEvent != null)
		{
			MatchupPushReceivedEvent(atLaunch);
		}
	}
}
