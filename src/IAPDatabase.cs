/*
 * Builds a list of IAPConfig, one per row of the tab-separated IAP table, in table order. No row
 * is skipped, even one with an empty ProductID.
 */
using System.Collections.Generic;

public class IAPDatabase : BackedDatabase
{
	private List<IAPConfig> _iapConfigs;
	
	public IAPDatabase()
	{}

	public override string GetConfigName()
	{
		return "IAP";
	}

	protected override void ParseConfig(string config)
	{
		// The list is replaced before parsing starts. If a row throws, GetConfigs returns the
		// partial list.
		_iapConfigs = new List<IAPConfig>();

		var database = new CSVData(config, '\t');
		for (var i = 0; i < database.Count; ++i)
		{
			var iapConfig = new IAPConfig();
			
			iapConfig.ProductID = database.GetString(i, "ProductID");
			iapConfig.Description = database.GetString(i, "Description");
			iapConfig.DefaultPrice = database.GetString(i, "DefaultPrice");
			iapConfig.LootItemID = database.GetString(i, "LootItemID");
			iapConfig.Icon = database.GetString(i, "Icon");
			// The Reward cell is a JSON array, and RewardFactory turns it into rewards.
			iapConfig.Rewards = RewardFactory.FromArrayList(MiniJsonExtensions.arrayListFromJson(database.GetString(i, "Reward")));
			iapConfig.Bonus = database.GetInt(i, "Bonus");
			// Only a value of exactly 1 marks the product consumable. A 0 or a 2 both give false.
			iapConfig.IsConsumable = database.GetInt(i, "Consumable") == 1;
			iapConfig.CashValue = database.GetFloat(i, "CashValue");

			_iapConfigs.Add(iapConfig);
		}
	}

	public List<IAPConfig> GetConfigs()
	{
		return _iapConfigs;
	}
}
