using System;
using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    /// <summary>
    /// An inventory node in a backup group.
    /// </summary>
    [Serializable]
    public class BackupGroupMemberDTO : DTOBase
    {
        public BackupGroupMemberDTO(Guid id)
            : base(id)
        { }

        public string NodeName { get; set; }

        public string InvNodeRefID { get; set; }

        public Guid InvSrcConnID { get; set; }
    }
}
