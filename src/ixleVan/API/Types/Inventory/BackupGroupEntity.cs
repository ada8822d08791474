/*
 * Entity subtype holding a backup group's members. Each member identifies an inventory node by
 * name, source connection id and node reference id. Members live in a private list and are exposed
 * only as array copies.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

#endregion

namespace ixleVan.API.Types.Inventory
{
    [DataContract]
    public class BackupGroupEntity : Entity
    {
        private List<BackupGroupMemberEntity> _members =
            new List<BackupGroupMemberEntity>();

        [DataMember]
        public BackupGroupMemberEntity[] Members
        {
            // Returns a new array on every read, so replacing an element of that array does not
            // change the group.
            get { return _members.ToArray(); }
            set
            {
                // A null value is ignored and the current members are kept. Any other array is
                // copied into a fresh list.
                if ( value != null )
                {
                    _members = new List<BackupGroupMemberEntity>( value );
                }
            }
        }
    }

    [DataContract]
    public class BackupGroupMemberEntity
    {
        [DataMember]
        public string NodeName { get; set; }

        [DataMember]
        public Guid InvSrcConnID { get; set; }

        [DataMember]
        public string InvNodeRefID { get; set; }

        [DataMember]
        public string BackupGroupMemberEntityId { get; set; }
    }
}
