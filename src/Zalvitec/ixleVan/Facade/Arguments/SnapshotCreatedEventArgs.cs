/*
 * Carries the name of a created snapshot, set once at construction.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    public class SnapshotCreatedEventArgs : EventArgs
    {
        public SnapshotCreatedEventArgs(string snapshotName)
        {
            SnapshotName = snapshotName;
        }

        public string SnapshotName { get; private set; }
    }
}
