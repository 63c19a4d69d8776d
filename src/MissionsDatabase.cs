/*
 * Parses the tab-separated Missions table into MissionConfig entries keyed by MissionID. Each
 * entry carries its description, a free-form Data string, its type, the minimum license, an
 * objective and a priority. Unknown type or license text falls back to the Invalid members rather
 * than dropping the row.
 */
using System;
using System.Collections.Generic;
		
public struct MissionConfig
{
	/// <summary>
	/// This sentinel sets its text fields to empty and its enums to Invalid. Objective and Priority
	/// stay 0.
	/// </summary>
	public static MissionConfig Invalid = new MissionConfig
	{ 
		MissionID = string.Empty,
		Description = string.Empty, 
		Data = string.Empty, 
		Type = Mission.Type.Invalid,
		MinLicense = LicenseID.Invalid,
	};
	
	public string MissionID;
	public string Description;
	public string Data;
	public Mission.Type Type;
	public LicenseID MinLicense;
	public int Objective;
	public int Priority;
}

public class MissionsDatabase : BackedDatabase
{
	private Dictionary<string, MissionConfig> _missions;
	
	public MissionsDatabase()
	{}

	public override string GetConfigName()
	{
		return "Missions";
	}

	protected override void ParseConfig(string config)
	{
		var missions = new Dictionary<string, MissionConfig>();

		var database = new CSVData(config, '\t');
		for (var i = 0; i < database.Count; ++i)
		{
			var key = database.GetString(i, "MissionID");
			if (key == string.Empty)
			{
				continue;
			}
			
			var mission = new MissionConfig();
			mission.MissionID = key;
			mission.Description = database.GetString(i, "Description");
			mission.Data = database.GetString(i, "Data");
			// A row with an unrecognised Type is still stored, with Type set to Invalid.
			mission.Type = EnumUtil.Parse<Mission.Type>(database.GetString(i, "Type"), Mission.Type.Invalid);
			// The column header contains a space, so it must read exactly "Minimum License" in the
			// table.
			mission.MinLicense = EnumUtil.Parse<LicenseID>(database.GetString(i, "Minimum License"), LicenseID.Invalid);
			mission.Objective = database.GetInt(i, "Objective");
			mission.Priority = database.GetInt(i, "Priority");
			
			// A repeated MissionID makes Add throw, so _missions keeps its previous table.
			missions.Add(key, mission);
		}

		_missions = missions;
	}

	public Dictionary<string, MissionConfig> GetMissionConfigs()
	{
		return _missions;
	}
}
