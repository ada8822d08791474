namespace Zalvitec.ixleVan.Client.InventoryModule.WorkItems
{
    using System;
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Client.InventoryModule.WorkItems.Arguments;
    using Zalvitec.ixleVan.Facade.Enumerations;

    /// <summary>
    /// Work item controller for adding physical machine connections.
    /// </summary>
    public class AddPhysicalMachineConnectionWorkItemController : AddConnectionWorkItemController
    {
        #region Public Methods

        /// <summary>
        /// Adds the physical machine.
        /// </summary>
        /// <param name="connectionType">Type of the connection.</param>
        /// <param name="hostAddress">The host address.</param>
        public void AddPhysicalMachine(ConnectionTypes connectionType, string hostAddress)
        {
            // This forwards to AddConnection, where hostAddress becomes VCHostName in add-mode
            // args. connectionType is taken as given and not forced to PHYSICALMACHINE.
            AddConnection(connectionType, hostAddress);
        }

        #endregion Public Methods
    }
}
