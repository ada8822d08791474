/*
 * Builds a `perl` command running an `s/find/replace/` substitution, optionally with `-p` over a
 * target file. `Parse` reports whether the output no longer contains a match of the find pattern.
 * The same `FindWhat` text is used as the Perl pattern and as the .NET pattern in `Parser`.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    class ShellCommandPerl : ShellCommand
    {
        private string targetFile;
        private bool printLines;
        private string findPattern;
        private string replaceWith;
        #region Properties

        public bool IgnoreCase { get; set; }

        protected static readonly String EmbeddedQuote = "'\\''";
        protected static readonly String EmbeddedBackSlash = "\\/";
        #endregion

        #region ShellCommand Overrides

        /// <summary>
        /// Each single quote becomes `'\''` so the text survives inside the single-quoted `-e`
        /// argument. When `escapeBackslashes` is set, each `/` becomes `\/` so it does not end the
        /// `s///` expression: "a/b" becomes "a\/b".
        /// </summary>
        protected static string Escape(string text, bool escapeBackslashes)
        {
            if (text == null) return string.Empty;
            string escaped = text.Replace("'", EmbeddedQuote);
            if (escapeBackslashes) escaped = escaped.Replace("/", EmbeddedBackSlash);
            return escaped;
        }

        /// <summary>
        /// A new multiline `Regex` is built from `FindWhat` on each access, and it is null when no
        /// pattern is set.
        /// </summary>
        protected Regex Parser
        {
            get
            {
                if (!String.IsNullOrEmpty(findPattern))
                    return new Regex(findPattern, RegexOptions.Multiline);
                return null;
            }
        }

        public string TargetFile
        {
            get { return targetFile; }
            set { targetFile = value; }
        }

        public bool PrintLines
        {
            get { return printLines; }
            set { printLines = value; }
        }

        public string FindWhat
        {
            get { return findPattern; }
            set { findPattern = value; }
        }

        public string ReplaceWith
        {
            get { return replaceWith; }
            set { replaceWith = value; }
        }

        /// <summary>
        /// Returns true when the find pattern matches nowhere in the output.
        /// </summary>
        public override object Parse(string output)
        {
            MatchCollection matches = Parser.Matches(output);
            return matches.Count==0;
        }

        public override string Build(IShellEscaper escaper)
        {
            StringBuilder builder = new StringBuilder(base.Build(escaper));
            builder.Append("perl");
            // `-p` makes Perl loop over every input line and print it after the `-e` code has run.
            if (printLines)
                builder.Append(" -p");
            if (!string.IsNullOrEmpty(findPattern))
            {
                // Only the replacement gets slash escaping. For example, `FindWhat` "foo",
                // `ReplaceWith` "a/b" and `IgnoreCase` give ` -e 's/foo/a\/b/i'`.
                builder.AppendFormat(" -e 's/{0}/{1}/", Escape(findPattern, false), Escape(replaceWith, true));
                if (IgnoreCase) builder.Append("i");
                builder.Append("'");
            }
            if (!string.IsNullOrEmpty(targetFile))
                builder.AppendFormat(" {0}", UnixPath.Prepare(targetFile, escaper));
            return builder.ToString();
        }
        #endregion
    }
}
