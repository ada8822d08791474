namespace ixleVan.API.Types.Common
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Enumeration of possible virtual disk types
    /// </summary>
    [DataContract]
    public enum VMDiskTypes
    {
        /// <summary>
        ///  Physical disk type
        /// </summary>
        [EnumMember]
        PhysicalRdm,

        /// <summary>
        /// Virtual disk type
        /// </summary>
        [EnumMember]
        VirtualRdm,

        /// <summary>
        /// Virtual disk type
        /// </summary>
        [EnumMember]
        Virtual
    }
}
