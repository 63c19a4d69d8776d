using System;
using UnityEngine;

/// <summary>
/// A button with a text and a price. A click pays through the loot, then calls onPurchased; when
/// the player cannot afford it, the store opens, and a purchase there pays and calls it after all.
/// </summary>
public class MetroButtonBuy : MetroButton
{
	public static MetroButtonBuy Create(string text, Price price, Action onPurchased, bool save = true, bool showIcon = true, string icon = null)
	{
		MetroButtonBuy button = new GameObject(typeof(MetroButtonBuy).ToString()).AddComponent<MetroButtonBuy>();
		MetroLayout layout = MetroLayout.Create(Direction.horizontal);
		button.Add(layout);
		if (icon != null)
		{
			layout.Add(MetroIcon.Create(icon));
		}
		button.Label = MetroLabel.Create(text);
		layout.Add(button.Label);
		layout.Add(MetroLabel.Create(price.Amount.ToString()));
		if (showIcon && price.LootItem.Prefab != null)
		{
			layout.Add(MetroIcon.Create(price.LootItem.Prefab));
		}
		button.OnButtonClicked += () => AutoSingleton<LootManager>.Instance.Expense(price, onPurchased, (p, retry, giveUp) => MetroSkin.HandleCantAfford(p, retry, giveUp, false), save);
		return button;
	}
}
