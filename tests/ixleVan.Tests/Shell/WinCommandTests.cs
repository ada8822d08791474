using Xunit;
using Zalvitec.Common.FileSystem.Windows;
using Zalvitec.Shell.Commands.Windows.Native;

namespace ixleVan.Tests.Shell
{
    /// <summary>
    /// The arguments of the Windows native commands as WinShellAdapter builds them (with the Windows shell escaper):
    /// a file name or text with spaces reaches the shell as one word.
    /// </summary>
    public class WinCommandTests
    {
        [Fact]
        public void FileNamesAndTextWithSpaces_AreEscapedInTheArguments()
        {
            var escaper = new WindowsShellCommandEscaper();

            Assert.Equal(@" C\:/Backups/old\ log.txt", new CommandDel { Filename = "C:/Backups/old log.txt" }.RetrieveArguments(escaper));
            Assert.Equal(@" job\ done > C\:/Backups/run\ log.txt", new RedirectOutput(new CommandEcho { String = "job done" }, "C:/Backups/run log.txt").RetrieveArguments(escaper));
            Assert.Equal(@" old\ log.txt < del\ list.txt", new RedirectInput(new CommandDel { Filename = "old log.txt" }, "del list.txt").RetrieveArguments(escaper));
        }
    }
}
