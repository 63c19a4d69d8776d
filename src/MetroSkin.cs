using System;
using UnityEngine;

/// <summary>
/// The art and fonts the Metro widgets are drawn with.
/// </summary>
public static class MetroSkin
{
	// The layers whose widgets only a viewport's own camera draws, clipped to the viewport.
	public const int ClippedGUILayer1 = 8;
	public const int ClippedGUILayer2 = 9;
	public const int ClippedGUILayer3 = 10;
	public const int ClippedGUILayer4 = 11;

	public static readonly Font FontVerySmall = new Font("FontVerySmall");
	public static readonly Font FontSmall = new Font("FontSmall");
	public static readonly Font FontVeryBig = new Font("FontVeryBig");

	public static readonly MetroSlice9Texture Slice9MenuFrame = new MetroSlice9Texture("MenuSprite/slice9MenuFrame", 0.2f);
	public static readonly MetroSlice9Texture Slice9CoinCatcher = new MetroSlice9Texture("MenuSprite/slice9CoinCatcher", 0.2f);
	public static readonly MetroSlice9Texture Slice9ListGray = new MetroSlice9Texture("MenuSprite/slice9ListGray", 0.2f);
	public static readonly MetroSlice9Texture Slice9Separator = new MetroSlice9Texture("MenuSprite/slice9Separator", 0.05f);
	public static readonly MetroSlice9Texture Slice9StatsMeterBody = new MetroSlice9Texture("MenuSprite/slice9StatsMeterBody", 0.2f);
	public static readonly MetroSlice9Texture Slice9StatsMeterFill = new MetroSlice9Texture("MenuSprite/slice9StatsMeterFill", 0.2f);
	public static readonly MetroSlice9Texture Slice9StatsMeterFillBoost = new MetroSlice9Texture("MenuSprite/slice9StatsMeterFillBoost", 0.2f);
	public static readonly MetroSlice9Texture Slice9HudBar = new MetroSlice9Texture("MenuSprite/slice9HudBar", 0.2f);
	public static readonly MetroSlice9Texture Slice9NitroMeterFill = new MetroSlice9Texture("MenuSprite/slice9NitroMeterFill", 0.2f);
	public static readonly MetroSlice9Texture Slice9StatsMeterFillNegative = new MetroSlice9Texture("MenuSprite/slice9StatsMeterFillNegative", 0.2f);

	public static readonly MetroSlice9Texture Slice9BackgroundGrid = new MetroSlice9Texture("MenuSprite/slice9BackgroundGrid", 0.2f);
	public static readonly MetroSlice9Texture Slice9Solid = new MetroSlice9Texture("MenuSprite/slice9Solid", 0f);
	public static readonly Color SemiTransparent = new Color(0f, 0f, 0f, 0.5f);
	public static readonly Color DefaultButtonTextColor = new Color(0.2f, 0.2f, 0.2f);
	public static readonly Font FontDefault = new Font("FontDefault");
	public static readonly Font FontBig = new Font("FontBig");

	/// <summary>
	/// Seconds that a page's slide or pop takes.
	/// </summary>
	public const float MetroAnimationDuration = 0.3f;

	public static readonly MetroSlice9Texture Slice9SelectCarRightBackground = new MetroSlice9Texture("MenuSprite/slice9SelectCarRightBackground", 0.2f);

	/// <summary>
	/// The main menu's background picture, behind the widgets of the page it is put on.
	/// </summary>
	public static MetroQuad GetMainMenuBackground(Transform parent)
	{
		return MetroQuad.Create(parent, "MenuSprite/mainMenuBackground");
	}

	/// <summary>
	/// An icon over its label; a negative scale mirrors the icon.
	/// </summary>
	public static MetroLayout CreateSquareButtonLayout(string text, string icon, float iconScale, MetroStyle labelStyle)
	{
		MetroLayout layout = MetroLayout.Create(Direction.vertical);
		layout.Add(MetroIcon.Create(icon, iconScale).SetMass(2f));
		MetroLabel label = MetroLabel.Create(text);
		if (labelStyle != null)
		{
			label.SetStyle(labelStyle);
			label.ApplyStyle();
		}
		layout.Add(label);
		return layout;
	}

	/// <summary>
	/// A button with an icon and a label: the icon over the label when square, else on its left.
	/// </summary>
	public static MetroButton CreateMenuButton(string text, string icon, float iconScale, bool square = false)
	{
		MetroButton button = MetroButton.Create();
		if (square)
		{
			button.Add(CreateSquareButtonLayout(text, icon, iconScale, MetroStyle.SquareButtonLabel));
		}
		else
		{
			MetroLayout layout = MetroLayout.Create(Direction.horizontal);
			layout.Add(MetroIcon.Create(icon, iconScale));
			layout.Add(MetroLabel.Create(text).SetMass(3f));
			button.Add(layout);
		}
		button.Label = button.GetComponentInChildren<MetroLabel>();
		return button;
	}

	/// <summary>
	/// What a purchase that falls short does: it opens the page that sells the missing item, the
	/// app store's packs where the IAP table has some, else the shop's exchanges.
	/// </summary>
	public static void HandleCantAfford(Price price, Action onSuccess, Action onFailure, bool pauseOnFocus)
	{
		MetroMenuPage page;
		if (AutoSingleton<IAPManager>.Instance.GetPurchases(price.LootItem.ID).Count > 0)
		{
			page = MetroMenuPage.Create<MetroMenuIAP>().Setup(price, onSuccess, onFailure, pauseOnFocus);
		}
		else
		{
			page = MetroMenuPage.Create<MetroMenuShop>().Setup(price, onSuccess, onFailure, pauseOnFocus);
		}
		AutoSingleton<MetroMenuStack>.Instance.Push(page, MetroAnimation.slideDown);
	}
}
