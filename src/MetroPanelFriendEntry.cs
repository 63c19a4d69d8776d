using System;
using UnityEngine;

/// <summary>
/// A friend as a row: their picture, when pictures may be downloaded, and their name, which picks
/// them.
/// </summary>
public class MetroPanelFriendEntry : MetroWidget
{
	public static MetroPanelFriendEntry Create(User user, Action<User> onSelection, bool canDownload)
	{
		MetroPanelFriendEntry entry = new GameObject(typeof(MetroPanelFriendEntry).ToString()).AddComponent<MetroPanelFriendEntry>();
		MetroLayout layout = MetroLayout.Create(Direction.horizontal);
		entry.Add(layout);
		layout.Add(MetroWidgetPlayerPicture.Create(canDownload ? user : null, 2.75f, PictureSize.small)).SetMass(0.3f);
		MetroButton name = MetroButton.Create(user._displayName);
		name.OnButtonClicked += () =>
		{
			onSelection(user);
		};
		layout.Add(name);
		return entry;
	}
}
