/*
 * Removes one virtual device, found by its controller key and unit number, from a VM through the
 * Vim50 API. RemoveDisk first calls GetDevice, which runs a configuration query for the VM
 * reference held by the base class and searches the returned hardware device list. If no device is
 * found, RemoveDisk throws DiskMountException. Otherwise RemoveDevice wraps the device in a single
 * remove change, and the resulting spec goes to VimVirtualMachineManager.ReconfigureVm, whose
 * progress monitor is returned to the caller.
 */
using System.Collections.Generic;
using Vim50 = Zalvitec.Vmware.Vim50;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;
using Query = Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query;
using QueryBuilder = Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Configurator
{
    internal class DiskUnmounter50 : DiskUnmounterBase
    {
        #region Constructors (1) 

        internal DiskUnmounter50(WebServiceConnectionDTO connectionDto, string vmToConfigureMoRefId, string vaName)
            : base(connectionDto, vmToConfigureMoRefId, vaName)
        {
        }

        #endregion Constructors 

        #region Methods (3) 

        // Public Methods (1) 

        public override TaskProgressMonitor RemoveDisk(int controllerKey, int unitNumber)
        {
            // 1) find device
            Vim50.VirtualDevice deviceToRemove = GetDevice(controllerKey, unitNumber);

            // A null device means one of the lookup steps came up empty; the message names both
            // keys and VaName, so the failing pair can be told apart.
            if (deviceToRemove == null)
            {
                throw new DiskMountException(
                    string.Format(
                        "Unable to find the device with controller key {0} and unit number {1} on VA: {2}",
                        controllerKey, unitNumber, VaName));
            }

            // The spec sets nothing but deviceChange, and that holds exactly one entry, so the
            // request touches only this device.
            Vim50.VirtualMachineConfigSpec configSpec = new Vim50.VirtualMachineConfigSpec
            {
                deviceChange = new[]
                    {
                        RemoveDevice(deviceToRemove)
                    }
            };

            return VimVirtualMachineManager.ReconfigureVm(MoRef, configSpec, ConnectionDto);
        }

        // Private Methods (2) 

        private Vim50.VirtualDeviceConfigSpec RemoveDevice(Vim50.VirtualDevice virtualDevice)
        {
            // operationSpecified is set so the remove operation is sent; no fileOperation is set,
            // so the change asks for no file action on the device's backing.
            Vim50.VirtualDeviceConfigSpec deviceConfigSpec = new Vim50.VirtualDeviceConfigSpec
                                                           {
                                                               operation =
                                                                   Vim50.
                                                                   VirtualDeviceConfigSpecOperation.
                                                                   remove,
                                                               operationSpecified = true,
                                                               device = virtualDevice
                                                           };
            // Logged before the spec is returned; {4} is VaName, last in the argument list but
            // first in the message.
            Logger.Get().
                WriteDebug(
                    "DiskUnmounter50::RemoveDevice-> {4}: Attempting to remove device, Key: {0}, Unit#: {1}, ControllerKey: {2}, Label: {3}",
                    virtualDevice.key,
                    virtualDevice.unitNumber,
                    virtualDevice.controllerKey,
                    virtualDevice.deviceInfo.label,
                    VaName);
            return deviceConfigSpec;
        }

        /// <summary>
        /// Returns the first device whose controllerKey and unitNumber both equal the arguments, or
        /// null; e.g. with controllerKey 200 and unitNumber 3, a device at 200/3 is returned while
        /// one at 200/0 is skipped.
        /// </summary>
        private Vim50.VirtualDevice GetDevice(int controllerKey, int unitNumber)
        {
            Query.QueryBuilder queryBuilder = new QueryBuilder.VirtualMachineConfigurationQueryBuilder(
                ConnectionDto, Query.VimVersion.Vim50);
            // Construct fills the builder for the VM reference converted to its Vim50 form;
            // ExecuteQuery then runs the query.
            Query.QueryShop.Construct(queryBuilder, MoRef.ConvertTo50());
            VirtualizationDTO[] vmDtos = queryBuilder.ExecuteQuery();

            if (vmDtos != null && vmDtos.Length > 0)
            {
                // Only the first result is read; any further entries are ignored.
                VirtualizationDTO vmDto = vmDtos[0];

                if (vmDto.Tag == null)
                {
                    return null;
                }

                // The 'as' cast yields null when Tag holds any other type, and that case is
                // treated like no match.
                Vim50.VirtualMachineConfigInfo config = vmDto.Tag as Vim50.VirtualMachineConfigInfo;

                if (config == null)
                {
                    return null;
                }

                Vim50.VirtualHardware hardware = config.hardware;

                if (hardware == null)
                {
                    return null;
                }

                Vim50.VirtualDevice[] devices = hardware.device;

                if (devices == null)
                {
                    return null;
                }

                // List<T>.Find returns null when nothing matches, so RemoveDisk sees a missing
                // device and a failed lookup the same way.
                List<Vim50.VirtualDevice> deviceList = new List<Vim50.VirtualDevice>(devices);

                Vim50.VirtualDevice device = deviceList.Find(d => d.controllerKey == controllerKey &&
                                                                d.unitNumber == unitNumber);

                return device;
            }

            // Reached only when the query returned null or an empty array; the earlier null exits
            // return without logging.
            Logger.Get().
                WriteDebug("DiskUnmounter50::GetDevice-> The execution of VirtualMachineConfigurationQueryBuilder produced 0 results.");

            return null;
        }

        #endregion Methods 
    }
}
