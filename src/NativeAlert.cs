using System;

/// <summary>
/// The device's alert dialog as the game opens it: the texts are string keys, shown localized,
/// and a pressed button comes back as its localized caption.
/// </summary>
public static class NativeAlert
{
	public static event Action<string> AlertButtonClickedEvent;
	public static event Action AlertCancelledEvent;

	public static void Show(string title, string message, params string[] buttons)
	{
		DeviceAlert.Show(title.Localize(), message.Localize(), Array.ConvertAll(buttons, b => b.Localize()), OnAnswer);
	}

	private static void OnAnswer(string button)
	{
		if (button == null)
		{
			if (AlertCancelledEvent != null)
			{
				AlertCancelledEvent();
			}
		}
		else if (AlertButtonClickedEvent != null)
		{
			AlertButtonClickedEvent(button);
		}
	}
}
