/*
 * Holds a list of virtual machine reference ids that XML serialization skips.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface IVirtualMachineContainer
    {
        [XmlIgnore]
        List<string> VirtualMachineVirtualizationObjectRefIDs { get; set; }
    }
}
