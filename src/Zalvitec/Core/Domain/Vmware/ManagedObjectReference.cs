/*
 * Holds a managed object's type, value and version as settable properties.
 */
namespace Zalvitec.Core.Domain.Vmware
{
    public class ManagedObjectReference
    {
        public string Type { get; set; }
        public string Value { get; set; }
        public MoRefVersionType Version { get; set; }
    }
}
