/*
 * Serializable record of one catalog entry, built on DTOBase. It holds catalog, save point and
 * disk ids, a partition index, the backup time, messages, repository and VM names, and an active
 * flag.
 */
using System;

using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class CatalogDTO : DTOBase
    {
        public Guid CatalogId { get; set; }

        public Guid SavePointId { get; set; }

        public Guid DiskVarId { get; set; }

        public int PartitionIndex { get; set; }

        public DateTime BackupTime { get; set; }
        
        public string Messages { get; set; }

        public string RepositoryName { get; set; }

        public string VmName { get; set; }

        public bool Active { get; set; }
    }
}
