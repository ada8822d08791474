/*
 * Builds the argument text for a delete command: a leading space, then the escaped Filename.
 */
using Zalvitec.Common.FileSystem;

namespace Zalvitec.Shell.Commands.Windows.Native
{
    public class CommandDel : WinCommand
    {
        public string Filename { get; set; }
        public override string RetrieveArguments(IShellEscaper escaper)
        {
            return string.Format(" {0}", escaper.Escape(Filename));
        }
    }
}
