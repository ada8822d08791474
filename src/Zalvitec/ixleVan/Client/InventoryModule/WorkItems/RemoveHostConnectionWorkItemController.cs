namespace Zalvitec.ixleVan.Client.InventoryModule.WorkItems
{
    using System.Collections.Generic;
    using Microsoft.Practices.CompositeUI;
    using Zalvitec.Common.DTO.Authorization;
    using Zalvitec.Common.DTO.Authorization.Vmware;
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Facade.Arguments;
    using Zalvitec.ixleVan.Facade.Enumerations;
    using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
    using Zalvitec.ixleVan.Facade.Interfaces.Providers;

    /// <summary>
    /// Work item controller for removing activate host connections.
    /// </summary>
    public class RemoveHostConnectionWorkItemController : RemoveConnectionWorkItemController
    {
        #region Public Properties
        /// <summary>
        /// Gets or sets the connection service.
        /// </summary>
        /// <value>The connection service.</value>
        [ServiceDependency]
        public IConnectionProvider ConnectionService { get; set; }
        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Removes the host.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="node">The node.</param>
        public void RemoveHost(HostConnectionDTO connection, IInventoryNode node)
        {
            VcConnectionDTO dto = ConnectionService.SearchForVcCredentials(node.ConnectionName);
            if (dto != null)
            {
                ConnectionService.Remove(new HostConnectionDTOEventArgs(
                    NotificationTypes.Remove, connection, false));
            }
            else
            {
                RemoveConnectionInteractively(connection, node);
            }
        }
        #endregion Public Methods


    }
}
