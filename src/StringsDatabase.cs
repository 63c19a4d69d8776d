using System.Collections.Generic;

public class StringsDatabase : BackedDatabase
{
	private Dictionary<string, string> _strings;
	private Dictionary<string, string> _frenchStrings;

	public StringsDatabase()
	{}

	public override string GetConfigName()
	{
		return "Strings";
	}

	protected override void ParseConfig(string config)
	{
		_strings = new Dictionary<string, string>();
		_frenchStrings = new Dictionary<string, string>();

		var database = new CSVData(config, '\t');
		for (var i = 0; i < database.Count; ++i)
		{
			var key = database.GetString(i, "Key");
			if (key == string.Empty)
			{
				continue;
			}

			// A later row with the same key replaces the earlier one.
			_strings[key] = database.GetString(i, "EN");
			_frenchStrings[key] = database.GetString(i, "FR");
		}
	}

	/// <summary>
	/// The text in the player's language; a key without French text falls back to English.
	/// </summary>
	public string GetString(string key)
	{
		string text;
		if (AutoSingleton<PersistenceManager>.Instance.Language == Language.french && _frenchStrings.TryGetValue(key, out text) && text != string.Empty)
		{
			return text;
		}
		if (_strings != null && _strings.TryGetValue(key, out text))
		{
			return text;
		}

		return key;
	}
}
