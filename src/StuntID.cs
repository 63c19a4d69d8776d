/// <summary>
/// The stunt kinds; StuntsDatabase uses invalid as the fallback when it parses names.
/// </summary>
public enum StuntID
{
	invalid,
	frontFlip,
	backFlip,
	wheelie,
	landing,
	perfectLanding
}
