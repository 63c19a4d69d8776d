using System.Collections.Generic;

/// <summary>
/// The Skins table: the helmets and outfits of the rider, in the table's order.
/// </summary>
public class SkinsDatabase : BackedDatabase
{
	private List<SkinConfig> _skins;

	public SkinsDatabase()
	{}

	public override string GetConfigName()
	{
		return "Skins";
	}

	protected override void ParseConfig(string config)
	{
		_skins = new List<SkinConfig>();
		CSVData data = new CSVData(config, '\t');
		for (int i = 0; i < data.Count; i++)
		{
			SkinConfig skin = new SkinConfig();
			skin.SkinID = data.GetString(i, "SkinID");
			skin.Section = EnumUtil.Parse<SkinSection>(data.GetString(i, "Section"), SkinSection.invalid);
			skin.Name = data.GetString(i, "Name");
			skin.Price = Price.FromJsonData(MiniJsonExtensions.hashtableFromJson(data.GetString(i, "Price")));
			skin.Level = data.GetInt(i, "Level");
			skin.Path = data.GetString(i, "Path");
			_skins.Add(skin);
		}
	}

	public List<SkinConfig> GetSkins(SkinSection section)
	{
		return _skins.FindAll(s => s.Section == section);
	}

	/// <summary>
	/// A config with a null SkinID when the table has no such skin.
	/// </summary>
	public SkinConfig GetSkinConfig(string skinID)
	{
		return _skins.Find(s => s.SkinID == skinID);
	}
}
