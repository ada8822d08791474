using System.Text;
using System.Text.RegularExpressions;

namespace Zalvitec.Common.FileSystem.Unix
{
	/// <summary>
	/// Escapes text for a UNIX shell (sh, bash): each character the shell would interpret gets a backslash.
	/// </summary>
	public class UnixShellCommandEscaper : IShellEscaper
	{
		private const string SpecialCharacters = " \t\\'\"$`!&|;<>()*?[]{}#~";

		public virtual string Escape(string shellCommandText)
		{
			if (shellCommandText == null)
			{
				return string.Empty;
			}

			StringBuilder escaped = new StringBuilder(shellCommandText.Length);
			foreach (char c in shellCommandText)
			{
				if (c == '\n')
				{
					escaped.Append("'\n'");
					continue;
				}
				if (SpecialCharacters.IndexOf(c) >= 0)
				{
					escaped.Append('\\');
				}
				escaped.Append(c);
			}
			return escaped.ToString();
		}

		/// <summary>
		/// Quotes text as one shell word: in single quotes (nothing expands, for secrets) or in double quotes.
		/// </summary>
		public string Escape(string shellCommandText, bool singleQuoted)
		{
			return singleQuoted
				? "'" + shellCommandText.Replace("'", "'\\''") + "'"
				: "\"" + Regex.Replace(shellCommandText, "([\"$`\\\\])", "\\$1") + "\"";
		}
	}
}
