/*
 * Virtualization DTO for a distributed virtual switch that adds its Uuid.
 */
using System;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable()]
    public class VmwareDistributedVirtualSwitchDTO : VirtualizationDTO
    {
        public string Uuid { get; set; }
    }
}
