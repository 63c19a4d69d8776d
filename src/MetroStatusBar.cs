using UnityEngine;

/// <summary>
/// The player's level, licence, bucks and stars in a row at the top of a page. With moreIcon the
/// bucks and stars open the store.
/// </summary>
public class MetroStatusBar : MetroLayout
{
	public MetroWidgetXPBar XPWidget { get; private set; }
	public MetroWidgetLicenseBar LicenseWidget { get; private set; }
	public MetroWidgetInventory BucksWidget { get; private set; }
	public MetroWidgetInventory StarsWidget { get; private set; }

	public static MetroStatusBar Create(Level level, bool showInventory, bool moreIcon)
	{
		LootManager loot = AutoSingleton<LootManager>.Instance;
		int bucks = showInventory ? loot.Get(LootItemFactory.Create("buck")).Amount : -1;
		int stars = showInventory ? loot.Get(LootItemFactory.Create("star")).Amount : -1;
		return Create(level, MissionManager.GetStampCount(), bucks, stars, moreIcon);
	}

	/// <summary>
	/// Shows the given values, which the page then animates to the player's; a negative amount
	/// leaves its inventory out.
	/// </summary>
	public static MetroStatusBar Create(Level level, int stamps, int bucks, int stars, bool moreIcon)
	{
		MetroStatusBar bar = new GameObject(typeof(MetroStatusBar).ToString()).AddComponent<MetroStatusBar>();
		bar._direction = Direction.horizontal;
		bar.XPWidget = MetroWidgetXPBar.Create(level);
		bar.Add(bar.XPWidget);
		bar.LicenseWidget = MetroWidgetLicenseBar.Create(stamps);
		bar.Add(bar.LicenseWidget);
		if (bucks >= 0)
		{
			bar.BucksWidget = MetroWidgetInventory.Create(new Inventory(LootItemFactory.Create("buck"), bucks), 1f, moreIcon);
			bar.Add(bar.BucksWidget);
			bar.StarsWidget = MetroWidgetInventory.Create(new Inventory(LootItemFactory.Create("star"), stars), 1f, moreIcon);
			bar.Add(bar.StarsWidget);
		}
		return bar;
	}
}
