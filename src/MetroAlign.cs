/// <summary>
/// Alignment choices: centre or one of the four sides.
/// </summary>
public enum MetroAlign
{
	Center,
	Left,
	Right,
	Top,
	Bottom
}
