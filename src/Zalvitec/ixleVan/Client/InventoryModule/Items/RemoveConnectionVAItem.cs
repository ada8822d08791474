/*
 * Grid row on the remove connection page showing a virtual appliance's name and the host of its
 * first connection.
 */
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.InventoryModule.Items
{
    /// <summary>
    /// View Item that contains the Virtual Applicances on the Remove Connection page.
    /// </summary>
    class RemoveConnectionVAItem
    {
        public RemoveConnectionVAItem(VirtualApplianceDTO dto)
        {
            VirtualApplianceDTO = dto;
        }

        public VirtualApplianceDTO VirtualApplianceDTO { get; set; }

        [ColumnHeaderAttribute("VAName", 0, 50)]
        public string Name
        {
            get { return VirtualApplianceDTO.Name; }
        }

        [ColumnHeaderAttribute("VAHost", 1, 50)]
        public string Host
        {
            // Only the first entry of VAConnections is shown, and the list must have at least one
            // entry.
            get { return VirtualApplianceDTO.VAConnections[0].HostName; }
        }
    }
}
