using System;
using UnityEngine;

/// <summary>
/// A skin in the rider page's lists. Its button puts on an owned skin, or tries on one the player
/// does not own, which can be bought beside it from the skin's level on.
/// </summary>
public class MetroPanelSkinEntry : MetroWidget
{
	/// <summary>
	/// The rider's look changed: a skin was put on, tried on or bought.
	/// </summary>
	public event Action OnEquip;

	private SkinConfig _skin;
	private MetroWidget _buy;

	public static MetroPanelSkinEntry Create(SkinConfig skin, bool isUnlocked)
	{
		MetroPanelSkinEntry entry = new GameObject(typeof(MetroPanelSkinEntry).ToString()).AddComponent<MetroPanelSkinEntry>();
		entry._skin = skin;
		MetroLayout layout = MetroLayout.Create(Direction.horizontal);
		entry.Add(layout);
		MetroButton select = MetroButton.Create(skin.Name);
		select.OnButtonClicked += entry.Select;
		layout.Add(select);
		if (!isUnlocked)
		{
			if (skin.Level > AutoSingleton<LevelsManager>.Instance.Current.Value)
			{
				entry._buy = MetroLabel.Create(string.Format("txt_accountLevel".Localize(), skin.Level));
			}
			else
			{
				entry._buy = MetroButtonBuy.Create("txt_buy", skin.Price, entry.OnBought);
			}
			layout.Add(entry._buy);
		}
		return entry;
	}

	private void Select()
	{
		SkinsManager skins = AutoSingleton<SkinsManager>.Instance;
		if (skins.IsSkinUnlocked(_skin.SkinID))
		{
			skins.EquipSkin(_skin);
		}
		else
		{
			skins.PreviewSkin(_skin);
		}
		RaiseOnEquip();
	}

	private void OnBought()
	{
		AutoSingleton<SkinsManager>.Instance.UnlockSkin(_skin);
		_buy.Destroy();
		Reflow();
		RaiseOnEquip();
	}

	private void RaiseOnEquip()
	{
		if (OnEquip != null)
		{
			OnEquip();
		}
	}
}
