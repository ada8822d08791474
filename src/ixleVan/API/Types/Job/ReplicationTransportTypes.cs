namespace ixleVan.API.Types.Job
{
    using System.Runtime.Serialization;

    /// <summary>
    /// An enumeration of the possible replication transport types
    /// </summary>
    [DataContract]
    public enum ReplicationTransportTypes : byte
    {
        /// <summary>
        /// Service console transport type
        /// </summary>
        [EnumMember]
        ServiceConsole = 0,


        /// <summary>
        /// Virtual appliance network transport type
        /// </summary>
        [EnumMember]
        VirtualApplianceNetwork = 3,


        /// <summary>
        /// Virtual appliance hot add transport type
        /// </summary>
        [EnumMember]
        VirtualApplianceHotAdd = 4,

        /// <summary>
        /// vStorage API for data protection over the network (NBD) transport type
        /// </summary>
        [EnumMember]
        vStorageAPIforDataProtectionNBD = 1

    }
}
