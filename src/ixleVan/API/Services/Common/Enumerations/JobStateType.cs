namespace ixleVan.API.Services.Common.Enumerations
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Enumeration of possible job state types
    /// </summary>
    [DataContract]
    public enum JobStateType
    {
        /// <summary>
        /// Job is queued state
        /// </summary>
        [EnumMember]
        Queued = 0,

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
        CompletedWithWarning = 4,

        /// <summary>
        /// Job is in a paused state
        /// </summary>
        [EnumMember]
        Paused,

        /// <summary>
        /// All states
        /// </summary>
        [EnumMember]
        All = -1,

    }
}
