/*
 * Names a backing file and the ID of its datastore.
 */
using System;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class FileBackingInfoDTO : VirtualizationDTO
    {
        public string FileName { get; set; }

        public string DatastoreVirtualizationId { get; set; }
    }
}
