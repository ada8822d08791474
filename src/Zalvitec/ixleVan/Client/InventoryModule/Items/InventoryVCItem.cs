/*
 * Grid row for one VirtualCenter connection wrapping an InventoryNodeDTO; its inventory name and
 * VirtualCenterName both come from the DTO's ConnectionName.
 */
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.InventoryModule.Items
{
    /// <summary>
    /// Class used to hold the data of a Host, Item, or Vms in a view.
    /// </summary>
    public class InventoryVCItem : InventoryItem<InventoryNodeDTO>
    {
        #region Constants
        public const string columnVc = "VirtualCenter";
        #endregion


        public InventoryVCItem(InventoryNodeDTO dto)
        {
            this.NodeDTO = dto;
            IsModify = false;
        }

        public bool Checked { get; set; }

        /// <summary>
        /// Reads through to NodeDTO on every access, so it throws if the constructor was given
        /// null.
        /// </summary>
        public string VirtualCenterName { get { return NodeDTO.ConnectionName; } }

        public string HostCount { get; set; }
        public string Status { get; set; }

        public string StatusImage { get; set; }

        public override string InventoryName { get { return VirtualCenterName; } }
    }
}
