namespace ixleVan.API.Types.Job
{
    using System.Runtime.Serialization;


    /// <summary>
    /// Enumeration of possible months the day of the month
    /// can be a part of
    /// </summary>
    [DataContract]
    public enum DaysOfMonth
    {
        /// <summary>
        /// Parameter indicates unused
        /// </summary>
        [EnumMember]
        None = 0,


        /// <summary>
        /// parameter indicates the first of the month
        /// </summary>
        [EnumMember]
        First,


        /// <summary>
        /// parameter indicates the second of the month
        /// </summary>
        [EnumMember]
        Second,


        /// <summary>
        /// parameter indicates the third of the month
        /// </summary>
        [EnumMember]
        Third,


        /// <summary>
        /// parameter indicates the fourth of the month
        /// </summary>
        [EnumMember]
        Fourth,


        /// <summary>
        /// parameter indicates the last of the month
        /// </summary>
        [EnumMember]
        Last

    }
}
