// The ixleVan service's entry point: 041's Startup.Main, which stands in the library beside the managers that use it.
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
