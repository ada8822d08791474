namespace ixleVan.API.Services.Common.Enumerations
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Defines the message types for use by the SmartInspect logging system (or convenience log system)
    /// Each of these types are used (and in some cases required) by the ixleVan service WCF Notification system (both constructing and receiving).
    /// </summary>
    [DataContract]
    public enum NotificationTypes
    {
        /// <summary>
        /// Defines the standard "add" type notification message. used by both service and client and as a SmartInspect log topic.
        /// </summary>
        [EnumMember]
        Add = 0,

        /// <summary>
        /// Defines the standard "edit" type notification message. used by both service and client and as a SmartInspect log topic.
        /// </summary>
        [EnumMember]
        Edit,

        /// <summary>
        /// Defines the standard "remove" type notification message. used by both service and client and as a SmartInspect log topic.
        /// </summary>
        [EnumMember]
        Remove,

        /// <summary>
        /// Defines the standard "moved" type notification message. used by both service and client and as a SmartInspect log topic.
        /// </summary>
        [EnumMember]
        Moved,

        /// <summary>
        /// Defines the standard "run" type notification message. used by both service and client and as a SmartInspect log topic.
        /// </summary>
        [EnumMember]
        Run,

        /// <summary>
        /// Defines the standard "finished" type notification message. typically used by services only and as a SmartInspect log topic.
        /// </summary>
        [EnumMember]
        Finished,

        /// <summary>
        /// Defines an additional notification message
        /// </summary>
        [EnumMember]
        NotUsed
    }
}
