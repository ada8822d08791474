using System.Linq;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Domain.Engine
{
    abstract internal partial class RestoreVmConfigBase
    {
        // The disk of the save point's configuration that the restore job restores, and the datastore it goes to
        // (null when the job leaves the disk out).

        protected RestoreDisk GetRestoreDisk(object vmConfigInfo, Zalvitec.Vmware.Vim20.VirtualDisk disk, out string datastoreName)
        {
            return GetRestoreDisk(disk.key, out datastoreName);
        }

        protected RestoreDisk GetRestoreDisk(object vmConfigInfo, Zalvitec.Vmware.Vim25.VirtualDisk disk, out string datastoreName)
        {
            return GetRestoreDisk(disk.key, out datastoreName);
        }

        protected RestoreDisk GetRestoreDisk(object vmConfigInfo, Zalvitec.Vmware.Vim40.VirtualDisk disk, out string datastoreName)
        {
            return GetRestoreDisk(disk.key, out datastoreName);
        }

        protected RestoreDisk GetRestoreDisk(object vmConfigInfo, Zalvitec.Vmware.Vim50.VirtualDisk disk, out string datastoreName)
        {
            return GetRestoreDisk(disk.key, out datastoreName);
        }

        private RestoreDisk GetRestoreDisk(int diskKey, out string datastoreName)
        {
            RestoreDisk restoreDisk = _targetVmSavePoint.RestoreDisks == null ? null : _targetVmSavePoint.RestoreDisks.FirstOrDefault(each => each.Key == diskKey);
            datastoreName = restoreDisk == null || restoreDisk.DiskDatastore == null ? null : restoreDisk.DiskDatastore.Name;
            return restoreDisk;
        }
    }
}
