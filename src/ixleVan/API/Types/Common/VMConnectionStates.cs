namespace ixleVan.API.Types.Common
{
    using System.Runtime.Serialization;


    /// <summary>
    /// The possible connection states of a virtual machine being acted upon by the vAPI
    /// </summary>
    [DataContract]
    public enum VMConnectionStates
    {
        /// <summary>
        /// Machine is connected
        /// </summary>
        [EnumMember]
        Connected = 0,

        /// <summary>
        /// Machine is disconnected
        /// </summary>
        [EnumMember]
        Disconnected = 1,

        /// <summary>
        /// Machine is inaccessible
        /// </summary>
        [EnumMember]
        Inaccessible = 2,

        /// <summary>
        /// Machine is orphaned.
        /// </summary>
        [EnumMember]
        Orphaned = 3,

        /// <summary>
        /// State is unknown
        /// </summary>
        [EnumMember]
        Unknown = 4,

        /// <summary>
        /// Machine is not responding
        /// </summary>
        [EnumMember]
        NotResponding = 5
    }
}
