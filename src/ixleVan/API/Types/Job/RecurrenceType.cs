namespace ixleVan.API.Types.Job
{
    using System.Runtime.Serialization;


    /// <summary>
    /// An enumeration containing the different recurrence types
    /// defined by the remote API
    /// </summary>
    [DataContract]
    public enum RecurrenceType
    {
        /// <summary>
        /// parameter indicates a daily recurrence
        /// </summary>
        [EnumMember]
        Daily = 0,


        /// <summary>
        /// parameter indicates a weekly recurrence
        /// </summary>
        [EnumMember]
        Weekly,


        /// <summary>
        /// parameter indicates a monthly recurrence
        /// </summary>
        [EnumMember]
        Monthly,


        /// <summary>
        /// parameter indicates a yearly  recurrence
        /// </summary>
        [EnumMember]
        Yearly,


        /// <summary>
        /// parameter indicates an interval recurrence
        /// </summary>
        [EnumMember]
        Interval
    }
}
