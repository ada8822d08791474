namespace ixleVan.API.Types.Job
{
    using System.Runtime.Serialization;

    /// <summary>
    /// A Schedule type used to define existing, calculated schedules
    /// </summary>
    [DataContract]
    public enum ScheduleType
    {
        /// <summary>
        /// An explicitly define schedule (inclusion in the ScheduleComputed set)
        /// </summary>
        [EnumMember]
        Explicit = 0,

        /// <summary>
        /// A calculated schedule (inclusion in the ScheduleComputed set)
        /// </summary>
        [EnumMember]
        Calculated
    }
}
