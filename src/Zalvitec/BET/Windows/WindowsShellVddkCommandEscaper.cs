 /*
  * Escapes paths for VDDK commands by tripling each backslash and putting a backslash before each
  * colon.
  */
 using Zalvitec.Common.FileSystem.Windows;

namespace Zalvitec.BET.Windows
{
    public class WindowsShellVddkCommandEscaper : WindowsShellCommandEscaper
    {
        public override string Escape(string shellCommandText)
        {
            // Example: C:\vm becomes C\:\\\vm.
            string escapedString = shellCommandText.Replace("\\", "\\\\\\").Replace(":", "\\:");
            return escapedString;
        }
    }
}
