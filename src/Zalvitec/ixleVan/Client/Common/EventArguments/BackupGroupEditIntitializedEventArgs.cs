/*
 * Serializable event data carrying the backup group being edited, set once by the constructor
 * through a private setter.
 */
using System;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Client.Common.EventArguments
{
    [Serializable]
    public class BackupGroupEditIntitializedEventArgs : EventArgs
    {
        public BackupGroupDTO CurrentBackupGroup { get; private set; }

        public BackupGroupEditIntitializedEventArgs(BackupGroupDTO BackupGroup)
        {
            this.CurrentBackupGroup = BackupGroup;
        }
    }
}
