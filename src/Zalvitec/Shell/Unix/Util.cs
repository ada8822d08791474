/*
 * Backslash-escapes every character except letters, digits, slash, dot, underscore and hyphen.
 */
using System.Text.RegularExpressions;

namespace Zalvitec.Shell.Unix
{
	public class Util
	{
		private Util()
		{
		}

		public static string Escape(string value)
		{
			return Regex.Replace(value, @"[^/a-zA-Z0-9._-]", @"\$0");
		}
	}
}
