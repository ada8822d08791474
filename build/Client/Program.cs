// The client shell's Main: starts ShellLauncher, which runs the CAB shell application with ShellForm.
using System;

namespace Zalvitec.ixleVan.Client
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Zalvitec.ixleVan.Client.Shell.ShellLauncher.Run();
        }
    }
}
