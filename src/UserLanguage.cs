public static class UserLanguage
{
	public const Language EN = Language.english;
	public const Language FR = Language.french;
}
