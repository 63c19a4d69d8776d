using UnityEngine;

public static class GameSettings
{
	/// <summary>
	/// Where objects wait, out of sight, until the game uses them.
	/// </summary>
	public static readonly Vector3 OutOfWorldVector = new Vector3(0f, -10000f, 0f);
}
