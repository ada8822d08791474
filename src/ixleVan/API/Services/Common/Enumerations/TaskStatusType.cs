namespace ixleVan.API.Services.Common.Enumerations
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Enumeration of possible job status types
    /// </summary>
    [DataContract]
    public enum TaskStatusType
    {
        /// <summary>
        /// All is -1 so it never matches a real status; Success is pinned to 0 so the following
        /// values stay 0 through 4.
        /// </summary>
        [EnumMember]
        All = -1,


        /// <summary>
        /// Job was a success
        /// </summary>
        [EnumMember]
        Success = 0,


        /// <summary>
        /// Job failed at any point.
        /// </summary>
        [EnumMember]
        Failed,


        /// <summary>
        /// Job was aborted
        /// </summary>
        [EnumMember]
        Aborted,


        /// <summary>
        /// job was cancelled by the user
        /// </summary>
        [EnumMember]
        Canceled,


        /// <summary>
        /// Job ended up with an unexpected status.
        /// </summary>
        [EnumMember]
        Unknown

    }
}
