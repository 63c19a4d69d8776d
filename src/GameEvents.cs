using System;

public static class GameEvents
{
	public static event Action FriendsInvitedEvent;
	public static event Action<Inventory> InventoryChangedEvent;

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
}
