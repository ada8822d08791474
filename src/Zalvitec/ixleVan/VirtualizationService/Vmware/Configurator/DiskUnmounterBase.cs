/*
 * Holds the connection, machine id and machine name shared by the version-specific unmounters, and
 * declares RemoveDisk, which each of them implements.
 */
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
    internal abstract class DiskUnmounterBase
    {
        protected readonly string VaName;
        protected readonly WebServiceConnectionDTO ConnectionDto;
        private readonly string _vmMoRefId;

        protected DiskUnmounterBase(WebServiceConnectionDTO connectionDto, string vmToConfigureMoRefId, string vaName)
        {
            _vmMoRefId = vmToConfigureMoRefId;
            ConnectionDto = connectionDto;
            VaName = vaName;
        }

        protected ManagedObjectReference MoRef
        {
            // Builds a new reference of type "VirtualMachine" from the stored id on every access.
            get { return new ManagedObjectReference() { type = "VirtualMachine", Value = _vmMoRefId }; }
        }

        public abstract TaskProgressMonitor RemoveDisk(int controllerKey, int unitNumber);
    }
}
