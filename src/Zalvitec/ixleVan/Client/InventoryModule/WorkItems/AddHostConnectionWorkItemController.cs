namespace Zalvitec.ixleVan.Client.InventoryModule.WorkItems
{
    using System;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Client.InventoryModule.WorkItems.Arguments;
    using Zalvitec.ixleVan.Facade.Enumerations;

    /// <summary>
    /// Work item controller for adding host connections.
    /// </summary>
    public class AddHostConnectionWorkItemController : AddConnectionWorkItemController
    {
        #region Public Methods

        /// <summary>
        /// Adds the host.
        /// </summary>
        /// <param name="connectionType">Type of the connection.</param>
        /// <param name="hostAddress">The host address.</param>
        public void AddHost(ConnectionTypes connectionType, string hostAddress)
        {
            // This forwards to AddConnection, where hostAddress becomes VCHostName in add-mode
            // args. connectionType is taken as given and not forced to HOST.
            AddConnection(connectionType, hostAddress);
        }

        #endregion Public Methods
    }
}
