/*
 * Wraps one config's text with its ID, game version and a hash of version plus content, and
 * converts it to and from a JSON hashtable. The public constructor computes the hash, while the
 * private one, used by FromJsonData, keeps the stored hash so IsValid can detect content or
 * version that no longer matches it.
 */
using System;
using System.Text;

public class DatabaseContent
{
	private string _version;
	private string _hash;

	public string ConfigId { get; private set; }
	public string Content { get; private set; }

	public DatabaseContent(string configId, string version, string content)
	{
		this.ConfigId = configId;
		this._version = version;
		this.Content = content;
		this._hash = ComputeHash(version, content);
	}
	
	private DatabaseContent(string configId, string version, string content, string hash)
	{
		this.ConfigId = configId;
		this._version = version;
		this.Content = content;
		this._hash = hash;
	}

	public bool IsValid()
	{
		// Content from any other game version is rejected even if the hash matches.
		bool versionOK = _version == GameVersion.VERSION;
		string computedHash = ComputeHash(_version, Content);
		bool hashOK = computedHash == _hash;

		if(!versionOK || !hashOK)
		{
			UnityEngine.Debug.Log("*** REPORTING INVALID CONFIG: versionOK: " + versionOK + ", hashOK: " + hashOK);
			if(!hashOK)
			{
				UnityEngine.Debug.Log("Got hash: " + _hash + ", want hash: " + computedHash);
			}
		}
			
		return versionOK && hashOK;
	}

	/// <summary>
	/// Version and content are hashed as one concatenated string.
	/// </summary>
	private string ComputeHash(string version, string content)
	{
		StringBuilder builder = new StringBuilder();
		builder.Append(version);
		builder.Append(content);
		return Security.ComputeHash(builder.ToString());
	}

	public System.Collections.Hashtable ToJsonData()
	{
		System.Collections.Hashtable result = new System.Collections.Hashtable();
		result["ConfigId"] = ConfigId;
		result["Version"] = _version;
		result["Content"] = Content;
		result["Hash"] = _hash;
		return result;
	}

	public static DatabaseContent FromJsonData(System.Collections.Hashtable data)
	{
		if(data == null)
		{
			return null;
		}

		try
		{
			// A failed cast with as yields null rather than throwing, and Hashtable returns null
			// for a missing key, so absent or non-string entries become null fields.
			string configId = data["ConfigId"] as string;
			string version = data["Version"] as string;
			string content = data["Content"] as string;
			string hash = data["Hash"] as string;
			return new DatabaseContent(configId, version, content, hash);
		}
		catch(Exception)
		{
			UnityEngine.Debug.LogWarning("Error while converting DatabaseContent from JSON");
			return null;
		}
	}
}
