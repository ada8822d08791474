namespace ixleVan.API.Types.Job
{
    using System.Runtime.Serialization;


    /// <summary>
    /// Enumeration of the possible first days of the week.
    /// </summary>
    [DataContract]
    public enum FirstDayOfWeekSetting
    {
        [EnumMember]
        Sunday = 0,


        [EnumMember]
        Monday,


        [EnumMember]
        Tuesday,


        [EnumMember]
        Wednesday,


        [EnumMember]
        Thursday,


        [EnumMember]
        Friday,


        [EnumMember]
        Saturday,


        /// <summary>
        /// Default is 7, after Saturday; Sunday is 0, so an unassigned value means Sunday, not
        /// Default.
        /// </summary>
        [EnumMember]
        Default

    };



}
