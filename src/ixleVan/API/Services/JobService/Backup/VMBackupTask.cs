/*
 * Task subtype for a VM backup. It names the destination repository and the source connection,
 * each by id and by name, and adds a save point id.
 */
#region Namespaces

using System;
using System.Runtime.Serialization;

#endregion

namespace ixleVan.API.Services.JobService.Backup
{
    [DataContract]
    public class VMBackupTask : Task
    {
        [DataMember]
        public Guid DestinationRepositoryId { get; set; }

        [DataMember]
        public string DestinationRepositoryName { get; set; }

        [DataMember]
        public Guid SourceConnectionId { get; set; }

        [DataMember]
        public string SourceConnectionName { get; set; }

        [DataMember]
        public Guid SavePointId { get; set; }
    }
}
