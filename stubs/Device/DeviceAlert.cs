// Stand-in for the device's native alert dialog. The open alert's texts can be read, and one of
// its buttons pressed (or the alert cancelled, as the back key does), which closes it and answers
// with the pressed button's text, or null when cancelled.
using System;

public static class DeviceAlert
{
	private static Action<string> _onAnswer;

	public static string Title { get; private set; }
	public static string Message { get; private set; }

	// Null while no alert is open.
	public static string[] Buttons { get; private set; }

	public static void Show(string title, string message, string[] buttons, Action<string> onAnswer)
	{
		Title = title;
		Message = message;
		Buttons = buttons;
		_onAnswer = onAnswer;
	}

	// False when no open alert has that button.
	public static bool Press(string buttonText)
	{
		if (Buttons == null || Array.IndexOf(Buttons, buttonText) < 0)
		{
			return false;
		}
		Close(buttonText);
		return true;
	}

	public static void Cancel()
	{
		if (Buttons != null)
		{
			Close(null);
		}
	}

	private static void Close(string answer)
	{
		Action<string> onAnswer = _onAnswer;
		Title = null;
		Message = null;
		Buttons = null;
		_onAnswer = null;
		onAnswer(answer);
	}
}
