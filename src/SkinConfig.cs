/// <summary>
/// A row of the Skins table: a helmet or an outfit for the rider, its name key, price and the
/// player level it needs.
/// </summary>
public struct SkinConfig
{
	public string SkinID;
	public SkinSection Section;
	public string Name;
	public Price Price;
	public int Level;
}
