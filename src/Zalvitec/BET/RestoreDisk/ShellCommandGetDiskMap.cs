using System.Text;
using Zalvitec.BET.Packages.Wrappers;
using Zalvitec.Common.FileSystem;
using Zalvitec.Shell.DependencyManagement;

namespace Zalvitec.BET.RestoreDisk
{
    public class ShellCommandGetDiskMap : ShellCommandBinaryBase
    {
        public const string EMPTY_MAP = @"<DiskMap></DiskMap>";

        public override string Build(IShellEscaper escaper)
        {
            var s = new StringBuilder(base.Build(escaper));

            s.Append("utils/get-diskmap");

            return s.ToString();
        }

        public override object Parse(string output)
        {
            // Check to see if an error was returned.
            // If not, assume the output is valid and return. The consumer will need to validate the output.
            if (!output.ToLower().Contains("diskmap"))
            {
                return EMPTY_MAP;
            }
            return output;
        }

        public override Package RequiredPackage()
        {
            return new RestoreOsPackage();
        }
    }
}
