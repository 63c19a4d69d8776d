// Engine stand-in: UnityEngine.Input, the keys that the host feeds. A key pressed with Press is
// down for the next frame only; one held with Hold stays held, from the next frame, until Release.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static readonly HashSet<KeyCode> _pressed = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> _holding = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();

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

		internal static void NextFrame()
		{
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
		}
	}
}
