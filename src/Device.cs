using UnityEngine;

/// <summary>
/// What the game needs to know of the device it runs on.
/// </summary>
public static class Device
{
	/// <summary>
	/// Physics steps a second.
	/// </summary>
	public static int GetFixedUpdateRate()
	{
		return Mathf.RoundToInt(1f / Time.fixedDeltaTime);
	}

	/// <summary>
	/// Tablets have squarer screens than phones (4:3 against 3:2 and longer).
	/// </summary>
	public static bool IsTablet()
	{
		return (float)Screen.width / Screen.height < 1.45f;
	}

	/// <summary>
	/// Always true: the backend runs in the game's own process.
	/// </summary>
	public static bool CheckInternetConnection()
	{
		return true;
	}
}
