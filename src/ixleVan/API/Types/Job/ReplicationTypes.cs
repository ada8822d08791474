namespace ixleVan.API.Types.Job
{
    using System.Runtime.Serialization;


    /// <summary>
    /// Enumeration of the replication types defined by the remote API
    /// </summary>
    [DataContract]
    public enum ReplicationTypes
    {

        /// <summary>
        ///  Snapshot rotation replication type
        /// </summary>
        [EnumMember]
        SnapshotRotation = 0,


        /// <summary>
        /// Differential replication type
        /// </summary>
        [EnumMember]
        Differential = 1
    }
}
