/*
 * Queries the runtime.powerState of virtual machines reached from resource pools and hosts through
 * their "vm" property. BuildResult passes each retrieved item through ObjectContentTranslator and
 * returns only the items that become VirtualMachineNodeDTO.
 */
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder
{
    internal class VirtualMachinePowerStateQueryBuilder : QueryBuilder
    {
        private const string QUERY_NAME = "Virtual machine power state query";

        /// <summary>
        /// These names match the "{type}_{path}" names that Query50.GetTraversalSpec gives the two
        /// traversal specs below. Each spec lists both names, so the traversal can continue through
        /// either spec.
        /// </summary>
        private readonly string[] universalSelectSetNames = new[] { "ResourcePool_vm", "HostSystem_vm" };
        
        internal VirtualMachinePowerStateQueryBuilder(WebServiceConnectionDTO connectionInfo, VimVersion version)
            : base(QUERY_NAME, connectionInfo, version)
        {
        }

        internal override void BuildTraversalSpec()
        {
            AddTraversalSpec("ResourcePool", "vm", universalSelectSetNames);
            AddTraversalSpec("HostSystem", "vm", universalSelectSetNames);
        }

        internal override void BuildPropertySpec()
        {
            var properties = new[] {"runtime.powerState"};

            AddPropertySpec("VirtualMachine", properties);
        }

        internal override VirtualizationDTO[] BuildResult(object[] content)
        {
            List<VirtualMachineNodeDTO> nodes = new List<VirtualMachineNodeDTO>();

            foreach (var objContent in content)
            {
                // The translator returns a VirtualizationDTO whose concrete type depends on the
                // content. Any result that is not a VirtualMachineNodeDTO, including null, fails
                // the type test and is dropped.
                var tag = ObjectContentTranslator.TranslateToVirtualizationDTO(objContent);

                if (tag is VirtualMachineNodeDTO)
                {
                    nodes.Add((VirtualMachineNodeDTO)tag);
                }
            }

            return nodes.ToArray();
        }
    }
}
