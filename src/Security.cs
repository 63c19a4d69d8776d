using System.Security.Cryptography;
using System.Text;

public static class Security
{
	/// <summary>
	/// The MD5 of the UTF-8 text, as lowercase hex.
	/// </summary>
	public static string ComputeHash(string text)
	{
		byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
		StringBuilder builder = new StringBuilder();
		foreach (byte b in hash)
		{
			builder.Append(b.ToString("x2"));
		}
		return builder.ToString();
	}
}
