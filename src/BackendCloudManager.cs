using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The player's progress (all of PlayerPrefs) in the cloud: saved to the device's profile, and
/// replaced by another profile's when the player switches to it.
/// </summary>
public class BackendCloudManager : AutoSingleton<BackendCloudManager>
{
	public string PublicID
	{
		get { return AutoSingleton<BackendCredentialsManager>.Instance.GetCurrentCredentials().PublicId; }
	}

	public void Save()
	{
		if (!GameCloud.CanUseCloud())
		{
			return;
		}
		Hashtable request = AutoSingleton<BackendManager>.Instance.PlayerRequest();
		request["Data"] = ReadProgress();
		LogError(BackendServer.Instance.SaveProfile(request.toJson()).hashtableFromJson());
	}

	/// <summary>
	/// The progress of the profile left is saved first. The ignored profiles, the ones not chosen,
	/// stay as they are.
	/// </summary>
	public void SwitchIdentity(Identity identity, List<ProfileIdentity> ignoredProfiles)
	{
		Save();
		Hashtable request = AutoSingleton<BackendManager>.Instance.PlayerRequest();
		request["To"] = identity.Rid();
		Hashtable answer = BackendServer.Instance.SwitchProfile(request.toJson()).hashtableFromJson();
		if (LogError(answer))
		{
			return;
		}

		WriteProgress(JsonUtil.ExtractHashtable(answer, "Data", new Hashtable()));
		AutoSingleton<BackendCredentialsManager>.Instance.SetCurrentCredentials(Credentials.FromJsonData(answer));
		BackendCloudEvents.OnGameLoadedFromCloud();
		BackendCloudEvents.OnCloudMultipleIdentitiesResolved(identity.Rid());
		AutoSingleton<BackendCloudProfileIdentityManager>.Instance.RetrieveCurrentProfileIdentities(true);
	}

	/// <summary>
	/// Whole numbers go as numbers, as the readers of a cloud profile take XP as one.
	/// </summary>
	private static Hashtable ReadProgress()
	{
		Hashtable progress = PlayerPrefs.GetAllJson().hashtableFromJson();
		foreach (object key in new ArrayList(progress.Keys))
		{
			int number;
			if (int.TryParse((string)progress[key], NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number))
			{
				progress[key] = number;
			}
		}
		return progress;
	}

	private static void WriteProgress(Hashtable data)
	{
		Hashtable progress = new Hashtable();
		foreach (DictionaryEntry entry in data)
		{
			progress[entry.Key] = Convert.ToString(entry.Value, CultureInfo.InvariantCulture);
		}
		PlayerPrefs.SetAllJson(progress.toJson());
	}

	private static bool LogError(Hashtable answer)
	{
		string error = JsonUtil.ExtractString(answer, "Error");
		if (error != null)
		{
			Debug.LogWarning("BackendCloudManager: " + error);
		}
		return error != null;
	}
}
