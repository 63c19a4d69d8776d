using System.Collections.Generic;

/// <summary>
/// The Powerups table: the powerups a run sells, in table order, with their prices.
/// </summary>
public class PowerupsDatabase : BackedDatabase
{
	private List<string> _ids;
	private Dictionary<string, Price> _prices;

	public PowerupsDatabase()
	{}

	public override string GetConfigName()
	{
		return "Powerups";
	}

	protected override void ParseConfig(string config)
	{
		_ids = new List<string>();
		_prices = new Dictionary<string, Price>();
		CSVData data = new CSVData(config, '\t');
		for (int i = 0; i < data.Count; ++i)
		{
			string id = data.GetString(i, "PowerupID");
			_ids.Add(id);
			_prices[id] = Price.FromJsonData(data.GetString(i, "Price").hashtableFromJson());
		}
	}

	public List<string> GetPowerupIDs()
	{
		return _ids;
	}

	public Price GetPrice(string powerupID)
	{
		return _prices[powerupID];
	}
}
