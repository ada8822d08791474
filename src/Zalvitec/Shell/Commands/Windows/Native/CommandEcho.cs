/*
 * Builds the argument text for an echo command: a leading space, then the escaped String value.
 */
using Zalvitec.Common.FileSystem;

namespace Zalvitec.Shell.Commands.Windows.Native
{
    public class CommandEcho : WinCommand
    {
        public string String { get; set; }

        public override string RetrieveArguments(IShellEscaper escaper)
        {
            return string.Format(" {0}", escaper.Escape(String));
        }
    }
}
