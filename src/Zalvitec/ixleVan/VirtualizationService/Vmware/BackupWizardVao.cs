/*
 * Builds the list of virtual machine disks that can be included under an inventory node in the
 * backup wizard. It reads the connection's version, sets up a version-aware disk query, runs it,
 * and returns the results as a list.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder.BackupWizard;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.VirtualizationService;
using Zalvitec.Common.DTO.Authorization;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public class BackupWizardVao : VaoBase, IBackupWizardVao
    {
        public BackupWizardVao(WebServiceConnectionDTO info)
            : base(info)
        {
        }


        public List<VirtualMachineNodeDTO> GetVirtualMachineDiskInclusionList(InventoryNodeDTO node)
        {
            string versionNumber;
            // The version read here lets the builder shape its query for that API version.
            VimConnector.GetConnectionVersion(ConnectionDTO, out versionNumber);
            
            QueryBuilder diskQueryBuilder = new DiskInclusionQueryBuilder(ConnectionDTO, versionNumber);
            // Construct must run before ExecuteQuery so the builder holds a query rooted at the
            // given node.
            QueryShop.Construct(diskQueryBuilder, node);

            // The "as" cast gives null when the result is not a VirtualMachineNodeDTO array.
            VirtualMachineNodeDTO[] nodes = diskQueryBuilder.ExecuteQuery() as VirtualMachineNodeDTO[];

            List<VirtualMachineNodeDTO> nodeList = new List<VirtualMachineNodeDTO>();
            // A null result gives an empty list rather than null, so callers never need a null
            // check.
            if (nodes != null)
            {
                nodeList.AddRange(nodes);
            }

            return nodeList;
        }
    }
}
