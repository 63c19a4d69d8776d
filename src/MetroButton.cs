using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A widget that does something when clicked. A special key clicks it too, while its page is the
/// one on top of the menu stack.
/// </summary>
public class MetroButton : MetroWidget
{
	public event Action OnButtonClicked;

	private List<KeyCode> _specialKeys = new List<KeyCode>();

	public MetroLabel Label { get; set; }

	public bool IsKeyNavigatorAccessible { get; set; }

	/// <summary>
	/// The button that key navigation starts on.
	/// </summary>
	public bool IsDefaultNavigatorKey { get; set; }

	public static MetroButton Create()
	{
		return new GameObject(typeof(MetroButton).ToString()).AddComponent<MetroButton>();
	}

	public static MetroButton Create(string text, Font font = null)
	{
		MetroButton button = Create();
		button.Label = MetroLabel.Create(text, font);
		button.Add(button.Label);
		return button;
	}

	protected override void OnAwake()
	{
		IsKeyNavigatorAccessible = true;
		base.OnAwake();
	}

	private void OnEnable()
	{
		SystemEvents.KeyPressedEvent += OnKeyPressed;
	}

	private void OnDisable()
	{
		SystemEvents.KeyPressedEvent -= OnKeyPressed;
	}

	public void AddSpecialKey(KeyCode key)
	{
		_specialKeys.Add(key);
		AutoSingleton<InputManager>.Instance.RegisterKeyToWatch(key);
	}

	/// <summary>
	/// What a touch released on the button does.
	/// </summary>
	public virtual void Click(bool playSound = true)
	{
		if (playSound)
		{
			PrefabSingleton<GameSoundManager>.Instance.PlayButtonSound();
		}
		if (OnButtonClicked != null)
		{
			OnButtonClicked();
		}
	}

	private void OnKeyPressed(KeyCode key)
	{
		if (key != KeyCode.None && _specialKeys.Contains(key) && IsActive() && GetPage() == AutoSingleton<MetroMenuStack>.Instance.Peek())
		{
			Click();
		}
	}

	private MetroMenuPage GetPage()
	{
		MetroWidget widget = this;
		while (widget != null && !(widget is MetroMenuPage))
		{
			widget = widget.Parent;
		}
		return widget as MetroMenuPage;
	}
}
