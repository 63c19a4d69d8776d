using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Watches the keys it is asked to and raises SystemEvents.KeyPressedEvent when one goes down, and
/// hands each touch of the frame to the page on top as a Finger.
/// </summary>
public class InputManager : AutoSingleton<InputManager>
{
	private List<KeyCode> _watchedKeys = new List<KeyCode>();

	public void RegisterKeyToWatch(KeyCode key)
	{
		if (!_watchedKeys.Contains(key))
		{
			_watchedKeys.Add(key);
		}
	}

	private void Update()
	{
		foreach (KeyCode key in _watchedKeys.ToArray())
		{
			if (Input.GetKeyDown(key))
			{
				SystemEvents.OnKeyPressedEvent(key);
			}
		}
		foreach (Touch touch in Input.touches)
		{
			MetroMenuPage page = AutoSingleton<MetroMenuStack>.Instance.Peek();
			if (page != null)
			{
				page.OnFinger(new Finger { Touch = new FakeTouch { position = touch.position, phase = touch.phase } });
			}
		}
	}
}
