/*
 * Builds a bare uptime command by appending it to the prefix returned by ShellCommand.Build.
 */
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    internal class ShellCommandUptime : ShellCommand
    {
        public override string Build(IShellEscaper escaper)
        {
            return base.Build(escaper) + "uptime";
        }
    }
}
