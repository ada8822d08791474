/*
 * Masks passwords in command strings by replacing the text captured by RegexLibrary's password
 * group with a fixed run of X characters.
 */
using System;
using System.Text.RegularExpressions;

namespace Zalvitec.Common.Utilities
{
	public static class PasswordMasker
	{
		private static string PASS_GROUP = RegexLibrary.PasswordGroup;
		const string PASS_REPLACE = @"XXXXXXXX";
		private static Regex REGEX_MASK = RegexLibrary.PasswordMask;

		private static string PasswordReplace(Match match)
		{
			int startPos, something;
			Group toReplace = match.Groups[PASS_GROUP];
			// Offsets are relative to the match, so the quotes and flag around the password stay
			// in place: " -P 'secret'" becomes " -P 'XXXXXXXX'".
			startPos = toReplace.Index - match.Index;
			something = toReplace.Length;
			return match.Value.Remove(startPos, something).Insert(startPos, PASS_REPLACE);
		}

		public static string MaskInCommandString(string rawString)
		{
			return (!String.IsNullOrEmpty(rawString)) ? REGEX_MASK.Replace(rawString, PasswordReplace) : String.Empty;
		}
	}
}
