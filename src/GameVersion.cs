public static class GameVersion
{
	/// <summary>
	/// Saved and shipped configs carry this version; one made for another version is not loaded.
	/// </summary>
	public const string VERSION = "1.0.0";
}
