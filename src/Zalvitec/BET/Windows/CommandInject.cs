using System;
using System.Text;
using System.Text.RegularExpressions;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;
using Zalvitec.BET.Packages.Wrappers;
using Zalvitec.Shell.DependencyManagement;

namespace Zalvitec.BET.Windows
{
    public class CommandInject : CommandCustomTool
    {
        #region Constructor/Dispose
        
        public CommandInject() : base(false, "WinInj.exe")
        {
            CopyToTarget = true;
        }

        #endregion

        #region Overrides

        public String SourcePath { get; set; }

        public string TargetFileName { get; set; }

        public String Address { get; set; }

        public String VmConfigFile { get; set; }

        public bool Execute { get; set; }

        public String CommandArguments { get; set; }

        public Boolean CopyToTarget { get; set; }

        public bool Exist { get; set; }

        public bool Registry { get; set; }

        public bool IsVix { get; set; }

        public override Object Parse(String output)
        {
            if (output.Contains("FATAL") || output.Contains("Invalid"))
            {
                throw new WinInjectCommandException(output);
            }

            return output;
        }

        public override String RetrieveArguments(IShellEscaper escaper)
        {
            var arguments = new StringBuilder();

            if (!String.IsNullOrEmpty(SourcePath))
            {
                arguments.Append(String.Format(" -s {0}", QuoteArgument(SourcePath)));
            }

            if ( !String.IsNullOrEmpty(TargetFileName) )
            {
                string adminTmpFile = String.Format(@"\\{0}\admin$\temp\{1}", Address, TargetFileName);
                arguments.Append(String.Format(" -t {0}", QuoteArgument(adminTmpFile)));
            }

            arguments.Append(String.Format(" -e {0}", QuoteArgument(Address)));

            if (!String.IsNullOrEmpty(CommandArguments))
            {
                arguments.Append(String.Format(" -a {0}", QuoteArgument(CommandArguments)));
            }

            if (Registry)
            {
                arguments.Append(" -k");
            }

            if (Execute)
            {
                arguments.Append(" -r");
            }

            if (!CopyToTarget)
            {
                arguments.Append(" -n");
            }

            if (Exist)
            {
                arguments.Append(" -x");
            }

            return arguments.ToString();
        }

        #endregion

        private static String QuoteArgument(String value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return "\"\"";
            }

            string escaped = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
            escaped = Regex.Replace(escaped, @"(\\+)$", "$1$1");
            return "\"" + escaped + "\"";
        }
    }
}
