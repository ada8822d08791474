/*
 * Holds a resource pool reference id that XML serialization skips.
 */
using System.Xml.Serialization;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface IResoucePoolContainer
    {
        [XmlIgnore]
        string ResourcePoolVirtualizationObjectRefID { get; set; }
    }
}
