/// <summary>
/// A nine-slice image of the skin: its sprite and the border that does not stretch.
/// </summary>
public class MetroSlice9Texture
{
	public string Sprite { get; private set; }
	public float Border { get; private set; }

	public MetroSlice9Texture(string sprite, float border)
	{
		Sprite = sprite;
		Border = border;
	}
}
