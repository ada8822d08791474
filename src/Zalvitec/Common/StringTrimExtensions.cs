namespace Zalvitec.Common
{
	/// <summary>
	/// Removes a delimiter character (quote, slash) from either end of a string.
	/// </summary>
	public static class StringTrimExtensions
	{
		public static string RemoveLeadingChar(this string input, char c)
		{
			return input == null ? null : input.TrimStart(c);
		}

		public static string RemoveTrailingChar(this string input, char c)
		{
			return input == null ? null : input.TrimEnd(c);
		}
	}
}
