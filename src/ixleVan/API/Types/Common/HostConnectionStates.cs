namespace ixleVan.API.Types.Common
{
    using System.Runtime.Serialization;


    /// <summary>
    /// An enumeration indicating the different
    /// host connection states used by the vAPI.
    /// </summary>
    [DataContract]
    public enum HostConnectionStates
    {
        /// <summary>
        /// Host is connected
        /// </summary>
        [EnumMember]
        Connected = 0,

        /// <summary>
        /// Host is disconnected
        /// </summary>
        [EnumMember]
        Disconnected = 1,

        /// <summary>
        /// Host is in an unknown state
        /// </summary>
        [EnumMember]
        Unknown = 2,

        /// <summary>
        /// Host is not responsive
        /// </summary>
        [EnumMember]
        NotResponding = 3
    }
}
