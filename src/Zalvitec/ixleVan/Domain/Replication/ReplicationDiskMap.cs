/*
 * Pairs an integer disk Key with a target datastore UUID and serializes both by name through
 * ISerializable. It can be built empty, from a stream, or by copying both fields from a facade
 * ReplicationDiskMapping.
 */
using System;
using Zalvitec.Core.Replication.Interfaces;
using System.Runtime.Serialization;
using Zalvitec.ixleVan.Facade.Replication;

namespace Zalvitec.ixleVan.Domain.Replication
{
    [Serializable]
    public class ReplicationDiskMap : IDiskMapping, ISerializable
    {
        public int Key { get; set; }
        public string TargetDatastoreUuid { get; set; }

        public ReplicationDiskMap()
        {
        }

        /// <summary>
        /// The mapping is dereferenced directly, so it must not be null.
        /// </summary>
        public ReplicationDiskMap(ReplicationDiskMapping mapping)
        {
            Key = mapping.Key;
            TargetDatastoreUuid = mapping.TargetDatastoreUuid;
        }

        public ReplicationDiskMap(SerializationInfo info, StreamingContext ctxt)
        {
            Key = info.GetInt32("Key");
            TargetDatastoreUuid = info.GetString("TargetDatastoreUuid");
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Key", Key);
            info.AddValue("TargetDatastoreUuid", TargetDatastoreUuid);
        }
    }
}
