// Engine stand-in: UnityEngine.Input, the keys that the host feeds. A key pressed with Press is
// down for the next frame only.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static readonly HashSet<KeyCode> _pressed = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return _down.Contains(key);
		}

		public static void Press(KeyCode key)
		{
			_pressed.Add(key);
		}

		internal static void NextFrame()
		{
			_down.Clear();
			_down.UnionWith(_pressed);
			_pressed.Clear();
		}
	}
}
