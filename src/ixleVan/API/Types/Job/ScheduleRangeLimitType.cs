namespace ixleVan.API.Types.Job
{
    using System.Runtime.Serialization;


    /// <summary>
    /// Enumeration of schedule range limit setting options
    /// </summary>
    [DataContract]
    public enum ScheduleRangeLimitType
    {
        /// <summary>
        /// Job has no limit
        /// </summary>
        [EnumMember]
        NoLimit = 0,


        /// <summary>
        /// Job will only run for a certain number of occurrences
        /// </summary>
        [EnumMember]
        LimitByNumberOfOccurrences,


        /// <summary>
        /// Job will run until a date in the future
        /// </summary>
        [EnumMember]
        LimitByDate

    }
}
