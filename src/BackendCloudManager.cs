using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The player's progress in the cloud: saved to the device's profile, and replaced by another
/// profile's when the player switches to it.
/// </summary>
public class BackendCloudManager : AutoSingleton<BackendCloudManager>
{
	/// <summary>
	/// The keys under which the game saves the player's progress; not the device's credentials nor
	/// the saved config tables.
	/// </summary>
	private static List<string> ProgressKeys()
	{
		List<string> keys = new List<string> { "XP", "LootManager", "BikesProfile", "SkinsProfile", "lastSelectedBike", "MissionStamps", "GameStats", "Achievements", "AchievementsRuns", "BestOneMinuteSprint", "BlackMarketOffer", "Invitations", "RateGameCount", "PersistenceManager" };
		foreach (TutorialType type in Enum.GetValues(typeof(TutorialType)))
		{
			keys.Add("tutorialShown_" + type);
		}
		return keys;
	}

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
		Hashtable progress = new Hashtable();
		foreach (string key in ProgressKeys())
		{
			string value = PlayerPrefs.GetString(key, null);
			int number;
			if (value != null)
			{
				progress[key] = int.TryParse(value, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number) ? (object)number : value;
			}
		}
		return progress;
	}

	/// <summary>
	/// A key that the profile has no value for goes back to the game's default.
	/// </summary>
	private static void WriteProgress(Hashtable data)
	{
		foreach (string key in ProgressKeys())
		{
			if (data.ContainsKey(key))
			{
				PlayerPrefs.SetString(key, Convert.ToString(data[key], CultureInfo.InvariantCulture));
			}
			else
			{
				PlayerPrefs.DeleteKey(key);
			}
		}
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
