/*
 * Entity subtype for a physical machine node; it adds no members beyond Entity.
 */
using System.Runtime.Serialization;

namespace ixleVan.API.Types.Inventory
{
    [DataContract]
    public class PhysicalMachineEntity : Entity
    {
    }
}
