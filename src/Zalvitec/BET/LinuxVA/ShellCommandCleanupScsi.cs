/*
 * Defines a shell command that runs a fixed script path with no arguments. Its text output goes to
 * CleanScsiResults.Parse, and the command requires VzvaPackage.
 */
using Zalvitec.BET.Packages.Wrappers;
using Zalvitec.Common.FileSystem;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.DependencyManagement;

namespace Zalvitec.BET.LinuxVA
{
    public class ShellCommandCleanupScsi : ShellCommand
    {
        public override string Build(IShellEscaper escaper)
        {
            // The escaper is not used because the command string has no arguments to quote.
            return "/root/vautil/clean_scsi.pl";
        }

        public override object Parse(string output)
        {
            return Zalvitec.BET.ReturnTypes.CleanScsiResults.Parse(output);
        }

        public override Package RequiredPackage()
        {
            return new VzvaPackage();
        }
    }
}
