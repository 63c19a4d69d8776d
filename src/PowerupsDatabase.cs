/// <summary>
/// The Powerups table, kept as parsed; the code that reads it adds its look-ups here.
/// </summary>
public class PowerupsDatabase : BackedDatabase
{
	private CSVData _data;

	public PowerupsDatabase()
	{}

	public override string GetConfigName()
	{
		return "Powerups";
	}

	protected override void ParseConfig(string config)
	{
		_data = new CSVData(config, '\t');
	}
}
