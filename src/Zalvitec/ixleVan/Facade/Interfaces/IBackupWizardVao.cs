/*
 * Single query mapping an inventory node to a list of virtual machine nodes.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface IBackupWizardVao
    {
        List<VirtualMachineNodeDTO> GetVirtualMachineDiskInclusionList(InventoryNodeDTO node);
    }
}
