/*
 * Data contract sending an inventory Entity with a NotificationTypes value; Entity's KnownType
 * list lets its derived node types travel through this property.
 */
using System.Runtime.Serialization;
using ixleVan.API.Services.Common.Enumerations;
using ixleVan.API.Types.Inventory;

namespace ixleVan.API.Services.Events
{
    [DataContract]
    public class InventoryNodeEventArgs
    {
        [DataMember]
        public NotificationTypes NotificationType { get; set; }

        [DataMember]
        public Entity InventoryNode { get; set; }
    }
}
