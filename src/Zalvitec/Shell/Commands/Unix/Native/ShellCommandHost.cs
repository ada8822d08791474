using Zalvitec.Common.FileSystem;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    /// <summary>
    /// A UNIX command to print the numeric identifier of the current host.
    /// This command simply returns the output of the command.
    /// </summary>
    class ShellCommandHost : ShellCommand
    {
        /// <summary>
        /// This builds "hostid", whose output is returned as-is through the base class.
        /// </summary>
        public override string Build(IShellEscaper escaper)
        {
            return base.Build(escaper) + "hostid";
        }
    }
}
