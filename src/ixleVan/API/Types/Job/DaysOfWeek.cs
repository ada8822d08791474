namespace ixleVan.API.Types.Job
{
    using System.Runtime.Serialization;


    /// <summary>
    /// Enumeration of the possible days of each week
    /// </summary>
    [DataContract, System.Flags]
    public enum DaysOfWeek
    {
        /// <summary>
        /// parameter indicates all of the days of the week
        /// </summary>
        [EnumMember]
        All = Friday | Monday | None | Saturday | Sunday | Thursday | Tuesday | Wednesday,


        /// <summary>
        /// parameter indicates Monday through Friday
        /// </summary>
        [EnumMember]
        AllWeekdays = Friday | Monday | Thursday | Tuesday | Wednesday,


        /// <summary>
        /// parameter indicates Saturday and Sunday
        /// </summary>
        [EnumMember]
        AllWeekendDays = Saturday | Sunday,


        /// <summary>
        /// parameter indicates Friday
        /// </summary>
        [EnumMember]
        Friday = 32,


        /// <summary>
        /// parameter indicates Monday
        /// </summary>
        [EnumMember]
        Monday = 2,


        /// <summary>
        /// parameter indicates unused
        /// </summary>
        [EnumMember]
        None = 0,


        /// <summary>
        /// parameter indicates Saturday
        /// </summary>
        [EnumMember]
        Saturday = 64,


        /// <summary>
        /// parameter indicates Sunday
        /// </summary>
        [EnumMember]
        Sunday = 1,


        /// <summary>
        /// parameter indicates Thursday
        /// </summary>
        [EnumMember]
        Thursday = 16,


        /// <summary>
        /// parameter indicates Tuesday
        /// </summary>
        [EnumMember]
        Tuesday = 4,


        /// <summary>
        /// parameter indicates Wednesday
        /// </summary>
        [EnumMember]
        Wednesday = 8
    }
}
