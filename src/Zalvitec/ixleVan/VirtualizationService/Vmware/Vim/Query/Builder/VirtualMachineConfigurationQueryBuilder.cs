/*
 * Reads the config property of VirtualMachine objects reached through folder children and
 * datacenter VM folders. Each raw config value is wrapped in a VirtualMachineConfigDTO.
 * BuildResult accepts result items from several API versions, each with its own ObjectContent
 * type.
 */
using System.Collections.Generic;
using System.Linq;

using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;
using ComputeResource = Zalvitec.Vmware.Vim25.ComputeResource;
using ObjectContent = Zalvitec.Vmware.Vim25.ObjectContent;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder
{
    internal class VirtualMachineConfigurationQueryBuilder : QueryBuilder
    {
        #region Fields
        private const string QUERY_NAME = "Virtual Machine Config Query";
        private readonly string[] universalSelectSetNames = new string[]
            { 
              "Folder_childEntity",
              "Datacenter_vmFolder"
            };
        #endregion

        #region Properties

        #endregion

        #region Constructors
        internal VirtualMachineConfigurationQueryBuilder(WebServiceConnectionDTO connectionInfo,
                                                         VimVersion vimVersion)
            : base(QUERY_NAME, connectionInfo, vimVersion)
        {
        }
        #endregion

        #region Methods

        internal override void BuildTraversalSpec()
        {
            AddTraversalSpec("Folder", "childEntity", universalSelectSetNames);
            // From a datacenter's VM folder, traversal continues only into folder children.
            AddTraversalSpec("Datacenter", "vmFolder", new string[] { "Folder_childEntity" });
        }

        internal override void BuildPropertySpec()
        {
            // Only one property is requested, so BuildResult reads it at propSet index 0.
            AddPropertySpec("VirtualMachine", new string[] { "config" });
        }

        internal override VirtualizationDTO[] BuildResult(object[] content)
        {
            var vmList = new List<VirtualizationDTO>();

            foreach(object item in content)
            {
                // A DTO is created for every item, but it is kept only if a config value was
                // found. Items of other types, or with a null config, are dropped, so the result
                // can be shorter than content.
                var vm = new VirtualMachineConfigDTO();

                // The branches differ only in type. Each API version has its own ObjectContent
                // class, and the unqualified ObjectContent here is the Vim25 alias.
                if(item is Zalvitec.Vmware.Vim20.ObjectContent)
                {
                    var oc = (item as Zalvitec.Vmware.Vim20.ObjectContent);
                    vm.Tag = oc.propSet[0].val;
                }
                else if (item is ObjectContent)
                {
                    var oc = (item as ObjectContent);
                    vm.Tag = oc.propSet[0].val;
                }
                else if (item is Zalvitec.Vmware.Vim40.ObjectContent)
                {
                    var oc = (item as Zalvitec.Vmware.Vim40.ObjectContent);
                    vm.Tag = oc.propSet[0].val;
                }
                else if (item is Zalvitec.Vmware.Vim50.ObjectContent)
                {
                    var oc = (item as Zalvitec.Vmware.Vim50.ObjectContent);
                    vm.Tag = oc.propSet[0].val;
                }

                if(vm.Tag != null)
                {
                    vmList.Add(vm);   
                }
            }

            return vmList.ToArray();
        }
        #endregion

    }
}
