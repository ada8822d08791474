using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    /// <summary>
    /// A backup group and its members (the data manager maps it to the database's BackupGroup rows).
    /// </summary>
    [Serializable]
    public class BackupGroupDTO : DTOBase
    {
        private List<BackupGroupMemberDTO> _members = new List<BackupGroupMemberDTO>();

        public BackupGroupDTO(Guid id)
            : base(id)
        { }

        public string BackupGroupName { get; set; }

        public bool IsPhysicalGroup { get; set; }

        public List<BackupGroupMemberDTO> Members
        {
            get { return _members; }
            set { _members = value; }
        }
    }
}
