/*
 * Lists a tar archive's contents by appending " -tv" to the base tar command and turning each
 * matching line of the output into a TarItem. Parse runs the Parser regex in multiline mode over
 * the whole output. Each line that fits the layout of type, permissions, owner/group, size,
 * timestamp and name yields one item, in output order. Lines that do not fit are skipped.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    internal class ShellCommandTarList : ShellCommandTar
    {
        public ShellCommandTarList() : base(string.Empty) { }

        public ShellCommandTarList(string tarPath) : base(tarPath) { }

        public override object Parse(string output)
        {
            MatchCollection matches = Parser.Matches(output);
            TarItem[] items = new TarItem[matches.Count];

            // Position is the 1-based index among matched lines only, so a skipped non-matching
            // line does not shift the numbering.
            for (int i = 0; i < matches.Count; i++)
            {
                Match match = matches[i];

                TarItem item = new TarItem
                {
                    Name = match.Groups["filename"].Value, 
                    Type = UnixFileInfo.ParseFileType(match.Groups["type"].Value),
                    LinkTo = (match.Groups["linkto"] != null ? match.Groups["linkto"].Value : string.Empty),
                    Security = new UnixFileSecurityInfo(match.Groups["permissions"].Value, match.Groups["owner"].Value,
                                                     match.Groups["group"].Value),
                    Size = long.Parse(match.Groups["size"].Value), 
                    Time = ParseUnixDateTime(match.Groups["time"].Value), 
                    Position = i + 1 
                };

                items[i] = item;
            }

            return items;
        }

        public override string Build(IShellEscaper escaper)
        {
            StringBuilder sb = new StringBuilder(base.Build(escaper));
            sb.Append(" -tv");

            return sb.ToString();
        }

        protected static Regex Parser
        {
            get
            {
                // IgnorePatternWhitespace drops the literal spaces and line breaks inside the
                // pattern, so only the \s tokens match whitespace. A new Regex is built on every
                // access.
                Regex parser = new Regex(
                    @"^ 
						(?<type>[-dbclps])
						(?<permissions>[rwxsStT-]{9})\s+
						(?<owner>[^/]+)/
						(?<group>\w+)\s+
						(?<size>\d+)\s+
						(?<time>[12]\d\d\d-[012]\d-[0123]\d\s+[012]\d:[0-5]\d:[0-5]\d)\s+
						(?<filename>.+?)(?:\s->\s)?
						(?<linkto>(?<=\s->\s)[^\r]+)?\s*
					$",
                    RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);

                return parser;
            }
        }
    }
}
