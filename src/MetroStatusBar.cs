using UnityEngine;

/// <summary>
/// The row at the top of a page: a back button (Escape too) that leaves the page, the player's
/// level, licence, bucks and stars. With moreIcon the bucks and stars open the store.
/// </summary>
public class MetroStatusBar : MetroLayout
{
	public MetroWidgetXPBar XPWidget { get; private set; }
	public MetroWidgetLicenseBar LicenseWidget { get; private set; }
	public MetroWidgetInventory BucksWidget { get; private set; }
	public MetroWidgetInventory StarsWidget { get; private set; }

	public static MetroStatusBar Create(Level level, bool backButton, bool moreIcon)
	{
		LootManager loot = AutoSingleton<LootManager>.Instance;
		int bucks = loot.Get(LootItemFactory.Create("buck")).Amount;
		int stars = loot.Get(LootItemFactory.Create("star")).Amount;
		return Create(level, MissionManager.GetStampCount(), bucks, stars, backButton, moreIcon);
	}

	/// <summary>
	/// Shows the given values, which the page then animates to the player's.
	/// </summary>
	public static MetroStatusBar Create(Level level, int stamps, int bucks, int stars, bool backButton, bool moreIcon = false)
	{
		MetroStatusBar bar = new GameObject(typeof(MetroStatusBar).ToString()).AddComponent<MetroStatusBar>();
		bar._direction = Direction.horizontal;
		if (backButton)
		{
			MetroButton back = MetroButton.Create();
			back.Add(MetroIcon.Create(MenuSpriteID.BUTTONBACK, 1.5f));
			back.AddSpecialKey(KeyCode.Escape);
			back.OnButtonClicked += () => AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.fade);
			bar.Add(back.SetMass(0.5f));
		}
		bar.XPWidget = MetroWidgetXPBar.Create(level);
		bar.Add(bar.XPWidget);
		bar.LicenseWidget = MetroWidgetLicenseBar.Create(stamps);
		bar.Add(bar.LicenseWidget);
		bar.BucksWidget = MetroWidgetInventory.Create(new Inventory(LootItemFactory.Create("buck"), bucks), 1f, moreIcon);
		bar.Add(bar.BucksWidget);
		bar.StarsWidget = MetroWidgetInventory.Create(new Inventory(LootItemFactory.Create("star"), stars), 1f, moreIcon);
		bar.Add(bar.StarsWidget);
		return bar;
	}
}
