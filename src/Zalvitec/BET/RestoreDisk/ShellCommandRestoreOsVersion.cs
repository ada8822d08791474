using System.Text.RegularExpressions;
using Zalvitec.Common.FileSystem;
using Zalvitec.Shell.DependencyManagement;

namespace Zalvitec.BET.RestoreDisk
{
    internal class ShellCommandRestoreOsVersion : ShellCommandBinaryBase
    {
        public override string Build(IShellEscaper escaper)
        {
            return "cat /etc/vzrestoreos";
        }

        public override object Parse(string output)
        {
            var pattern = "^(?:(\\d+)\\.){1,}\\d+$";
            if (!Regex.IsMatch(output, pattern)) return null;

            return output;
        }
    }
}
