/*
 * Holds shared names and block-size values for the repository module.
 */
using System;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Constants
{
    internal class Constants
    {

        /// <summary>
        /// Block sizes as text, doubling from 64 to 8192; the default of 1024 appears here as
        /// "1024".
        /// </summary>
        public static string[] BlockSizeTable = new string[]{"64", "128", "256", "512", "1024", "2048", "4096", "8192"};

        public const String REPOSITORY_MAIN_DOCKWORKSPACE = "RepositoryMainDockWorkSpace";

        public const String VIEW_REPOSITORY_REFRESH = "RepositoryRefreshView";

        public const Int32 DEFAULT_BLOCKSIZE = 1024;

    }
}
