// The ixleVan service's entry point: Startup.Main, which stands in the library beside the managers that use it.
using System;

namespace Zalvitec.ixleVan.Service.Host
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Startup.Main();
        }
    }
}
