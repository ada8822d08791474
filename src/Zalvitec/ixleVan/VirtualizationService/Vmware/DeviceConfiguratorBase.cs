/*
 * Holds the inputs shared by the version-specific configurators and fixes the order of their
 * steps. Configure builds the VM reference and then calls the five abstract steps in sequence.
 * Rollback delegates to ConvertToOriginalConfigSpec, and Execute, supplied by each subclass, sends
 * the resulting spec.
 */
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Vmware.Vim20;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;
using System.Collections.Generic;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    internal abstract class DeviceConfiguratorBase
    {
        #region Fields (8) 

        /// <summary>
        /// Stored by the constructor but turned into _vmMoRef only inside Configure.
        /// </summary>
        private readonly string _vmMoRefId;
        protected readonly WebServiceConnectionDTO _connectionDto;
        protected readonly string _displayName;
        protected readonly Dictionary<int, string> _diskMappings;
        protected readonly Dictionary<int, string> _networkMappings;
        protected readonly IVirtualMachineConfig _configurationToChangeTo;
        protected readonly IVirtualMachineConfig _originalConfiguration;
        /// <summary>
        /// Null until Configure runs.
        /// </summary>
        protected ManagedObjectReference _vmMoRef;

        #endregion Fields 

        #region Constructors (1) 

        protected DeviceConfiguratorBase(WebServiceConnectionDTO connectionDto, string vmToConfigureMoRefId, Dictionary<int, string> networkMappings, Dictionary<int, string> diskMappings, IVirtualMachineConfig originalConfig, IVirtualMachineConfig configurationToChangeTo, string displayName)
        {
            _vmMoRefId = vmToConfigureMoRefId;
            _networkMappings = networkMappings;
            _diskMappings = diskMappings;
            _displayName = displayName;
            _originalConfiguration = originalConfig;
            _configurationToChangeTo = configurationToChangeTo;
            _connectionDto = connectionDto;
        }

        #endregion Constructors 

        #region Methods (10) 

        // Public Methods (4) 

        public void Configure()
        {
            // Typed VirtualMachine with the stored id as its value, and rebuilt on every Configure
            // call.
            _vmMoRef = new ManagedObjectReference
                                   {
                                       type = "VirtualMachine",
                                       Value = _vmMoRefId
                                   };
            // ConvertToNewConfigSpec runs first because the later steps change the spec it
            // creates; MapNetworks runs before MapDisks, and each one rebuilds the device change
            // list the step before it left.
            ConvertToNewConfigSpec();
            MapNetworks();
            MapDisks();
            SetDisplayName();
            SetFiles();
        }

        public abstract TaskProgressMonitor Execute();

        /// <summary>
        /// Only rebuilds the pending spec; the caller sends it with Execute.
        /// </summary>
        public void Rollback()
        {
            ConvertToOriginalConfigSpec();
        }

        // Protected Methods (5) 

        protected abstract void ConvertToNewConfigSpec();

        protected abstract void MapDisks();

        protected abstract void MapNetworks();

        protected abstract void SetDisplayName();

        protected abstract void SetFiles();

        public abstract void ConvertToOriginalConfigSpec();

        #endregion Methods 
    }
}
