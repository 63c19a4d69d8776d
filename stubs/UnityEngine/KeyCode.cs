// Engine stand-in: UnityEngine.KeyCode, the keys the game names.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Return = 13,
		Escape = 27,
		Space = 32,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276
	}
}
