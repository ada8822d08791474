/*
 * Picks a version-specific device configurator from the runtime type of the original VM
 * configuration and drives it through a reconfigure and an optional rollback. ReConfigure runs
 * Configure to build the new spec and then Execute to send it. Rollback has the implementation
 * rebuild a spec from the original configuration and sends that with Execute. A flag allows
 * Rollback only after a ReConfigure has gone through.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Vmware.Vim20;
using Zalvitec.ixleVan.Exceptions.Facade;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;


namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public class DeviceConfigurator
    {
        #region Fields (2) 

        private readonly DeviceConfiguratorBase _deviceConfiguratorBase;
        /// <summary>
        /// Set only after Execute returns in ReConfigure, so if Configure or Execute throws,
        /// Rollback is still refused; Rollback clears it again, so each rollback needs a fresh
        /// ReConfigure.
        /// </summary>
        private bool _wasReconfiguredAttempted;

        #endregion Fields 

        #region Constructors (1) 

        public DeviceConfigurator(WebServiceConnectionDTO connectionDto, string vmToConfigureMoRefId, Dictionary<int, string> networkMappings, Dictionary<int, string> diskMappings, IVirtualMachineConfig originalConfig, IVirtualMachineConfig configurationToChangeTo, string displayName)
        {
            // The type tests run in order and the first match wins: VMwareConfig selects the Vim20
            // implementation, VMwareConfig40 the Vim40 one and VMwareConfig50 the Vim50 one; any
            // other type, null included, falls through to the throw.
            if(originalConfig is VMwareConfig)
            {
                _deviceConfiguratorBase = new DeviceConfigurator20(connectionDto, vmToConfigureMoRefId, networkMappings,
                                                                  diskMappings, originalConfig, configurationToChangeTo, displayName);
            } 
            else if (originalConfig is VMwareConfig40)
            {
                _deviceConfiguratorBase = new DeviceConfigurator40(connectionDto,
                                                                   vmToConfigureMoRefId,
                                                                   networkMappings,
                                                                   diskMappings,
                                                                   originalConfig,
                                                                   configurationToChangeTo,
                                                                   displayName);
            } 
            else if (originalConfig is VMwareConfig50)
            {
                _deviceConfiguratorBase = new DeviceConfigurator50(connectionDto,
                                                                   vmToConfigureMoRefId,
                                                                   networkMappings,
                                                                   diskMappings,
                                                                   originalConfig,
                                                                   configurationToChangeTo,
                                                                   displayName); 
            } else
            {
                throw new Exception("VMware configuration version could not be determined.");   
            }
        }

        #endregion Constructors 

        #region Methods (2) 

        // Public Methods (2) 

        public IProgressMonitor ReConfigure()
        {
            // Configure must come first: it builds both the spec and the VM reference that Execute
            // sends.
            _deviceConfiguratorBase.Configure();
            TaskProgressMonitor task = _deviceConfiguratorBase.Execute();
            _wasReconfiguredAttempted = true;
            return task;
        }

        public IProgressMonitor Rollback()
        {
            if(!_wasReconfiguredAttempted)
            {
                throw new VirtualizationProviderException("Device reconfiguration has not occurred yet.");
            }

            // This only replaces the pending spec; nothing is sent until Execute runs.
            _deviceConfiguratorBase.Rollback();
            TaskProgressMonitor task = _deviceConfiguratorBase.Execute();
            _wasReconfiguredAttempted = false;
            return task;
        }

        #endregion Methods 
    }
}
