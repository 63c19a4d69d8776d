/// <summary>
/// The languages by their short names, as values of Language.
/// </summary>
public static class UserLanguage
{
	public const Language EN = Language.english;
}
