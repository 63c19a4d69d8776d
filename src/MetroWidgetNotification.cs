using UnityEngine;

/// <summary>
/// A message in a frame: an icon and a text, and what a subclass adds in AddCustomComponent. In a
/// layout it fills its slot; MetroWidgetNotificationManager shows it at the top of the screen,
/// Width and Height being its share of the screen.
/// </summary>
public class MetroWidgetNotification : MetroWidget
{
	public float Width { get; private set; }
	public float Height { get; private set; }

	public static MetroWidgetNotification Create(string text, string icon, float iconScale)
	{
		MetroWidgetNotification notification = new GameObject(typeof(MetroWidgetNotification).ToString()).AddComponent<MetroWidgetNotification>();
		notification.Setup(0.6f, 0.1f, text, icon, iconScale, MetroAlign.Center);
		return notification;
	}

	protected void Setup(float width, float height, string text, string icon, float iconScale, MetroAlign textAlignment)
	{
		Width = width;
		Height = height;
		AddSlice9Background(MetroSkin.Slice9MenuFrame, MetroSlice9.Slice9Content.full);
		SetPadding(0.5f, 0.25f);
		MetroLayout row = MetroLayout.Create(Direction.horizontal);
		if (icon != null)
		{
			row.Add(MetroIcon.Create(icon, iconScale).SetMass(0.25f));
		}
		row.Add(MetroLabel.Create(text).SetAlignment(textAlignment));
		AddChild(row);
		AddCustomComponent();
	}

	/// <summary>
	/// Adds what a kind of notification shows besides its icon and text.
	/// </summary>
	protected virtual void AddCustomComponent()
	{
	}

	/// <summary>
	/// The child covers the whole notification, over what is there.
	/// </summary>
	protected void AddChild(MetroWidget child)
	{
		Add(child);
	}
}
