/*
 * Builds a vdf command from the options inherited from ShellCommandDf and reads back one
 * file-system row with its sizes converted to bytes. Build always adds -h, so sizes arrive with
 * unit suffixes that GetValuesInBytes turns into byte counts for Parse.
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    internal class ShellCommandVdf : ShellCommandDf
    {
        public ShellCommandVdf() : this(string.Empty)
        {
        }

        public ShellCommandVdf(string path) : base(path)
        {
        }

        public override string Build(IShellEscaper escaper)
        {
            StringBuilder sb = new StringBuilder(base.Build(escaper));

            sb.Append("vdf");
            if (this.IncludeZeroByteFileSystems)
                sb.Append(" -a");

            if (this.OnlyLocalFileSystems)
                sb.Append(" -l");

            if (this.NoSync)
                sb.Append(" --no-sync");

            if (this.Megabytes)
                sb.Append(" -m");

            if (this.Portability)
                sb.Append(" -P");
            sb.Append(" -h");

            sb.Append(" ");
            sb.Append(UnixPath.Prepare(this.Path, escaper));

            return sb.ToString();
        }

        /// <summary>
        /// The last character picks the unit: a digit means plain bytes, and any other character
        /// means kilobytes. A trailing M, G or T adds a further factor of 1024, 1024² or 1024³. For
        /// example, "10K" gives 10240 and "1.5G" gives 1.5 × 1073741824 = 1610612736. A number that
        /// fails to parse under the invariant culture gives -1.
        /// </summary>
        private static double GetValuesInBytes(string sSize)
        {
            char ch = sSize[sSize.Length - 1];
            string s = char.IsDigit(ch) ? sSize : sSize.Substring(0, sSize.Length - 1);
            double dSize=-1;
            double dHolder;
            if (double.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out dHolder))
            {
                double dMultiplier;
                dMultiplier = char.IsDigit(ch) ? 1 : 1024;
                if (ch == 'M')
                    dMultiplier = dMultiplier*1024;
                else if (ch == 'G')
                    dMultiplier = dMultiplier*1024*1024;
                else if (ch == 'T')
                    dMultiplier = dMultiplier*1024*1024*1024;
                dSize = dHolder*dMultiplier;
            }
            return dSize;
        }

        public override object Parse(string output)
        {
            FileSystemUsage[] files = new FileSystemUsage[1];
            
            // Splitting on CRLF and starting at token 1 drops the header line. The remaining lines
            // are trimmed, joined with spaces and split on whitespace, so a row wrapped over two
            // lines still reads as one. Fields 0 to 3 are the name, total, used and available
            // sizes. Only this first row is returned.
            string sReplaced = output.Replace("\r\n", "?");
            string[] sTokens = sReplaced.Split(new char[] {'?'});

            StringBuilder sb = new StringBuilder();

            int nCount;
            for(nCount=1;nCount<sTokens.Length;nCount++)
            {
                sb.Append(sTokens[nCount].Trim() + " ");
            }
            string[] srgUsage = Regex.Split(sb.ToString(), @"\s+");
        
            FileSystemUsage usage = new FileSystemUsage(srgUsage[0])
                                        {
                                            Total = (long)GetValuesInBytes(srgUsage[1]), 
                                            Used = (long)GetValuesInBytes(srgUsage[2]), 
                                            Available = (long)GetValuesInBytes(srgUsage[3])
                                        };
            files[0]=usage;
            return files;
        }
    }
}
