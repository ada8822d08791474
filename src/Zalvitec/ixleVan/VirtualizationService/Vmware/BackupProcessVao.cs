/*
 * Answers backup-related inventory questions by querying the VMware connection through query
 * builders. Each method follows the same order: create a builder for the connection (two of them
 * first ask VimConnector for the server's API version), let QueryShop.Construct fill it from the
 * input, run ExecuteQuery, then reduce the returned array. Empty or null results become null or an
 * empty list instead of an exception.
 */
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder.BackupProcess;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public class BackupProcessVao : VaoBase, IBackupProcessVao
    {
        public BackupProcessVao(WebServiceConnectionDTO info)
            : base(info)
        {
        }

        public InventoryNodeDTO GetInventoryToBackupList(InventoryNodeDTO node)
        {
            string version;
            // The version is read before the builder is created because the builder is built for
            // that version.
            VimConnector.GetConnectionVersion(ConnectionDTO, out version);
            QueryBuilder qb = new InventoryNodeToBackupQueryBuilder(ConnectionDTO, version);
            QueryShop.Construct(qb, node);
            VirtualizationDTO[] vmwares = qb.ExecuteQuery();

            List<InventoryNodeDTO> nodes = new List<InventoryNodeDTO>();

            // A null or empty query result leaves the list empty, so the method returns null.
            if (vmwares != null)
            {
                if (vmwares.Length > 0)
                    nodes.AddRange((InventoryNodeDTO)vmwares[0]);
            }
            if (nodes.Count > 0)
            {
                return nodes[0];
            }
            return null;
        }

        public HostSystemNodeDTO GetHostSystemToBackup(string virtualizationObjectRefID)
        {
            // The reference id is paired with the HostSystem type so the query targets that
            // managed object.
            const string type = "HostSystem";
            string moRefId = virtualizationObjectRefID;
            string version;
            
            VimConnector.GetConnectionVersion(ConnectionDTO, out version);
            QueryBuilder qb = new HostSystemToBackupQueryBuilder(ConnectionDTO, version);
            QueryShop.Construct(qb, type, moRefId);
            // If the result array is not actually a HostSystemNodeDTO array, the as-cast gives
            // null and the method returns null.
            HostSystemNodeDTO[] hostSystems = qb.ExecuteQuery() as HostSystemNodeDTO[];

            if (hostSystems != null && hostSystems.Length > 0)
                return hostSystems[0];

            return null;
        }

        public List<string> GetVmIdsByVirtualFolderToBackupList(FolderNodeDTO node)
        {
            // Unlike the other two queries, this builder is created without an API version.
            QueryBuilder qb = new VirtualFolderToBackupQueryBuilder(ConnectionDTO);
            QueryShop.Construct(qb, node);
            VirtualizationDTO[] folderNodes = qb.ExecuteQuery();

            List<VirtualizationDTO> nodes = new List<VirtualizationDTO>();
            if (folderNodes != null)
                nodes.AddRange(folderNodes);
            // Each result is reduced to its reference id, and a null result gives an empty list.
            return nodes.ConvertAll<string>(delegate(VirtualizationDTO x)
                                                {
                                                    return x.VirtualizationObjectRefID;
                                                });
        }
    }
}
