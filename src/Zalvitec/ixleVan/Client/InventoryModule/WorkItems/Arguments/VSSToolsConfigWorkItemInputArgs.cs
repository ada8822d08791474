namespace Zalvitec.ixleVan.Client.InventoryModule.WorkItems.Arguments
{
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Client.Common.UIItems;

    /// <summary>
    /// Provides a data structure to pass input arguments to the work item controller that pops up
    /// the VSS tools configuration dialog for a virtual machine.
    /// </summary>
    public class VSSToolsConfigWorkItemInputArgs : GenericWorkitemInputArgs
    {
        #region Constructors
        /// <summary>
        /// Constructor which takes the virtual machine to configure.
        /// </summary>
        /// <param name="vm">Inventory item of the virtual machine.</param>
        public VSSToolsConfigWorkItemInputArgs(InventoryNodeItem vm)
        {
            // The item is stored as given. VM has a public setter, so it may be replaced after
            // construction.
            this.VM = vm;
        }

        #endregion Constructors

       
        #region Properties
        /// <summary>
        /// Gets or sets the inventory item of the VM.
        /// </summary>
        /// <value>The inventory item of the VM.</value>
        public InventoryNodeItem VM { get; set; }
        #endregion Properties
    }
}
