public static class StringLocalizationExtension
{
	/// <summary>
	/// The text of a Strings table key; a key the table does not hold is shown as it is.
	/// </summary>
	public static string Localize(this string key)
	{
		return Database.StringsDB.GetString(key);
	}

	/// <summary>
	/// The text of the key with the arguments put in its {0}, {1}, ...
	/// </summary>
	public static string Localize(this string key, params object[] args)
	{
		return string.Format(key.Localize(), args);
	}
}
