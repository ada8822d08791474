namespace Zalvitec.ixleVan.Client.InventoryModule.WorkItems
{
    using System;
    using System.Collections.Generic;
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Client.InventoryModule.Presenters;
    using Zalvitec.ixleVan.Client.InventoryModule.Views;
    using Zalvitec.ixleVan.Client.InventoryModule.WorkItems.Arguments;
    using Zalvitec.Common.DTO.Authorization;
    using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
    using Microsoft.Practices.CompositeUI.EventBroker;

    /// <summary>
    /// Provides an interface between the base remove connection workitem controller
    /// and its controller that defines the view or workspace where the controller
    /// will manage the remove connection view
    /// </summary>
    public class RemoveConnectionWorkItemController
        : GenericWorkItemControllerBase<RemoveConnectionConfirmDialogView,
            RemoveConnectionPresenter, Interfaces.IRemoveConnectionView>
    {
        #region Constants

        /// <summary>
        /// The id reported by GetDefaultID for the remove confirmation dialog.
        /// </summary>
        private const string REMOVE_CONNECTION_ID = "RemoveConnectionView";
        #endregion Constants

        #region Public Methods
        
        public override void Run()
        {
            // we don't need to do anything here since our controllers
            // will make a this class and show it as a dialog
        }

        /// <summary>
        /// Get the default id for this work item controller
        /// </summary>
        public override string GetDefaultID
        {
            get
            {
                return REMOVE_CONNECTION_ID;
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// Fires when a connection has been removed.
        /// </summary>
        [EventPublication("local://ConnectionRemoved", PublicationScope.Global)]
        public event EventHandler<EventArgs> ConnectionRemoved;
        
        /// <summary>
        /// This raises ConnectionRemoved, which is published with global scope. The null check
        /// skips raising when nothing is subscribed.
        /// </summary>
        public void OnConnectionRemoved()
        {
            if (ConnectionRemoved != null)
            {
                ConnectionRemoved(this, new EventArgs());
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Attempts to remove a connection from the ixleVanPro UI interface.  Copies
        /// a reference to the two DTOs, which are the connection and the inventory
        /// node that links to that connection.  Shows the view.  The view cancel or deny
        /// actions are handled by the controller so that it doesn't have to do anything
        /// in this regard except eventually shut itself down.
        /// </summary>
        /// <param name="webServiceConnectionDTO">Data transfer object containing
        /// the webservice connection to be removed.</param>
        /// <param name="inventoryNodeDTO">List of inventory nodes linked to this
        /// connection</param>
        public void RemoveConnectionInteractively(WebServiceConnectionDTO webServiceConnectionDTO,
            IInventoryNode inventoryNodeDTO)
        {
            // The args hold references to both DTOs as given, and the dialog is then shown.
            RemoveConnectionWorkItemInputArgs args =
                new RemoveConnectionWorkItemInputArgs(webServiceConnectionDTO, inventoryNodeDTO);
            ShowDialog(args);
        }

        /// <summary>
        /// This shares the confirm dialog with connection removal. Only the args type differs.
        /// </summary>
        public void RemoveBackupGroupConnectionInteractively(Facade.Jobs.BackupGroupDTO dto, List<Facade.Jobs.JobTemplateDTO>jobdto)
        {
            RemoveBackupGroupWorkItemInputArgs args =
                new RemoveBackupGroupWorkItemInputArgs(dto, jobdto);
            ShowDialog(args);
        }

        #endregion Public Methods
    }
}
