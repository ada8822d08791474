/*
 * Lists the states a save point delete can report, exposed as data contract enum members.
 */
namespace ixleVan.API.Services.Common.Enumerations
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum SavePointDeleteStatus
    {
        /// <summary>
        /// Started is fixed at 0, so Running, Error and Complete take 1, 2 and 3.
        /// </summary>
        [EnumMember]
        Started = 0,

        [EnumMember]
        Running,


        [EnumMember]
        Error,


        [EnumMember]
        Complete,

    }
}
