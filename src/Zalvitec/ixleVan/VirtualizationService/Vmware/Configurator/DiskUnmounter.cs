/*
 * Picks the unmounter that matches the VMware API version of the given configuration and forwards
 * disk removal to it. The version is decided by the runtime type of vaConfig: VMwareConfig selects
 * the Vim20 unmounter, VMwareConfig40 and VMwareConfig50 select their own, and any other type
 * throws.
 */
using System;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Configurator
{
    public class DiskUnmounter
    {
        private readonly DiskUnmounterBase _diskUnMounterBase;

        public DiskUnmounter(WebServiceConnectionDTO connectionDto, string vmToConfigureMoRefId, IVirtualMachineConfig vaConfig)
        {
            var config20 = vaConfig as VMwareConfig;
            if (config20 != null)
            {
                _diskUnMounterBase = new DiskUnmounter20(connectionDto, vmToConfigureMoRefId, vaConfig.Name);
                return;
            }
            var config40 = vaConfig as VMwareConfig40;
            if (config40 != null)
            {
                _diskUnMounterBase = new DiskUnmounter40(connectionDto, vmToConfigureMoRefId, vaConfig.Name);
                return;
            }
            var config50 = vaConfig as VMwareConfig50;
            if (config50 != null)
            {
                _diskUnMounterBase = new DiskUnmounter50(connectionDto, vmToConfigureMoRefId, vaConfig.Name);
                return;
            }
            // Reached when vaConfig matches none of the three types, a null vaConfig included.
            throw new Exception("VMware configuration version could not be determined.");
        }

        /// <summary>
        /// Removes the device at the given controller key and unit number; the returned monitor
        /// follows the reconfiguration task.
        /// </summary>
        public IProgressMonitor UnMount(int controllerKey, int unitNumber)
        {
            return _diskUnMounterBase.RemoveDisk(controllerKey, unitNumber);
        }
    }
}
