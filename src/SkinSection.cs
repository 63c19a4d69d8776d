/// <summary>
/// The parts of the rider that a skin dresses. The replay's ghost rider names the helmet's and the
/// outfit's places head and body.
/// </summary>
public enum SkinSection
{
	invalid,
	helmet,
	skin,
	head,
	body
}
