/// <summary>
/// Kinds of collectible; invalid, at -1, marks none of them.
/// </summary>
public enum CollectibleType
{
	invalid = -1,
	star,
	gas,
	pinataStar,
	pinataGas
}
