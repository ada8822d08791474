namespace Zalvitec.ixleVan.Client.InventoryModule.WorkItems
{
    using System.Collections.Generic;
    using Zalvitec.Common.DTO.Authorization.Vmware;
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Facade.Enumerations;
    using Zalvitec.ixleVan.Facade.DTO;

    /// <summary>
    /// Work item controller for adding editing virtual center connections.
    /// </summary>
    public class EditVcConnectionWorkItemController : AddConnectionWorkItemController
    {
        #region Public Methods

        /// <summary>
        /// Edits the vc.
        /// </summary>
        /// <param name="dto">The dto.</param>
        public void EditVc(VcConnectionDTO dto)
        {
            // This shows the dialog in edit mode for one VC, passed on as a ConnectionDTO.
            base.EditConnection(dto);
        }

        /// <summary>
        /// Edit VCs
        /// </summary>
        /// <param name="items">The items.</param>
        public void EditVCs(List<Zalvitec.ixleVan.Facade.DTO.InventoryNodeDTO> items)
        {
            // These items are inventory nodes, not VcConnectionDTO, so VC is the only thing here
            // that marks them as VC connections.
            this.EditConnections(items, ConnectionTypes.VC);
        }

        #endregion Public Methods
    }
}
