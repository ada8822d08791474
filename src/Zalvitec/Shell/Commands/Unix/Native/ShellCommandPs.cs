/*
 * Builds a plain `ps` after the base prefix and leaves parsing to the base class.
 */
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;


namespace Zalvitec.Shell.Commands.Unix.Native
{
    class ShellCommandPs : ShellCommand
    {
        public override string Build(IShellEscaper escaper)
        {
            return base.Build(escaper) + "ps";
        }
    }
}
