/*
 * Event data holding a file-level restore configuration, set once in the constructor and read-only
 * to other classes.
 */
using System;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.Common.EventArguments
{
    public class RunFLREventArgs : EventArgs
    {
        public FileLevelRestoreConfigDTO FLRConfiguration { get; private set; }

        public RunFLREventArgs(FileLevelRestoreConfigDTO config)
        {
            FLRConfiguration = config;
        }
    }
}
