namespace ixleVan.API.Types.Common
{
    using System.Runtime.Serialization;


    /// <summary>
    /// Contains the space saving technology types
    /// </summary>
    [DataContract]
    public enum SpaceSavingTechnologyType
    {
        /// <summary>
        /// Parameter indicates unused
        /// </summary>
        [EnumMember]
        None = 0,


        /// <summary>
        /// Using Incremental technology
        /// </summary>
        [EnumMember]
        Incremental = 1,


        /// <summary>
        /// Using Differential technology
        /// </summary>
        [EnumMember]
        Differential = 2

    }
}
