namespace Zalvitec.ixleVan.Client.InventoryModule.WorkItems.Arguments
{
    using Zalvitec.ixleVan.Client.Common;

    /// <summary>
    /// Provides a data structure to us to pass agregated settings to the work item controller
    /// that represents the host information view in the old UI interface.
    /// </summary>
    public class HostAndVCInformationViewInputArgs : GenericWorkitemInputArgs
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="displayToolBar">Whether we should display the toolbar.</param>
        public HostAndVCInformationViewInputArgs(bool displayToolBar)
        {
            // This is the only place the flag is set. The setter is private, so the toolbar choice
            // is fixed for the life of these args.
            this.DisplayToolBar = displayToolBar;
        }

        /// <summary>
        /// Gets bool determining whether a toolbar is to be shown.
        /// </summary>
        public bool DisplayToolBar { get; private set; }
    }
}
