namespace Zalvitec.ixleVan.Client.InventoryModule.WorkItems
{
    using Zalvitec.Common.DTO.Authorization.Vmware;
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Facade.Interfaces.Inventory;

    /// <summary>
    /// Work item controller for removing virtual center connections.
    /// </summary>
    public class RemoveVcConnectionWorkItemController : RemoveConnectionWorkItemController
    {
        #region Public Methods

        /// <summary>
        /// Removes the virtual center.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="node">The node.</param>
        public void RemoveVC(VcConnectionDTO connection, IInventoryNode node)
        {
            // The VC connection is passed on as a WebServiceConnectionDTO to the shared removal
            // dialog.
            RemoveConnectionInteractively(connection, node);
        }
        #endregion Public Methods
    }
}
