/*
 * Turns a PhysicalDiskDTO into a read-only row of the restore disk grid. The constructor computes
 * every display value once from the DTO, and the ColumnHeader attributes mark the displayed
 * properties. The original DTO stays reachable through the PhysicalDiskDTO property.
 */
using System;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Items
{
    public class PhysicalRestoreDiskRow
    {
        private readonly string _diskName = string.Empty;
        private readonly string _totalSpace = string.Empty;
        private readonly string _devicefile = string.Empty;
        private readonly Guid _id = Guid.Empty;
        public PhysicalRestoreDiskRow(PhysicalDiskDTO phyiscalDiskdto)
        {
            // KB/1024/1024 gives GB, so 10485760 KB gives 10. For -1 this gives a tiny negative
            // capacity.
            decimal size = (decimal)phyiscalDiskdto.SizeInKB / 1024 / 1024;
            CapacityInGB = size;
            _id = phyiscalDiskdto.ID;
            // A size of -1 shows NA. Otherwise the 00.00 format pads the value, so 10 becomes
            // 10.00 GB and 5 becomes 05.00 GB, followed by the localized total text.
            _totalSpace = (long)phyiscalDiskdto.SizeInKB == -1 ? ixleVanCommonStrings.NA : string.Format("{0:00.00} GB {1}", size, ixleVanCommonStrings.total);
            // The DTO must be stored before the next two lines, which read Name and DeviceFile
            // through the PhysicalDiskDTO property that returns this field.
            _origDto = phyiscalDiskdto;
            _diskName = PhysicalDiskDTO.Name;
            _devicefile = PhysicalDiskDTO.DeviceFile;
        }
        [ColumnHeader("DiskName", 1)]
        public string DiskName
        {
            get { return _diskName; }
        }
        [ColumnHeader("TotalSpace", 2)]
        public string TotalSpace
        {
            get {return _totalSpace;}
        }
        public decimal CapacityInGB { get; set; }
        /// <summary>
        /// The initializer only applies to code that runs before the constructor body, which always
        /// overwrites this field.
        /// </summary>
        private readonly PhysicalDiskDTO _origDto = new PhysicalDiskDTO();
        public PhysicalDiskDTO PhysicalDiskDTO
        {
            get { return _origDto; }
        }
        [ColumnHeader("DeviceFile", 3)]
        public string DeviceFile
        {
            get { return _devicefile; }
        }
        /// <summary>
        /// Internal, and listed with header position 0.
        /// </summary>
        [ColumnHeader("Id", 0)]
        internal Guid Id
        {
            get { return _id; }
        }
    }
}
