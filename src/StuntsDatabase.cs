/// <summary>
/// The Stunts table, kept as parsed; the code that reads it adds its look-ups here.
/// </summary>
public class StuntsDatabase : BackedDatabase
{
	private CSVData _data;

	public StuntsDatabase()
	{}

	public override string GetConfigName()
	{
		return "Stunts";
	}

	protected override void ParseConfig(string config)
	{
		_data = new CSVData(config, '\t');
	}
}
