/// <summary>
/// How a page comes onto the stack or leaves it.
/// </summary>
public enum MetroAnimation
{
	none,
	fade,
	fadepop,
	popup,
	slideDown,
	slideUp,
	slideLeft,
	slideRight
}
