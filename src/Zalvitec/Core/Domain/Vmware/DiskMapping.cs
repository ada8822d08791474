/*
 * Pairs a disk key with a target datastore uuid and gives value equality on exactly those two
 * fields; OriginalDiskSize is carried but ignored by equality and hashing.
 */
using System;

namespace Zalvitec.Core.Domain.Vmware
{
    public class DiskMapping
    {
        public int Key { get; set; }
        public string TargetDatastoreUuid { get; set; }

        public long OriginalDiskSize { get; set; }

        public DiskMapping()
        {

        }

        public DiskMapping(int key, string targetDatastoreUuid)
        {
            Key = key;
            TargetDatastoreUuid = targetDatastoreUuid;
        }

        public override int GetHashCode()
        {
            // XOR of both hashes, with a null uuid adding 0, so equal mappings always hash alike.
            return Key.GetHashCode() ^ (TargetDatastoreUuid == null ? 0 : TargetDatastoreUuid.GetHashCode());
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Requires an exact type match, so an instance of a derived type never equals a base
            // instance.
            if (GetType() != obj.GetType())
            {
                return false;
            }

            DiskMapping other = (DiskMapping)obj;
            if (Key != other.Key)
            {
                return false;
            }

            return TargetDatastoreUuid == other.TargetDatastoreUuid;
        }

        /// <summary>
        /// object.Equals returns true for two nulls and false when only one is null, before
        /// reaching the override.
        /// </summary>
        public static bool operator ==(DiskMapping map1, DiskMapping map2)
        {
            return object.Equals(map1, map2);
        }

        public static bool operator != (DiskMapping map1, DiskMapping map2)
        {
            return !(object.Equals(map1, map2));
        }
    }
}
