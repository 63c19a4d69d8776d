using UnityEngine;

/// <summary>
/// The art and fonts the Metro widgets are drawn with.
/// </summary>
public static class MetroSkin
{
	public static readonly Font FontSmall = new Font("FontSmall");
	public static readonly Font FontVeryBig = new Font("FontVeryBig");

	public static readonly MetroSlice9Texture Slice9ListGray = new MetroSlice9Texture("MenuSprite/slice9ListGray", 0.2f);
	public static readonly MetroSlice9Texture Slice9Separator = new MetroSlice9Texture("MenuSprite/slice9Separator", 0.05f);
	public static readonly MetroSlice9Texture Slice9StatsMeterBody = new MetroSlice9Texture("MenuSprite/slice9StatsMeterBody", 0.2f);
	public static readonly MetroSlice9Texture Slice9StatsMeterFill = new MetroSlice9Texture("MenuSprite/slice9StatsMeterFill", 0.2f);
	public static readonly MetroSlice9Texture Slice9StatsMeterFillBoost = new MetroSlice9Texture("MenuSprite/slice9StatsMeterFillBoost", 0.2f);
	public static readonly MetroSlice9Texture Slice9StatsMeterFillNegative = new MetroSlice9Texture("MenuSprite/slice9StatsMeterFillNegative", 0.2f);
}
