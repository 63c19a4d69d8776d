/*
 * Keeps the license table as a list in row order, each entry with its id, stamp count and price.
 * GetConfig scans that list in order and returns the first entry whose id matches, or the Invalid
 * entry.
 */
using System.Collections.Generic;
		
public struct LicenseConfig
{
	public static LicenseConfig Invalid = new LicenseConfig { LicenseID = LicenseID.Invalid };

	public LicenseID LicenseID;
	public int StampsRequired;
	public Price Price;

}

public class LicensesDatabase : BackedDatabase
{
	private List<LicenseConfig> _licenseConfigs;
	
	public LicensesDatabase()
	{
	}

	public override string GetConfigName()
	{
		return "Licenses";
	}

	protected override void ParseConfig(string config)
	{
		// The list is replaced before parsing, so a row that throws leaves a partial list behind.
		_licenseConfigs = new List<LicenseConfig>();

		CSVData database = new CSVData(config, '\t');
		for (int i = 0; i < database.Count; ++i)
		{
			LicenseConfig licenseConfig = new LicenseConfig();
			// An unknown LicenseID text becomes Invalid, but the row is still kept.
			// GetConfig(LicenseID.Invalid) then returns that row instead of the sentinel.
			licenseConfig.LicenseID = EnumUtil.Parse<LicenseID>(database.GetString(i, "LicenseID"), LicenseID.Invalid);
			licenseConfig.StampsRequired = database.GetInt(i, "StampsRequired");
			licenseConfig.Price = Price.FromJsonData(MiniJsonExtensions.hashtableFromJson(database.GetString(i, "Price")));

			_licenseConfigs.Add(licenseConfig);
		}
	}

	public List<LicenseConfig> GetConfigs()
	{
		return _licenseConfigs;
	}

	/// <summary>
	/// This is a linear search, so when two rows share an id, the earlier row wins.
	/// </summary>
	public LicenseConfig GetConfig(LicenseID ID)
	{
		foreach (LicenseConfig licenseConfig in _licenseConfigs)
		{
			if (licenseConfig.LicenseID == ID)
			{
				return licenseConfig;
			}
		}

		return LicenseConfig.Invalid;
	}
}
