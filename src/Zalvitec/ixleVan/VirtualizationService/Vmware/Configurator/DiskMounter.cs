/*
 * Attaches a disk taken from one VM configuration to a target VM by reconfiguring that VM.
 * DiskMounter picks a version-specific mounter from the concrete type of the original
 * configuration and sets whether the disk is writable. Mount then runs Configure, which builds the
 * VM reference and a one-device add spec, and after that ExecuteMount, which starts the
 * reconfigure task and returns its monitor. DiskMounter20 clones the chosen disk spec, gives it a
 * free device key, a free unit number and the controller of the VM's existing disks, strips a
 * snapshot suffix from the backing file name, and records the placement in AttachedDisks.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Vmware.Vim20;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.Logging;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Configurator
{
    /// <summary>
    /// Describes where a mounted disk sits on the target VM (key, unit, controller, bus) and keeps
    /// the key it had in the source configuration.
    /// </summary>
    [Serializable]
    public class DiskMount
    {
        public int BusNumber { get; set; }
        public int UnitNumber { get; set; }
        public int DeviceKey { get; set; }
        public string MountedPath { get; set; }
        public int ControllerKey { get; set; }
        public bool IsMounted { get; set; }
        public bool IsAttached { get; set; }
        public int OriginalDeviceKey { get; set; }
    }

    public class DiskMounter
    {
        private readonly DiskMounterBase _deviceConfiguratorBase;

        public DiskMounter(WebServiceConnectionDTO connectionDto, string vmToConfigureMoRefId, IVirtualMachineConfig originalConfig, IVirtualMachineConfig configurationWithDiskToMount, bool mountAsWritable)
        {
            // Only the runtime type of originalConfig picks the mounter, and a type not listed
            // here raises a plain Exception.
            if (originalConfig is VMwareConfig )
                _deviceConfiguratorBase = new DiskMounter20(connectionDto, vmToConfigureMoRefId, originalConfig, configurationWithDiskToMount);
            else if (originalConfig is VMwareConfig40)
                _deviceConfiguratorBase = new DiskMounter40(connectionDto,vmToConfigureMoRefId, originalConfig, configurationWithDiskToMount);
            else if (originalConfig is VMwareConfig50)
            {
                _deviceConfiguratorBase = new DiskMounter50(connectionDto, vmToConfigureMoRefId, originalConfig, configurationWithDiskToMount);
            }
            else
                throw new Exception("VMware configuration version could not be determined.");

            // Set before any Mount because ConvertToNewConfigSpec reads it to choose the disk
            // mode.
            _deviceConfiguratorBase.IsWritable = mountAsWritable;
        }

        /// <summary>
        /// Write-only, and DiskMounter20 uses it in its debug log lines.
        /// </summary>
        public string VaName
        {
            set { _deviceConfiguratorBase.VaName = value; }
        }

        /// <summary>
        /// Configure has to run before ExecuteMount, since it builds the VM reference and config
        /// spec that ExecuteMount sends. Each call adds one DiskMount entry.
        /// </summary>
        public IProgressMonitor Mount(int diskDeviceKeyToMount)
        {
            _deviceConfiguratorBase.Configure(diskDeviceKeyToMount);
            TaskProgressMonitor taskMonitor = _deviceConfiguratorBase.ExecuteMount();
            return taskMonitor;
        }

        /// <summary>
        /// Returns the mounter's own list, so entries added by later mounts show up in it.
        /// </summary>
        public List<DiskMount> AttachedDisks
        {
            get { return _deviceConfiguratorBase.AttachedDisks; }
        }
    }

    abstract class DiskMounterBase
    {
        protected readonly IVirtualMachineConfig _currentConfiguration;
        protected readonly IVirtualMachineConfig _configurationWithDisksToMount;
        protected readonly WebServiceConnectionDTO _connectionDto;
        protected ManagedObjectReference _vmMoRef;
        /// <summary>
        /// Grows by one entry for each Configure call, and is shared with callers through
        /// AttachedDisks.
        /// </summary>
        protected readonly List<DiskMount> _diskMounts = new List<DiskMount>();
        private readonly string _vmMoRefId;
        /// <summary>
        /// Matches a hyphen and six digits before a vmdk ending, as in a snapshot file name.
        /// </summary>
        protected readonly System.Text.RegularExpressions.Regex SnapshotStubFileRegex = new System.Text.RegularExpressions.Regex(@"-\d{6}.vmdk$");

        protected DiskMounterBase(WebServiceConnectionDTO connectionDto, string vmToConfigureMoRefId, IVirtualMachineConfig originalConfig, IVirtualMachineConfig configurationWithDiskToMount)
        {
            _vmMoRefId = vmToConfigureMoRefId;
            _currentConfiguration = originalConfig;
            _connectionDto = connectionDto;
            _configurationWithDisksToMount = configurationWithDiskToMount;
        }

        public bool IsWritable { get; set; }
        internal string VaName { get; set; }

        public void Configure(int diskDeviceKeyToMount)
        {
            // Rebuilt on every Configure call from the id given at construction.
            _vmMoRef = new ManagedObjectReference {type = "VirtualMachine", Value = _vmMoRefId};
            ConvertToNewConfigSpec(diskDeviceKeyToMount);
        }

        protected abstract void ConvertToNewConfigSpec(int diskDeviceKeyToMount);

        public abstract TaskProgressMonitor ExecuteMount();

        public List<DiskMount> AttachedDisks
        {
            get { return _diskMounts; }
        }
    }

    class DiskMounter20 : DiskMounterBase
    {
        private VirtualMachineConfigSpec _configSpec;
        /// <summary>
        /// The spec of every add is appended here, and the error handler removes the newest entry.
        /// </summary>
        private readonly List<VirtualDeviceConfigSpec> _devicesAdded = new List<VirtualDeviceConfigSpec>();
        /// <summary>
        /// Keys and unit numbers already handed out by this instance are merged with those of the
        /// current configuration, so a second mount on the same instance does not reuse them.
        /// </summary>
        readonly List<int> _usedDeviceKeys = new List<int>();
        readonly List<int> _usedUnitNumbers = new List<int>();

        internal DiskMounter20(WebServiceConnectionDTO connectionDto, string vmToConfigureMoRefId, IVirtualMachineConfig currentConfiguration, IVirtualMachineConfig configurationWithDiskToMount)
            : base(connectionDto, vmToConfigureMoRefId, currentConfiguration, configurationWithDiskToMount)
        {
        }

        protected override void ConvertToNewConfigSpec(int diskDeviceKeyToMount)
        {
            // The disk to mount is looked up in the configuration that holds it, not in the target
            // VM's configuration.
            VirtualMachineConfigSpec configSpecWithDiskToMount = VMwareVirtualMachineDeviceManager.RetrieveNewVirtualMachineSpecs20(_configurationWithDisksToMount);

            List<VirtualDeviceConfigSpec> deviceSpecs = new List<VirtualDeviceConfigSpec>(configSpecWithDiskToMount.deviceChange);
            VirtualDeviceConfigSpec specToClone = deviceSpecs.Find(spec => (spec.device.key == diskDeviceKeyToMount));
            VirtualDeviceConfigSpec specToAdd = specToClone.Clone();
            if (specToAdd == null)
                throw new Zalvitec.ixleVan.Exceptions.Domain.VirtualApplianceException("Disk mounting error. Virtual disk not found with device key: " + diskDeviceKeyToMount);

            // Key, unit number and controller are all chosen against the target VM's current
            // configuration.
            int deviceKey = FindUnusedDeviceKey();
            int unitNumber = FindUnusedUnitNumber();
            int currentControllerKey = FindCurrentController();
            // The source key is saved before it is overwritten so the DiskMount can map back to
            // it.
            int originalKey = specToAdd.device.key;
            specToAdd.device.key = deviceKey;
            specToAdd.device.unitNumber = unitNumber;
            specToAdd.device.controllerKey = currentControllerKey;
            // The bus number comes from the controller device in the current configuration whose
            // key was just chosen.
            DiskMount diskMount = new DiskMount { OriginalDeviceKey = originalKey, UnitNumber = unitNumber, DeviceKey = deviceKey, ControllerKey = currentControllerKey, BusNumber = GetControllerDevice(currentControllerKey).busNumber };
            AttachedDisks.Add(diskMount);

            Logger.Get().WriteDebug("DiskMounter2::ConvertToNewConfigSpec-> {0}: Mounting device, Key: {1}, Unit#: {2}, ControllerKey: {3}", VaName, deviceKey, unitNumber, currentControllerKey);

            VirtualDiskFlatVer2BackingInfo backingInfo = (VirtualDiskFlatVer2BackingInfo)specToAdd.device.backing.Clone();
            // Writable mounts use persistent mode, and read-only mounts use
            // independent_nonpersistent.
            backingInfo.diskMode = IsWritable ? "persistent" : "independent_nonpersistent";

            Logger.Get().WriteDebug("DiskMounter2::ConvertToNewConfigSpec-> Backing filename prior to regex replace: {0}, Set diskMode to: {1}",
                                    backingInfo.fileName, backingInfo.diskMode);

            // For example, "vm-000002.vmdk" becomes "vm.vmdk", while a name without the six-digit
            // suffix stays unchanged.
            backingInfo.fileName = SnapshotStubFileRegex.Replace(backingInfo.fileName, ".vmdk");

            Logger.Get().WriteDebug("DiskMounter2::ConvertToNewConfigSpec-> Backing filename after regex replace: {0}", backingInfo.fileName);

            specToAdd.device.backing = backingInfo;

            VirtualDeviceConfigSpec addSpec = AddDevice(specToAdd.device);

            List<VirtualDeviceConfigSpec> changes = new List<VirtualDeviceConfigSpec>();
            changes.Add(addSpec);

            // Replaced on each call, so the spec always holds only the latest add.
            _configSpec = new VirtualMachineConfigSpec();
            _configSpec.deviceChange = changes.ToArray();

            _devicesAdded.Add(addSpec);
        }

        public override TaskProgressMonitor ExecuteMount()
        {
            // Sends the spec built by the most recent Configure, and the error handler is attached
            // to the returned task.
            TaskProgressMonitor taskMonitor = VimVirtualMachineManager.ReconfigureVm(_vmMoRef, _configSpec, _connectionDto);
            taskMonitor.OnError += Reconfigure_OnError;
            return taskMonitor;
        }

        private void Reconfigure_OnError(object sender, Facade.Arguments.TaskErrorEventArgs e)
        {
            // This assumes the failing task belongs to the most recently added spec.
            _devicesAdded.RemoveAt(_devicesAdded.Count - 1); // if we get an error, the disk couldn't be attached, so remove it from the devices added.
        }

        private VirtualController GetControllerDevice(int deviceKey)
        {
            // The cast holds because DiskMounter selects this class only for VMwareConfig.
            VirtualMachineConfigInfo configInfo = ((VMwareConfig)_currentConfiguration).VMConfig;
            List<VirtualDevice> deviceList = new List<VirtualDevice>(configInfo.hardware.device);
            // Only a device that is a VirtualController with this key counts.
            return deviceList.Find(device => (device.key == deviceKey && device is VirtualController)) as VirtualController;
        }

        private List<VirtualDevice> GetCurrentConfigurationVirtualDiskDevices()
        {
            VirtualMachineConfigInfo configInfo = ((VMwareConfig)_currentConfiguration).VMConfig;
            List<VirtualDevice> deviceList = new List<VirtualDevice>(configInfo.hardware.device);
            List<VirtualDevice> currentDisks = deviceList.FindAll(device => (device is VirtualDisk));
            return currentDisks;
        }

        private int FindCurrentController()
        {
            List<VirtualDevice> currentDisks = GetCurrentConfigurationVirtualDiskDevices();
            // New disks go on the controller of the first existing disk, and a VM with no disks
            // gets controller key 1000.
            return currentDisks.Count > 0 ? currentDisks[0].controllerKey : 1000;
        }

        private int FindUnusedDeviceKey()
        {
            List<VirtualDevice> currentDisks = GetCurrentConfigurationVirtualDiskDevices();
            List<int> deviceKeyList = new List<int>(_usedDeviceKeys);
            currentDisks.ForEach(device => deviceKeyList.Add(device.key));

            // Searches upward from 2002 with no upper limit. For example, if 2002 and 2003 are
            // taken and 2004 was handed out earlier, the result is 2005. If 2002 through 2006 are
            // taken, 2007 is skipped and the result is 2008.
            int key = 2002;
            bool foundUnusedKey = false;

            while (!foundUnusedKey)
            {
                if (deviceKeyList.Contains(key) || key == 2007) //2000 & 2001 are reserved for hard disk controller. 2007 is not usable. 
                    key++;
                else
                    foundUnusedKey = true;
            }
            _usedDeviceKeys.Add(key);
            return key;
        }

        private int FindUnusedUnitNumber()
        {
            List<VirtualDevice> currentDisks = GetCurrentConfigurationVirtualDiskDevices();
            List<int> deviceUnitNumberList = new List<int>(_usedUnitNumbers);
            currentDisks.ForEach(device => deviceUnitNumberList.Add(device.unitNumber));

            // Searches from 2 up to 15, skipping 7. For example, if units 2 through 6 are in use,
            // the result is 8. If every allowed value is taken, reaching 16 throws.
            int unitNumber = 2;
            bool foundUnusedUnitNumber = false;
            while (!foundUnusedUnitNumber)
            {
                if (unitNumber >= 16)
                    throw new Zalvitec.ixleVan.Exceptions.Domain.VirtualApplianceException("Disk mounting error. Unable to find an available unit number.");
                else if (deviceUnitNumberList.Contains(unitNumber) || unitNumber == 7) //unit 7 is not usable.
                    unitNumber++;
                else
                    foundUnusedUnitNumber = true;
            }
            _usedUnitNumbers.Add(unitNumber);
            return unitNumber;
        }

        /// <summary>
        /// Sets operationSpecified alongside operation so the add operation is actually included in
        /// the request.
        /// </summary>
        private static VirtualDeviceConfigSpec AddDevice(VirtualDevice virtualDevice)
        {
            VirtualDeviceConfigSpec spec = new VirtualDeviceConfigSpec
                                               {
                                                   operation = VirtualDeviceConfigSpecOperation.add, operationSpecified = true,
                                                   device = virtualDevice
                                               };
            return spec;
        }
    }
}
