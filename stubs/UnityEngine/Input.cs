// Engine stand-in: UnityEngine.Input, the keys and touches that the host feeds. A key pressed with
// Press is down for the next frame only; one held with Hold stays held, from the next frame, until
// Release. A touch put with PutTouch is on the screen for the next frame only.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static readonly HashSet<KeyCode> _pressed = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> _holding = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
		private static readonly List<Touch> _touching = new List<Touch>();
		private static Touch[] _touches = new Touch[0];

		public static Touch[] touches
		{
			get { return _touches; }
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return _down.Contains(key);
		}

		public static bool GetKey(KeyCode key)
		{
			return _held.Contains(key) || _down.Contains(key);
		}

		public static void Press(KeyCode key)
		{
			_pressed.Add(key);
		}

		public static void Hold(KeyCode key)
		{
			_holding.Add(key);
			_pressed.Add(key);
		}

		public static void Release(KeyCode key)
		{
			_holding.Remove(key);
		}

		public static void PutTouch(Vector2 position, TouchPhase phase)
		{
			Touch touch = new Touch();
			touch.position = position;
			touch.phase = phase;
			_touching.Add(touch);
		}

		internal static void NextFrame()
		{
			_touches = _touching.ToArray();
			_touching.Clear();
			_down.Clear();
			_down.UnionWith(_pressed);
			_pressed.Clear();
			_held.Clear();
			_held.UnionWith(_holding);
		}

		internal static void Reset()
		{
			_pressed.Clear();
			_down.Clear();
			_holding.Clear();
			_held.Clear();
			_touching.Clear();
			_touches = new Touch[0];
		}
	}
}
