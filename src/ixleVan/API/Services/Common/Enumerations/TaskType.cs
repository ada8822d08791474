namespace ixleVan.API.Services.Common.Enumerations
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Enumeration of the available task types
    /// </summary>
    [DataContract]
    public enum TaskType
    {
        /// <summary>
        /// A task that performs a backup
        /// </summary>
        [EnumMember]
        Backup,


        /// <summary>
        /// A task that performs a restore
        /// </summary>
        [EnumMember]
        Restore,


        /// <summary>
        /// A task that performs a replication
        /// </summary>
        [EnumMember]
        Replication

    }
}
