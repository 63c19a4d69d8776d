using System;

public static class EnumUtil
{
	/// <summary>
	/// The member named by value, or def when value names none.
	/// </summary>
	public static T Parse<T>(string value, T def) where T : struct
	{
		T result;
		if (Enum.TryParse<T>(value, out result) && Enum.IsDefined(typeof(T), result))
		{
			return result;
		}
		return def;
	}
}
