/// <summary>
/// The cloud settings' text style, aligned as asked and highlighted for the player's current
/// identity.
/// </summary>
public class MetroStyleCloudOptions : MetroStyle
{
	public MetroAlign Alignment { get; private set; }
	public bool Highlighted { get; private set; }

	public MetroStyleCloudOptions(MetroAlign alignment, bool highlighted)
		: base("CloudOptions")
	{
		Alignment = alignment;
		Highlighted = highlighted;
	}
}
