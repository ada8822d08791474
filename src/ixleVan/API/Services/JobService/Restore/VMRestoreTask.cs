/*
 * Data contract for a restore task that extends Task with a save point, an inventory source
 * connection and name, and a repository, all filled by VMRestoreTaskDTOMapper.
 */
using System;
using System.Runtime.Serialization;
using ixleVan.API.Types.Storage;

namespace ixleVan.API.Services.JobService.Restore
{
    [DataContract]
    public class VMRestoreTask : Task
    {
        [DataMember]
        public System.Guid SavePointId { get; set; }

        [DataMember]
        public System.Guid InventorySourceConnectionId { get; set; }

        [DataMember]
        public string InventorySourceName { get; set; }

        [DataMember]
        public System.Guid RepositoryId { get; set; }
    }
}
