using Zalvitec.Common.FileSystem;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    /// <summary>
    /// UNIX command to print or control the kernel ring buffer. 
    /// This command simply returns whatever ouput that the kernel buffer contains.
    /// </summary>
    class ShellCommandDmesg : ShellCommand
    {
        /// <summary>
        /// There is no Parse override, so the raw output is handled by the base class.
        /// </summary>
        public override string Build(IShellEscaper escaper)
        {
            return base.Build(escaper) + "dmesg";
        }
    }
}
