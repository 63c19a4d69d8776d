/// <summary>
/// The parts of the rider that a skin dresses.
/// </summary>
public enum SkinSection
{
	invalid,
	helmet,
	skin
}
