// What the player sees of the menu, as text, and the button they touch.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class MenuScreen
{
	// The page on top of the menu stack: each active widget in tree order, labels with their text,
	// buttons marked.
	public static string Print()
	{
		MetroMenuPage page = AutoSingleton<MetroMenuStack>.Instance.Peek();
		StringBuilder text = new StringBuilder();
		if (page == null)
		{
			text.Append("(no page)\n");
		}
		else
		{
			Print(page.transform, 0, text);
		}
		if (DeviceAlert.Buttons != null)
		{
			text.Append("Alert \"" + DeviceAlert.Title + "\": \"" + DeviceAlert.Message + "\" [" + string.Join("] [", DeviceAlert.Buttons) + "]\n");
		}
		return text.ToString();
	}

	// Clicks the active button whose label shows text (a wrapped label's lines joined by a space),
	// or whose string key is text, else the one
	// whose icon is the sprite text; a button with no icon of its own goes by its widget's icons,
	// as the inventory's "+" does. An open device alert is in front of the page.
	public static bool Click(string text)
	{
		if (DeviceAlert.Buttons != null)
		{
			return DeviceAlert.Press(text);
		}
		MetroMenuPage page = AutoSingleton<MetroMenuStack>.Instance.Peek();
		List<MetroButton> buttons = new List<MetroButton>();
		if (page != null)
		{
			Collect(page, buttons);
		}
		MetroButton button = buttons.Find(b => Labels(b).Exists(l => l.Text.Replace('\n', ' ') == text || l._text == text))
			?? buttons.Find(b => Array.Exists(Icons(b), i => i.SpriteName == text));
		if (button == null)
		{
			return false;
		}
		button.Click();
		return true;
	}

	// A finger put down on the active label that shows text (as for Click), moved by the given
	// pixels and let go, a frame each.
	public static bool Drag(string text, Vector3 by)
	{
		MetroMenuPage page = AutoSingleton<MetroMenuStack>.Instance.Peek();
		MetroLabel label = page == null ? null : Labels(page).Find(l => l.IsActive() && (l.Text.Replace('\n', ' ') == text || l._text == text));
		if (label == null)
		{
			return false;
		}
		CameraGUI camera = PrefabSingleton<CameraGUI>.Instance;
		Vector3 at = (label.transform.position - camera.transform.position) * (Screen.height / camera.ScreenHeight) + new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
		Input.PutTouch(at, TouchPhase.Began);
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		Input.PutTouch(at + by, TouchPhase.Moved);
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		Input.PutTouch(at + by, TouchPhase.Ended);
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		return true;
	}

	// Widgets in the order of the scene's tree; objects that are no widget are passed through.
	private static void Print(Transform transform, int depth, StringBuilder text)
	{
		MetroWidget widget = transform.GetComponent<MetroWidget>();
		if (widget != null)
		{
			Print(widget, depth, text);
			depth++;
		}
		for (int i = 0; i < transform.childCount; i++)
		{
			if (transform.GetChild(i).gameObject.activeSelf)
			{
				Print(transform.GetChild(i), depth, text);
			}
		}
	}

	private static void Print(MetroWidget widget, int depth, StringBuilder text)
	{
		text.Append(' ', 2 * depth);
		text.Append(widget is MetroButton ? "[" + widget.GetType().Name + "]" : widget.GetType().Name);
		if (widget is MetroLabel)
		{
			text.Append(" \"" + ((MetroLabel)widget).Text + "\"");
		}
		if (widget is MetroIcon)
		{
			text.Append(" <" + ((MetroIcon)widget).SpriteName + ">");
		}
		if (widget is MetroWidgetMeterBar)
		{
			// How much of the bar its fill covers, as a player would read it.
			foreach (Transform child in widget.transform)
			{
				if (child.GetComponent<MetroSlice9>() != null)
				{
					text.Append(" " + Mathf.RoundToInt(100f * child.localScale.x / widget.ZoneWidth) + "%");
				}
			}
		}
		text.Append('\n');
	}

	private static void Collect(MetroWidget widget, List<MetroButton> buttons)
	{
		if (widget is MetroButton)
		{
			buttons.Add((MetroButton)widget);
		}
		foreach (MetroWidget child in widget.GetChilds())
		{
			if (child.IsActive())
			{
				Collect(child, buttons);
			}
		}
	}

	private static MetroIcon[] Icons(MetroButton button)
	{
		MetroIcon[] icons = button.GetComponentsInChildren<MetroIcon>();
		return icons.Length > 0 || button.Parent == null ? icons : button.Parent.GetComponentsInChildren<MetroIcon>();
	}

	private static List<MetroLabel> Labels(MetroWidget widget)
	{
		List<MetroLabel> labels = new List<MetroLabel>();
		if (widget is MetroLabel)
		{
			labels.Add((MetroLabel)widget);
		}
		foreach (MetroWidget child in widget.GetChilds())
		{
			labels.AddRange(Labels(child));
		}
		return labels;
	}
}
