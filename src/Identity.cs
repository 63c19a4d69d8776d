using System.Collections;

/// <summary>
/// Who a cloud profile belongs to: its backend credentials and the social ids linked to it.
/// </summary>
public class Identity
{
	public Credentials ValnevexCredentials { get; private set; }
	public string FacebookId { get; private set; }
	public string GoogleId { get; private set; }

	/// <summary>
	/// Always null: this platform has no Game Center.
	/// </summary>
	public string GameCenterId { get; private set; }

	public static Identity FromJsonData(Hashtable data)
	{
		Identity identity = new Identity();
		identity.ValnevexCredentials = Credentials.FromJsonData(data);
		identity.FacebookId = JsonUtil.ExtractString(data, "FacebookId");
		identity.GoogleId = JsonUtil.ExtractString(data, "GoogleId");
		return identity;
	}

	public string Rid()
	{
		return ValnevexCredentials != null ? ValnevexCredentials.Rid : string.Empty;
	}

	/// <summary>
	/// No social id is linked to the profile, so only the device that plays it can reach it.
	/// </summary>
	public bool IsAnonymous()
	{
		return string.IsNullOrEmpty(FacebookId) && string.IsNullOrEmpty(GoogleId) && string.IsNullOrEmpty(GameCenterId);
	}
}
