/// <summary>
/// A row of the Skins table: a helmet or an outfit for the rider, its name key, price, the
/// player level it needs and the folder of its sprites.
/// </summary>
public struct SkinConfig
{
	public string SkinID;
	public SkinSection Section;
	public string Name;
	public Price Price;
	public int Level;
	public string Path;
}
