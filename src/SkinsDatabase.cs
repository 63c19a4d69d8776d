/// <summary>
/// The Skins table, kept as parsed; the code that reads it adds its look-ups here.
/// </summary>
public class SkinsDatabase : BackedDatabase
{
	private CSVData _data;

	public SkinsDatabase()
	{}

	public override string GetConfigName()
	{
		return "Skins";
	}

	protected override void ParseConfig(string config)
	{
		_data = new CSVData(config, '\t');
	}
}
