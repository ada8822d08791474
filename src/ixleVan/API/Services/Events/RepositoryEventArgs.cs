/*
 * Carries a repository and the kind of notification raised about it as a serializable data
 * contract, with both members settable.
 */
using System.Runtime.Serialization;
using ixleVan.API.Types.Storage;
using ixleVan.API.Services.Common.Enumerations;

namespace ixleVan.API.Services.Events
{
    [DataContract]
    public class RepositoryEventArgs
    {
        [DataMember]
        public Repository RepositoryTemplate { get; set; }

        [DataMember]
        public NotificationTypes NotificationType { get; set; }
    }
}
