/*
 * A serializable VirtualMachineNodeDTO subtype that adds no members of its own.
 */
using System;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class RestorableVirtualMachineNodeDTO : VirtualMachineNodeDTO
    {
    }
}
