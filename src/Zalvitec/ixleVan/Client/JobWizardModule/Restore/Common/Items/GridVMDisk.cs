/*
 * A grid row for one virtual disk to restore. It shows the disk entry name and forwards the target
 * datastore to the wrapped RestoreDisk.
 */
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Items
{
    public class GridVMDisk : GridDisk
    {
        public GridVMDisk(RestoreDisk disk)
            : base()
        {
            Disk = disk;
            Enabled = false;
        }

        public RestoreDisk Disk { get; set; }

        /// <summary>
        /// Only the getter is overridden, so assigning Name uses the inherited setter and does not
        /// affect this value. Thin disks get a (thin) suffix.
        /// </summary>
        public override string Name
        {
            get
            {
                if (IsThinDisk)
                    return Disk.DiskEntry + " (thin)";
                else
                    return Disk.DiskEntry;
            }
        }

        /// <summary>
        /// This is display text only and is separate from HostDatastore.
        /// </summary>
        public string RestoreToDatastoreName { get; set; }
        /// <summary>
        /// Writes straight into Disk.DiskDatastore.
        /// </summary>
        public DatastoreDTO HostDatastore
        {
            get
            {
                return Disk.DiskDatastore;
            }
            set
            {
                Disk.DiskDatastore = value;
            }
        }

    }
}
