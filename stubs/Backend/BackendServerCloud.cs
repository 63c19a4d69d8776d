// Stand-in for the game's backend server: its cloud profiles. Each profile has a private Rid
// (the device's credentials), a PublicId, the social ids linked to it (one profile a social id)
// and the game data last saved to it. A request names the caller's profile (Rid) and the
// player's signed-in ids (FacebookId, GoogleId); an answer that failed is {"Error": text}.
// The profiles are kept in backend/profiles.json in the working folder, read at the server's start
// and written on each change, so that a device keeps its profile and a second one can find it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public partial class BackendServer
{
	private static readonly string[] SocialIdKeys = { "FacebookId", "GoogleId" };

	private const string ProfilesFile = "backend/profiles.json";

	private readonly Dictionary<string, Hashtable> _profiles = ReadProfiles();

	// POST /profile/register: a new profile with no game data, logged in as below.
	public string RegisterProfile(string request)
	{
		Hashtable profile = new Hashtable();
		profile["Rid"] = Guid.NewGuid().ToString("N");
		profile["PublicId"] = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
		_profiles[(string)profile["Rid"]] = profile;

		Hashtable login = request.hashtableFromJson();
		login["Rid"] = profile["Rid"];
		return LoginProfile(login.toJson());
	}

	// POST /profile/login: the caller's profile. Each signed-in id that no profile holds yet is
	// linked to it.
	public string LoginProfile(string request)
	{
		Hashtable data = request.hashtableFromJson();
		Hashtable profile = Find(data, "Rid");
		if (profile == null)
		{
			return Error("unknown profile");
		}
		foreach (string key in SocialIdKeys)
		{
			string id = data[key] as string;
			if (!string.IsNullOrEmpty(id) && HolderOf(key, id) == null)
			{
				profile[key] = id;
			}
		}
		WriteProfiles();
		return profile.toJson();
	}

	// POST /profile/save {"Rid", "Data"}: Data becomes the profile's game data.
	public string SaveProfile(string request)
	{
		Hashtable data = request.hashtableFromJson();
		Hashtable profile = Find(data, "Rid");
		if (profile == null)
		{
			return Error("unknown profile");
		}
		profile["Data"] = data["Data"];
		WriteProfiles();
		return "{}";
	}

	// GET /profile/linked: {"Profiles": [...]}, the caller's profile first, then every other
	// profile linked to one of the signed-in ids.
	public string GetLinkedProfiles(string request)
	{
		Hashtable data = request.hashtableFromJson();
		Hashtable caller = Find(data, "Rid");
		if (caller == null)
		{
			return Error("unknown profile");
		}
		ArrayList profiles = new ArrayList { caller };
		foreach (Hashtable profile in _profiles.Values)
		{
			if (profile != caller && IsLinked(profile, data))
			{
				profiles.Add(profile);
			}
		}
		Hashtable answer = new Hashtable();
		answer["Profiles"] = profiles;
		return answer.toJson();
	}

	// POST /profile/switch {..., "To"}: profile To, with its game data, when one of the
	// signed-in ids is linked to it.
	public string SwitchProfile(string request)
	{
		Hashtable data = request.hashtableFromJson();
		Hashtable target = Find(data, "To");
		if (Find(data, "Rid") == null || target == null || !IsLinked(target, data))
		{
			return Error("no profile of this player");
		}
		return target.toJson();
	}

	// POST /profile/transfer {..., "From"}: the signed-in ids that profile From holds are linked
	// to the caller's profile instead.
	public string TransferLinks(string request)
	{
		Hashtable data = request.hashtableFromJson();
		Hashtable caller = Find(data, "Rid");
		Hashtable from = Find(data, "From");
		if (caller == null || from == null)
		{
			return Error("unknown profile");
		}
		foreach (string key in SocialIdKeys)
		{
			string id = data[key] as string;
			if (!string.IsNullOrEmpty(id) && id == from[key] as string)
			{
				from.Remove(key);
				caller[key] = id;
			}
		}
		WriteProfiles();
		return "{}";
	}

	private static Dictionary<string, Hashtable> ReadProfiles()
	{
		Dictionary<string, Hashtable> profiles = new Dictionary<string, Hashtable>();
		if (File.Exists(ProfilesFile))
		{
			foreach (DictionaryEntry entry in File.ReadAllText(ProfilesFile).hashtableFromJson())
			{
				profiles[(string)entry.Key] = (Hashtable)entry.Value;
			}
		}
		return profiles;
	}

	private void WriteProfiles()
	{
		Directory.CreateDirectory(Path.GetDirectoryName(ProfilesFile));
		File.WriteAllText(ProfilesFile, new Hashtable(_profiles).toJson());
	}

	private Hashtable Find(Hashtable request, string key)
	{
		Hashtable profile;
		string rid = request == null ? null : request[key] as string;
		return rid != null && _profiles.TryGetValue(rid, out profile) ? profile : null;
	}

	private Hashtable HolderOf(string key, string id)
	{
		foreach (Hashtable profile in _profiles.Values)
		{
			if (id == profile[key] as string)
			{
				return profile;
			}
		}
		return null;
	}

	private static bool IsLinked(Hashtable profile, Hashtable request)
	{
		foreach (string key in SocialIdKeys)
		{
			string id = request[key] as string;
			if (!string.IsNullOrEmpty(id) && id == profile[key] as string)
			{
				return true;
			}
		}
		return false;
	}

	private static string Error(string text)
	{
		Hashtable answer = new Hashtable();
		answer["Error"] = text;
		return answer.toJson();
	}
}
