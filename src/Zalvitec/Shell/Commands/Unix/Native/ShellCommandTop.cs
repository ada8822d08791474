/*
 * Builds top in batch mode with a single iteration, so it prints one snapshot and exits instead of
 * refreshing.
 */
using System.Text;
using Zalvitec.Common.FileSystem;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    internal class ShellCommandTop : ShellCommand
    {
        public override string Build(IShellEscaper escaper)
        {
            StringBuilder sb = new StringBuilder(base.Build(escaper));
            sb.Append("top");
            sb.Append(" b n 1");
            return sb.ToString();
        }
    }
}
