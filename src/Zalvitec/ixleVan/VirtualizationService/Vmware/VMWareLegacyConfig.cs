/*
 * Builds a virtual machine description from the text of a VMX-style configuration file, or from a
 * serialized storage object that carries that text. Setting VMConfig stores the text in Storage
 * and then passes each line through a set of regex handlers. The handlers fill the disk, NIC,
 * controller, floppy and CD collections and the scalar fields. GetDisks and GetAdapters later turn
 * those collections into the facade's disk and adapter objects. ChangeDiskCapacity and GetDisks
 * share one device-key formula, so a key produced by one can be resolved by the other.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Zalvitec.Logging;
using Zalvitec.Vmware.Vim20;
using Zalvitec.ixleVan.Exceptions.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    [Serializable]
    public class VMWareLegacyConfig : VirtualMachineConfig<VMwareXMLLegacyStorage>
    {
        /// <summary>
        /// In every pattern the lone "." on each side of the value group matches any one character,
        /// normally the quotes. For example, memsize = "1024" captures 1024. None of the patterns
        /// is anchored, so a match can start anywhere in the line.
        /// </summary>
        const string AnnotPattern = @"(?<identifier>_annotation)\s+=\s+.(?<value>.+)."; 
        const string ControllerPattern = @"(?<identifier>scsi\d).virtualDev\s+=\s+.(?<value>.+).";
        const string DiskPattern = @"(?<identifier>scsi(?<controller>\d+):(?<drive>\d+)).(?<key>\w+)\s+=\s+.(?<value>.+).";
        const string FloppyPattern = @"(?<identifier>floppy\d).present\s+=\s+.true.";
        const string GuestAltPattern = @"_guestOSAltName\s+=\s+.(?<value>.+).";
        /// <summary>
        /// Unlike the other patterns, this one allows exactly one whitespace character around "=".
        /// A _guestOSAltName line does not match, because the "A" after _guestOS is not whitespace.
        /// </summary>
        const string GuestOSPattern = @"_guestOS\s=\s.(?<value>.+).";
        const string NicPattern = @"(?<identifier>ethernet(?<card>\d+)).(?<key>\w+)\s+=\s+.(?<value>.+).";
        const string SyncPattern = @"tools._syncTime\s+=\s+.true.";
        const string UuidPattern = @"(?<identifier>_uuid.\w+)\s+=\s+.(?<value>.+).";
        const string CdPattern = @"ide(?<identifier>\d:\d).present\s+=\s+.true.";
        const string MemPattern = @"memsize\s+=\s+.(?<value>.+).";
        const string CpuPattern = @"numvcpus\s+=\s+.(?<value>.+).";

        private string _annotation;
        private readonly Dictionary<string, string> _controllerTypes = new Dictionary<string, string>();
        private readonly Dictionary<string, VirtualDisk> _disks = new Dictionary<string, VirtualDisk>();
        private readonly List<string> _floppies = new List<string>();
        private string _guestOS;
        private string _guestOSAltName;
        private readonly List<string> _cDs = new List<string>();
        private readonly Dictionary<string, VirtualPCNet32> _nics = new Dictionary<string, VirtualPCNet32>();
        private bool _syncTime;
        private string _uuid;
        /// <summary>
        /// Defaults used when the file has no memsize or numvcpus line. A later matching line
        /// overwrites them.
        /// </summary>
        private long _memMb = 32L;
        private int _numVcpus = 1;
        private string _vmConfig = string.Empty;

        protected string _name;
        protected string _vmPath;
        protected string _version;
        protected string _guestFullName;

        public Dictionary<string, VirtualDisk> Disks
        {
            get { return _disks; }
        }
        
        public Dictionary<string, VirtualPCNet32> Nics
        {
            get { return _nics; }
        }

        public string Uuid
        {
            get { return _uuid; }
        }

        public string Annotation
        {
            get { return _annotation; }
        }

        public Dictionary<string, string> ControllerTypes
        {
            get { return _controllerTypes; }
        }

        public List<string> Floppies
        {
            get { return _floppies; }
        }

        public bool SyncTime
        {
            get { return _syncTime; }
            set { _syncTime = value; }
        }

        public string GuestOS
        {
            get { return _guestOS; }
            set { _guestOS = value; }
        }

        /// <summary>
        /// Setting this does not clear the collections. Assigning a second configuration adds to or
        /// updates entries left by the first one.
        /// </summary>
        public string VMConfig 
        { 
            get { return _vmConfig; }
            set 
            {
                _vmConfig = value;
                this.Storage.VMConfig = value;
                ParseVmx(_vmConfig);
            }
        }

        public string GuestOSAltName
        {
            get { return _guestOSAltName; }
            set { _guestOSAltName = value; }
        }

        public List<string> CDs
        {
            get { return _cDs; }
        }

        public long MemMB
        {
            get { return _memMb; }
            set { _memMb = value; }
        }

        public int NumVcpus
        {
            get { return _numVcpus; }
            set { _numVcpus = value; }
        }

        #region Constructors

        public VMWareLegacyConfig(LegacyFileDTO legacyFileDTO)
        {
            // VMConfig is assigned first, so the file is parsed before the DTO's path, name and
            // version fields are copied.
            this.VMConfig = legacyFileDTO.VmConfig;
            _vmPath = legacyFileDTO.VmConfigPath;
            _name = legacyFileDTO.VmName;
            _guestFullName = string.Empty;
            this.Storage.Version = legacyFileDTO.Version;
            _version = legacyFileDTO.Version;
            this.Storage.ixleVanVersion = legacyFileDTO.ixleVanVersion;
        }

        #endregion

        /// <summary>
        /// Built once per type with the extra types that VMwareXMLLegacyStorage lists. Every
        /// deserializing construction reuses it.
        /// </summary>
        static readonly XmlSerializer Serializer = new XmlSerializer(typeof(global::Zalvitec.ixleVan.Facade.Repositories.VMwareXMLLegacyStorage), global::Zalvitec.ixleVan.Facade.Repositories.VMwareXMLLegacyStorage.SerializiableTypes);

        /// <summary>
        /// Only VMConfig and Bios are taken from the deserialized object. Name, VMPath and Version
        /// stay null here, because they are set only by the DTO constructor.
        /// </summary>
        public VMWareLegacyConfig(string configInfoXML)
        {

            VMwareXMLLegacyStorage storageObj;

            StringReader sr = new StringReader(configInfoXML);
            XmlTextReader xReader = new XmlTextReader(sr);
            // DTD processing is prohibited and no resolver is set, so the XML reader does not
            // process a DTD or fetch external resources.
            xReader.DtdProcessing = DtdProcessing.Prohibit;
            xReader.XmlResolver = null;

            storageObj = (VMwareXMLLegacyStorage)Serializer.Deserialize(xReader);

            this.VMConfig = storageObj.VMConfig;
            this.Storage.Bios = storageObj.Bios;

        }

        public override string Name
        {
            get { return _name; }
        }

        public override string VMPath
        {
            get { return _vmPath; }
        }

        public override string GuestFullName
        {
            get { return _guestFullName; }
        }

        public override string Bios
        {
            get { return this.Storage.Bios; }
            set { this.Storage.Bios = value; }
        }

        /// <summary>
        /// Returns 0 whatever the file says. The parsed values are available through NumVcpus and
        /// MemMB instead.
        /// </summary>
        public override int CPUCount
        {
            get { return 0; }
        }

        public override int MemoryInMB
        {
            get { return 0; }
        }

        public override bool ChangeBlockTrackingEnabled
        {
            get { return false; }
            set { }
        }

        public override string Version
        {
            get { return _version; }
        }

        public override string CurrentSnapshot { get; set; }

        public override SnapshotDTO RootSnapshot { get; set; }

        public override List<SnapshotLayoutDTO> SnapshotLayouts { get; set; }

        /// <summary>
        /// Decodes a key of the form 2000 + controller * 16 + unit, which is the same formula
        /// GetDisks uses. For example, 2017 gives 17 / 16 = 1 and 17 % 16 = 1, so it looks up
        /// "scsi1:1". A key with no matching disk raises VirtualDeviceException, and the disk is
        /// left unchanged.
        /// </summary>
        public override void ChangeDiskCapacity(int deviceKey, int newCapacityInKB)
        {
            VirtualDisk disk = null;
            this.Disks.TryGetValue(string.Format("scsi{0}:{1}", (deviceKey - 2000) / 16, (deviceKey - 2000) % 16), out disk);
            if (disk == null)
            {
                throw new VirtualDeviceException(string.Format("Device {0} is not a VirtualDisk type.", deviceKey));
            }

            // Only the in-memory VirtualDisk changes; the stored VMConfig text is not rewritten.
            disk.capacityInKB = newCapacityInKB;
        }

        #region Local Functions

        /// <summary>
        /// Produces one entry per parsed disk, in dictionary order. Each disk's backing is the one
        /// assigned last by SetDiskFileName.
        /// </summary>
        public override List<VirtualMachineDisk> GetDisks()
        {
            List<VirtualMachineDisk> vmDisks = new List<VirtualMachineDisk>();

            foreach (VirtualDisk disk in this.Disks.Values)
            {
                VirtualMachineDisk vmDisk = new VirtualMachineDisk();
                // DiskType is always Virtual here, so the ternary below always takes the "-flat"
                // branch. For example, "vm.vmdk" gives the flat name "vm-flat.vmdk" and the
                // friendly name "vm".
                vmDisk.DiskType = VirtualMachineDisk.VirtualMachineDiskTypes.Virtual;

                vmDisk.StubFileName = ((VirtualDeviceFileBackingInfo)disk.backing).fileName;
                vmDisk.FlatFileName = vmDisk.DiskType == VirtualMachineDisk.VirtualMachineDiskTypes.Virtual 
                    ? vmDisk.StubFileName.Replace(".vmdk", "-flat.vmdk") 
                    : vmDisk.StubFileName.Replace(".vmdk", "-rdm.vmdk");
                vmDisk.FriendlyName = vmDisk.StubFileName.Replace(".vmdk", string.Empty);
                // In this text the unit number comes first and the controller number second. key
                // holds the controller number because of how HandleDisk fills it.
                vmDisk.SCSIID = string.Format("SCSI ({0}:{1})", disk.unitNumber, disk.key);
                vmDisk.UnitNumber = disk.unitNumber;
                // For example, controller 1, unit 1 gives 2000 + 16 + 1 = 2017, which
                // ChangeDiskCapacity decodes back to "scsi1:1".
                vmDisk.DeviceKey = 2000 + disk.key * 16 + disk.unitNumber;

                vmDisks.Add(vmDisk);
            }

            return vmDisks;
        }

        public override List<VirtualMachineAdapter> GetAdapters()
        {
            List<VirtualMachineAdapter> vmAdapters = new List<VirtualMachineAdapter>();

            // HandleNic never sets backing or deviceInfo, so for parsed NICs info is null and both
            // Name and Label come out as empty strings.
            foreach (VirtualPCNet32 nic in this.Nics.Values)
            {
                VirtualEthernetCard adapter = nic;
                VirtualDeviceDeviceBackingInfo info = (VirtualDeviceDeviceBackingInfo)nic.backing;
                VirtualMachineAdapter vmNic = new VirtualMachineAdapter()
                {
                    key = adapter.key,
                    addressType = adapter.addressType,
                    macAddress = adapter.macAddress,
                    wakeOnLanEnabled = adapter.wakeOnLanEnabled,
                    Label = adapter.deviceInfo == null ? string.Empty : adapter.deviceInfo.label,
                };
                vmNic.wakeOnLanEnabledSpecified = vmNic.wakeOnLanEnabledSpecified;
                vmNic.Name = info == null ? string.Empty : info.deviceName;

                vmAdapters.Add(vmNic);
            }

            return vmAdapters;
        }
        #endregion

        #region Parse Vmx

        /// <summary>
        /// Every line is offered to every handler, and each handler ignores lines its pattern does
        /// not match. Handlers where the last match wins (memory, CPUs, guest, annotation)
        /// therefore take the value from the last matching line. Handlers where the first match
        /// wins (controller types, uuid) keep the earliest one.
        /// </summary>
        private void ParseVmx(string vmxContents)
        {
            using (Tracer trace = new Tracer())
            {
                using (var reader = new StringReader(vmxContents))
                {
                    string configLine;
                    while ((configLine = reader.ReadLine()) != null)
                    {
                        HandleDisk(configLine);
                        HandleNic(configLine);
                        HandleUuid(configLine);
                        HandleAnnotation(configLine);
                        HandleControllerTypes(configLine);
                        HandleFloppies(configLine);
                        HandleSync(configLine);
                        HandleGuest(configLine);
                        HandleAltGuest(configLine);
                        HandleCDs(configLine);
                        HandleCpus(configLine);
                        HandleMem(configLine);
                    }
                }
            }
        }

        private void HandleMem(string configLine)
        {
            Match match = Regex.Match(configLine, MemPattern, RegexOptions.IgnoreCase);
            if (match.Success)
            {
                string value = match.Groups["value"].Value;
                // A non-numeric value makes Convert.ToInt64 throw. The exception leaves ParseVmx,
                // so the remaining lines are not parsed.
                _memMb = Convert.ToInt64(value);
            }
        }

        private void HandleCpus(string configLine)
        {
            Match match = Regex.Match(configLine, CpuPattern, RegexOptions.IgnoreCase);
            if (match.Success)
            {
                string value = match.Groups["value"].Value;
                _numVcpus = Convert.ToInt32(value);
            }
        }

        private void HandleCDs(string configLine)
        {
            Match match = Regex.Match(configLine, CdPattern, RegexOptions.IgnoreCase);
            if (match.Success)
            {
                // The identifier holds only the digit pair, for example "0:0" from ide0:0.present
                // = "true". Repeated lines do not add duplicates.
                string identifier = match.Groups["identifier"].Value;
                if (!_cDs.Contains(identifier)) _cDs.Add(identifier);
            }
        }

        private void HandleAltGuest(string configLine)
        {
            Match match = Regex.Match(configLine, GuestAltPattern, RegexOptions.IgnoreCase);
            if (match.Success)
            {
                _guestOSAltName = match.Groups["value"].Value;
            }
        }

        private void HandleGuest(string configLine)
        {
            Match match = Regex.Match(configLine, GuestOSPattern, RegexOptions.IgnoreCase);
            if (match.Success)
            {
                _guestOS = match.Groups["value"].Value;
            }
        }

        private void HandleSync(string configLine)
        {
            // This handler only ever sets the flag to true. A "false" line does not match the
            // pattern, so it leaves the current value unchanged.
            Match match = Regex.Match(configLine, SyncPattern, RegexOptions.IgnoreCase);
            if (match.Success)
            {
                _syncTime = true;
            }
        }

        private void HandleFloppies(string configLine)
        {
            // This is the only match that is case-sensitive, because no RegexOptions.IgnoreCase is
            // passed.
            Match match = Regex.Match(configLine, FloppyPattern);
            if (match.Success)
            {
                string identifier = match.Groups["identifier"].Value;
                if (!_floppies.Contains(identifier)) _floppies.Add(identifier);
            }
        }

        private void HandleControllerTypes(string configLine)
        {
            Match match = Regex.Match(configLine, ControllerPattern, RegexOptions.IgnoreCase);
            if (match.Success)
            {
                string identifier = match.Groups["identifier"].Value;
                // The first virtualDev line seen for a controller wins, and later lines for the
                // same controller are ignored.
                if (!_controllerTypes.ContainsKey(identifier))
                {
                    _controllerTypes[identifier] = match.Groups["value"].Value;
                }
            }
        }

        private void HandleAnnotation(string configLine)
        {
            Match match = Regex.Match(configLine, AnnotPattern, RegexOptions.IgnoreCase);
            if (match.Success)
            {
                _annotation = match.Groups["value"].Value;
            }
        }

        private void HandleUuid(string configLine)
        {
            Match match = Regex.Match(configLine, UuidPattern, RegexOptions.IgnoreCase);
            if (match.Success)
            {
                string identifier = match.Groups["identifier"].Value;
                // Only the "_uuid.bios" identifier, compared case-insensitively, is used. Once
                // _uuid holds a value, later lines do not replace it.
                if (string.IsNullOrEmpty(_uuid) && identifier.ToLower() == "_uuid.bios")
                {
                    _uuid = match.Groups["value"].Value;
                }
            }
        }

        private void HandleNic(string configLine)
        {
            Match match = Regex.Match(configLine, NicPattern, RegexOptions.IgnoreCase);
            if (match.Success)
            {
                string identifier = match.Groups["identifier"].Value;
                VirtualPCNet32 nic;
                // A NIC is created on the first line that mentions its identifier, with
                // startConnected and allowGuestControl set to true. Later startConnected or
                // allowGuestConnectionControl lines override those defaults.
                if (!_nics.ContainsKey(identifier))
                {
                    nic = new VirtualPCNet32();
                    nic.unitNumber = Convert.ToInt32(match.Groups["card"].Value);
                    nic.unitNumberSpecified = true;
                    nic.connectable = new VirtualDeviceConnectInfo();
                    nic.connectable.allowGuestControl = true;
                    nic.connectable.startConnected = true;
                    _nics[identifier] = nic;
                }
                else
                {
                    nic = _nics[identifier];
                }

                string key = match.Groups["key"].Value;
                // Both "address" and "generatedAddress" write macAddress, so whichever of them
                // comes later in the file wins.
                if (key.ToLower() == "address" || key.ToLower() == "generatedaddress")
                {
                    nic.macAddress = match.Groups["value"].Value;
                }

                if (key.ToLower() == "addresstype")
                {
                    nic.addressType = match.Groups["value"].Value;
                }

                if (key.ToLower() == "startconnected")
                {
                    nic.connectable.startConnected = match.Groups["value"].Value.ToLower() == "true";
                }

                if (key.ToLower() == "allowguestconnectioncontrol")
                {
                    nic.connectable.allowGuestControl = match.Groups["value"].Value.ToLower() == "true";
                }
            }
        }

        private void HandleDisk(string configLine)
        {
            Match match = Regex.Match(configLine, DiskPattern, RegexOptions.IgnoreCase);
            if (match.Success)
            {
                string identifier = match.Groups["identifier"].Value;
                VirtualDisk disk;
                // The first line for a given "scsiN:M" identifier creates the disk. N becomes key
                // and M becomes unitNumber. It gets a placeholder file name until a fileName line
                // arrives.
                if (!Disks.ContainsKey(identifier))
                {
                    disk = new VirtualDisk();
                    disk.unitNumber = Convert.ToInt32(match.Groups["drive"].Value);
                    disk.unitNumberSpecified = true;
                    int controllerKey = Convert.ToInt32(match.Groups["controller"].Value);
                    disk.key = controllerKey;
                    disk.connectable = new VirtualDeviceConnectInfo();
                    disk.connectable.connected = true;
                    SetDiskFileName(disk, "Disk file name is unknown");
                    Disks[identifier] = disk;
                }
                else
                {
                    disk = Disks[identifier];
                }

                string key = match.Groups["key"].Value.ToLower();
                if (key == "filename")
                {
                    // Replaces the whole backing object, not just the name. The early return skips
                    // the "present" check, which cannot apply to a fileName key anyway.
                    SetDiskFileName(disk, match.Groups["value"].Value);
                    return;
                }

                if (key == "present")
                {
                    // Any value other than "true" (compared case-insensitively) marks the disk as
                    // not connected.
                    disk.connectable.connected = match.Groups["value"].Value.ToLower() == "true";
                }
            }
        }

        /// <summary>
        /// Always installs a VirtualDiskFlatVer2BackingInfo. GetDisks relies on every parsed disk
        /// having a file backing, and this method gives one to each disk that HandleDisk creates.
        /// </summary>
        private void SetDiskFileName(VirtualDisk disk, string fileName)
        {
            VirtualDiskFlatVer2BackingInfo backing = new VirtualDiskFlatVer2BackingInfo();
            backing.fileName = fileName;
            disk.backing = backing;
        }
        #endregion        
    }
}
