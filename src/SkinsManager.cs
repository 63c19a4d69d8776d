using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rider's skins: those the player owns (free ones always), the one worn in each section and
/// those tried on in the rider page. Saved under "SkinsProfile" as {"Unlocked": [ids], "Current":
/// {section: id}}.
/// </summary>
public class SkinsManager : AutoSingleton<SkinsManager>
{
	private const string SaveKey = "SkinsProfile";

	private List<string> _unlocked = new List<string>();
	private Dictionary<SkinSection, SkinConfig> _current = new Dictionary<SkinSection, SkinConfig>();
	private Dictionary<SkinSection, SkinConfig> _previewed = new Dictionary<SkinSection, SkinConfig>();
	private SkinConfig _shown;

	protected override void OnAwake()
	{
		Hashtable data = Preference.GetString(SaveKey, "{}").hashtableFromJson();
		foreach (object id in JsonUtil.ExtractArrayList(data, "Unlocked", new ArrayList()))
		{
			_unlocked.Add((string)id);
		}
		Hashtable current = JsonUtil.ExtractHashtable(data, "Current", new Hashtable());
		foreach (SkinSection section in new SkinSection[] { SkinSection.helmet, SkinSection.skin })
		{
			SkinConfig skin = Database.SkinsDB.GetSkinConfig(JsonUtil.ExtractString(current, section.ToString(), string.Empty, false));
			_current[section] = skin.SkinID != null ? skin : GetSkins(section).Find(s => IsSkinUnlocked(s.SkinID));
		}
		_shown = _current[SkinSection.skin];
		base.OnAwake();
	}

	public List<SkinConfig> GetSkins(SkinSection section)
	{
		return Database.SkinsDB.GetSkins(section);
	}

	public bool IsSkinUnlocked(string skinID)
	{
		return _unlocked.Contains(skinID) || Database.SkinsDB.GetSkinConfig(skinID).Price.Amount <= 0;
	}

	/// <summary>
	/// The skins worn, under the ghost rider's names of their places too (head and body).
	/// </summary>
	public Dictionary<SkinSection, SkinConfig> GetCurrentSkins()
	{
		Dictionary<SkinSection, SkinConfig> skins = new Dictionary<SkinSection, SkinConfig>(_current);
		skins[SkinSection.head] = _current[SkinSection.helmet];
		skins[SkinSection.body] = _current[SkinSection.skin];
		return skins;
	}

	public Dictionary<SkinSection, SkinConfig> GetPreviewedSkins()
	{
		return _previewed;
	}

	/// <summary>
	/// The name of the skin last tried on or worn.
	/// </summary>
	public string GetSkinName()
	{
		return _shown.Name.Localize();
	}

	public void PreviewSkin(SkinConfig skin)
	{
		_previewed[skin.Section] = skin;
		_shown = skin;
	}

	/// <summary>
	/// Invalid clears every section.
	/// </summary>
	public void ClearPreviewedSkin(SkinSection section)
	{
		if (section == SkinSection.invalid)
		{
			_previewed.Clear();
		}
		else
		{
			_previewed.Remove(section);
		}
	}

	public void EquipSkin(SkinConfig skin)
	{
		_current[skin.Section] = skin;
		_previewed.Remove(skin.Section);
		_shown = skin;
		Save();
	}

	public void UnlockSkin(SkinConfig skin)
	{
		_unlocked.Add(skin.SkinID);
		EquipSkin(skin);
	}

	private void Save()
	{
		Hashtable current = new Hashtable();
		foreach (KeyValuePair<SkinSection, SkinConfig> skin in _current)
		{
			current[skin.Key.ToString()] = skin.Value.SkinID;
		}
		Hashtable data = new Hashtable();
		data["Unlocked"] = new ArrayList(_unlocked);
		data["Current"] = current;
		Preference.SetString(SaveKey, data.toJson());
	}
}
