namespace ixleVan.API.Types.Storage
{
    using System.Runtime.Serialization;
    /// <summary>
    /// An enumeration of the repository connection types.
    /// </summary>
    [DataContract]
    public enum RepositoryType
    {
        /// <summary>
        /// Common internet file system
        /// </summary>
        [EnumMember]
        CIFS = 0,

        /// <summary>
        /// Network file system
        /// </summary>
        [EnumMember]
        NFS,

        /// <summary>
        /// File transfer protocol
        /// </summary>
        [EnumMember]
        FTP,

        /// <summary>
        /// Secure file transfer protocol
        /// </summary>
        [EnumMember]
        SFTP,

        /// <summary>
        /// Common internet file system (No Path Translation)
        /// </summary>
        [EnumMember]
        CIFSNP,

        /// <summary>
        /// netapp virtual storage
        /// </summary>
        [EnumMember]
        NVSD,

        /// <summary>
        /// DDB repository
        /// </summary>
        [EnumMember]
        DDB,

        /// <summary>
        /// Used as an all inclusive filter or if not sure of type
        /// </summary>
        [EnumMember]
        ALL = 10
    }
}
