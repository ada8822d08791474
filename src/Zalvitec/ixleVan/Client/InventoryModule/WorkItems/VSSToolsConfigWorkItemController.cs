namespace Zalvitec.ixleVan.Client.InventoryModule.WorkItems
{
    using System;
    using System.Collections.Generic;
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Client.InventoryModule.Presenters;
    using Zalvitec.ixleVan.Client.InventoryModule.Views;
    using Zalvitec.ixleVan.Client.InventoryModule.WorkItems.Arguments;
    using Zalvitec.Common.DTO.Authorization;
    using Zalvitec.ixleVan.Facade.Enumerations;
    using Zalvitec.ixleVan.Client.Common.UIItems;

    /// <summary>
    /// Provides an interface between the base VSS tools config workitem controller
    /// and its controller that defines the view or workspace where the controller
    /// will manage the VSS tools config form.
    /// </summary>
    public class VSSToolConfigWorkItemController
            : GenericWorkItemControllerBase<VSSToolsConfigDialogView, VSSToolsConfigPresenter, Interfaces.IVSSToolsConfigView>
    {
        #region Constants

        /// <summary>
        /// The id reported by GetDefaultID for the VSS tools configuration dialog.
        /// </summary>
        private const string ADD_CONNECTION_ID = "VSSToolConfigView";

        #endregion Constants

        #region Properties

        /// <summary>
        /// Get the default id for this work item controller
        /// </summary>
        public override string GetDefaultID
        {
            get
            {
                return ADD_CONNECTION_ID;
            }
        }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Shows the vssconfig host dialog to allow a user to edit
        /// a host connection.
        /// </summary>
        /// <param name="dto">Data transfer object containing the host connection information.</param>
        public void EditConnection(ConnectionDTO dto)
        {
            // This reuses the connection args in edit mode, so the dialog receives a ConnectionDTO
            // and not VSS-specific args.
            AddConnectionWorkItemInputArgs args = new AddConnectionWorkItemInputArgs(dto);
            ShowDialog(args);
        }

        /// <summary>
        /// Shows the dialog to allow the user to modify multiple selected connections.
        /// </summary>
        /// <param name="list"></param>
        public void EditConnections<TDTO>(List<TDTO> list, ConnectionTypes type)
            where TDTO : Zalvitec.Common.DTO.DTOBase
        {
            // The connection type travels next to the list because TDTO alone does not say what
            // kind of connection the items are.
            EditMultiConnectionWorkItemInputArgs<TDTO> args = new EditMultiConnectionWorkItemInputArgs<TDTO>(list, type);
            ShowDialog(args);
        }

        /// <summary>
        /// Shows the VSS tools configuration dialog for a virtual machine.
        /// </summary>
        /// <param name="vm">The virtual machine.</param>
        public void AddConnection(InventoryNodeItem vm)
        {
            // This is the only method here that builds VSSToolsConfigWorkItemInputArgs. vm is
            // passed on as given.
            VSSToolsConfigWorkItemInputArgs args = new VSSToolsConfigWorkItemInputArgs(vm);
            ShowDialog(args);
        }

        /// <summary>
        /// Shows the specified parent work space.
        /// </summary>
        /// <param name="parentWorkSpace">The parent work space.</param>
        /// <param name="connType">Type of the conn.</param>
        /// <param name="ID">The ID.</param>
        public void Show(Microsoft.Practices.CompositeUI.SmartParts.IWorkspace parentWorkSpace, 
            ConnectionTypes connType, String ID)
        {

            // ID does two jobs: it becomes VCHostName in add-mode args and it is the id handed to
            // base.Show.
            AddConnectionWorkItemInputArgs args = new AddConnectionWorkItemInputArgs(connType, ID);
            base.Show(parentWorkSpace, ID, args);
        }

        /// <summary>
        /// Shows the specified parent work space.
        /// </summary>
        /// <param name="parentWorkSpace">The parent work space.</param>
        /// <param name="connDTO">The conn DTO.</param>
        /// <param name="ID">The ID.</param>
        public void Show(Microsoft.Practices.CompositeUI.SmartParts.IWorkspace parentWorkSpace, 
            ConnectionDTO connDTO, string ID)
        {
            // These are edit-mode args. ID is used only as the id for base.Show.
            AddConnectionWorkItemInputArgs args = new AddConnectionWorkItemInputArgs(connDTO);
            base.Show(parentWorkSpace, ID, args);
        }

        /// <summary>
        /// Run does nothing here. The dialog comes up only through ShowDialog or Show.
        /// </summary>
        public override void Run()
        { }

        #endregion Public Methods
    }
}
