using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The cloud profiles linked to the player: the device's own and those that the player's
/// signed-in ids are linked to.
/// </summary>
public class BackendCloudProfileIdentityManager : AutoSingleton<BackendCloudProfileIdentityManager>
{
	public static event Action<List<ProfileIdentity>> ProfileIdentityRetrieveEvent;
	public static event Action<List<ProfileIdentity>> ProfileIdentityRetrieveErrorEvent;
	public static event Action TransferLinksCompletedEvent;
	public static event Action<string> TransferLinksErrorEvent;

	private string _retrievedRequest;

	public List<ProfileIdentity> ProfileIdentities { get; private set; }

	protected override void OnAwake()
	{
		ProfileIdentities = new List<ProfileIdentity>();
		base.OnAwake();
	}

	/// <summary>
	/// Tells whether a fetch started. Its answer comes on the next frame, as the backend's
	/// would, through ProfileIdentityRetrieveEvent or, with the old list, the error event.
	/// Unforced, the list is fetched only when the device's profile or the signed-in ids changed
	/// since the last fetch.
	/// </summary>
	public bool RetrieveCurrentProfileIdentities(bool forceRetrieve)
	{
		string request = AutoSingleton<BackendManager>.Instance.PlayerRequest().toJson();
		if (!forceRetrieve && request == _retrievedRequest)
		{
			return false;
		}
		StartCoroutine(Retrieve(request));
		return true;
	}

	/// <summary>
	/// The links of the player's signed-in ids that the profile rid holds move to the device's
	/// profile.
	/// </summary>
	public void TransferLinks(string rid)
	{
		Hashtable request = AutoSingleton<BackendManager>.Instance.PlayerRequest();
		request["From"] = rid;
		string error = JsonUtil.ExtractString(BackendServer.Instance.TransferLinks(request.toJson()).hashtableFromJson(), "Error");
		if (error != null)
		{
			if (TransferLinksErrorEvent != null)
			{
				TransferLinksErrorEvent(error);
			}
		}
		else if (TransferLinksCompletedEvent != null)
		{
			TransferLinksCompletedEvent();
		}
	}

	private IEnumerator Retrieve(string request)
	{
		yield return null;
		ArrayList profiles = JsonUtil.ExtractArrayList(BackendServer.Instance.GetLinkedProfiles(request).hashtableFromJson(), "Profiles");
		if (profiles == null)
		{
			_retrievedRequest = null;
			if (ProfileIdentityRetrieveErrorEvent != null)
			{
				ProfileIdentityRetrieveErrorEvent(ProfileIdentities);
			}
			yield break;
		}

		ProfileIdentities = new List<ProfileIdentity>();
		foreach (Hashtable profile in profiles)
		{
			ProfileIdentities.Add(ProfileIdentity.FromJsonData(profile));
		}
		_retrievedRequest = request;
		if (ProfileIdentityRetrieveEvent != null)
		{
			ProfileIdentityRetrieveEvent(ProfileIdentities);
		}
	}
}
