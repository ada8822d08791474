namespace Zalvitec.ixleVan.Client.InventoryModule.WorkItems
{
    using System.Collections.Generic;
    using Zalvitec.Common.DTO.Authorization.Vmware;
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Facade.Enumerations;

    /// <summary>
    /// Work item controller for editing host connections.
    /// </summary>
    public class EditHostConnectionWorkItemController : AddConnectionWorkItemController
    {
        #region Public Methods

        /// <summary>
        /// Edits the host.
        /// </summary>
        /// <param name="dto">The dto.</param>
        public void EditHost(HostConnectionDTO dto)
        {
            // This shows the dialog in edit mode for one host. HostConnectionDTO is accepted
            // wherever a ConnectionDTO is.
            base.EditConnection(dto);
        }

        /// <summary>
        /// Edits a list of hosts.
        /// </summary>
        /// <param name="items">The list of items.</param>
        public void EditHosts(List<HostConnectionDTO> items)
        {
            // The type is fixed to HOST, whatever the items hold.
            this.EditConnections(items, ConnectionTypes.HOST);
        }

        #endregion Public Methods
    }
}
