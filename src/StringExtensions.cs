/*
 * Formats ints with comma thousand groups, the same under any device culture.
 */
using System.Globalization;

public static class StringExtensions
{
	/// <summary>
	/// 12000 gives "12,000".
	/// </summary>
	public static string ThousandSeperate(this int value)
	{
		return value.ToString("#,0", CultureInfo.InvariantCulture);
	}
}
