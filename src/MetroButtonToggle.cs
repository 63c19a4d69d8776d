using System;
using UnityEngine;

/// <summary>
/// A button with an on and an off state. Its content is what the toggle function gives for the
/// state; a click flips the state before the click event.
/// </summary>
public class MetroButtonToggle : MetroButton
{
	private bool _on;
	private Func<bool, MetroWidget> _onToggle;
	private MetroWidget _content;
	private MetroStyle _styleOn;
	private MetroStyle _styleOff;

	/// <summary>
	/// With styles, the button wears styleOn or styleOff as its state says.
	/// </summary>
	public static MetroButtonToggle Create(bool on, Func<bool, MetroWidget> onToggle, MetroStyle styleOn = null, MetroStyle styleOff = null)
	{
		MetroButtonToggle button = new GameObject(typeof(MetroButtonToggle).ToString()).AddComponent<MetroButtonToggle>();
		button._onToggle = onToggle;
		button._styleOn = styleOn;
		button._styleOff = styleOff;
		button.Toggle(on);
		return button;
	}

	public bool State()
	{
		return _on;
	}

	public void Toggle(bool on)
	{
		_on = on;
		MetroStyle style = on ? _styleOn : _styleOff;
		if (style != null)
		{
			SetStyle(style);
		}
		MetroWidget content = _onToggle(on);
		if (_content == null)
		{
			Add(content);
		}
		else
		{
			Replace(_content, content).Destroy();
		}
		_content = content;
		Reflow();
	}

	public override void Click(bool playSound = true)
	{
		Toggle(!_on);
		base.Click(playSound);
	}
}
