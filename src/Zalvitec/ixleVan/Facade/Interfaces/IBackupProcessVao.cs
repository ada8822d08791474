/*
 * Three inventory queries: one maps a node to another node, one fetches a host by reference ID,
 * one lists VM ID strings for a folder.
 */
using System.Collections.Generic;
using Zalvitec.Vmware.Vim20;
using Zalvitec.ixleVan.Facade.DTO; 
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface IBackupProcessVao
    {
        InventoryNodeDTO GetInventoryToBackupList(InventoryNodeDTO node);
        HostSystemNodeDTO GetHostSystemToBackup(string virtualizationObjectRefID);
        List<string> GetVmIdsByVirtualFolderToBackupList(FolderNodeDTO node);
    }
}
