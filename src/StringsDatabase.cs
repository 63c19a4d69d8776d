using System.Collections.Generic;

public class StringsDatabase : BackedDatabase
{
	private Dictionary<string, string> _strings;

	public StringsDatabase()
	{}

	public override string GetConfigName()
	{
		return "Strings";
	}

	protected override void ParseConfig(string config)
	{
		_strings = new Dictionary<string, string>();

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
		}
	}

	public string GetString(string key)
	{
		string text;
		if (_strings != null && _strings.TryGetValue(key, out text))
		{
			return text;
		}

		return key;
	}
}
