/*
 * Two notification variants. Each Create builds a GameObject at the origin, adds the component and
 * passes fixed size, text, icon and alignment values to the inherited Setup. AddCustomComponent
 * supplies the extra child that sets each variant apart.
 */
using UnityEngine;

public class MetroWidgetNotificationMission : MetroWidgetNotification
{
	public static MetroWidgetNotificationMission Create(string text, string icon)
	{
		GameObject go = new GameObject(typeof(MetroWidgetNotificationMission).ToString());
		go.transform.position = Vector3.zero;

		MetroWidgetNotificationMission notification = go.AddComponent<MetroWidgetNotificationMission>();
		// The message is passed through Wrap(28) before it reaches the base Setup, and the
		// notification is right-aligned.
		notification.Setup(0.55f, 0.1f, text.Wrap(28), icon, 1.5f, MetroAlign.Right);

		return notification;
	}

	protected override void AddCustomComponent()
	{
		// The icon shows whatever bike the single-player game manager instance holds at the time
		// this runs.
		MetroIcon icon = MetroIconBike.Create(AutoSingleton<SinglePlayerGameManager>.Instance.Bike, 1f);
		icon.SetScale(0.5f);
		icon.SetAlignment(MetroAlign.Left);
		AddChild(icon);
	}
}
public class MetroWidgetNotificationMoney  : MetroWidgetNotification
{
	public static MetroWidgetNotificationMoney Create()
	{
		GameObject go = new GameObject(typeof(MetroWidgetNotificationMoney).ToString());
		go.transform.position = Vector3.zero;

		MetroWidgetNotificationMoney notification = go.AddComponent<MetroWidgetNotificationMoney>();
		// Empty text, a null icon and a zero value here leave all visible content to
		// AddCustomComponent.
		notification.Setup(0.45f, 0.075f, string.Empty, null, 0f, MetroAlign.Center);

		return notification;
	}
	
	protected override void AddCustomComponent()
	{
		// The row runs spacer, star counter, spacer, buck counter, spacer, with masses 0.4, 0.5
		// and 0.4 keeping the two counters apart.
		MetroLayout row = MetroLayout.Create(Direction.horizontal);
		row.Add(MetroSpacer.Create(0.4f));
		MetroWidgetInventory stars = MetroWidgetInventory.Create(LootItemFactory.Create("star"), 1f, false, Direction.horizontal);
		stars.SetPadding(0f, 0.25f);
		row.Add(stars);
		row.Add(MetroSpacer.Create(0.5f));
		MetroWidgetInventory bucks = MetroWidgetInventory.Create(LootItemFactory.Create("buck"), 1f, false, Direction.horizontal);
		bucks.SetPadding(0f, 0.25f);
		row.Add(bucks);
		row.Add(MetroSpacer.Create(0.4f));
		// The HUD bar background and zero padding go on the notification itself, before the row is
		// attached as its child.
		AddSlice9Background(MetroSkin.Slice9HudBar, MetroSlice9.Slice9Content.full);
		SetPadding(0f, 0f);
		AddChild(row);
	}
}
