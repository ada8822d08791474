/*
 * Pairs a device key with the UUID of a target datastore.
 */
using System.Runtime.Serialization;

namespace ixleVan.API.Types.Common
{
    [DataContract]
    public class DiskMapping
    {
        [DataMember]
        public int DeviceKey { get; set; }

        [DataMember]
        public string TargetDatastoreUuid { get; set; }

        /// <summary>
        /// Parameterless constructor that leaves both members at their defaults.
        /// </summary>
        public DiskMapping()
        { }

        /// <summary>
        /// Sets both members in one call.
        /// </summary>
        public DiskMapping( int key, string targetDatastoreUuid) 
        {
            this.DeviceKey = key;
            this.TargetDatastoreUuid = targetDatastoreUuid;
        }
    }
}
