/*
 * Defines a fixed set of shared style instances, each holding a name and, for three small-text
 * styles, a font.
 */
using UnityEngine;

/// <summary>
/// How a widget looks; the skin's art is not shipped, so a style is known by its name.
/// </summary>
public class MetroStyle
{
	public static readonly MetroStyle Default = new MetroStyle("Default");
	public static readonly MetroStyle Highlight = new MetroStyle("Highlight");
	public static readonly MetroStyle Transparent = new MetroStyle("Transparent");
	public static readonly MetroStyle DefaultWithBackground = new MetroStyle("DefaultWithBackground");
	public static readonly MetroStyle DefaultFramed = new MetroStyle("DefaultFramed");
	public static readonly MetroStyle PopupMsg = new MetroStyle("PopupMsg");
	public static readonly MetroStyle UnderlinedCenteredTitle = new MetroStyle("UnderlinedCenteredTitle");
	public static readonly MetroStyle Facebook = new MetroStyle("Facebook");
	public static readonly MetroStyle Locked = new MetroStyle("Locked");
	public static readonly MetroStyle CloudOptions = new MetroStyle("CloudOptions");
	/// <summary>
	/// MetroSkin.FontSmall is read once, while the static fields initialize, so later changes to it
	/// do not reach these styles.
	/// </summary>
	public static readonly MetroStyle SquareButtonLabel = new MetroStyle("SquareButtonLabel", MetroSkin.FontSmall);
	public static readonly MetroStyle WhiteSquareButtonLabel = new MetroStyle("WhiteSquareButtonLabel", MetroSkin.FontSmall);
	public static readonly MetroStyle Inventory = new MetroStyle("Inventory");
	public static readonly MetroStyle SmallInventory = new MetroStyle("SmallInventory", MetroSkin.FontSmall);

	public string Name { get; private set; }
	public Font Font { get; private set; }

	/// <summary>
	/// Protected, so new styles can come only from this class or a subclass.
	/// </summary>
	protected MetroStyle(string name, Font font = null)
	{
		Name = name;
		Font = font;
	}

	/// <summary>
	/// Static initializers run in textual order, so these fields, declared after the constructor,
	/// initialize just like those above.
	/// </summary>
	public static readonly MetroStyle CenteredTitle = new MetroStyle("CenteredTitle");
	public static readonly MetroStyle ListTitle = new MetroStyle("ListTitle");
	public static readonly MetroStyle LeftSideTabButton = new MetroStyle("LeftSideTabButton");
	public static readonly MetroStyle RightSideTabButton = new MetroStyle("RightSideTabButton");
	public static readonly MetroStyle SubTitle = new MetroStyle("SubTitle");
	public static readonly MetroStyle GooglePlay = new MetroStyle("GooglePlay");
	public static readonly MetroStyle StarCounter = new MetroStyle("StarCounter");
}
