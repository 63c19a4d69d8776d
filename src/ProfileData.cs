using System.Collections;

/// <summary>
/// The game data saved to a cloud profile.
/// </summary>
public class ProfileData
{
	/// <summary>
	/// The player's progress by PlayerPrefs key (such as "XP" or "LootManager"); null when the
	/// profile was never saved.
	/// </summary>
	public Hashtable PrivateData { get; private set; }

	public ProfileData(Hashtable privateData)
	{
		PrivateData = privateData;
	}
}
