namespace ixleVan.API.Types.Job
{
    using System.Runtime.Serialization;


    /// <summary>
    /// Enumerates the possible settings for associated actions with a schedule
    /// </summary>
    [DataContract]
    public enum JobActionType
    {
        /// <summary>
        /// A run on schedule action
        /// </summary>
        [EnumMember]
        RunOnSchedule = 0,

        /// <summary>
        /// A run now action
        /// </summary>
        [EnumMember]
        RunNow,

        /// <summary>
        /// No action: the template is saved only
        /// </summary>
        [EnumMember]
        None
    }
}
