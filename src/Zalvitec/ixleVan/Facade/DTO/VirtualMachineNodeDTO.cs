/*
 * Describes a virtual machine inventory node: identity, power and connection state, guest details,
 * file locations, datastores, disks, adapters, snapshot tree and change-tracking state. Most
 * properties wrap backing fields whose setters write only when the value differs, and Version and
 * ChangeId ignore null. The hardware version is derived in steps: Version falls back to the
 * attached configuration when no text is stored, VersionNumber strips the vmx- prefix and parses
 * the rest, and IsCBTSupported compares that number with CBT_VERSION. StringFormat joins the main
 * properties with the base node text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.VirtualMachine;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class VirtualMachineNodeDTO : InventoryNodeDTO
    {
        /// <summary>
        /// Returned by VersionNumber when the version text is empty or not a number.
        /// </summary>
        public const int INVALID_VERSION = 0;
        /// <summary>
        /// Lowest version number for which IsCBTSupported is true.
        /// </summary>
        public const int CBT_VERSION = 7;
        /// <summary>
        /// Stripped from version text before parsing, so vmx-07 becomes 07 and parses to 7.
        /// </summary>
        public const string VMX_PREFIX = "vmx-";
        /// <summary>
        /// Version text whose number equals CBT_VERSION.
        /// </summary>
        public const string VERSION_7 = "vmx-07";

        private bool _isTemplate;
        /// <summary>
        /// Connection and power state start as Unknown.
        /// </summary>
        private VirtualMachineConnectionStateTypes _connectionState = VirtualMachineConnectionStateTypes.Unknown;
        private PowerStateTypes _powerState = PowerStateTypes.Unknown;
        /// <summary>
        /// String fields start empty, so their getters return empty text until set; _runtimeguestID
        /// is the exception and starts null.
        /// </summary>
        private string _uuid = string.Empty;
        private string _annotation = string.Empty;
        private HostSystemNodeDTO _parentHostSystemNodeDTO;
        private FolderNodeDTO _parentFolderNodeDTO;
        /// <summary>
        /// Collections start empty, but their setters accept any list, including null.
        /// </summary>
        private List<string> _configFiles = new List<string>();
        private Dictionary<string, DatastoreDTO> _datastores = new Dictionary<string, DatastoreDTO>();
        private List<VirtualMachineDisk> _disks = new List<VirtualMachineDisk>();
        private List<VirtualMachineAdapter> _adapters = new List<VirtualMachineAdapter>();
        private string _logDirectory = string.Empty;
        private string _suspendDirectory = string.Empty;
        private string _snapshotDirectory = string.Empty;
        private string _vmPathName = string.Empty;
        private string _guestFullName = string.Empty;
        private string _guestID = string.Empty;
        private string _version = string.Empty;
        private string _changeId = string.Empty;
        private CBTStates _cbtState;
        private bool _isVssEnabled;
        private bool _quiesce;
        private SnapshotDTO _rootSnapshotDTO;
        /// <summary>
        /// Excluded from binary serialization. A deserialized copy therefore has no configuration,
        /// and Version returns only the stored text.
        /// </summary>
        [NonSerialized]
        private IVirtualMachineConfig _vmConfig;
        private string _runtimeguestID;

        public VirtualMachineNodeDTO()
        {
            // Sets the inherited sort value to 6.
            _sortValue = 6;
        }

        public Dictionary<string, DatastoreDTO> Datastores
        {
            get { return _datastores; }
            // The inequality guard only skips writing the same reference; the result matches a
            // plain assignment, null included.
            set { if (_datastores != value) _datastores = value; }
        }

        public List<VirtualMachineDisk> Disks
        {
            get { return _disks; }
            set { if (_disks != value) _disks = value; }
        }

        public List<VirtualMachineAdapter> Adapters
        {
            get { return _adapters; }
            set { if (_adapters != value) _adapters = value; }
        }

        public VirtualMachineConnectionStateTypes ConnectionState
        {
            get { return _connectionState; }
            set { if (_connectionState != value) _connectionState = value; }
        }

        public PowerStateTypes PowerState
        {
            get { return _powerState; }
            set { if (_powerState != value) _powerState = value; }
        }

        public string Version
        {
            get 
            {
                // Stored text wins. The configuration's Version is read only when the stored text
                // is empty and a configuration is attached.
                string utilityVersion = _version;

                if (string.IsNullOrEmpty(utilityVersion) && VMConfiguration != null)
                {
                    utilityVersion = VMConfiguration.Version;
                }

                return utilityVersion;
            }

            // Null is ignored and the previous text is kept. An empty string is stored and lets
            // the fallback apply.
            set { if (value != null) _version = value; }
        }

        public int VersionNumber
        {
            get
            {
                // Example: vmx-07 gives 7 and vmx-4 gives 4. Text with other characters, such as a
                // letter suffix, fails to parse and gives INVALID_VERSION.
                int versionNumber = INVALID_VERSION;
                string version = Version.Replace(VMX_PREFIX, "");
                if (!int.TryParse(version, out versionNumber))
                {
                    versionNumber = INVALID_VERSION;
                }

                return versionNumber;
            }
        }

        public bool IsCBTSupported
        {
            get
            {
                // vmx-07 gives true and vmx-04 gives false; any unparsable version gives 0 and so
                // false.
                return VersionNumber >= CBT_VERSION;
            }
        }

        public string ChangeId
        {
            get { return _changeId; }
            // Null is ignored and the previous value is kept; it starts empty.
            set { if (value != null) _changeId = value; }
        }

        public bool IsTemplate
        {
            get { return _isTemplate; }
            set { if (_isTemplate != value) _isTemplate = value; }
        }

        public FolderNodeDTO ParentFolderNodeDTO
        {
            get { return _parentFolderNodeDTO; }
            set { if (_parentFolderNodeDTO != value) _parentFolderNodeDTO = value; }
        }

        public HostSystemNodeDTO ParentHostSystemNodeDTO
        {
            get { return _parentHostSystemNodeDTO; }
            set { if (_parentHostSystemNodeDTO != value) _parentHostSystemNodeDTO = value; }
        }

        public string UUID
        {
            get { return _uuid; }
            set { if (_uuid != value) _uuid = value; }
        }

        public string Annotation
        {
            get { return _annotation; }
            // Unlike most setters here, this one stores null.
            set { _annotation = value; }
        }

        public bool Quiesce
        {
            get { return _quiesce; }
            set { if (_quiesce != value) _quiesce = value; }
        }

        public bool IsVssEnabled
        {
            get { return _isVssEnabled; }
            set { if (_isVssEnabled != value) _isVssEnabled = value; }
        }

        public string LogDirectory
        {
            get { return _logDirectory; }
            set { if (_logDirectory != value) _logDirectory = value; }
        }

        public string SnapshotDirectory
        {
            get { return _snapshotDirectory; }
            set { if (_snapshotDirectory != value) _snapshotDirectory = value; }
        }

        public string SuspendDirectory
        {
            get { return _suspendDirectory; }
            set { if (_suspendDirectory != value) _suspendDirectory = value; }
        }

        public string VMPathName
        {
            get { return _vmPathName; }
            set { if (_vmPathName != value) _vmPathName = value; }
        }

        public bool DiskUuidEnabled { get; set; }

        public string GuestFullName
        {
            get { return _guestFullName; }
            set { if (_guestFullName != value) _guestFullName = value; }
        }

        public string GuestID
        {
            get { return _guestID; }
            set { if (_guestID != value) _guestID = value; }
        }

        public string RuntimeGuestID
        {
            // The only string backing field with no initializer, so it reads null until set.
            get { return _runtimeguestID; }
            set { if (_runtimeguestID != value) _runtimeguestID = value; }
        }

        public string GuestIpAddress { get; set; }

        public List<string> ConfigFiles
        {
            get { return _configFiles; }
            set { if (_configFiles != value) _configFiles = value; }
        }

        public SnapshotDTO RootSnapshot
        {
            get { return _rootSnapshotDTO; }
            set { if (_rootSnapshotDTO != value) _rootSnapshotDTO = value; }
        }

        public IVirtualMachineConfig VMConfiguration
        {
            get { return _vmConfig; }
            // Attaching a configuration changes what Version, VersionNumber and IsCBTSupported
            // return whenever no version text is stored.
            set { _vmConfig = value; }
        }

        public CBTStates CBTState
        {
            get { return _cbtState; }
            // Set directly and independent of IsCBTSupported; both appear in StringFormat.
            set { _cbtState = value; }
        }

        public override string StringFormat()
        {
            // Concatenates each datastore's ToString with no separator, in dictionary enumeration
            // order.
            StringBuilder datastoresStringBuilder = new StringBuilder();

            foreach (DatastoreDTO datastoreDTO in Datastores.Values)
            {
                datastoresStringBuilder.Append(datastoreDTO.ToString());
            }

            // Placeholders are numbered by argument position, not by text order: IsCBTSupported is
            // argument 12, IsTemplate 13 and CBTState 14, yet they print right after IsVssEnabled.
            // A new field needs an appended argument and its new index.
            return string.Format("{0}, " +
                                 "UUID:{1}, " +
                                 "PowerState:{2}, " +
                                 "Quiesce:{3}, " +
                                 "IsVssEnabled:{4}, " +
                                 "IsCBTSupported: {12} " +
                                 "CBTState: {14} " +
                                 "IsTemplate: {13} " +
                                 "LogDirectory:{5}, " +
                                 "SnapshotDirectory:{6}, " +
                                 "SuspendDirectory:{7}, " +
                                 "VMPathName:{8}, " +
                                 "GuestFullName:{9}, " +
                                 "Datastores:{10}, " +
                                 "Snapshots:{11}",
                                 base.StringFormat(),
                                 UUID,
                                 PowerState,
                                 Quiesce,
                                 IsVssEnabled,
                                 LogDirectory,
                                 SnapshotDirectory,
                                 SuspendDirectory,
                                 VMPathName,
                                 GuestFullName,
                                 datastoresStringBuilder,
                                 RootSnapshot,
                                 IsCBTSupported,
                                 IsTemplate,
                                 CBTState);
        }
    }
}
