/*
 * Returns true only for a non-empty run of digits with no sign, decimal point or spaces; null
 * throws.
 */
using System.Text.RegularExpressions;

namespace Zalvitec.Common.Utilities
{
	public static class NumericChecker
	{
		private static readonly Regex _isNumber = new Regex(@"^\d+$");

		public static bool IsInteger(string theValue)
		{
			Match m = _isNumber.Match(theValue);
			return m.Success;
		}
	}
}
