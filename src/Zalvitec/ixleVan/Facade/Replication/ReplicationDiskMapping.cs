using System;

namespace Zalvitec.ixleVan.Facade.Replication
{
    /// <summary>
    /// Disk unit description.
    /// </summary>
    [Serializable]
    public class ReplicationDiskMapping
    {
        ///<summary>
        /// Disk unit number in the VM.
        /// </summary>
        public int Key { get; set; }
        /// <summary>
        /// The UUID of the target datastore.
        /// </summary>
        public string TargetDatastoreUuid { get; set; }
        /// <summary>
        /// Public parameterless constructor, needed by serializers such as XmlSerializer to create
        /// the object before setting properties.
        /// </summary>
        public ReplicationDiskMapping(){}
        public ReplicationDiskMapping(int key, string targetDatastoreUuid)
        {
            Key = key;
            TargetDatastoreUuid = targetDatastoreUuid;
        }
        public override string ToString()
        {
            // Key 2 with datastore "ds1" gives "Key: 2 TargetDatastoreUuid: ds1"; a null UUID
            // prints as empty.
            return string.Format("Key: {0} TargetDatastoreUuid: {1}", Key, TargetDatastoreUuid);
        }
    }
}
