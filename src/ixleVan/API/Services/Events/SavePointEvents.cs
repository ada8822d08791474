/*
 * Serializable data contract that extends IdentifierEventArgs with a save point and the
 * notification type reported for it; inherited members come from the base class.
 */
using System.Runtime.Serialization;
using Zalvitec.ixleVan.Facade.Arguments;

namespace ixleVan.API.Services.Events
{
    [DataContract]
    public class SavePointEventArgs : IdentifierEventArgs
    {
        [DataMember]
        public ixleVan.API.Types.Storage.SavePoint SavePointTemplate { get; set; }
        [DataMember]
        public ixleVan.API.Services.Common.Enumerations.NotificationTypes NotificationType { get; set; }
    }
}
