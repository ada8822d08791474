/*
 * Runs `md5sum` over the given files and maps each file name in the output to its 32-character
 * checksum. `Build` appends each prepared path, and `Parse` reads the raw output line by line.
 */
using System.Text;
using Zalvitec.Common.FileSystem;
using System.Text.RegularExpressions;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    class ShellCommandMd5sum : ShellCommand
    {
        public ShellCommandMd5sum(params string[] files)
        {
            Files = files;
        }

        #region Properties
        public string[] Files { get; set; }
        #endregion

        #region ShellCommand Overrides
        public override string Build(IShellEscaper escaper)
        {
            StringBuilder builder = new StringBuilder(base.Build(escaper));
            builder.Append("md5sum");
            foreach (string file in Files)
            {
                builder.Append(" ");
                builder.Append(Common.FileSystem.Unix.UnixPath.Prepare(file, escaper));
            }
            return builder.ToString();
        }

        public override object Parse(string output)
        {
            base.Parse(output);
            System.Collections.Generic.Dictionary<string, string> result = new System.Collections.Generic.Dictionary<string, string>();
            // Each line must start with exactly 32 word characters, then whitespace, then the
            // name. A trailing `\r` is kept out of the name. A name seen twice keeps its last
            // checksum. The regex runs on the raw output, not on the value `base.Parse` returns.
            foreach (Match m in Regex.Matches(output, @"(?<s>^\w{32})\s+(?<f>.*)\r?$", RegexOptions.Multiline))
            {
                if (m.Success)
                    result[m.Groups["f"].Value] = m.Groups["s"].Value;
            }
            return result;
        } 
        #endregion
    }
}
