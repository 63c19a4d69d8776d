public static class StringTruncateExtension
{
	/// <summary>
	/// At most length characters: the first ones.
	/// </summary>
	public static string Trunc(this string text, int length)
	{
		return text.Length <= length ? text : text.Substring(0, length);
	}

	/// <summary>
	/// A name cut to length characters ends with "..." to show it was cut.
	/// </summary>
	public static string TruncName(this string text, int length)
	{
		return text.Length <= length ? text : text.Substring(0, length - 3) + "...";
	}
}
