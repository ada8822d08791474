using System;
using System.Text.RegularExpressions;
using Zalvitec.Common.FileSystem;
using Zalvitec.Shell.DependencyManagement;

namespace Zalvitec.BET.LinuxVA
{
    public class ShellCommandVaVersion : ShellCommandBinaryBase
    {
        #region  Overrides
        public override String Build(IShellEscaper escaper)
        {
            return ("cat /etc/vzvaversion");
        }

        public override Object Parse(String output)
        {
            if (!Regex.IsMatch(output, @"^\d+\.\d+\.\d+$")) return null;

            return output;
        }

        #endregion
    }
}
