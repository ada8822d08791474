/*
 * Describes a datacenter inventory node. It refers to its VM folder and its host folder both by
 * reference ID string and by node object, and each of these is set independently.
 */
using System;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class DatacenterNodeDTO : InventoryNodeDTO
    {
        public DatacenterNodeDTO()
        {
            _sortValue = 9;
        }

        public string VmFolderVirtualizationObjectRefID { get; set; }

        public string HostFolderVirtualizationObjectRefID { get; set; }

        public FolderNodeDTO VmFolder { get; set; }

        public FolderNodeDTO HostFolder { get; set; }
   }
}
