/*
 * Serializable description of one VM disk, with nested enums for its type and mode. Each new disk
 * gets its own DiskId from Guid.NewGuid and starts with ChangeID "*". The three ID setters ignore
 * null or empty input, so a stored ID can only be replaced by another non-empty value, never
 * cleared. IsIndependent and BusAddress are computed on each read from DiskMode and from the bus
 * and unit numbers.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Facade.VirtualMachine
{
    [Serializable]
    public class VirtualMachineDisk
    {
        #region Fields

        /// <summary>
        /// Starting ChangeID for every new disk. It stays in place until a non-empty value is
        /// assigned.
        /// </summary>
        public const string ALL_CHANGE_INFO = "*";
        protected bool _thinProvisioned;
        protected string _changeID;
        protected string _contentID;
        protected string _parentContentID;
        /// <summary>
        /// Filled once per instance and exposed through a getter only, so separately built disks
        /// get different ids. Binary serialization copies the stored value along with the rest of
        /// the object.
        /// </summary>
        private readonly Guid _diskId = Guid.NewGuid();

        #endregion

        #region Constructors

        public VirtualMachineDisk()
        {
            // The assignment of false only spells out the field's default. The meaningful step is
            // the starting change ID.
            _changeID = ALL_CHANGE_INFO;
            _thinProvisioned = false;
        }

        #endregion
        public bool IsIndependent
        {
            get
            {
                // True only for the two independent modes. unset, persistent and unsupported all
                // count as not independent, and the alias spellings compare equal because they
                // share these values.
                return (
                    DiskMode == VirtualMachineVirtualDiskModes.independent_nonpersistent ||
                    DiskMode == VirtualMachineVirtualDiskModes.independent_persistent);
            }
        }
        public String ParentContentID
        {
            get { return _parentContentID; }
            set
            {
                // Null or empty input is dropped, so a caller cannot clear this value. For
                // example, assigning "" after "abc" leaves "abc".
                if (!string.IsNullOrEmpty(value))
                    _parentContentID = value;
            }
        }

        public String ContentID
        {
            get { return _contentID; }
            set
            {
                // Follows the same rule as ParentContentID: null or empty assignments are ignored.
                if (!string.IsNullOrEmpty(value))
                    _contentID = value;
            }
        } //Content id of the header disk
        public String ChangeID
        {
            get { return _changeID; }
            set
            {
                // Null or empty input is ignored, so ChangeID stays "*" until a real value
                // arrives.
                if (!string.IsNullOrEmpty(value))
                    _changeID = value;
            }
        } //Change id of the header disk
        /// <summary>
        /// Example: BusNumber 0 and UnitNumber 2 give "0:2". Neither part is range-checked.
        /// </summary>
        public string BusAddress { get { return string.Format("{0}:{1}", BusNumber, UnitNumber); } }
        public int BusNumber { get; set; }
        public int UnitNumber { get; set; }
        public bool ThinProvisioned
        {
            get { return _thinProvisioned; }
            set { _thinProvisioned = value; }
        }
        public String DatastoreVirtualizationObjectRefID { get; set; }
        public String DatastoreID { get; set; }
        public String FriendlyName { get; set; }
        public String FlatFileName { get; set; }
        public String BaseFlatFileName { get; set; }
        public String BaseStubFileName { get; set; }
        public String StubFileName { get; set; }
        public String SCSIID { get; set; }
        public Guid DiskId { get { return _diskId; } }
        public Int64 CapacityInKB { get; set; }
        public VirtualMachineDiskTypes DiskType { get; set; }
        public VirtualMachineVirtualDiskModes DiskMode { get; set; }
        public int DeviceKey { get; set; }
        /// <summary>
        /// Not initialised anywhere in the class, so DiskLayoutFiles is null on a new disk until it
        /// is set.
        /// </summary>
        public List<String> DiskLayoutFiles { get; set; }

        public override string ToString()
        {
            // Leaves out DiskId, the three IDs, the bus address and the layout files, so two disks
            // can print the same text.
            return
                string.Format("[VirtualMachineDisk: DatastoreID:{0}, FriendlyName:{1}, FlatFileName:{2}, StubFileName:{3}, SCSID: {4}, CapacityInKB:{5}, DiskType:{6}, DiskMode:{7}, ThinDisk:{8}]", DatastoreID, FriendlyName, FlatFileName, StubFileName, SCSIID, CapacityInKB, DiskType, DiskMode, ThinProvisioned);
        }

        /// <summary>
        /// The types of disks ixleVan can back up.
        /// </summary>
        public enum VirtualMachineDiskTypes
        {
            [ReadableDescriptionAttribute("VirtualMachineDiskTypePhysicalRdmFriendlyName", "VirtualMachineDiskTypePhysicalRdmDescription")]
            PhysicalRdm,

            [ReadableDescriptionAttribute("VirtualMachineDiskTypeVirtualRdmFriendlyName", "VirtualMachineDiskTypeVirtualRdmDescription")]
            VirtualRdm,

            [ReadableDescriptionAttribute("VirtualMachineDiskTypeVirtualFriendlyName", "VirtualMachineDiskTypeVirtualDescription")]
            Virtual,
            /// <summary>
            /// NonRdm and regular are aliases of Virtual (2) and repeat its display-text keys.
            /// </summary>
            [ReadableDescriptionAttribute("VirtualMachineDiskTypeVirtualFriendlyName", "VirtualMachineDiskTypeVirtualDescription")]
            NonRdm = Virtual,
            [ReadableDescriptionAttribute("VirtualMachineDiskTypeVirtualFriendlyName", "VirtualMachineDiskTypeVirtualDescription")]
            regular = Virtual,
            /// <summary>
            /// Flat and MetaData are written as 3 and 4, the values implicit numbering after
            /// regular (2) would give anyway. They have no description attribute.
            /// </summary>
            Flat = 3,
            MetaData = 4
            
        }

        /// <summary>
        /// Modes that a disk capable of being backed up can be in.
        /// </summary>
        public enum VirtualMachineVirtualDiskModes
        {
            /// Not Set
            [ReadableDescriptionAttribute("VirtualMachineVirtualDiskModeUnsetFriendlyName", "VirtualMachineVirtualDiskModeUnsetDescription")]
            unset,
            
            /// Persistent
            [ReadableDescriptionAttribute("VirtualMachineVirtualDiskModePersistentFriendlyName", "VirtualMachineVirtualDiskModePersistentDescription")]
            persistent,
            
            /// Independent persistent
            [ReadableDescriptionAttribute("VirtualMachineVirtualDiskModeIndependentPersistentFriendlyName", "VirtualMachineVirtualDiskModeIndependentPersistentDescription")]
            independent_persistent,
            
            /// Independent non-persistent
            [ReadableDescriptionAttribute("VirtualMachineVirtualDiskModeIndependentNonpersistentFriendlyName", "VirtualMachineVirtualDiskModeIndependentNonpersistentDescription")]
            independent_nonpersistent,

            /// <summary>
            /// unsupported takes 4, after the four named modes 0 to 3. Every member after it is an
            /// alternate spelling of one of the two independent modes.
            /// </summary>
            [ReadableDescriptionAttribute("VirtualMachineVirtualDiskModeUnsupportedFriendlyName", "VirtualMachineVirtualDiskModeUnsupportedDescription")]
            unsupported,
            /// <summary>
            /// With both spellings present, a case-sensitive Enum.Parse accepts either form and
            /// returns the same value.
            /// </summary>
            [ReadableDescriptionAttribute("VirtualMachineVirtualDiskModeIndependentPersistentFriendlyName", "VirtualMachineVirtualDiskModeIndependentPersistentDescription")]
            IndependentPersistent = independent_persistent,
            [ReadableDescriptionAttribute("VirtualMachineVirtualDiskModeIndependentPersistentFriendlyName", "VirtualMachineVirtualDiskModeIndependentPersistentDescription")]
            Independent_Persistent = independent_persistent,
            [ReadableDescriptionAttribute("VirtualMachineVirtualDiskModeIndependentNonpersistentFriendlyName", "VirtualMachineVirtualDiskModeIndependentNonpersistentDescription")]
            IndependentNonPersistent = independent_nonpersistent,
            [ReadableDescriptionAttribute("VirtualMachineVirtualDiskModeIndependentNonpersistentFriendlyName", "VirtualMachineVirtualDiskModeIndependentNonpersistentDescription")]
            Independent_NonPersistent = independent_nonpersistent,
            [ReadableDescriptionAttribute("VirtualMachineVirtualDiskModeIndependentNonpersistentFriendlyName", "VirtualMachineVirtualDiskModeIndependentNonpersistentDescription")]
            Independent_Nonpersistent = independent_nonpersistent
        }     
    }
}
