/*
 * Describes a virtual app inventory node with sort value 3 and a list of VM reference IDs.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Zalvitec.ixleVan.Facade.Interfaces;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class VirtualAppNodeDTO : InventoryNodeDTO, IVirtualMachineContainer
    {
        public VirtualAppNodeDTO()
        {
            _sortValue = 3;
        }

        /// <summary>
        /// Left out of XML serialization, and null until assigned.
        /// </summary>
        [XmlIgnore]
        public List<string> VirtualMachineVirtualizationObjectRefIDs { get; set; }
    }
}
