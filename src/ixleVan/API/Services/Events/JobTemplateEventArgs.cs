/*
 * Serializable data contract pairing a job template with a notification type, so both travel
 * together in one message.
 */
using System.Runtime.Serialization;

namespace ixleVan.API.Services.Events
{
    [DataContract]
    public class JobTemplateEventArgs
    {
        [DataMember]
        public ixleVan.API.Types.Job.JobTemplate JobTemplate { get; set; }
        [DataMember]
        public ixleVan.API.Services.Common.Enumerations.NotificationTypes NotificationType { get; set; }
    }
}
