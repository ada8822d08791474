namespace ixleVan.API.Services.Common.Enumerations
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Enumeration of possible job state types
    /// </summary>
    [DataContract]
    public enum TaskStateType
    {
        /// <summary>
        /// Job is in an unknown or initial state
        /// </summary>
        [EnumMember]
        NotSet = 0,


        /// <summary>
        /// Job is queued state
        /// </summary>
        [EnumMember]
        Queued,


        /// <summary>
        ///  Job is a running state
        /// </summary>
        [EnumMember]
        Running,


        /// <summary>
        /// Job is in a complete state
        /// </summary>
        [EnumMember]
        Completed,


        /// <summary>
        /// Job is in a complete state, but with warnings
        /// </summary>
        [EnumMember]
        CompletedWithWarning,


        /// <summary>
        /// Job is in a paused state
        /// </summary>
        [EnumMember]
        Paused

    }
}
