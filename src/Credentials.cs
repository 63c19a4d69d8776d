using System.Collections;

/// <summary>
/// A cloud profile's keys on the backend: the private Rid that logs a device in to it and the
/// PublicId that the player may show. Both are empty when the device has no profile.
/// </summary>
public class Credentials
{
	public string Rid { get; private set; }
	public string PublicId { get; private set; }

	public Credentials(string rid, string publicId)
	{
		Rid = rid ?? string.Empty;
		PublicId = publicId ?? string.Empty;
	}

	public static Credentials FromJsonData(Hashtable data)
	{
		return new Credentials(JsonUtil.ExtractString(data, "Rid"), JsonUtil.ExtractString(data, "PublicId"));
	}

	public Hashtable ToJsonData()
	{
		Hashtable data = new Hashtable();
		data["Rid"] = Rid;
		data["PublicId"] = PublicId;
		return data;
	}
}
