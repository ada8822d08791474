/*
 * Data contract carrying a Connection together with a NotificationTypes value that classifies the
 * notification sent to subscribers.
 */
using System.Runtime.Serialization;
using ixleVan.API.Services.Common.Enumerations;
using ixleVan.API.Types.Common;

namespace ixleVan.API.Services.Events
{
    [DataContract]
    public class ConnectionEventArgs
    {
        [DataMember]
        public Connection Connection { get; set; }

        [DataMember]
        public NotificationTypes NotificationType { get; set; }
    }
}
