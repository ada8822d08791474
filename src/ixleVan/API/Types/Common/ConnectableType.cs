namespace ixleVan.API.Types.Common
{
    using System.Runtime.Serialization;


    /// <summary>
    /// An enumeration of the different types of connections the
    /// vAPI is capable connecting to.
    /// </summary>
    [DataContract]
    public enum ConnectableType
    {
        /// <summary>
        /// A ESX host connection
        /// </summary>
        [EnumMember]
        EsxHost = 0,
        /// <summary>
        /// A VirtualCenter Host connection
        /// </summary>
        [EnumMember]
        VirtualCenter = 1,
        /// <summary>
        /// Either an ESX or VirtualCenter Host connection
        /// </summary>
        [EnumMember]
        All = 2
    }
}
