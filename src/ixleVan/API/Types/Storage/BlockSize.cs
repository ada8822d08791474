namespace ixleVan.API.Types.Storage
{
    using System.Runtime.Serialization;
    /// <summary>
    /// An enumeration the repository block sizes.
    /// </summary>
    [DataContract]
    public enum BlockSize
    {
        /// <summary>
        /// 64 kilo-byte block size
        /// </summary>
        [EnumMember]
        blocksize1 = 64,
        /// <summary>
        /// 128 kilo-byte block size
        /// </summary>
        [EnumMember]
        blocksize2 = 128,
        /// <summary>
        /// 256 kilo-byte block size
        /// </summary>
        [EnumMember]
        blocksize3 = 256,
        /// <summary>
        /// 512 kilo-byte block size
        /// </summary>
        [EnumMember]
        blocksize4 = 512,
        /// <summary>
        /// 1024 kilo-byte block size
        /// </summary>
        [EnumMember]
        blocksize5 = 1024,
        /// <summary>
        /// 2048 kilo-byte block size
        /// </summary>
        [EnumMember]
        blocksize6 = 2048,
        /// <summary>
        /// 4096 kilo-byte block size
        /// </summary>
        [EnumMember]
        blocksize7 = 4096,
        /// <summary>
        /// 8192 kilo-byte block size
        /// </summary>
        [EnumMember]
        blocksize8 = 8192
    }
}
