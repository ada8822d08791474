/*
 * Serializable data contract that carries a job together with the notification type reported for
 * it.
 */
using System.Runtime.Serialization;
namespace ixleVan.API.Services.Events

{
    [DataContract]
    public class JobEventArgs
    {
        [DataMember]
        public ixleVan.API.Services.JobService.Job Job { get; set; }
        [DataMember]
        public ixleVan.API.Services.Common.Enumerations.NotificationTypes NotificationType { get; set; }
    }
}
