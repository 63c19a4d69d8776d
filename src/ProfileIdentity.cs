using System.Collections;

/// <summary>
/// A cloud profile linked to the player: who it belongs to and what it holds. A struct, so a
/// search of a list that finds nothing gives one whose Identity is null.
/// </summary>
public struct ProfileIdentity
{
	public Identity Identity;
	public ProfileData ProfileData;

	public static ProfileIdentity FromJsonData(Hashtable data)
	{
		ProfileIdentity profile = new ProfileIdentity();
		profile.Identity = Identity.FromJsonData(data);
		profile.ProfileData = new ProfileData(JsonUtil.ExtractHashtable(data, "Data"));
		return profile;
	}
}
