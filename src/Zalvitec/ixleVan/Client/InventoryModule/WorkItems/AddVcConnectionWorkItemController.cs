namespace Zalvitec.ixleVan.Client.InventoryModule.WorkItems
{
    using System;
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Client.InventoryModule.WorkItems.Arguments;
    using Zalvitec.ixleVan.Facade.Enumerations;

    /// <summary>
    /// Work item controller for adding virtual center connections.
    /// </summary>
    public class AddVcConnectionWorkItemController : AddConnectionWorkItemController
    {
        #region Public Methods

        /// <summary>
        /// Adds the vc.
        /// </summary>
        /// <param name="connectionType">Type of the connection.</param>
        /// <param name="vcAddress">The vc address.</param>
        public void AddVc(ConnectionTypes connectionType, string vcAddress)
        {
            // This forwards to AddConnection, where vcAddress becomes VCHostName. connectionType
            // is taken as given and not forced to VC.
            AddConnection(connectionType, vcAddress);
        }

        #endregion Public Methods
    }
}
