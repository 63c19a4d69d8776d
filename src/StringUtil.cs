using System.Text;

public static class StringUtil
{
	/// <summary>
	/// A name as the menus can show it: no control characters, no surrounding blanks, never null.
	/// </summary>
	public static string Cleanup(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return string.Empty;
		}
		StringBuilder builder = new StringBuilder();
		foreach (char c in text)
		{
			if (!char.IsControl(c))
			{
				builder.Append(c);
			}
		}
		return builder.ToString().Trim();
	}
}
