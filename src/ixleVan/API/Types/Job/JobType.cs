namespace ixleVan.API.Types.Job
{
    using System.Runtime.Serialization;


    /// <summary>
    /// Defines the different types of job templates
    /// </summary>
    [DataContract]
    public enum JobType
    {
        /// <summary>
        ///  A backup job
        /// </summary>
        [EnumMember]
        Backup = 0,

        /// <summary>
        /// A replication
        /// </summary>
        [EnumMember]
        Replication,

        /// <summary>
        /// A restore
        /// </summary>
        [EnumMember]
        Restore,

        /// <summary>
        /// Any of the above types
        /// </summary>
        [EnumMember]
        All
    }
}
