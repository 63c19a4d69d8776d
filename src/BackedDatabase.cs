using System.Text;
using UnityEngine;

/// <summary>
/// Loads its config on construction, first from the PlayerPrefs cache and then from the bundled
/// resource of the same name.
/// </summary>
public abstract class BackedDatabase
{
	public abstract string GetConfigName();
	protected abstract void ParseConfig(string config);

	public BackedDatabase()
	{
		bool gotValidDB = false;

		// Registers before parsing, so Database knows this instance even when no config loads.
		AutoSingleton<Database>.Instance.RegisterDatabase(GetConfigName(), this);

		string configContent = PlayerPrefs.GetString(GetConfigName(), string.Empty);
		System.Collections.Hashtable cachedConfigJson = MiniJsonExtensions.hashtableFromJson(configContent);

		DatabaseContent cachedConfig = DatabaseContent.FromJsonData(cachedConfigJson);
		// A cache entry that fails the version or hash check falls through to the bundled copy.
		bool validCachedDB = TryParseDB(cachedConfig);

		if(validCachedDB)
		{
			gotValidDB = true;
		}

		if(!gotValidDB)
		{
			// The non-debug on-disk configuration should be up to date and valid.
			// Otherwise the app should not ship with an invalid on-disk config.
			TextAsset onDiskConfig = Resources.Load(GetConfigName()) as TextAsset;
			if(onDiskConfig != null)
			{
				byte[] onDiskBytes = onDiskConfig.bytes;
				UTF8Encoding utf8 = new UTF8Encoding();
				configContent = utf8.GetString(onDiskBytes);

				System.Collections.Hashtable onDiskConfigJson = MiniJsonExtensions.hashtableFromJson(configContent);

				DatabaseContent onDiskDB = DatabaseContent.FromJsonData(onDiskConfigJson);
				bool validOnDiskDB = TryParseDB(onDiskDB);
				if(!validOnDiskDB)
				{
					Debug.LogWarning("*** CURRENT DISK CONFIG IS NOT VALID ***");
				}

				if(validOnDiskDB)
				{
					gotValidDB = true;
				}
			}
		}

		if(!gotValidDB)
		{
			Debug.LogWarning("Could not parse config " + GetConfigName() + " from cache or disk");
		}
	}

	/// <summary>
	/// Content is parsed only after the version and hash pass, and any exception from ParseConfig
	/// counts as failure: it is logged, and the config parsed before stays.
	/// </summary>
	private bool TryParseDB(DatabaseContent dbContent)
	{
		if(dbContent == null || !dbContent.IsValid())
		{
			return false;
		}

		try
		{
			ParseConfig(dbContent.Content);
		}
		catch(System.Exception e)
		{
			Debug.LogWarning("Config " + GetConfigName() + " failed to parse: " + e.Message);
			return false;
		}

		return true;
	}

	public void Load(DatabaseContent databaseContent)
	{
		bool validLoadDB = TryParseDB(databaseContent);
		if(validLoadDB)
		{
			// Only content that parsed is written to the cache, so the next start loads it first.
			PlayerPrefs.SetString(GetConfigName(), MiniJsonExtensions.toJson(databaseContent.ToJsonData()));
		}
	}
}
