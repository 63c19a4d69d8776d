public static class StringLocalizationExtension
{
	/// <summary>
	/// The text of a Strings table key; a key the table does not hold is shown as it is.
	/// </summary>
	public static string Localize(this string key)
	{
		return Database.StringsDB.GetString(key);
	}
}
