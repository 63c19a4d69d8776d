/*
 * Parses a tab-separated table into action-props configs keyed by ID, one row per config, where
 * the Prefabs column holds a JSON array of strings. The built dictionary replaces the stored one
 * only after every row has parsed, and GetActionPropsConfigs hands out that same dictionary.
 */
using System.Collections.Generic;

public struct ActionPropsConfig
{
	public static ActionPropsConfig Invalid = new ActionPropsConfig { ActionPropsID = string.Empty, MinDistance = -1f, MaxDistance = -1f };

	public string				ActionPropsID;
	public List<string>			Prefabs;

	public int					Frequency;
	public float				MinDistance;
	public float				MaxDistance;
}

public class ActionPropsDatabase : BackedDatabase
{
	private Dictionary<string, ActionPropsConfig> _actionPropsSequences;

	public ActionPropsDatabase()
	{
	}

	public override string GetConfigName()
	{
		return "ActionProps";
	}

	protected override void ParseConfig(string config)
	{
		Dictionary<string, ActionPropsConfig> actionPropsSequences = new Dictionary<string, ActionPropsConfig>();
		CSVData data = new CSVData(config, '\t');
		for (int i = 0; i < data.Count; ++i)
		{
			string actionPropsID = data.GetString(i, "ActionPropsID");
			System.Collections.ArrayList prefabs = MiniJsonExtensions.arrayListFromJson(data.GetString(i, "Prefabs"));
			if(actionPropsID != string.Empty)
			{
				ActionPropsConfig actionPropsConfig = new ActionPropsConfig()
				{
					ActionPropsID = actionPropsID,
					Prefabs = new List<string>((string[])prefabs.ToArray(typeof(string))),
					
					Frequency = data.GetInt(i, "Frequency"),
					MinDistance = data.GetFloat(i, "MinDistance"),
					MaxDistance = data.GetFloat(i, "MaxDistance")
				};
				
				// Dictionary.Add throws on a repeated ID, which aborts the whole parse.
				actionPropsSequences.Add(actionPropsID, actionPropsConfig);
			}
		}

		// Assigned last, so an exception on any row leaves the previously parsed configs in place.
		_actionPropsSequences = actionPropsSequences;
	}
	
	public Dictionary<string, ActionPropsConfig> GetActionPropsConfigs()
	{
		return _actionPropsSequences;
	}
}
