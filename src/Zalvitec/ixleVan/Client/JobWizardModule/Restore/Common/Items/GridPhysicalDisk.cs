/*
 * Wraps a DiskInformation as a row of the physical disk grid. The row shows a one-based number,
 * the friendly name and a formatted capacity, and it holds the chosen restore disk and the
 * candidate disks.
 */
using System.Collections.Generic;
using Zalvitec.Common;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Items
{
    public class GridPhysicalDisk : GridDisk
    {
        public GridPhysicalDisk(DiskInformation disk)
            : base()
        {
            Disk = disk;
            // Every row starts disabled, whatever the disk is.
            Enabled = false;
        }

        public override string Name
        {
            get
            {
                    // Name is read from Disk, so a value given to the setter is stored in the base
                    // but never returned.
                    return Disk.FriendlyName;
            }
            set
            {
                base.Name = value;
            }
        }

        public int Number
        {
            // Disk.Number is zero-based, so disk 0 shows as 1.
            get { return Disk.Number + 1; }
        }

        public string SizeinGB
        {
            get
            {
                    // A capacity of -1 shows NA. Otherwise KB/1024/1024 gives GB: 52428800 KB
                    // gives 50.00. The 00.00 format pads sizes below 10, so 5 GB shows as 05.00.
                    return (Disk.CapacityInKb != -1)
                               ? string.Format("{0:00.00} GB {1}", (decimal)Disk.CapacityInKb/1024/1024,
                                               ixleVanCommonStrings.total)
                               : ixleVanCommonStrings.NA;
            }
        }

        public string RestoreDisk { get; set; }

        internal List<PhysicalDiskDTO> RestoreDisks { get; set; }

        public DiskInformation Disk { get; set; }

    }
}
