namespace Zalvitec.ixleVan.Client.InventoryModule.WorkItems
{
    using Zalvitec.Common.DTO.Authorization;
    using Zalvitec.Common.DTO.Authorization.Vmware;
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Facade.Arguments;
    using Zalvitec.ixleVan.Facade.Enumerations;
    using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
    using Zalvitec.ixleVan.Facade.Interfaces.Providers;

    /// <summary>
    /// Work item controller for removing physical machine connections.
    /// </summary>
    public class RemovePhysicalConnectionWorkItemController : RemoveConnectionWorkItemController
    {
        #region Public Methods

        /// <summary>
        /// Removes the physical machine.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="node">The node.</param>
        public void RemovePhysicalConnection(PhysicalMachineConnectionDTO connection, IInventoryNode node)
        {
            // The physical machine connection is passed on as a WebServiceConnectionDTO to the
            // shared removal dialog.
            RemoveConnectionInteractively(connection, node);
        }
        #endregion Public Methods
    }
}
