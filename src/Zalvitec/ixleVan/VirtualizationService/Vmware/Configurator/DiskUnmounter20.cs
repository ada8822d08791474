/*
 * Removes one virtual device from a virtual machine through the Vim20 API. RemoveDisk reads the
 * machine's current configuration with a query and finds the device at the requested controller
 * key and unit number. It then sends a reconfiguration holding a single remove operation, and a
 * device that cannot be found raises DiskMountException instead.
 */
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder;
using Zalvitec.Vmware.Vim20;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Configurator
{
    internal class DiskUnmounter20 : DiskUnmounterBase
    {
        internal DiskUnmounter20(WebServiceConnectionDTO connectionDto, string vmToConfigureMoRefId, string vaName)
            : base(connectionDto, vmToConfigureMoRefId, vaName)
        {
        }

        public override TaskProgressMonitor RemoveDisk(int controllerKey, int unitNumber)
        {
            // A null from GetDevice covers both an absent device and a configuration that could
            // not be read.
            VirtualDevice deviceToRemove = GetDevice(controllerKey, unitNumber);

            if (deviceToRemove == null)
            {
                throw new DiskMountException(
                    string.Format("Unable to find the device with controller key {0} and unit number {1} on VA: {2}",
                                  controllerKey, unitNumber, VaName));
            }

            var vmConfig = new VirtualMachineConfigSpec { deviceChange = new[] { RemoveDevice(deviceToRemove) } };
            return VimVirtualMachineManager.ReconfigureVm(MoRef, vmConfig, ConnectionDto);
        }

        private VirtualDeviceConfigSpec RemoveDevice(VirtualDevice virtualDevice)
        {
            // operationSpecified is set so the remove operation goes out with the spec.
            var deviceConfigSpec = new VirtualDeviceConfigSpec
            {
                operation = VirtualDeviceConfigSpecOperation.remove,
                operationSpecified = true,
                device = virtualDevice
            };

            Logger.Get().WriteDebug("DiskUnmounter20::RemoveDevice-> {4}: Attempting to remove device, Key: {0}, Unit#: {1}, ControllerKey: {2}, Label: {3}",
                virtualDevice.key, virtualDevice.unitNumber, virtualDevice.controllerKey, virtualDevice.deviceInfo.label, VaName);

            return deviceConfigSpec;
        }

        /// <summary>
        /// Queries the current configuration of the machine at MoRef and returns the first device
        /// whose controller key and unit number both match, of any device type. Only the first
        /// query result is used. A null tag, a tag that is not a VirtualMachineConfigInfo, or null
        /// hardware or device arrays all give null.
        /// </summary>
        private VirtualDevice GetDevice(int controllerKey, int unitNumber)
        {
            QueryBuilder builder = new VirtualMachineConfigurationQueryBuilder(ConnectionDto, VimVersion.Vim20);
            QueryShop.Construct(builder, MoRef);

            VirtualizationDTO[] results = builder.ExecuteQuery();
            if (results != null && results.Length > 0)
            {
                if (results[0].Tag == null) return null;
                var obj = results[0].Tag as VirtualMachineConfigInfo;
                if (obj == null) return null;
                VirtualHardware hardware = obj.hardware;
                if (hardware == null) return null;
                VirtualDevice[] devices = hardware.device;
                if (devices == null) return null;

                var deviceList = new List<VirtualDevice>(devices);

                return deviceList.Find(d => d.controllerKey == controllerKey && d.unitNumber == unitNumber);
            }

            // Only the empty-result case is logged; the other null returns are silent.
            Logger.Get().WriteDebug("DiskUnmounter20::GetDevice-> The execution of VirtualMachineConfigurationQueryBuilder produced 0 results.");
            return null;
        }
    }
}
