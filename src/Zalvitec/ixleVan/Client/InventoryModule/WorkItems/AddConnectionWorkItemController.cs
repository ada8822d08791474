namespace Zalvitec.ixleVan.Client.InventoryModule.WorkItems
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Zalvitec.Common.DTO.Authorization;
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Client.InventoryModule.Presenters;
    using Zalvitec.ixleVan.Client.InventoryModule.Views;
    using Zalvitec.ixleVan.Client.InventoryModule.WorkItems.Arguments;
    using Zalvitec.ixleVan.Facade.Enumerations;

    /// <summary>
    /// Provides an interface between the base host/vc connection workitem controller
    /// and its controller that defines the view or workspace where the controller
    /// will manage the host/vc add conn form.
    /// </summary>
    public class AddConnectionWorkItemController
            : GenericWorkItemControllerBase<AddConnectionDialogView, AddConnectionPresenter, Interfaces.IAddConnectionView>
    {
        #region Constants

        /// <summary>
        /// The id reported by GetDefaultID for the add/edit connection dialog.
        /// </summary>
        private const string ADD_CONNECTION_ID = "AddConnectionView";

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
        /// Shows the add host dialog to allow a user to edit
        /// a host connection.
        /// </summary>
        /// <param name="dto">Data transfer object containing the host connection information.</param>
        public void EditConnection(ConnectionDTO dto)
        {
            // These are edit-mode args that carry the DTO. ConnectionType and VCHostName keep
            // their default values.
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
            // The connection type is passed next to the list because the element type does not fix
            // it. For example, VC edits pass InventoryNodeDTO items.
            EditMultiConnectionWorkItemInputArgs<TDTO> args = new EditMultiConnectionWorkItemInputArgs<TDTO>(list, type);
            ShowDialog(args);
        }

        /// <summary>
        /// Adds the connection.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="vchostname">The vchostname.</param>
        public void AddConnection(ConnectionTypes type, string vchostname)
        {
            // These are add-mode args with no DTO. vchostname is stored as VCHostName whatever the
            // type is, so the same call serves hosts, VCs and physical machines.
            AddConnectionWorkItemInputArgs args = new AddConnectionWorkItemInputArgs(type,vchostname);
            ShowDialog(args);
        }

        /// <summary>
        /// Shows the specified parent work space.
        /// </summary>
        /// <param name="parentWorkSpace">The parent work space.</param>
        /// <param name="connType">Type of the conn.</param>
        /// <param name="ID">The ID.</param>
        public void Show(IWorkspace parentWorkSpace, ConnectionTypes connType, String ID)
        {
            // ID does two jobs: it becomes the VCHostName in the args and it is the id handed to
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
        public void Show(IWorkspace parentWorkSpace, ConnectionDTO connDTO, string ID)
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
