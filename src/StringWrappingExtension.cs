using System.Text;

public static class StringWrappingExtension
{
	/// <summary>
	/// Breaks the text into lines of at most width characters, between words; a longer word keeps
	/// a line of its own.
	/// </summary>
	public static string Wrap(this string text, int width)
	{
		StringBuilder result = new StringBuilder();
		int lineLength = 0;
		foreach (string word in text.Split(' '))
		{
			if (lineLength > 0 && lineLength + 1 + word.Length > width)
			{
				result.Append('\n');
				lineLength = 0;
			}
			else if (lineLength > 0)
			{
				result.Append(' ');
				lineLength++;
			}
			result.Append(word);
			lineLength += word.Length;
		}
		return result.ToString();
	}
}
